// Loads the start's scene on fresh game data, with the save and break files in a temporary folder,
// and plays it as a player would. The scripts share static state, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

public static class Play {
	public static StringWriter output;

	public static string Load (string folder = null, string save = null, bool coding = true) {
		// Paths are joined by plain concatenation, so the folder must end in a slash.
		folder = folder ?? Directory.CreateTempSubdirectory ("badminton").FullName + "/";
		data.coding = coding;
		// The scripts keep their state in statics, so every load starts from new objects.
		data.player = new player ();
		data.Game = new game ();
		data.badminton = new badmintonINI ("Players");
		data.IAP = new paid ();
		data.Game.DocumentPath = folder;
		data.Game.SavePath = folder + "GameData";
		data.Game.breakPath = folder + "GameBreak";
		GameData.timer = 0;
		if (save != null) File.WriteAllText (data.Game.SavePath, save);
		// The stubs print what the phone would do; capturing the console lets tests check it.
		Console.SetOut (output = new StringWriter ());
		Scene.Load ();
		Engine.Play (1);
		return folder;
	}

	public static void Tap (string name) {
		Assert.NotNull (Program.Where (name));
		Program.Tap (name);
		Engine.Play (1);
	}

	// a new match at that difficulty, waiting for the player's serve
	public static void Match (string difficulty) {
		Tap ("New Game");
		Tap (difficulty);
		Engine.Play (2);
	}

	// whether it is seen within that many seconds of play
	public static bool Watch (float seconds, Func<bool> seen) {
		// The condition is checked after every frame; a leftover part of a frame is not played.
		for (var n = (int)(seconds / Engine.frameTime); n > 0; n--) {
			Engine.Step ();
			if (seen ()) return true;
		}
		return false;
	}

	public static BM_ball ball { get { return Scene.system.ball; } }

	// the ball falls onto the ground at x, z, hit last by the player or the NPC
	public static void Land (float x, float z, bool byPlayer) {
		// After the player's hit it is the NPC's turn, and the reverse.
		data.badminton.myTurns = !byPlayer;
		ball.rigidbody.isKinematic = false;
		ball.transform.position = new Vector3 (x, 0.2f, z);
		ball.rigidbody.velocity = new Vector3 (0, -10, 0);
		Engine.Play (0.1f);
	}
}
