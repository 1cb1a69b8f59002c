// Stand-in for the AdMob Android plug-in (an ad service is not rebuilt): each call prints what the phone would do.
public enum AdMobAndroidAd { BANNER }

public class AdMobAndroid {
	// this machine stands in for a phone of screen density 1
	public static float getScreenDensity () { return 1; }
	public static void init (string publisherId) { System.Console.WriteLine ("AdMob: init with publisher " + publisherId); }
	public static void createBanner (AdMobAndroidAd type, float x, float y) { System.Console.WriteLine ("AdMob: " + type + " placed at " + x + ", " + y); }
	public static void request () { System.Console.WriteLine ("AdMob: ad requested"); }
	public static void hideBanner (bool hide) { System.Console.WriteLine ("AdMob: banner " + (hide ? "hidden" : "shown")); }
}
