/*
 * Keeps player progress and an interrupted match in text files made of "key|value" lines, one
 * entry per line. save and load write and read the progress file at data.Game.SavePath. broken
 * writes a snapshot of the current rally, the ball transform and the NPC position to
 * data.Game.breakPath; checkBroken reads it back, restores the scene and deletes the file. Every
 * value passes through the static data holders, and timer records when play time was last added to
 * totalTime.
 */
using UnityEngine;

[System.Serializable]
public class GameData : MonoBehaviour {
	/// <summary>
	/// Time.time at the last save, so each save adds only the seconds since the previous one;
	/// before the first save it is zero, so the first save counts from startup.
	/// </summary>
	[System.NonSerialized]static public float timer;
	public static bool save () {
		if (FileUtilities.FolderExists(data.Game.DocumentPath) == true) {
			// Truncates to whole seconds. For example, totalTime 100, timer 40 and Time.time 52.7
			// give 112. Resetting timer on the next line stops the same interval from being
			// counted twice.
			data.player.totalTime = (int)(data.player.totalTime + (Time.time - timer));
			timer = Time.time;
			// Starting from null works because C# string concatenation treats null as empty.
			string txt = null;
			txt += "userName"+"|"+data.Game.SysName +"\n";
			txt += "money"+"|"+data.player.money+ "\n";
			txt += "playTime"+"|"+data.player.playTime.ToString("F1") +"\n";
			// totalTime is an int, so "F1" writes a trailing ".0"; load reads it with float.Parse
			// and truncates it back.
			txt += "totalTime"+"|"+data.player.totalTime.ToString("F1") +"\n";
			txt += "roundTime"+"|"+data.badminton.roundTime.ToString("F1") +"\n";
			txt += "roundP"+"|"+data.badminton.roundP +"\n";
			txt += "roundN"+"|"+data.badminton.roundN +"\n";
			txt += "GD"+"|"+data.badminton.GD +"\n";
			txt += "win"+"|"+data.badminton.win +"\n";
			txt += "match"+"|"+data.badminton.match +"\n";
			txt += "GDS"+"|"+data.badminton.GDS  +"\n";
			// Returns WriteFile's result. Without the documents folder the method returns false
			// and writes nothing.
			return FileUtilities.WriteFile(data.Game.SavePath, txt ,data.coding);
		}
		return false;
	}
	public static bool load () {
		if (FileUtilities.FileExists(data.Game.SavePath) == true) {
			var txtCounter = 0;
			// word[0] is the key and word[1] the value; keys the switch does not know are skipped,
			// so a key added to save must also be added here.
			var lines = FileUtilities.ReadString(data.Game.SavePath).Split("\n"[0]);
			for(var i =0; i < lines.Length ;i++)
				if (lines[i].Length > 1) {
					var word = lines[i].Split("|"[0]);
					txtCounter ++;
					switch (word[0]) {
						case "userName" : data.Game.SysName =  word[1];break;
						case "money" : data.player.money = int.Parse (word[1]);break;
						case "playTime" : data.player.playTime = float.Parse (word[1]);break;
						case "totalTime" : data.player.totalTime = (int)float.Parse (word[1]);break;
						case "roundTime" : data.badminton.roundTime = float.Parse (word[1]);break;
						case "roundP" : data.badminton.roundP = int.Parse (word[1]);break;
						case "roundN" : data.badminton.roundN = int.Parse (word[1]);break;
						case "GD" : data.badminton.GD = int.Parse (word[1]);break;
						case "win" : data.badminton.win = int.Parse (word[1]);break;
						case "match" : data.badminton.match = int.Parse (word[1]);break;
						case "GDS" : data.badminton.GDS = float.Parse (word[1]);break;
					}
				}
			// Returns true whenever the file exists, even if no key matched.
			return true;
		}
		return false;
	}
	/// <summary>
	/// Vectors are written as three "|"-separated components after the key, and checkBroken reads
	/// them from word[1] to word[3]. The header line has no "|", so it matches no key when read.
	/// The "finish" entry takes its value from pause, and checkBroken stores it into finish.
	/// </summary>
	public static bool broken (BM_AI npc ,Transform ball) {
		if (FileUtilities.FolderExists(data.Game.DocumentPath) == true) {
			var txt = "Game Break Data\n";
			txt += "finish"+"|"+data.Game.pause +"\n";
			txt += "mode"+"|"+data.badminton.mode +"\n";
			txt += "roundTime"+"|"+data.badminton.roundTime.ToString("F1") +"\n";
			txt += "whoGetScore"+"|"+data.badminton.whoGetScore +"\n";
			txt += "lastGetScore"+"|"+data.badminton.lastGetScore +"\n";
			txt += "myTurns"+"|"+data.badminton.myTurns +"\n";
			txt += "touchGround"+"|"+data.badminton.touchGround +"\n";
			txt += "scoreP"+"|"+data.badminton.scoreP +"\n";
			txt += "scoreN"+"|"+data.badminton.scoreN +"\n";
			txt += "roundP"+"|"+data.badminton.roundP +"\n";
			txt += "roundN"+"|"+data.badminton.roundN +"\n";
			txt += "GD"+"|"+data.badminton.GD +"\n";
			txt += "power"+"|"+data.badminton.power.x+"|"+data.badminton.power.y+"|"+data.badminton.power.z +"\n";
			// checkBroken parses this line as three "|"-separated floats, so the string from
			// _getPos must have that shape.
			txt += "NPC Pose"+"|"+npc._getPos() +"\n";
			txt += "Ball Pose"+"|"+ball.position.x+"|"+ball.position.y+"|"+ball.position.z +"\n";
			txt += "Ball Rote"+"|"+ball.localEulerAngles.x+"|"+ball.localEulerAngles.y+"|"+ball.localEulerAngles.z +"\n";
			txt += "Ball Power"+"|"+ball.rigidbody.velocity.x+"|"+ball.rigidbody.velocity.y+"|"+ball.rigidbody.velocity.z +"\n";
			return FileUtilities.WriteFile(data.Game.breakPath, txt ,data.coding);
		}
		return false;
	}
	/// <summary>
	/// Lines with an unknown key or no "|" fall through the switch, including the header and any
	/// trailing empty line. A vector whose line is missing stays at zero.
	/// </summary>
	public static bool checkBroken (BM_AI npc,BM_ball ball) {
		if (FileUtilities.FileExists(data.Game.breakPath) == true) {
			var bPower = new Vector3();
			var ballPos = new Vector3();
			var ballRote = new Vector3();
			var npcPos = new Vector3();
			var lines = FileUtilities.ReadString(data.Game.breakPath).Split("\n"[0]);
			for(var i =0; i < lines.Length ;i++) {
				var word = lines[i].Split("|"[0]);
				switch (word[0]) {
					case "finish" : data.Game.finish = bool.Parse (word[1]);break;
					case "mode" : data.badminton.mode = int.Parse (word[1]);break;
					case "roundTime" : data.badminton.roundTime = float.Parse (word[1]);break;
					case "whoGetScore" : data.badminton.whoGetScore = int.Parse (word[1]);break;
					case "lastGetScore" : data.badminton.lastGetScore = int.Parse (word[1]);break;
					case "myTurns" : data.badminton.myTurns = bool.Parse (word[1]);break;
					case "touchGround" : data.badminton.touchGround = bool.Parse (word[1]);break;
					case "scoreP" : data.badminton.scoreP = int.Parse (word[1]);break;
					case "scoreN" : data.badminton.scoreN = int.Parse (word[1]);break;
					case "roundP" : data.badminton.roundP = int.Parse (word[1]);break;
					case "roundN" : data.badminton.roundN = int.Parse (word[1]);break;
					case "GD" : data.badminton.GD = int.Parse (word[1]);break;
					case "power" : data.badminton.power = new Vector3(float.Parse (word[1]),float.Parse (word[2]),float.Parse (word[3]));break;
					case "NPC Pose" : npcPos = new Vector3(float.Parse (word[1]),float.Parse (word[2]),float.Parse (word[3]));break;
					case "Ball Pose" : ballPos = new Vector3(float.Parse (word[1]),float.Parse (word[2]),float.Parse (word[3]));break;
					case "Ball Rote" : ballRote = new Vector3(float.Parse (word[1]),float.Parse (word[2]),float.Parse (word[3]));break;
					case "Ball Power" : bPower = new Vector3(float.Parse (word[1]),float.Parse (word[2]),float.Parse (word[3]));break;
				}
			}
			// Positions are applied only after every line is read, so the order of lines in the
			// file does not matter.
			npc._setPos(npcPos,ball.transform);
			ball._setPos(ballPos,ballRote);
			// A nonzero saved velocity replaces the power parsed from the "power" line; a zero
			// velocity leaves that value in place.
			if (bPower.magnitude > 0) data.badminton.power = bPower;
			data.Game.pause = false;
			// Deleting the file makes the snapshot one-shot, so the next call takes the no-file
			// branch and calls _hideOther.
			FileUtilities.DeleteFile(data.Game.breakPath);
			return true;
		} ball._hideOther() ;
		return false;
	}
	/// <summary>
	/// Builds totalTime as whole seconds, then "." and one random digit. Random.Range with ints
	/// excludes its maximum, so the digit is 5 to 9 when removeAd is set and 0 to 4 otherwise; for
	/// example, totalTime 125 without removeAd gives "125.0" to "125.4".
	/// </summary>
	public virtual string roundTime () {
		var txt = data.player.totalTime.ToString("F0");
		txt += "."+(data.IAP.removeAd?Random.Range(5,10):Random.Range(0,5));
		return txt;
	}
}
