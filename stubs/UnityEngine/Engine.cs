// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// game time, yield instructions, and the host's side: the scene's objects, the frame loop,
// the messages to the behaviours and their coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate {
	}

	public class WaitForEndOfFrame {
	}

	public static class Engine {
		public const float frameTime = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		private static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		private static HashSet<MonoBehaviour> awake = new HashSet<MonoBehaviour> ();
		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		private static List<Routine> routines = new List<Routine> ();
		private static int frame;
		private static bool quitSent;
		public static bool running { get { return !Application.quitting; } }

		private class Routine {
			public IEnumerator steps;
			public int frame;
			public float time;
		}

		// an empty scene at time 0
		public static void Clear () {
			objects.Clear ();
			behaviours.Clear ();
			awake.Clear ();
			started.Clear ();
			routines.Clear ();
			frame = 0;
			Time.time = 0;
			Random.generator = new System.Random (0);
			Application.quitting = quitSent = false;
			Input.touches = new Touch[0];
			Input.keyDown = Input.key = Input.keyUp = KeyCode.None;
		}

		// one frame: Start where due, FixedUpdate, the physics step, Update, then the coroutines that are due;
		// once the application quits, OnApplicationQuit instead; false from then on
		public static bool Step () {
			if (!Application.quitting) {
				Time.time = frame * frameTime;
				foreach (var b in behaviours.ToArray ()) if (b.gameObject.active && started.Add (b)) {
					if (!awake.Contains (b)) Enable (b);
					Call (b, "Start");
				}
				Send ("FixedUpdate");
				Physics.Step ();
				Send ("Update");
				foreach (var r in routines.ToArray ()) if (r.frame < frame && r.time <= Time.time) {
					routines.Remove (r);
					Resume (r);
				}
				frame++;
			}
			if (Application.quitting && !quitSent) {
				quitSent = true;
				Send ("OnApplicationQuit");
			}
			return !Application.quitting;
		}

		// play that many seconds, or until the application quits
		public static void Play (float seconds) {
			for (var n = (int)System.Math.Round (seconds / frameTime); n > 0 && Step (); n--) ;
		}

		internal static void Add (Component c) {
			if (c is MonoBehaviour) behaviours.Add ((MonoBehaviour)c);
		}
		internal static void Enable (MonoBehaviour b) {
			awake.Add (b);
			Call (b, "OnEnable");
		}
		internal static IEnumerable<T> Active<T> () where T : Component {
			return objects.Where (go => go.active).SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}

		// runs at once up to the first yield; WaitForSeconds resumes after that much game time, anything else on the next frame
		internal static void StartCoroutine (IEnumerator steps) { Resume (new Routine { steps = steps }); }
		private static void Resume (Routine r) {
			if (!r.steps.MoveNext ()) return;
			var wait = r.steps.Current as WaitForSeconds;
			r.frame = frame;
			r.time = wait != null ? Time.time + wait.seconds : 0;
			routines.Add (r);
		}

		private static void Send (string message) {
			foreach (var b in behaviours.ToArray ()) if (b.gameObject.active && started.Contains (b)) Call (b, message);
		}
		internal static void Send (GameObject go, string message, object value) {
			foreach (var b in go.components.OfType<MonoBehaviour> ().ToArray ()) Call (b, message, value);
		}
		private static void Call (MonoBehaviour b, string message, params object[] args) {
			var method = b.GetType ().GetMethod (message);
			if (method != null) method.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
