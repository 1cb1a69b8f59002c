// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// renderers, materials, meshes, textures, text meshes, animations and audio as blank placeholders.
// Nothing is drawn and no sound is made.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		private Material mat;
		public Material material { get { return mat ?? (mat = new Material (null)); } set { mat = value; } }
	}

	public class MeshRenderer : Renderer {
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Material (Material source) {
			if (source == null) return;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Mesh : Object {
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class TextMesh : Component {
		public string text;
	}

	// clips with the lengths that the scene gives
	public class Animation : Component {
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		private string playing;
		private float end;
		public AnimationState this [string name] { get { return states[name]; } }
		public void AddClip (string name, float length) { states[name] = new AnimationState { length = length }; }
		public void Play (string name) {
			playing = name;
			end = Time.time + states[name].length;
		}
		public void Stop () { playing = null; }
		public bool IsPlaying (string name) { return playing == name && Time.time < end; }
	}

	public class AnimationState {
		public float length;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public void Play () {}
		public void Stop () {}
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {}
	}
}
