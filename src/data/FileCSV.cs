// CSV 表格：第 0 列為標題 (row 0 is the header)

public class FileCSV {
	// comma separated cells, one row a line; blank lines at the end are not rows
	public static string[,] read (string text) {
		var lines = text.Replace ("\r", "").TrimEnd ().Split ('\n');
		var rows = new string[lines.Length][];
		var columns = 0;
		for (var l = 0; l < lines.Length; l++) {
			rows[l] = lines[l].Split (',');
			if (rows[l].Length > columns) columns = rows[l].Length;
		}
		var table = new string[lines.Length, columns];
		for (var l = 0; l < lines.Length; l++)
			for (var i = 0; i < columns; i++) table[l, i] = i < rows[l].Length ? rows[l][i] : "";
		return table;
	}
	// rows (0) or columns (1)
	public static int length (string[,] table, int dimension) {
		return table.GetLength (dimension);
	}
}
