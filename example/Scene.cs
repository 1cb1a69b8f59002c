// The scene that the game's scripts expect, built in code as Unity loads it from the game's scene on the phone:
// the objects that the scripts look up and that their public fields hold. Meshes, textures and sounds are blank placeholders.
// The net is at z = 0, the player's side z < 0, the NPC's z > 0.
using UnityEngine;

public static class Scene {
	/// <summary>
	/// Filled at the end of Load; Program.Look reads its scoreboards, the menu's pause button and
	/// the ball through it, so Look works only after Load.
	/// </summary>
	public static BM_system system;
	/// <summary>
	/// Program.Look counts a text as a menu item when the text's parent has a BoxCollider and that
	/// parent sits directly under this object.
	/// </summary>
	public static GameObject menuRoot;

	/// <summary>
	/// Engine.Clear first empties the object and behaviour lists and reseeds Random with 0, so each
	/// Load gives the same fresh scene. No script code runs here: AddComponent only registers
	/// behaviours, and the first Engine.Step calls OnEnable and Start, so every field set below is
	/// in place before any script reads it.
	/// </summary>
	public static void Load () {
		Engine.Clear ();
		// The aspect is then 5/3, which Camera uses to widen the horizontal view; a point straight
		// ahead of the camera lands at pixel (400, 240).
		Screen.width = 800;		// a phone held sideways
		Screen.height = 480;

		// the NPC first: its Start runs before the system's, which may restore a broken match into it
		var npc = Make ("NPC", null, new Vector3 (0, 0, 4.8f)).AddComponent<BM_AI> ();
		var model = Make ("model", npc.transform, Vector3.zero);
		model.AddComponent<MeshFilter> ();
		model.AddComponent<MeshRenderer> ();
		var racket = Make ("racket", npc.transform, new Vector3 (0, 1.5f, 0.6f));
		racket.tag = "NPC";
		racket.AddComponent<MeshFilter> ();
		racket.AddComponent<MeshRenderer> ();
		// A trigger: Physics.Step reports the ball entering it through OnTriggerEnter and lets it
		// pass instead of stopping it.
		Box (racket, new Vector3 (1, 1, 1)).isTrigger = true;
		// Both fields hold the same array object, so a mesh put into one is seen through the
		// other; the same goes for the textures below.
		npc.modelM = npc.racketM = new[] { new Mesh (), new Mesh () };
		npc.modelT = npc.racketT = Textures (4);
		npc.audioClips = Clip (0.5f);

		// the court: its size, the ground on layer 11 and the net
		var court = Make ("_Area1", null, Vector3.zero);
		var ground = court.AddComponent<MeshRenderer> ();
		// Disabled boxes are left out of Physics' box list, so these two never stop a body or
		// answer a raycast; only their sizes are kept.
		Box (Make ("Front", court.transform, Vector3.zero), new Vector3 (3.05f, 0.1f, 2)).enabled = false;
		Box (Make ("Back_R", court.transform, Vector3.zero), new Vector3 (3.05f, 0.1f, 4.7f)).enabled = false;
		// Each half is 6.7 deep and centred 3.35 from the net, so together they cover z from -6.7
		// to 6.7 and x from -3.05 to 3.05, with their top at y = 0.
		Ground ("Area", new Vector3 (0, -0.05f, -3.35f), new Vector3 (6.1f, 0.1f, 6.7f));
		Ground ("Area", new Vector3 (0, -0.05f, 3.35f), new Vector3 (6.1f, 0.1f, 6.7f));
		// Its top lies at y = -0.001, just under the court's, so a ball falling onto the court
		// crosses an Area first; Physics.Step sorts hits by distance along the move and stops at
		// the first solid box.
		Ground ("OutZone", new Vector3 (0, -0.051f, 0), new Vector3 (40, 0.1f, 40));
		var net = Make ("net", null, new Vector3 (0, 1, 0));
		net.tag = "Net";
		// Centred at y = 1 and 2 high, the trigger spans y from 0 to 2 and z from -0.05 to 0.05.
		Box (net, new Vector3 (6.7f, 2, 0.1f)).isTrigger = true;
		var netAnimation = net.AddComponent<Animation> ();
		// Program.Look reports which of these two clips is playing.
		netAnimation.AddClip ("stop", 1);
		netAnimation.AddClip ("pass", 1);

		// the camera and what moves with it, just past its near plane
		var cam = Make ("Main Camera", null, Vector3.zero);
		// Camera.main finds the camera by this tag, and Program turns world positions into pixels
		// through it.
		cam.tag = "MainCamera";
		var camera = cam.AddComponent<Camera> ();
		camera.nearClipPlane = 0.1f;
		// Objects at this local position hang 0.16 in front of the camera. With the 60 degree
		// field of view the visible half height there is about 0.092 and the half width about
		// 0.154, so with the camera as built the logo at (-0.038, 0.046) shows near pixel (301,
		// 359).
		var near = new Vector3 (0, 0, camera.nearClipPlane + 0.06f);
		var menu = cam.AddComponent<BM_menu> ();
		menu.gameAS = cam.AddComponent<AudioSource> ();
		menu.menuAS = cam.AddComponent<AudioSource> ();
		menu.menuAC = new[] { Clip (0.2f), Clip (0.2f) };
		menu.menuColor = new[] { Color.white, new Color (1, 0.8f, 0.2f), new Color (0.5f, 0.5f, 0.5f), new Color (0.6f, 0.8f, 1) };
		// Each entry is a menu object holding only its name, in the order given here.
		menu.mainMenu = Menu ("Continue", "New Game", "Website", "Review", "Mail");
		menu.gameMenu = Menu ("Easy", "Normal", "Hard", "Expert", "Back");
		menu.pauseMenu = Menu ("Resume", "Website", "Mail", "Quit");
		menu.makeSure = Menu ("Yes", "No");
		menu.mailMenu = Menu ("Tell a friend", "Feedback", "Back");
		menu.moreMenu = Menu ("Mail", "Website", "About", "Back");
		menuRoot = menu.menuRoot = Make ("menuRoot", cam.transform, near);
		menu.pause = Make ("pause", cam.transform, near);
		// Tagged Menu and given a box, so a raycast from the screen can hit it; Program.Look lists
		// it while it is active.
		menu.pause.tag = "Menu";
		menu.pause.AddComponent<MeshRenderer> ();
		Box (menu.pause, new Vector3 (0.03f, 0.03f, 0.004f));
		// The template for menu items: a box with a child label, left at the root and switched off
		// together with its label, so Where, Look and GameObject.Find skip it; Instantiate copies
		// its inactive state along with it.
		menu.listObj = Make ("item", null, Vector3.zero);
		menu.listObj.AddComponent<MeshRenderer> ();
		Box (menu.listObj, new Vector3 (0.05f, 0.012f, 0.004f));
		Text ("label", menu.listObj.transform, Vector3.zero);
		menu.listObj.SetActiveRecursively (false);

		// the logo and the report slide in and out with the menu
		var logo = Make ("logo", menuRoot.transform, new Vector3 (-0.038f, 0.046f, 0)).AddComponent<FX_logoFlash> ();
		logo.flash = Make ("logo flash", logo.transform, Vector3.zero).AddComponent<MeshRenderer> ();
		menu.logo = logo.transform;
		var report = Make ("report", menuRoot.transform, new Vector3 (0.076f, -0.02f, 0)).AddComponent<BM_report> ();
		// Rows 0.008 apart put the nine texts from 0.032 above the report to 0.032 below it, which
		// is also the order Program.Look prints them in, top first.
		var row = new Vector3 (0, 0.008f, 0);
		report.money = Text ("GP", report.transform, row * 4);
		report.useName = Text ("name", report.transform, row * 3);
		report.pointLS = Text ("last rounds", report.transform, row * 2);
		report.timeLS = Text ("last time", report.transform, row);
		report.GPLS = Text ("last point difference", report.transform, Vector3.zero);
		report.winS = Text ("wins", report.transform, row * -1);
		report.matchS = Text ("matches", report.transform, row * -2);
		report.winningS = Text ("win %", report.transform, row * -3);
		report.GDS = Text ("average point difference", report.transform, row * -4);
		menu.report = report.transform;
		menu.mask = Make ("mask", cam.transform, near);
		menu.blackEdge = Make ("blackEdge", menu.mask.transform, Vector3.zero).transform;
		menu.messageRoot = Make ("messageRoot", cam.transform, near + new Vector3 (0, 0.03f, 0));
		menu.messageRoot.AddComponent<MeshRenderer> ();
		menu.message = Text ("message", menu.messageRoot.transform, Vector3.zero);
		menu.messagePaidRoot = Make ("messagePaidRoot", cam.transform, near + new Vector3 (0, 0.03f, 0));
		menu.messagePaidRoot.AddComponent<MeshRenderer> ();
		menu.messagePaid = Text ("messagePaid", menu.messagePaidRoot.transform, Vector3.zero);
		menu.info = Text ("info", cam.transform, near + new Vector3 (0, -0.07f, 0));

		// the ball, its shadow, flash and help pointer
		var ball = Make ("ball", null, new Vector3 (0, -1, 0)).AddComponent<BM_ball> ();
		// Kinematic, so Physics.Step never moves it; its move in a step has no length, so it meets
		// a box only when its position lies inside that box at the physics step.
		ball.gameObject.AddComponent<Rigidbody> ().isKinematic = true;
		// Physics.Step skips a body's own box, so this box only lets rays and other bodies find
		// the ball.
		Box (ball.gameObject, new Vector3 (0.1f, 0.1f, 0.1f));
		ball.shadow = Make ("shadow", null, Vector3.zero).transform;
		ball.audioClips = new[] { Clip (0.2f), Clip (0.2f), Clip (0.3f), Clip (0.3f) };
		ball.audioSource = ball.gameObject.AddComponent<AudioSource> ();
		ball.flash = Make ("ball flash", ball.transform, Vector3.zero);
		var help = Make ("help", null, Vector3.zero).AddComponent<FX_help> ();
		help.mesh = Make ("pointer", help.transform, Vector3.zero);
		help.info = Text ("help", help.transform, new Vector3 (0, 0.5f, 0));
		help.target = cam.transform;
		var helpAnimation = help.gameObject.AddComponent<Animation> ();
		helpAnimation.AddClip ("up", 1);
		helpAnimation.AddClip ("down", 1);
		ball.help = help.gameObject;

		// the system last: it starts the match and the menu
		system = Make ("system", null, Vector3.zero).AddComponent<BM_system> ();
		system.menu = menu;
		system.player = npc;
		system.ball = ball;
		system.report = report;
		system.cam = camera;
		system.ground = ground;
		system.baseTex = Textures (3);
		system.AC = new[] { Clip (1), Clip (2), Clip (1), Clip (1), Clip (0.3f), Clip (0.3f) };
		// The boards stand at z = 9 behind the NPC and z = -10 behind the player; Program.Look
		// reads each serve marker by the sign of its x scale, negative meaning the NPC.
		system.scoreboard = new[] { Scoreboard (new Vector3 (0, 4, 9)), Scoreboard (new Vector3 (0, 4, -10)) };
		system.playerUser = Make ("playerUser", null, new Vector3 (0, 0, -12)).transform;
		system.ribbonObj = Make ("ribbon", null, new Vector3 (0, -10, 0));
		menu.system = ball.system = system;
	}

	/// <summary>
	/// The parent is set while the new object is still at the origin, then localPosition is written
	/// directly, so the given position is relative to the parent, or a world position when the
	/// parent is null.
	/// </summary>
	static GameObject Make (string name, Transform parent, Vector3 localPosition) {
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}
	/// <summary>
	/// The text starts empty, and Program.Look skips empty texts until a script fills them.
	/// </summary>
	static TextMesh Text (string name, Transform parent, Vector3 localPosition) {
		return Make (name, parent, localPosition).AddComponent<TextMesh> ();
	}
	static BoxCollider Box (GameObject go, Vector3 size) {
		var box = go.AddComponent<BoxCollider> ();
		box.size = size;
		return box;
	}
	/// <summary>
	/// The name doubles as the tag, so Area and OutZone objects can be told apart by either.
	/// </summary>
	static void Ground (string tag, Vector3 position, Vector3 size) {
		var go = Make (tag, null, position);
		go.tag = tag;
		go.layer = 11;
		go.AddComponent<MeshRenderer> ();
		Box (go, size);
	}
	static AudioClip Clip (float length) {
		return new AudioClip { length = length };
	}
	static Texture2D[] Textures (int count) {
		var textures = new Texture2D[count];
		for (var i = 0; i < count; i++) textures[i] = new Texture2D ();
		return textures;
	}
	static menu[] Menu (params string[] names) {
		var list = new menu[names.Length];
		for (var i = 0; i < names.Length; i++) list[i] = new menu { name = names[i] };
		return list;
	}
	static BM_scoreboard Scoreboard (Vector3 position) {
		var board = Make ("scoreboard", null, position).AddComponent<BM_scoreboard> ();
		board.timeTM = Text ("time", board.transform, new Vector3 (0, 0.6f, 0));
		board.scoreP = Text ("player score", board.transform, new Vector3 (-1, 0, 0));
		board.scoreN = Text ("NPC score", board.transform, new Vector3 (1, 0, 0));
		board.roundP = Text ("player rounds", board.transform, new Vector3 (-1, -0.6f, 0));
		board.roundN = Text ("NPC rounds", board.transform, new Vector3 (1, -0.6f, 0));
		board.whoTurnT = Make ("serve", board.transform, new Vector3 (0, -1.2f, 0)).transform;
		return board;
	}
}
