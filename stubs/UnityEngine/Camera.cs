// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// the screen and one perspective camera.
using N = System.Numerics;

namespace UnityEngine {
	// set by the host before the scripts are created
	public class Screen {
		public static int width;
		public static int height;
	}

	public class Camera : Component {
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60;

		// the active camera tagged MainCamera
		public static Camera main {
			get {
				foreach (var c in Engine.Active<Camera> ()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		private float tan { get { return (float)System.Math.Tan (fieldOfView * System.Math.PI / 360); } }
		private float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint (Vector3 position) {
			var p = N.Vector3.Transform ((position - transform.position).v, N.Quaternion.Inverse (transform.rotation));
			return new Vector3 ((p.X / (p.Z * tan * aspect) + 1) * Screen.width / 2, (p.Y / (p.Z * tan) + 1) * Screen.height / 2, p.Z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 position) { return transform.position + Through (position) * position.z; }
		public Ray ScreenPointToRay (Vector3 position) { return new Ray (transform.position, new Vector3 (N.Vector3.Normalize (Through (position).v))); }

		// the world direction through a screen point, one unit deep
		private Vector3 Through (Vector3 position) {
			var p = new Vector3 ((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			return transform.TransformDirection (p);
		}
	}
}
