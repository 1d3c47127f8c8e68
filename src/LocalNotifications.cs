/*
 * Tracks one scheduled Android notification at a time, cancelling the previous one before
 * scheduling the next.
 */
using UnityEngine;
using Prime31;

public class LocalNotifications : MonoBehaviour {
	
	private static LocalNotifications m_Instance = null;
	public static LocalNotifications instance {
		get { return m_Instance; }
	}


	/// <summary>
	/// 0 means nothing is tracked; static, so shared across instances.
	/// </summary>
	private static int notificationID = 0;

	void Awake () {

		m_Instance = this;

	}
	
	void Start () {

	}
	
	public void CreateNew(int secondsFromNow, string alertText){

		// Cancel first so the new schedule replaces the tracked one rather than adding to it.
		CancelAll();

		notificationID = EtceteraAndroid.scheduleNotification(secondsFromNow, "Celebrity Nuggets", alertText, alertText, "extradata", -1);
		
	}
	
	public void CancelAll(){

		if(notificationID != 0){

			EtceteraAndroid.cancelNotification(notificationID);
			notificationID = 0;
			
		}

	}



}
