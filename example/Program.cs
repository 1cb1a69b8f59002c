// The start: the host's part that Unity plays on the phone. It loads the scene, runs the frame loop
// and reads the player's commands from standard input, one a line:
//   wait S              play S seconds (time moves only with the commands)
//   tap NAME | tap X Y  touch and lift on the object named NAME on screen, or at those pixels
//   swipe NAME DX DY    touch NAME, drag DX, DY pixels over 0.1 s, lift
//   back                the phone's back key
//   look                what the screen shows
// The end of input closes the app.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main () {
		try { System.IO.Directory.CreateDirectory ("/sdcard"); }	// this machine stands in for the phone's storage
		catch (Exception) { Console.WriteLine ("/sdcard can't be made: the save and break files won't be kept"); }	// the game goes on as on a phone without one
		Scene.Load ();
		Engine.Play (1);	// the main menu slides in
		string line;
		while (Engine.running && (line = Console.ReadLine ()) != null) Do (line);
		Application.Quit ();
		Engine.Step ();
	}

	public static void Do (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var name = string.Join (" ", words.Skip (1).Take (words.Length - 3));
		float a = 0, b = 0;
		var numbers = words.Length >= 3 && float.TryParse (words[words.Length - 2], out a) && float.TryParse (words[words.Length - 1], out b);
		if (words.Length == 2 && words[0] == "wait" && float.TryParse (words[1], out a)) Engine.Play (a);
		else if (words.Length == 1 && words[0] == "back") Back ();
		else if (words.Length == 1 && words[0] == "look") Look ();
		else if (words.Length == 3 && words[0] == "tap" && numbers) Tap (new Vector2 (a, b));
		else if (words.Length >= 2 && words[0] == "tap") Tap (string.Join (" ", words.Skip (1)));
		else if (words.Length >= 4 && words[0] == "swipe" && numbers) Swipe (name, new Vector2 (a, b));
		else if (words.Length > 0) Console.WriteLine ("commands: wait S | tap NAME | tap X Y | swipe NAME DX DY | back | look");
	}

	// where the camera shows the active object of that name, if it is on screen
	public static Vector2? Where (string name) {
		foreach (var go in Engine.objects) {
			if (!go.active || go.name != name) continue;
			var p = ScreenPoint (go.transform);
			if (OnScreen (p)) return p;
		}
		Console.WriteLine ("no " + name + " on screen");
		return null;
	}
	static bool OnScreen (Vector3 p) {
		return p.z > 0 && p.x > -1 && p.x < Screen.width + 1 && p.y > -1 && p.y < Screen.height + 1;
	}

	public static void Tap (string name) {
		var p = Where (name);
		if (p != null) Tap (p.Value);
	}
	public static void Tap (Vector2 p) {
		Touch (TouchPhase.Began, p);
		Touch (TouchPhase.Ended, p);
	}
	public static void Swipe (string name, Vector2 by) {
		var p = Where (name);
		if (p != null) Swipe (p.Value, by, 5);
	}
	// touch, drag over that many frames, lift
	public static void Swipe (Vector2 from, Vector2 by, int frames) {
		Touch (TouchPhase.Began, from);
		for (var i = 1; i <= frames; i++) Touch (TouchPhase.Moved, from + by * ((float)i / frames));
		Touch (TouchPhase.Ended, from + by);
	}
	static void Touch (TouchPhase phase, Vector2 p) {
		Input.touches = new[] { new Touch { phase = phase, position = p } };
		Engine.Step ();
		Input.touches = new Touch[0];
	}
	public static void Back () {
		Input.keyDown = KeyCode.Escape;
		Engine.Step ();
		Input.keyDown = KeyCode.None;
	}

	// the texts in view, top to bottom, locked menu items marked; the serve markers, the net's clip, the pause button and the ball above ground
	public static void Look () {
		var seen = new List<(Vector3 at, string what)> ();
		foreach (var go in Engine.objects) {
			var text = (TextMesh)go.GetComponent (typeof(TextMesh));
			if (!go.active || !text || string.IsNullOrEmpty (text.text)) continue;
			var item = go.transform.parent;
			var what = item && item.parent == Scene.menuRoot.transform && item.GetComponent (typeof(BoxCollider)) ? "menu: " + text.text + (item.tag == "Menu" ? "" : " (locked)") : go.name + ": " + text.text;
			seen.Add ((ScreenPoint (go.transform), what));
		}
		foreach (var board in Scene.system.scoreboard)
			seen.Add ((ScreenPoint (board.whoTurnT), "serve: " + (board.whoTurnT.localScale.x < 0 ? "NPC" : "player")));
		var net = GameObject.Find ("net");
		foreach (var clip in new[] { "stop", "pass" })
			if (((Animation)net.GetComponent (typeof(Animation))).IsPlaying (clip)) seen.Add ((ScreenPoint (net.transform), "net: " + clip));
		if (Scene.system.menu.pause.active) seen.Add ((ScreenPoint (Scene.system.menu.pause.transform), "pause"));
		var ball = Scene.system.ball.transform.position;
		if (ball.y >= 0) seen.Add ((ScreenPoint (Scene.system.ball.transform), "ball at " + ball.x.ToString ("F1") + ", " + ball.y.ToString ("F1") + ", " + ball.z.ToString ("F1")));
		foreach (var s in seen.Where (s => OnScreen (s.at)).OrderByDescending (s => (int)s.at.y).ThenBy (s => s.at.x))
			Console.WriteLine ("[" + (int)s.at.x + ", " + (int)s.at.y + "] " + s.what);
	}
	static Vector3 ScreenPoint (Transform t) {
		return Camera.main.WorldToScreenPoint (t.position);
	}
}
