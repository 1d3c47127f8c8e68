using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Common
{
	/// <summary>
	/// Android-specific Unity Ads code.
	/// </summary>
	public class AndroidUAds : UAdsSystem
	{
		//
		//	UAdsSystem Public Interface
		//

		public override void Init (Action<bool> onCompletionAction)
		{
			INIT_BEGIN ();
			Advertisement.Initialize (config.gameId, config.testMode);
			StartCoroutine (WaitForInit (onCompletionAction));
		}

		public override bool IsReady (string placement)
		{
			return isInitialised && Advertisement.IsReady (placement);
		}

		public override bool Show (string placement, Action<bool> onCompletionAction)
		{
			// One video at a time; only a view watched to the end counts as finished.
			if (!isShowing && IsReady (placement))
			{
				SHOW_BEGIN (placement);

				ShowOptions options = new ShowOptions ();
				options.resultCallback = delegate (ShowResult result)
				{
					SHOW_END (placement, result == ShowResult.Finished, onCompletionAction);
				};

				Advertisement.Show (placement, options);

				return true;
			}

			return false;
		}

		//
		//	AndroidUAds Private Interface
		//

		private IEnumerator WaitForInit (Action<bool> onCompletionAction)
		{
			while (!Advertisement.isInitialized)
			{
				yield return null;
			}

			INIT_END (true, onCompletionAction);
		}
	}
}
