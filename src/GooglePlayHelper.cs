/*
 * Shared sign-in status flags; ShowGooglePlayPopup only clears AndroidUtils.fromBoot.
 */
using UnityEngine;


public static class GooglePlayHelper
{

	public static bool fromPopupSignIn = false;

	public static bool signInError = false;
	public static string signInErrorStr = string.Empty;

	static public void ShowGooglePlayPopup()
	{
		AndroidUtils.fromBoot=false;

	}

}
