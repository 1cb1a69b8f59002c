// The rules, branches and error paths that the jobs rest on.
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests {
	[Fact]
	public void AStartWithoutASaveWritesTheFirstOne () {
		Play.Load ();
		// With no save, the defaults are written at once: name Player and money 0.
		Assert.Contains ("userName|Player\nmoney|0\n", File.ReadAllText (data.Game.SavePath));
		Assert.Equal ("0", Scene.system.report.matchS.text);
	}

	// from the ball's screen point, drag over that many frames
	[Theory]
	[InlineData (-100, -200, 0, 140, 5, true)]		// starts away, but the flick's line runs past the ball
	[InlineData (300, 0, 0, 100, 5, false)]			// starts away and stays away
	[InlineData (-400, 0, 500, 0, 60, false)]		// reaches the ball after more than 0.5 s
	public void OnlyAQuickFlickAcrossTheBallShootsIt (float x, float y, float dx, float dy, int frames, bool shoots) {
		Play.Load ();
		Play.Match ("Easy");
		// The swipe starts at the ball's screen point shifted by x and y.
		Program.Swipe (Program.Where ("ball").Value + new Vector2 (x, y), new Vector2 (dx, dy), frames);
		Assert.Equal (shoots, !Play.ball.rigidbody.isKinematic);
	}

	// who served last (1 the player, -1 the NPC), how many shots, where the ball lands and who hit it; who gets the point
	[Theory]
	[InlineData (1, 1, 1.5f, -2, false, -1)]	// the player's own side
	[InlineData (1, 1, -1.5f, 4, true, 1)]		// a serve across and past the short line
	[InlineData (1, 1, 1.5f, 4, true, -1)]		// a serve to the same side
	[InlineData (1, 1, -1.5f, 2, true, -1)]		// a serve short of the line
	[InlineData (1, 3, 1.5f, 2, true, 1)]		// a rally shot in
	[InlineData (-1, 3, 1.5f, 2, false, 1)]		// the NPC's own side
	[InlineData (-1, 3, 1.5f, -2, false, -1)]	// the NPC's rally shot in
	[InlineData (-1, 1, 1.5f, -4, false, 1)]	// the NPC's serve to the same side
	[InlineData (1, 3, 5, 3, true, -1)]			// out after the player's shot
	[InlineData (-1, 3, 5, -3, false, 1)]		// out after the NPC's shot
	public void ALandingGivesThePointToTheRightSide (int served, int shots, float x, float z, bool byPlayer, int point) {
		Play.Load ();
		Play.Match ("Easy");
		data.badminton.whoGetScore = served;
		data.badminton.shootTimes = shots;
		// The serve spot has x 1.5 on the server's half, z -2 for the player and +2 for the NPC; a
		// serve must land at x of the other sign.
		data.badminton.ballResetPos = new Vector3 (1.5f, 1, -2 * served);
		Play.Land (x, z, byPlayer);
		Assert.Equal (point > 0 ? (1, 0) : (0, 1), (data.badminton.scoreP, data.badminton.scoreN));
	}

	[Theory]
	[InlineData (11, 9, true)]
	[InlineData (11, 10, false)]
	[InlineData (20, 19, true)]
	public void ARoundEndsAtElevenTwoClearOrAtTwenty (int scoreP, int scoreN, bool over) {
		Play.Load ();
		Play.Match ("Easy");
		data.badminton.scoreP = scoreP;
		data.badminton.scoreN = scoreN;
		Assert.Equal (over, Scene.system.compare_score ());
	}

	[Theory]
	[InlineData (1, 0, false)]
	[InlineData (2, 0, true)]
	[InlineData (1, 1, false)]
	[InlineData (1, 2, true)]
	public void AMatchEndsWhenTheBestOfThreeIsDecided (int roundP, int roundN, bool over) {
		Play.Load ();
		Play.Match ("Easy");
		data.badminton.roundP = roundP;
		data.badminton.roundN = roundN;
		Assert.Equal (over, Scene.system.compare_round ());
	}

	[Fact]
	public void ARoundOverWaitsForATapBeforeTheNextRound () {
		Play.Load (coding: false);
		Play.Match ("Easy");
		data.badminton.scoreP = 1;
		data.badminton.shootTimes = 3;
		Play.Land (1, 4, true);
		Assert.True (data.badminton.roundP == 1 && data.Game.pause);
		// After a round ends the game stays paused and shows a prompt.
		Assert.True (Play.Watch (2, () => Scene.system.menu.info.gameObject.active));
		Assert.Equal ("Touch screen to continue...", Scene.system.menu.info.text);
		// This first tap does not resume; a tap counts only after a further wait.
		Program.Tap (new Vector2 (400, 100));
		Engine.Play (2);
		Assert.True (data.Game.pause);
		Engine.Play (1);
		Program.Tap (new Vector2 (400, 100));
		Engine.Play (2);
		Assert.False (data.Game.pause);
		Assert.Equal ("r 2", Scene.system.menu.message.text);
	}

	[Fact]
	public void QuitAsksFirstThenYesEndsTheMatchAndNoGoesBack () {
		Play.Load ();
		Play.Match ("Easy");
		foreach (var item in new[] { "pause", "Quit", "No" }) Play.Tap (item);
		Assert.NotNull (Program.Where ("Resume"));
		Assert.False (data.Game.pause);
		Play.Tap ("Quit");
		Play.Tap ("Yes");
		Assert.True (data.Game.over && data.Game.pause);
		Assert.NotNull (Program.Where ("New Game"));
		Assert.Equal ("Untagged", GameObject.Find ("Continue").tag);
	}

	[Fact]
	public void CsvTablesHaveAHeaderRowAndNoBlankRowsAtTheEnd () {
		// Mixed CRLF and LF line ends are both split, and the blank rows at the end are dropped: 3
		// rows of 2 columns.
		var table = FileCSV.read ("name,moveSpeed\r\nEasy,3.6\nHard,6\n\n");
		Assert.Equal ((3, 2), (FileCSV.length (table, 0), FileCSV.length (table, 1)));
		Assert.Equal (new[] { "name", "6" }, new[] { table[0, 0], table[2, 1] });
		// Hex pairs map to 0 to 1: FF gives 1, C0 gives 192 / 255, 00 gives 0.
		Assert.Equal (new Color (1, 192 / 255f, 0), Math.str2color ("FFC000"));
	}

	[Fact]
	public void FilesComeBackWholeAndAMissingSaveIsNotLoaded () {
		var folder = Directory.CreateTempSubdirectory ("badminton").FullName + "/";
		// Chinese characters must come back unchanged, so writing and reading share one Unicode
		// encoding.
		Assert.True (FileUtilities.WriteFile (folder + "a", "Ann|乒乓\n", true));
		Assert.Equal ("Ann|乒乓\n", FileUtilities.ReadString (folder + "a"));
		// Writing into a folder that does not exist returns false instead of throwing.
		Assert.False (FileUtilities.WriteFile (folder + "no/a", "x", true));
		FileUtilities.DeleteFile (folder + "a");
		Assert.False (FileUtilities.FileExists (folder + "a") || FileUtilities.FolderExists (null));
		data.Game.SavePath = folder + "GameData";
		// With no save file, load reports false.
		Assert.False (GameData.load ());
	}
}
