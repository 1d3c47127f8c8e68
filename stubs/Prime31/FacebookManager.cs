// Stand-in for the Prime31 social plugin's FacebookManager: the share-dialog events FacebookNugget
// subscribes to. Declared only; nothing raises them (sharing goes through Facebook.Unity's FB.ShareLink).
using System;

namespace Prime31
{
	public static class FacebookManager
	{
		public static event Action<P31Error> shareDialogFailedEvent;
		public static event Action<string> shareDialogSucceededEvent;
	}
}
