// Stand-in for the Audience Network SDK's settings bridge (IAdSettingsBridge and its Android
// implementation), which src/AudienceNetwork/AdSettings.cs names; the Android bridge calls the Java
// AdSettings class through the AndroidJavaClass stand-in.
using UnityEngine;

namespace AudienceNetwork
{
	public interface IAdSettingsBridge
	{
		void addTestDevice(string deviceID);
		void setUrlPrefix(string urlPrefix);
	}

	public class AdSettingsBridgeAndroid : IAdSettingsBridge
	{
		public void addTestDevice(string deviceID)
		{
			new AndroidJavaClass("com.facebook.ads.AdSettings").CallStatic("addTestDevice", deviceID);
		}

		public void setUrlPrefix(string urlPrefix)
		{
			new AndroidJavaClass("com.facebook.ads.AdSettings").CallStatic("setUrlPrefix", urlPrefix);
		}
	}
}
