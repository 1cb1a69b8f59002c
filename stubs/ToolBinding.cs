// Stand-in for the phone's ToolBinding plug-in (mail composer, alert and browser): each call prints what the phone would show.
public class ToolBinding {
	public static void mailCompose (string to, string subject, string body) { System.Console.WriteLine ("Mail to <" + to + ">: " + subject + " | " + body); }
	public static void openURL (string title, string message, string url) { System.Console.WriteLine ("Alert " + title + ": " + message.Replace ("\n", " ") + " -> " + url); }
	public static void openWeb (string url) { System.Console.WriteLine ("Web page " + url); }
}
