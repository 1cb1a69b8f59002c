// One test for each job of the game, played through the start's scene.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Game time moves only through Engine.Play and the Program input calls, at 0.02 s a frame, so
/// Engine.Play (1) is 50 frames.
/// </summary>
public class JobTests {
	[Fact]
	public void StartLoadsTheSaveFillsTheReportAndShowsTheMainMenu () {
		Play.Load (save: "userName|Ann\nmoney|40\nwin|3\nmatch|4\nGDS|2.4\n");
		var report = Scene.system.report;
		// winningS is wins over matches as a percent, so 3 of 4 gives 75%, and a GDS of 2.4 in the
		// save shows as 2.
		Assert.Equal (new[] { "40", "Ann", "3", "4", "75%", "2" }, new[] { report.money.text, report.useName.text, report.winS.text, report.matchS.text, report.winningS.text, report.GDS.text });
		Assert.Equal (6.7f, data.badminton.areaSize.y, 3);
		Assert.Equal (3.05f, data.badminton.areaSize.x, 3);
		Assert.Contains ("AdMob: BANNER placed at 240, 430", Play.output.ToString ());
		Assert.Contains ("WWW: post to http://NormeVan.example/Projects/Badminton/index.php: SysID=", Play.output.ToString ());
		Assert.NotNull (Program.Where ("New Game"));
		Assert.Equal ("Untagged", GameObject.Find ("Continue").tag);
	}

	[Fact]
	public void MenusOpenByTapsBackReturnsAndLockedItemsIgnoreTaps () {
		Play.Load ();
		Assert.Null (Program.Where ("Review"));
		// The tap on Continue must leave the main menu showing, since the New Game tap below is
		// made on it.
		Program.Tap ("Continue");
		Engine.Play (1);
		Play.Tap ("New Game");
		Assert.Null (Program.Where ("New Game"));
		Assert.NotNull (Program.Where ("Expert"));
		Play.Tap ("Back");
		Assert.NotNull (Program.Where ("New Game"));
	}

	[Theory]
	[InlineData ("Easy", 1, true, 11, 20)]
	[InlineData ("Normal", 2, true, 11, 20)]
	[InlineData ("Hard", 5, true, 11, 20)]
	[InlineData ("Expert", 10, false, 1, 3)]
	public void ANewMatchSetsTheModeTheNpcStyleAndTheRulesThenServes (string difficulty, int mode, bool coding, int to, int cap) {
		Play.Load (coding: coding);
		Play.Match (difficulty);
		Assert.Equal (mode, data.badminton.mode);
		Assert.Equal (difficulty, data.badminton.NPC.name);
		// The order in the tuple is quitScore1, quitScore2, quitRound, and quitRound is 3 in every
		// case.
		Assert.Equal ((to, cap, 3), (data.badminton.quitScore1, data.badminton.quitScore2, data.badminton.quitRound));
		Assert.Contains (Scene.system.ground.material.mainTexture, Scene.system.baseTex);
		Assert.Equal ("r 1", Scene.system.menu.message.text);
		Assert.True (Play.ball.rigidbody.isKinematic && data.badminton.myTurns);
		// The player's serve starts at z -2.01, and after the NPC scores the reset point moves to
		// z 2.01, as the landing case below checks.
		Assert.Equal (-2.01f, Play.ball.transform.position.z, 2);
	}

	[Fact]
	public void TheNpcStylesReadTheSameOnAPhoneThatWritesDecimalCommas () {
		var culture = CultureInfo.CurrentCulture;
		// Under de-DE a culture-bound float.Parse reads the point as a group separator, so 3.6
		// would come out as 36.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		try {
			Play.Load ();
			Play.Match ("Easy");
		} finally {
			// The culture is restored in finally so that a failing load doesn't leave de-DE in
			// place for the cases that follow.
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal ((3.6f, 2f, 0.05f), (data.badminton.NPC.moveSpeed, data.badminton.NPC.returnSpeed, data.badminton.NPC.smashing));
	}

	[Fact]
	public void ASwipeAcrossTheBallShootsItTowardTheNpc () {
		Play.Load ();
		Play.Match ("Easy");
		// The drag moves 150 pixels up over five Moved frames, and with Began and Ended that makes
		// seven frames, 0.14 s of game time.
		Program.Swipe ("ball", new Vector2 (0, 150));
		var launch = Play.ball.rigidbody.velocity;
		// Physics.Step takes 9.81 times deltaTime off velocity.y each frame. Adding back 9.81
		// times the time since the shot gives the launch velocity, whose length must round to 8 at
		// one decimal.
		launch.y += 9.81f * (data.badminton.roundTime - data.badminton.shootTime);
		Assert.Equal (8, launch.magnitude, 1);
		Assert.True (launch.z > 0);
		Assert.False (data.badminton.myTurns);
	}

	[Fact]
	public void TheNpcReturnsTheBallAndServesWhenTheServeIsItsOwn () {
		Play.Load ();
		Play.Match ("Easy");
		Program.Swipe ("ball", new Vector2 (0, 150));
		Engine.Play (1);
		// After the NPC's return within the second, the shot count is 2 and the ball heads back
		// toward the player at negative z.
		Assert.Equal (2, data.badminton.shootTimes);
		Assert.True (data.badminton.myTurns && Play.ball.rigidbody.velocity.z < 0);
		Assert.True (Play.Watch (5, () => data.badminton.whoGetScore < 0 && data.badminton.shootTimes == 1));
		Assert.True (Play.ball.rigidbody.velocity.z < 0);
	}

	/// <summary>
	/// A sideways drag of 100 pixels gives a low shot that the net stops, leaving the ball moving
	/// toward negative z, while a 150-pixel upward drag clears the net.
	/// </summary>
	[Theory]
	[InlineData (100, 0, "stop")]
	[InlineData (0, 150, "pass")]
	public void TheNetStopsALowBallAndLetsAHighOnePass (float dx, float dy, string clip) {
		Play.Load ();
		Play.Match ("Easy");
		Program.Swipe ("ball", new Vector2 (dx, dy));
		// This is 15 frames, and IsPlaying holds only until the clip's length has passed since its
		// Play, so the clip must have started recently.
		Engine.Play (0.3f);
		Assert.True (((Animation)GameObject.Find ("net").GetComponent (typeof(Animation))).IsPlaying (clip));
		Assert.Equal (clip == "stop", Play.ball.rigidbody.velocity.z < 0);
	}

	[Fact]
	public void ALandingScoresAndTheScoreboardAndServeFollow () {
		Play.Load ();
		Play.Match ("Easy");
		Program.Swipe ("ball", new Vector2 (0, 150));
		Engine.Play (4);
		Assert.Equal ((0, 1), (data.badminton.scoreP, data.badminton.scoreN));
		var board = Scene.system.scoreboard[0];
		Assert.Equal (new[] { "/0", "/1", "0", "0", "/0:05" }, new[] { board.scoreP.text, board.scoreN.text, board.roundP.text, board.roundN.text, board.timeTM.text });
		// Program.Look reports the serve as NPC when this marker's localScale.x is below 0, so -1
		// gives the serve to the NPC after its point.
		Assert.Equal (-1, board.whoTurnT.localScale.x);
		// This is half the court width: areaSize.x of 3.05 over 2 gives 1.525.
		Assert.Equal (1.525f, data.badminton.ballResetPos.x, 3);
		Assert.Equal (2.01f, data.badminton.ballResetPos.z, 3);
	}

	[Theory]
	[InlineData (true, 10, 1, 2)]
	[InlineData (false, 0, 0, 1)]
	public void AMatchOverPaysTheWinnerUpdatesTheReportAndSavesIt (bool win, int money, int wins, int ribbons) {
		Play.Load (coding: false);
		Play.Match ("Easy");
		data.badminton.roundP = data.badminton.roundN = 1;
		data.badminton.scoreP = data.badminton.scoreN = 2;
		data.badminton.shootTimes = 3;
		Play.Land (1, win ? 4 : -4, win);
		Engine.Play (3);
		Assert.True (data.Game.over);
		Assert.Equal (money, data.player.money);
		Assert.Equal (new[] { wins + "", "1" }, new[] { Scene.system.report.winS.text, Scene.system.report.matchS.text });
		// The save keeps name|value lines, the same form Play.Load takes as its save text, and
		// match counts 1 whether the match is won or lost.
		Assert.Contains ("win|" + wins + "\nmatch|1\n", File.ReadAllText (data.Game.SavePath));
		Assert.Equal (ribbons, Engine.objects.Count (o => o.name == "ribbon"));
		Assert.NotNull (Program.Where ("New Game"));
	}

	[Fact]
	public void PauseKeepsTheBallsFlightAndResumeGivesItBack () {
		Play.Load ();
		Play.Match ("Easy");
		Program.Swipe ("ball", new Vector2 (0, 150));
		Play.Tap ("pause");
		var at = Play.ball.transform.position;
		var power = data.badminton.power;
		// Setting isKinematic zeroes the velocity, so while the game is paused the flight survives
		// only in data.badminton.power, and Resume must turn it back into velocity.
		Assert.True (Play.ball.rigidbody.isKinematic && power.z > 0);
		Play.Tap ("Resume");
		// Physics.Step doesn't move a kinematic body, so the ball keeps the position it had when
		// paused.
		Assert.Equal (at.z, Play.ball.transform.position.z);
		Assert.True (Play.Watch (1, () => !Play.ball.rigidbody.isKinematic));
		Assert.Equal (power.z, Play.ball.rigidbody.velocity.z);
	}

	[Fact]
	public void QuittingMidMatchWritesTheBreakFileAndTheNextStartResumesIt () {
		var folder = Play.Load ();
		Play.Match ("Hard");
		Program.Swipe ("ball", new Vector2 (0, 150));
		Engine.Play (4);
		// Back in the middle of a match ends the run. Engine.running turns false, and Engine.Step
		// sends OnApplicationQuit once, after which the break file read below is there.
		Program.Back ();
		Engine.Play (0.1f);
		Assert.False (Engine.running);
		// The Ball Power line holds a label and then the velocity parts, split by |, so field 3 is
		// compared with velocity.z.
		var flight = File.ReadAllLines (folder + "GameBreak").First (l => l.StartsWith ("Ball Power")).Split ('|');
		Play.Load (folder);
		Assert.Equal ((0, 1, 5), (data.badminton.scoreP, data.badminton.scoreN, data.badminton.mode));
		Assert.Equal ("Hard", data.badminton.NPC.name);
		Assert.False (File.Exists (folder + "GameBreak"));
		Play.Tap ("Continue");
		Assert.True (Play.Watch (1, () => !Play.ball.rigidbody.isKinematic));
		Assert.False (data.Game.over || data.Game.pause);
		Assert.Equal (float.Parse (flight[3]), Play.ball.rigidbody.velocity.z);
	}

	[Fact]
	public void MailFeedbackWebsiteAndReviewReachThePhone () {
		Play.Load (save: "playTime|700\n");
		foreach (var item in new[] { "Mail", "Tell a friend", "Feedback", "Back", "Website", "Review" }) Play.Tap (item);
		var said = Play.output.ToString ();
		Assert.Contains ("Mail to <>: I have a funny iPhone game for you! | ", said);
		Assert.Contains ("2. Android Market:<br>https://market.android.com/details?id=www.normevan.com.badminton", said);
		Assert.Contains ("Mail to <feedback@devteam.example>: 3D Badminton Feedback | Dev Team:", said);
		Assert.Contains ("Web page http://NormeVan.example", said);
		Assert.Contains ("Alert Review me!: Do you like this Game! Please give me 5 star! !(^_^)! -> https://market.android.com/", said);
	}

	[Fact]
	public void EffectsShowAsThePlayGoesOn () {
		Play.Load ();
		var logo = (FX_logoFlash)Scene.system.menu.logo.GetComponent (typeof(FX_logoFlash));
		Assert.True (Play.Watch (1, () => !logo.flash.enabled) && Play.Watch (2, () => logo.flash.enabled));
		Play.Match ("Easy");
		var help = (FX_help)Play.ball.help.GetComponent (typeof(FX_help));
		Assert.True (Play.Watch (2, () => help.mesh.active && help.info.text == "1. Drop spike"));
		Program.Swipe ("ball", new Vector2 (0, 150));
		Assert.False (Play.ball.help.active);
		Assert.True (Play.Watch (2, () => Play.ball.flash.active));
		var court = Engine.objects.First (o => o.tag == "Area").renderer.material;
		Assert.True (Play.Watch (2, () => court.color.r < 0.5f));
		Assert.True (Play.Watch (2, () => court.color.r == 1));
		Assert.True (Scene.system.menu.messageRoot.active);
		Assert.True (Play.Watch (3, () => !Scene.system.menu.messageRoot.active));
	}

	[Fact]
	public void ShootPowerAndStarAnimateWhenCalled () {
		Play.Load ();
		// The bare object has no scene wiring, so MR is set by hand. StartCoroutine runs scale at
		// once up to its first yield, and the engine then resumes it on later frames, or after a
		// WaitForSeconds has elapsed.
		var power = new GameObject ("power").AddComponent<FX_shootPower> ();
		power.MR = power.gameObject.AddComponent<MeshRenderer> ();
		power.StartCoroutine (power.scale (0.5f));
		Engine.Play (1);
		Assert.True (power.MR.material.color.a <= 0 && power.transform.localScale.x > 5);
		var star = new GameObject ("star").AddComponent<BM_star> ();
		star.mat = star.gameObject.AddComponent<MeshRenderer> ();
		star.StartCoroutine (star.hide (1, Play.ball.transform));
		// Materials in the Render stub start white, so hide's first step, already run by
		// StartCoroutine, has not yet changed the colour.
		Assert.Equal (Color.white, star.mat.material.color);
		Engine.Play (1.2f);
		Assert.Equal (-5, star.transform.position.y);
		Assert.Equal (0, star.transform.localScale.x, 3);
	}
}
