using UnityEngine;
// 數學工具

public class Math {
	// hex RRGGBB, as in Players.csv
	public static Color str2color (string text) {
		var rgb = System.Convert.ToInt32 (text, 16);
		return new Color ((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
	}
}
