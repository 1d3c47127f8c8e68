/*
 * A Unity behaviour that acts as a control panel page: it prints three app-installed flags as
 * labels, then a column of buttons, each opening one fixed web address or app URL scheme through
 * Application.OpenURL.
 */
using UnityEngine;
using Common.Support;

public class TestApps : MonoBehaviour, Common.Support.IControlPanelDrawer
{
	bool facebook = false;
	bool twitter = false;
	bool wbpc = false;
	public TestApps() : base()
	{
	}
	
	/// <summary>
	/// Explicit interface implementation, so Draw is reachable only through an IControlPanelDrawer
	/// reference; GUILayout.Button is true only on the GUI pass that registers the click, so each
	/// click opens its URL once.
	/// </summary>
	void Common.Support.IControlPanelDrawer.Draw(Rect r)
	{
		float width = 0.5f;
		float height = 0.04f;
		GUILayoutOption[] opts = CP.LO(width, height);
		GUILayout.Label("facebook app installed: " + (facebook), opts);
		GUILayout.Label("twitter app installed: " + (twitter), opts);
		GUILayout.Label("wbpc app installed: " + (wbpc), opts);

		// Each button's caption is built from url before url is reassigned, so the caption always
		// matches the address it opens.
		string url = "fb://profile/311267082219203";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "https://www.facebook.com/ValteRix";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "twitter://user?screen_name=valterix";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "https://twitter.com/ValteRix";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "http://www.youtube.com/watch?v=Adkgoa1Eeug";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "itms-apps://";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "itms-apps://itunes.apple.com/us/app/apple-store/id675077614?mt=8";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "wbpc://";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "fb://profile/1439506892952715";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
		url = "twitter://user?screen_name=racethestig";
		if (GUILayout.Button("Open " + url, opts)) Application.OpenURL(url); 
		
	}
	
	#region Unity Methods

	private void Awake()
	{
	}

	/// <summary>
	/// Returning IEnumerator makes Unity run Start as a coroutine; it waits one frame and then
	/// ends.
	/// </summary>
	System.Collections.IEnumerator Start()
	{
		yield return null;
	}
	
	#endregion

}
