using System.IO;
using System.Text;
// 檔案工具：存檔與中斷檔的讀寫 (the save file and the break file)

public class FileUtilities {
	// false for a null path: the game sets its paths to null when the phone has no /sdcard
	public static bool FolderExists (string path) {
		return Directory.Exists (path);
	}
	public static bool FileExists (string path) {
		return File.Exists (path);
	}
	// the folder and its parents
	public static void makePath (string path) {
		Directory.CreateDirectory (path);
	}
	// coding: the text is written as UTF-8, else as ASCII; whether it was written
	public static bool WriteFile (string path, string text, bool coding) {
		try {
			File.WriteAllText (path, text, coding ? new UTF8Encoding (false) : Encoding.ASCII);
			return true;
		} catch (System.Exception) {
			return false;
		}
	}
	public static string ReadString (string path) {
		return File.ReadAllText (path);
	}
	public static void DeleteFile (string path) {
		File.Delete (path);
	}
}
