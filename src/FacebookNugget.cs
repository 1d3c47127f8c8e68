/*
 * Shares a link post through the Facebook SDK and reports success through the static
 * postSuccessfulAction callback; it also forwards analytics events as Facebook app events. Start
 * registers the instance and subscribes to the FacebookManager share events, and OnDestroy removes
 * those handlers. Both the ShareLink result handler and the share-dialog success event invoke
 * postSuccessfulAction with true, so a listener may be called from either path.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using System;
using Prime31;
using Supersonic;

public class FacebookNugget : MonoBehaviour {

	/// <summary>
	/// Starts as an empty delegate, so invoking it with no subscribers does nothing.
	/// </summary>
	public static System.Action<bool, string> postSuccessfulAction = delegate { };
	public string completedIssuePictureName = "1.png";

	/// <summary>
	/// Subscribes in Start and unsubscribes in OnDestroy.
	/// </summary>
	void Start()
	{
		m_component = this;

		FacebookManager.shareDialogFailedEvent += OnShareDialogFailed;
		FacebookManager.shareDialogSucceededEvent += OnShareDialogSucceeded;
	}

	void OnDestroy()
	{
		FacebookManager.shareDialogFailedEvent -= OnShareDialogFailed;
		FacebookManager.shareDialogSucceededEvent -= OnShareDialogSucceeded;
	}

	public void Post(string messagetopost) 
	{
		bool sharingAvailable = true;

		string headlineMessage = string.Empty;
		string pictureURL = string.Empty;
		string path = string.Empty;		

		headlineMessage = "Celebrity Nuggets";
		pictureURL = "https://cdn.example/images/"+completedIssuePictureName;
		path = Application.persistentDataPath + "/puzzleImage.png";

		Dictionary<string,object> data;
		data = new Dictionary<string, object> { 
			{ "contentURL", TextHandler.GetString("CNfacebooklinkURLMess") },
			{ "title", headlineMessage },
			{ "imageURL", pictureURL },
			{ "description", messagetopost } 
		}; //if click on picture, it goes to this URL

		
		if(sharingAvailable)
		{
			// Both URL strings are parsed into System.Uri, so a malformed string throws before any
			// share begins.
			FB.ShareLink(new System.Uri(TextHandler.GetString("CNfacebooklinkURLMess")), headlineMessage, messagetopost, new System.Uri(pictureURL), HandleResult);
		}

	}

    /// <summary>
    /// Success is reported only when there is no error, no cancellation and a non-empty RawResult.
    /// A null result, an error, a cancellation and an empty result are all ignored.
    /// </summary>
    protected void HandleResult(IResult result)
    {
        if (result == null) {
            return;
		}

		 // Some platforms return the empty string instead of null.
        if (!string.IsNullOrEmpty(result.Error))
        {
           
        }
        else if (result.Cancelled)
        {
            
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            postSuccessfulAction.Invoke(true, string.Empty);
        }
        else
        {
        }

    }
	
	void OnShareDialogFailed( P31Error error )
	{
	}
	
	
	void OnShareDialogSucceeded( string shareDialogResult )
	{
		postSuccessfulAction.Invoke(true, string.Empty);
	}	


	//flurry replacement
	public void LogEvent(string eventName, FAA.EventParameters eventParams, int tier)
    {       
		Dictionary<string,object> data;
		data = new Dictionary<string, object>(); 
	
        foreach(KeyValuePair<string, string> kvp in eventParams)
        {			
			data.Add(kvp.Key, kvp.Value);
        }
										
		// Both branches make the same call, so every event name is logged with tier as the second
		// argument and the copied parameters.
		if(string.Compare(eventName, "FE_PURCHASE_MADE") == 0)
		{
			FB.LogAppEvent(eventName, tier, data);
		}
		else
		{
			FB.LogAppEvent(eventName, tier, data);
		}
    }//LogEvent
    
	
	
	/// <summary>
	/// Assigned in Start rather than Awake, so comp is null for anything that reads it before this
	/// Start runs.
	/// </summary>
	static FacebookNugget m_component = null;
	public static FacebookNugget comp
	{
		get
		{
			return m_component;
		}
	}
}
