/*
 * Holds game-wide state in serializable classes reached through the static fields of data, which
 * builds them when the class is first used. game works out device identity and file paths.
 * badmintonINI holds match rules, scores and rally state, and loads a roster of opponent styles
 * from a CSV text resource, with playerStyle turning one CSV row into its fields by header name.
 * state gives integer codes for what the ball hit.
 */
using UnityEngine;
// 遊戲存檔機制：每次暫停時記錄球與NPC位置，返回遊戲時，恢復位置、重存檔或離開判定

[System.Serializable]
public class game {
	public string webURL = "http://NormeVan.example";
	public string appURL = "http://itunes.apple.com/app/id000000000";
	public string apkURL = "https://market.android.com/details?id=www.normevan.com.badminton";
	public string review;
	public string SysPath;
	public string SysId;
	public string SysName;
	public string AppPath;
	public string DocumentPath;
	public string SavePath;
	public string breakPath;
	public bool crack;
	public bool finish;
	/// <summary>
	/// Starts true, and checkBroken sets it to false after restoring a snapshot.
	/// </summary>
	public bool pause = true;
	public bool over = true;
	public float continueTime;
	/// <summary>
	/// The save and break paths are set only when a "/sdcard" folder exists; otherwise
	/// DocumentPath, SavePath and breakPath are null, and the existence checks in GameData decide
	/// what happens next.
	/// </summary>
	public game () { //ctor
		SysId = SystemInfo.deviceUniqueIdentifier;
		SysName = "Player";
		AppPath = SysPath = Application.dataPath;
		if (FileUtilities.FolderExists("/sdcard") == true) {
			DocumentPath = "/sdcard/www.NormeVan.com/Badminton/";
			FileUtilities.makePath (DocumentPath);
			SavePath = DocumentPath + "GameData";
			breakPath = DocumentPath + "GameBreak";
		} else DocumentPath = SavePath = breakPath = null;
	}
	/// <summary>
	/// Acts only on iPhone builds, returning true when AppPath differs from the fixed string or
	/// when any listed path exists as a file or folder; on every other platform it returns false.
	/// </summary>
	public virtual bool checkCrack () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (AppPath != "/var/mobile/Applications/") return true;
			var paths = new string[] {"/var/lib/dpkg","/var/lib/cydia","/Applications/Cydia.app","/Applications/RockApp.app","/Applications/PandaSpace.app","/Applications/redsn0w.app",
			"/Applications/blackra1n.app","/Applications/limera1n.app","/Applications/SBSettings.app","/Applications/greenpois0n.app","/Applications/pwnagetool.app","/Applications/ultraSn0w.app","/endCheck/"};
			foreach (var p in paths) if (FileUtilities.FileExists(p) || FileUtilities.FolderExists(p)) return true;
		}
		return false;
	}
}

[System.Serializable]
public class player {
	public int money;
	public float playTime;
	public int totalTime;
}
[System.Serializable]
public class paid {
	public bool canPay;
	public bool removeAd;
	public bool onPurchase;
}
[System.Serializable]
public class badmintonINI {
	public float roundTime;
	public int whoGetScore;
	public int lastGetScore;
	public bool touchGround;
	/// <summary>
	/// Overwritten by checkBroken from the "power" line, or from the saved ball velocity when that
	/// is nonzero.
	/// </summary>
	public Vector3 power;
	public Vector3 areaSize;
	public int scoreP;
	public int scoreN;
	public int roundP;
	public int roundN;
	public int GD;
	public int win;
	public int match;
	public float GDS;
	public skill skillP = new skill();
	public skill skillN = new skill();
	public int quitScore1 = 21;
	public int quitScore2 = 30;
	public int quitRound = 3;
	public float roteTime = 3.1415926f;
	public float shootTime;
	public int shootTimes;
	public bool myTurns;
	/// <summary>
	/// Only the sign of its x is used in isNiceShot, to tell which side of the court a target is
	/// on.
	/// </summary>
	public Vector3 ballResetPos;
	public playerStyle NPC;
	public int mode;
	/// <summary>
	/// Row 0 of the CSV holds column headers, and each later row up to FileCSV.length(table,0)
	/// becomes a playerStyle. The cast expects the resource at wPath to load as a TextAsset.
	/// </summary>
	public badmintonINI (string wPath) { //ctor
		var tmp = new UnityScript.Lang.Array ();
		var table = FileCSV.read(((TextAsset)Resources.Load(wPath, typeof(TextAsset))).text);
		for (var l =1;l < FileCSV.length(table,0); l++) tmp.Push(new playerStyle(table,l));
		// With no data rows, NPC stays null while style becomes an empty array.
		if (tmp.length > 0) NPC = (playerStyle)tmp[0];
		style = (playerStyle[])tmp.ToBuiltin(typeof(playerStyle));
	}
	/// <summary>
	/// True when shootTimes exceeds 1, or when the target is on the opposite x side from
	/// ballResetPos and far along z. For example, ballResetPos.x 2 and a target at x -1, z -4 give
	/// a product of -2 and |z| 4 &gt; 3.3, so the result is true.
	/// </summary>
	public virtual bool isNiceShot (Transform target) {
			if (target) {
				if (shootTimes > 1) return true;
				if (target.position.x*ballResetPos.x < 0)
					if (Mathf.Abs(target.position.z) > 3.3f)
						return true;
			}
			return false;
	}
	public playerStyle[] style;
}
[System.Serializable]
public class skill {
	public float space = 0.8f;
	public float spike = 0.8f;
	public float move = 0.8f;
	public float strength = 50;
	public float x = 0.8f;
}
[System.Serializable]
public class racket {
}
[System.Serializable]
public class playerStyle {
	public string name;
	public int modelMesh;
	public int modelTexture;
	public Color modelColor = Color.white;
	public int racketMesh;
	public int racketTexture;
	public float moveSpeed = 4.8f;
	public float returnSpeed = 2.4f;
	public float strength = 100;
	public float canGetHeight = 3;
	public float standAt = 4.8f;
	public float smashing = 0.1f;
	public float missBall = 0.5f;
	/// <summary>
	/// Columns are matched by their header text in row 0, not by position, so columns can be
	/// reordered. Unknown headers are ignored, and missing ones keep the defaults above. Floats
	/// parse with the invariant culture, so "4.8" reads correctly under any locale, while ints use
	/// the current culture.
	/// </summary>
	public playerStyle (string[,] table, int l) { //ctor
		for (var i =0; i < FileCSV.length(table,1); i++) {
			switch (table[0, i]) {
				case "name" : name =table[l, i];break;
				case "modelMesh" : modelMesh = int.Parse (table[l, i]);break;
				case "modelTexture" : modelTexture = int.Parse (table[l, i]);break;
				case "modelColor" : modelColor = Math.str2color (table[l, i]);break;
				case "racketMesh" : racketMesh = int.Parse (table[l, i]);break;
				case "racketTexture" : racketTexture = int.Parse (table[l, i]);break;
				case "moveSpeed" : moveSpeed = float.Parse (table[l, i], System.Globalization.CultureInfo.InvariantCulture);break;
				case "returnSpeed" : returnSpeed = float.Parse (table[l, i], System.Globalization.CultureInfo.InvariantCulture);break;
				case  "strength" : strength = float.Parse (table[l, i], System.Globalization.CultureInfo.InvariantCulture);break;
				case "canGetHeight" : canGetHeight = float.Parse (table[l, i], System.Globalization.CultureInfo.InvariantCulture);break;
				case "standAt" : standAt = float.Parse (table[l, i], System.Globalization.CultureInfo.InvariantCulture);break;
				case "smashing" : smashing = float.Parse (table[l, i], System.Globalization.CultureInfo.InvariantCulture);break;
				case "missBall" : missBall = float.Parse (table[l, i], System.Globalization.CultureInfo.InvariantCulture);break;
			}
		}
	}
}
/* 儲存用變數組：可藉此取出任何物件或方法 */
[System.Serializable]
public class data : MonoBehaviour {
	
	/* 開啟面板編碼 */
		[System.NonSerialized] static public bool coding = true;
	/* 玩家資料 */
		[System.NonSerialized] static public player player = new player();
	/* 遊戲設定 */
		[System.NonSerialized] static public game Game = new game();
	/* 羽球設定 */
		[System.NonSerialized] static public badmintonINI badminton = new badmintonINI("Players");
	/* 解鎖設定 */
		[System.NonSerialized] static public paid IAP = new paid();
}
/* 遊戲用變數組：遊戲中與玩家相關之判定 */
[System.Serializable]
public class state : MonoBehaviour {
	[System.NonSerialized] static public int timesMax = 999999999;
	/* 擊球對象 */
		[System.NonSerialized] static public int none = -1;
		/// <summary>
		/// Has no initializer, so its code is 0, between none at -1 and npc at 1.
		/// </summary>
		[System.NonSerialized] static public int player;
		[System.NonSerialized] static public int npc = 1;
		[System.NonSerialized] static public int ground = 2;
		[System.NonSerialized] static public int net = 3;
}
