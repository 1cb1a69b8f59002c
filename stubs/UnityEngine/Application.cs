// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts run here:
// the application, the device, resources and the web form. This machine stands in for the phone;
// the game's web server is not rebuilt: WWW sends nothing and prints what it would post.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { IPhonePlayer, Android }

	public class Application {
		internal static bool quitting;
		public static string dataPath { get { return System.AppContext.BaseDirectory; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// ends the frame loop; then the behaviours get OnApplicationQuit
		public static void Quit () { quitting = true; }
	}

	public class SystemInfo {
		public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
	}

	public class TextAsset : Object {
		public string text;
	}

	// the file of that name, any extension, in the Resources folder beside the program
	public class Resources {
		public static Object Load (string path, System.Type type) {
			foreach (var file in Directory.GetFiles (Path.Combine (System.AppContext.BaseDirectory, "Resources"), path + ".*"))
				return new TextAsset { name = path, text = File.ReadAllText (file) };
			return null;
		}
	}

	public class WWWForm {
		internal List<string> fields = new List<string> ();
		public void AddField (string fieldName, string value) { fields.Add (fieldName + "=" + value); }
		public void AddField (string fieldName, int i) { AddField (fieldName, i.ToString ()); }
	}

	public class WWW {
		public WWW (string url, WWWForm form) { System.Console.WriteLine ("WWW: post to " + url + ": " + string.Join (", ", form.fields)); }
	}
}
