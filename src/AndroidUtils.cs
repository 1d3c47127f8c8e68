/*
 * Holds static build settings and flags shared across the game, plus a helper that finds the
 * Android expansion-file (obb) folder through the Java android.os.Environment class.
 */
using UnityEngine;

public static class AndroidUtils {

	public static string bundleid = "com.valterix.nuggets";

	public static string licenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	public static string version = "1.0";
	public static bool fromBoot = true;
	
	public static bool isAmazonBuild = false;
	public static bool fromLBorAchievements = false;
	
	public static bool fbInitForLowSpecKindle = false;
	
	private static AndroidJavaClass Environment = new AndroidJavaClass("android.os.Environment");
	private const string Environment_MEDIA_MOUNTED = "mounted";
	
	public static bool getLowSpecKindle()
	{
		return false;
	}

	public static string GetExpansionFilePath()
	{
		// Get path to app's external storage
		string state = Environment.CallStatic<string>("getExternalStorageState");
		// Returns null when external storage is not mounted, so callers must handle a missing
		// path. Otherwise a storage root of /sdcard gives /sdcard/Android/obb.
		if( state != Environment_MEDIA_MOUNTED )
		{
			return null;
		}
		
		// The using block disposes the Java file reference once its path has been read.
		using( AndroidJavaObject file = Environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory") )
		{
			string filepath = file.Call<string>("getPath");
			return filepath + "/Android/obb";
		}	
	}

}
