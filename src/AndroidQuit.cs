/*
 * Maps the Android back key (KeyCode.Escape) to navigation, checked every frame. On the boot
 * scene, or on issue select with no popup open, it quits the app. Otherwise an open popup is
 * closed through its back or X handler, and with no popup the top menu's back action runs.
 * Main.comp is read only once Boot.instance is null.
 */
using UnityEngine;

public class AndroidQuit : MonoBehaviour
{
	public static bool morePressed = false;
	void Start()
	{
		morePressed = false;
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if( Boot.instance != null )
			{
				Debug.Log( "QUIT BUTTON SHOWN" );
				Application.Quit();
			}
			else if( Main.comp.IssueSelect2.activeSelf )
			{
				if( Popup.comp.isPopupActive() )
				{
					if( Popup.comp.seeIfBackButtonAvailable() )
					{
						ButtonPresses.comp.menuBackButtonPressed();
					}
					else
					{
						ButtonPresses.comp.menuXButtonPressed();
					}
				}
				else
				{
					Debug.Log( "QUIT BUTTON SHOWN" );
					Application.Quit();
				}
			}
			else
			{
				if( Popup.comp.isPopupActive() )
				{
					Popup.popuplist id = Popup.comp.getCurrentPopupID();
					// A completed-issue popup sets backToIssueSelectFlag to 1 and calls
					// backPressed(false) instead of going through the back or X button handlers.
					if( id == Popup.popuplist.POPUP_COMPLETED_ISSUE )
					{
						Main.comp.backToIssueSelectFlag = 1;
						Popup.comp.backPressed( false );
					}
					else
					{
						
						if( Popup.comp.seeIfBackButtonAvailable() )
						{
							ButtonPresses.comp.menuBackButtonPressed();
						}
						else
						{
							ButtonPresses.comp.menuXButtonPressed();
						}
					}
					
				}
				else
				{
					ButtonPresses.comp.BackButtonTopMenu();
				}
			}
		}
	}
	
	void OnDestroy()
	{
		Debug.Log( "QUIT BUTTON DESTROY" );
	}
	
	private void alertButtonClickedEvent(string positiveButton)
	{
		Debug.Log("alertButtonClickedEvent " + positiveButton);
		// Quits only when the button label matches the localized "okMess" text, ignoring case, and
		// cancels local notifications first.
		if(string.Compare(positiveButton, Supersonic.TextHandler.GetString("okMess"), true) == 0)
		{
			LocalNotifications.instance.CancelAll();
			Application.Quit();
		}
	}
	void OnApplicationQuit()
	{
		Debug.Log( "QUIT OnApplicationQuit " );
	}
}
