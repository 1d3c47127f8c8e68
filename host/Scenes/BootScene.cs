// The Boot scene: the boot screen (Boot with its three backgrounds and the Play button), DataDownload, the
// back-key handler, and a ButtonPresses on the Play button (the Main scene's objects cannot be linked from here).
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class BootScene
{
	public static void Build()
	{
		// The boot screen lies over the Main scene until Play destroys it.
		var boot = Obj("Boot");
		var layer = Add<HostLayer>(boot);
		layer.sortOrder = 10;
		layer.blocks = true;
		layer.hides = true;
		var b = Add<Boot>(boot);
		b._2_3 = Img(boot, "_2_3", "_2_3").gameObject;
		b._3_4 = Img(boot, "_3_4", "_3_4").gameObject;
		b._9_16 = Img(boot, "_9_16", "_9_16").gameObject;

		var play = Obj("PlayButton", boot);
		var presses = Add<ButtonPresses>(play);
		Btn(play, presses.startPressed);
		Label(play, "PlayButtonLabel", "PLAY");
		b.PlayButton = play;

		var dl = Add<DataDownload>(Obj("DataDownload"));
		string url = GameHost.options.dataUrl;
		if (!string.IsNullOrEmpty(url))
		{
			if (!url.EndsWith("/")) url += "/";
			dl.liveURL = url;
			dl.testURL = url;
		}

		// Not on Boot's object, which Play destroys: the back key must work at Boot and after it.
		Add<AndroidQuit>(Obj("AndroidQuit"));
	}
}
