using System.Text;

using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Common.Support
{
	public class UnitySystemInfoControlPanel : MonoBehaviour, IControlPanelDrawer, IControlPanelEventHandler
	{
		#region IControlPanelEventHandler implementation

		string staticInfoString;

		void IControlPanelEventHandler.OnEvent (ControlPanelEvent e)
		{
			if (e == ControlPanelEvent.Shown)
			{
				// Work out some stuff we don't want to do every frame.
				StringBuilder sb = new StringBuilder ();

				sb.AppendFormat ("deviceModel={0}\n", SystemInfo.deviceModel);
				sb.AppendFormat ("deviceName={0}\n", SystemInfo.deviceName);
				sb.AppendFormat ("deviceType={0}\n", SystemInfo.deviceType);
				sb.AppendFormat ("deviceUniqueIdentifier={0}\n", SystemInfo.deviceUniqueIdentifier);
				sb.AppendFormat ("graphicsDeviceID={0}\n", SystemInfo.graphicsDeviceID);
				sb.AppendFormat ("graphicsDeviceName={0}\n", SystemInfo.graphicsDeviceName);
				sb.AppendFormat ("graphicsDeviceVendor={0}\n", SystemInfo.graphicsDeviceVendor);
				sb.AppendFormat ("graphicsDeviceVendorID={0}\n", SystemInfo.graphicsDeviceVendorID);
				sb.AppendFormat ("graphicsDeviceVersion={0}\n", SystemInfo.graphicsDeviceVersion);
				sb.AppendFormat ("graphicsMemorySize={0}\n", SystemInfo.graphicsMemorySize);
				sb.AppendFormat ("graphicsShaderLevel={0}\n", SystemInfo.graphicsShaderLevel);
				sb.AppendFormat ("maxTextureSize={0}\n", SystemInfo.maxTextureSize);
				sb.AppendFormat ("npotSupport={0}\n", SystemInfo.npotSupport);
				sb.AppendFormat ("operatingSystem={0}\n", SystemInfo.operatingSystem);
				sb.AppendFormat ("processorCount={0}\n", SystemInfo.processorCount);
				sb.AppendFormat ("processorType={0}\n", SystemInfo.processorType);
				sb.AppendFormat ("supportedRenderTargetCount={0}\n", SystemInfo.supportedRenderTargetCount);
				sb.AppendFormat ("supports3DTextures={0}\n", SystemInfo.supports3DTextures);
				sb.AppendFormat ("supportsAccelerometer={0}\n", SystemInfo.supportsAccelerometer);
				sb.AppendFormat ("supportsComputeShaders={0}\n", SystemInfo.supportsComputeShaders);
				sb.AppendFormat ("supportsGyroscope={0}\n", SystemInfo.supportsGyroscope);
				sb.AppendFormat ("supportsImageEffects={0}\n", SystemInfo.supportsImageEffects);
				sb.AppendFormat ("supportsInstancing={0}\n", SystemInfo.supportsInstancing);
				sb.AppendFormat ("supportsLocationService={0}\n", SystemInfo.supportsLocationService);
				sb.AppendFormat ("supportsRenderTextures={0}\n", SystemInfo.supportsRenderTextures);
				sb.AppendFormat ("supportsRenderToCubemap={0}\n", SystemInfo.supportsRenderToCubemap);
				sb.AppendFormat ("supportsShadows={0}\n", SystemInfo.supportsShadows);
				sb.AppendFormat ("supportsSparseTextures={0}\n", SystemInfo.supportsSparseTextures);
				sb.AppendFormat ("supportsStencil={0}\n", SystemInfo.supportsStencil);
				sb.AppendFormat ("supportsVibration={0}\n", SystemInfo.supportsVibration);
				sb.AppendFormat ("systemMemorySize={0}Mb\n", SystemInfo.systemMemorySize);

				sb.AppendLine ();

				sb.AppendLine ("[SupportsRenderTextureFormat]");

				// This code is based on Unity Technologie's RenderTextureFormat documentation.
				// http://docs.unity3d.com/ScriptReference/RenderTextureFormat.htm

				sb.AppendFormat ("ARGB1555:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.ARGB1555));
				sb.AppendFormat ("ARGB32:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.ARGB32));
				sb.AppendFormat ("ARGB4444:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.ARGB4444));
				sb.AppendFormat ("ARGBFloat:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.ARGBFloat));
				sb.AppendFormat ("ARGBHalf:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.ARGBHalf));
				sb.AppendFormat ("ARGBInt:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.ARGBInt));
				sb.AppendFormat ("Default:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.Default));
				sb.AppendFormat ("DefaultHDR:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.DefaultHDR));
				sb.AppendFormat ("Depth:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.Depth));
				sb.AppendFormat ("R8:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.R8));
				sb.AppendFormat ("RFloat:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.RFloat));
				sb.AppendFormat ("RGB565:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.RGB565));
				sb.AppendFormat ("RGFloat:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.RGFloat));
				sb.AppendFormat ("RGHalf:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.RGHalf));
				sb.AppendFormat ("RGInt:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.RGInt));
				sb.AppendFormat ("RHalf:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.RHalf));
				sb.AppendFormat ("RInt:{0}\n", SystemInfo.SupportsRenderTextureFormat (RenderTextureFormat.RInt));

				staticInfoString = sb.ToString ();
			}
		}
		#endregion

		#region IControlPanelDrawer implementation

		void IControlPanelDrawer.Draw (Rect r)
		{
			GUILayout.Box (staticInfoString, CP.LO (0.99f, 0.99f));
		}

		#endregion
	}
}
