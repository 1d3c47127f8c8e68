/*
 * Answers screen-size queries and a prepare step through one bridge chosen when the class is first
 * used. On any platform other than the macOS editor it is the Android bridge; otherwise the base
 * class returns fixed sizes. AdUtility's static methods only forward to that instance.
 */
namespace AudienceNetwork.Utility {
    public class AdUtility {
        internal static double width () {
            return AdUtilityBridge.Instance.width();
        }

        internal static double height () {
            return AdUtilityBridge.Instance.height();
        }

        internal static double convert (double deviceSize) {
            return AdUtilityBridge.Instance.convert(deviceSize);
        }

        internal static void prepare () {
            AdUtilityBridge.Instance.prepare();
        }
    }

    internal class AdUtilityBridge: IAdUtilityBridge {
        /// <returns>
        /// A platform specific implementation of the IAdUtilityBridge interface.
        /// </returns>
        public static readonly IAdUtilityBridge Instance = createInstance();

        internal AdUtilityBridge () {
        }

        private static IAdUtilityBridge createInstance () {
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.OSXEditor) {
                return new AdUtilityBridgeAndroid();
            }

            return new AdUtilityBridge();
        }

        public virtual double deviceWidth () {
            return 2208;
        }

        public virtual double deviceHeight () {
            return 1242;
        }

        public virtual double width () {
            return 1104;
        }

        public virtual double height () {
            return 621;
        }

        /// <summary>
        /// Ignores its argument and always returns 2, which matches deviceWidth 2208 divided by
        /// width 1104.
        /// </summary>
        public virtual double convert (double deviceSize) {
            return 2;
        }

        public virtual void prepare () {}
    }
}
