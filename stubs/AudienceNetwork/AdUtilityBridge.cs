// Stand-in for the Audience Network SDK's utility bridge (IAdUtilityBridge and its Android
// implementation), which src/AudienceNetwork/Utility/AdUtility.cs names; the Android bridge reads the
// display metrics through the AndroidJavaClass stand-in (which answers defaults: no device here).
using UnityEngine;

namespace AudienceNetwork.Utility
{
	public interface IAdUtilityBridge
	{
		double deviceWidth();
		double deviceHeight();
		double width();
		double height();
		double convert(double deviceSize);
		void prepare();
	}

	public class AdUtilityBridgeAndroid : IAdUtilityBridge
	{
		static AndroidJavaObject displayMetrics()
		{
			AndroidJavaObject resources = new AndroidJavaClass("android.content.res.Resources").CallStatic<AndroidJavaObject>("getSystem");
			return resources != null ? resources.Call<AndroidJavaObject>("getDisplayMetrics") : null;
		}

		public double deviceWidth()
		{
			AndroidJavaObject metrics = displayMetrics();
			return metrics != null ? metrics.Get<int>("widthPixels") : 0;
		}

		public double deviceHeight()
		{
			AndroidJavaObject metrics = displayMetrics();
			return metrics != null ? metrics.Get<int>("heightPixels") : 0;
		}

		public double width()
		{
			return convert(deviceWidth());
		}

		public double height()
		{
			return convert(deviceHeight());
		}

		/// <summary>Pixels to density-independent pixels.</summary>
		public double convert(double deviceSize)
		{
			AndroidJavaObject metrics = displayMetrics();
			float density = metrics != null ? metrics.Get<float>("density") : 0;
			return density > 0 ? deviceSize / density : deviceSize;
		}

		public void prepare()
		{
		}
	}
}
