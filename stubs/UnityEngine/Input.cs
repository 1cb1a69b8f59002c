// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// touches and keys, which the host sets for each frame.
namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, Mouse0 }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public class Input {
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;
		public static KeyCode key;
		public static KeyCode keyUp;
		private static Vector3 mouse;

		public static int touchCount { get { return touches.Length; } }
		// it follows the first touch, as on phones
		public static Vector3 mousePosition {
			get {
				if (touches.Length > 0) mouse = touches[0].position;
				return mouse;
			}
		}
		/// <summary>
		/// Only one key is held per frame here; Unity reports every key pressed that frame.
		/// </summary>
		public static bool GetKeyDown (KeyCode k) { return k == keyDown; }
		public static bool GetKey (KeyCode k) { return k == key; }
		public static bool GetKeyUp (KeyCode k) { return k == keyUp; }
	}
}
