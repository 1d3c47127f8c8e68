using AudienceNetwork.Utility;

namespace AudienceNetwork {
    /// <summary>
    /// Static entry points that forward to the platform bridge.
    /// </summary>
    public class AdSettings {
        /// <summary>
        /// Adds an additional test device ID that will be referenced when you
        /// create ad requests. This helps ensure that tests devices always
        /// receive test ad responses.
        /// </summary>
        public static void AddTestDevice (string deviceID) {
            // On the OSX editor the base bridge does nothing with the ID.
            AdSettingsBridge.Instance.addTestDevice(deviceID);
        }

        public static void SetUrlPrefix (string urlPrefix) {
            AdSettingsBridge.Instance.setUrlPrefix(urlPrefix);
        }
    }

    internal class AdSettingsBridge: IAdSettingsBridge {
        /// <returns>
        /// A platform specific implementation of the IAdSettingsBridge interface.
        /// </returns>
        public static readonly IAdSettingsBridge Instance = createInstance();

        internal AdSettingsBridge () {
        }

        private static IAdSettingsBridge createInstance () {
            // Every platform except the OSX editor gets the Android bridge. Only the OSX editor
            // gets the no-op base class.
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.OSXEditor) {
                return new AdSettingsBridgeAndroid();
            }

            return new AdSettingsBridge();
        }

        /// <summary>
        /// Adds an additional test device ID that will be referenced when you
        /// create ad requests. This helps ensure that tests devices always
        /// receive test ad responses.
        /// </summary>
        public virtual void addTestDevice (string deviceID) {}

        /// <summary>
        /// The base class ignores the prefix.
        /// </summary>
        public virtual void setUrlPrefix (string urlPrefix) {}
    }
}
