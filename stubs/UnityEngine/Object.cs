// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// objects, game objects, components, behaviours and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// a null object tests false, as in Unity
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null); }
		/// <summary>
		/// Only a null reference compares equal to null in this stub, unlike Unity, where a
		/// destroyed object does too.
		/// </summary>
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !ReferenceEquals (a, b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		/// <summary>
		/// This stub accepts only GameObject originals and keeps the original's name, unlike Unity,
		/// which also clones components and adds "(Clone)" to the name.
		/// </summary>
		public static Object Instantiate (Object original) { return ((GameObject)original).Clone (); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var go = ((GameObject)original).Clone ();
			go.transform.position = position;
			go.transform.rotation = new N.Quaternion (rotation.x, rotation.y, rotation.z, rotation.w);
			return go;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		private bool isActive = true;

		public GameObject (string name) {
			this.name = name;
			transform = (Transform)AddComponent (typeof(Transform));
			Engine.objects.Add (this);
		}

		// turning an object on calls OnEnable on its behaviours
		public bool active {
			get { return isActive; }
			// Switching an object off calls nothing here, unlike Unity, which sends OnDisable to
			// its behaviours; only switching it on calls OnEnable.
			set {
				if (isActive == value) return;
				isActive = value;
				if (value) foreach (var c in components.ToArray ()) if (c is MonoBehaviour) Engine.Enable ((MonoBehaviour)c);
			}
		}
		public void SetActiveRecursively (bool state) {
			active = state;
			foreach (var child in transform.children.ToArray ()) child.gameObject.SetActiveRecursively (state);
		}

		public Component GetComponent (System.Type type) { return components.Find (type.IsInstanceOfType); }
		public Renderer renderer { get { return (Renderer)GetComponent (typeof(Renderer)); } }

		public Component AddComponent (System.Type type) {
			var c = (Component)System.Activator.CreateInstance (type);
			Attach (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		private void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			Engine.Add (c);
		}

		// by name, or by a "parent/child" path
		public static GameObject Find (string name) {
			var path = name.Split ('/');
			foreach (var go in Engine.objects) {
				if (!go.active || go.name != path[0]) continue;
				var t = go.transform;
				for (var i = 1; t && i < path.Length; i++) t = t.Find (path[i]);
				if (t) return t.gameObject;
			}
			return null;
		}

		// a copy with its components and children
		internal GameObject Clone () {
			var go = new GameObject (name) { tag = tag, layer = layer, isActive = isActive };
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (var c in components) {
				if (c == transform) continue;
				var copy = c.Copy ();
				if (copy is Renderer) ((Renderer)copy).material = new Material (((Renderer)c).material);
				go.Attach (copy);
			}
			foreach (var child in transform.children) child.gameObject.Clone ().transform.SetParent (go.transform, false);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Component GetComponent (System.Type type) { return gameObject.GetComponent (type); }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent (typeof(Rigidbody)); } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return (Animation)GetComponent (typeof(Animation)); } }
		public Camera camera { get { return (Camera)GetComponent (typeof(Camera)); } }
		internal Component Copy () { return (Component)MemberwiseClone (); }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (routine); }
		public void StartCoroutine_Auto (IEnumerator routine) { Engine.StartCoroutine (routine); }
	}

	// local position, rotation and scale; world values follow the parent chain
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal N.Quaternion localRotation = N.Quaternion.Identity;
		internal List<Transform> children = new List<Transform> ();
		private Transform parentT;

		internal N.Matrix4x4 world {
			get {
				var m = N.Matrix4x4.CreateScale (localScale.v) * N.Matrix4x4.CreateFromQuaternion (localRotation) * N.Matrix4x4.CreateTranslation (localPosition.v);
				return parentT ? m * parentT.world : m;
			}
		}
		internal N.Quaternion rotation {
			get { return parentT ? parentT.rotation * localRotation : localRotation; }
			set { localRotation = parentT ? N.Quaternion.Inverse (parentT.rotation) * value : value; }
		}
		public Vector3 position {
			get { return new Vector3 (world.Translation); }
			set {
				N.Matrix4x4 inverse;
				localPosition = parentT && N.Matrix4x4.Invert (parentT.world, out inverse) ? new Vector3 (N.Vector3.Transform (value.v, inverse)) : value;
			}
		}
		public Vector3 eulerAngles { get { return Euler (rotation); } set { rotation = Euler (value); } }
		public Vector3 localEulerAngles { get { return Euler (localRotation); } set { localRotation = Euler (value); } }

		// the world keeps the object where it is, as in Unity
		public Transform parent { get { return parentT; } set { SetParent (value, true); } }
		internal void SetParent (Transform p, bool keepWorld) {
			var pos = position;
			var rot = rotation;
			if (parentT) parentT.children.Remove (this);
			parentT = p;
			if (p) p.children.Add (this);
			if (!keepWorld) return;
			position = pos;
			rotation = rot;
		}
		/// <summary>
		/// Only a direct child with exactly that name is found in this stub, unlike Unity, where
		/// the name may be a slash-separated path through descendants.
		/// </summary>
		public Transform Find (string name) { return children.Find (c => c.name == name); }
		public Transform GetChild (int index) { return children[index]; }

		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 target) {
			var forward = target.v - position.v;
			if (forward.LengthSquared () == 0) return;
			forward = N.Vector3.Normalize (forward);
			var right = N.Vector3.Cross (N.Vector3.UnitY, forward);
			right = right.LengthSquared () > 1e-12f ? N.Vector3.Normalize (right) : N.Vector3.UnitX;
			var up = N.Vector3.Cross (forward, right);
			rotation = N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, forward.X, forward.Y, forward.Z, 0, 0, 0, 0, 1));
		}
		public Vector3 TransformDirection (Vector3 direction) { return new Vector3 (N.Vector3.Transform (direction.v, rotation)); }

		// Unity's Euler angles in degrees: z, then x, then y
		private static N.Quaternion Euler (Vector3 e) {
			const float rad = (float)(System.Math.PI / 180);
			return N.Quaternion.CreateFromYawPitchRoll (e.y * rad, e.x * rad, e.z * rad);
		}
		private static Vector3 Euler (N.Quaternion q) {
			var m = N.Matrix4x4.CreateFromQuaternion (q);
			double x = System.Math.Asin (System.Math.Clamp (-m.M32, -1, 1)), y, z = 0;
			if (System.Math.Abs (m.M32) < 0.9999f) {
				y = System.Math.Atan2 (m.M31, m.M33);
				z = System.Math.Atan2 (m.M12, m.M22);
			} else y = System.Math.Atan2 (-m.M13, m.M11);
			return new Vector3 (Degrees (x), Degrees (y), Degrees (z));
		}
		private static float Degrees (double radians) { return (float)((radians * 180 / System.Math.PI + 360) % 360); }
	}
}
