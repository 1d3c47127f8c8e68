// The developer scenes: the control panel bench (ControlPanel), the 3x3 picture grid (CelebPanels), the colour
// presets check (Presets), the log stress test (LogTest), built from the components made for them, and the
// toolbox's short example (Toolbox).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class DevScenes
{
	/// The scenes by name, as the host registers them and lets options.scene choose one.
	public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
	{
		{ "ControlPanel", ControlPanel }, { "CelebPanels", CelebPanels }, { "Presets", Presets }, { "LogTest", LogTest },
		{ "Toolbox", Toolbox },
	};

	/// The control panel with its drawers: the apps list, the system information and the PNG bench.
	static void ControlPanel()
	{
		Add<TestControlPanel>(Obj("TestControlPanel"));
		Add<TestApps>(Obj("TestApps"));
		Add<Common.Support.UnitySystemInfoControlPanel>(Obj("UnitySystemInfoControlPanel"));
		Add<DownloadPNG>(Obj("DownloadPNG"));
	}

	/// The grid: CelebPanels lays out nine copies of the panel prefab on the foreground; a tap on a panel
	/// shows its picture (bundled, cached or downloaded) and the next frees it.
	static void CelebPanels()
	{
		var root = Obj("CelebPanels");
		var grid = Add<global::CelebPanels>(root);
		var foreground = Obj("Foreground", root);
		Add<CanvasGroup>(foreground);
		grid.foreground = foreground.GetComponent<RectTransform>();

		// The prefab: kept under an inactive holder, as an asset is not in the scene.
		var prefabs = Obj("Prefabs", null, false);
		var tpl = Obj("CelebPanel", prefabs);
		var panel = Add<CelebPanel>(tpl);
		Img(tpl, "CelebPanel");
		panel.button = Btn(tpl, null);
		Add<PanelButton>(tpl);
		panel.text = Label(tpl, "text", "");
		panel.loading = Img(tpl, "loading", "loading");
		panel.picture = Obj("picture", tpl);
		grid.prefab = panel;

		Add<SpriteLibrary>(Obj("SpriteLibrary"));
		var textures = Add<TextureLibrary>(Obj("TextureLibrary"));
		if (!string.IsNullOrEmpty(GameHost.options.imageUrl))
		{
			string url = GameHost.options.imageUrl;
			textures.baseURL = url.EndsWith("/") ? url : url + "/";
		}
	}

	static void Presets()
	{
		Add<TestPresets>(Obj("TestPresets"));
	}

	static void LogTest()
	{
		Add<global::LogTest>(Obj("LogTest"));
	}

	/// The toolbox's example: one picture downloaded from the --image-url folder, then the device's ids.
	static void Toolbox()
	{
		var example = Add<ToolboxExample>(Obj("ToolboxExample"));
		string url = GameHost.options.imageUrl;
		if (!string.IsNullOrEmpty(url)) example.url = (url.EndsWith("/") ? url : url + "/") + "BradPitt.png";
	}
}

/// The panel prefab's button calls OnButton of its own panel (a copy's button, its copy's panel).
public class PanelButton : MonoBehaviour
{
	void Start()
	{
		var button = GetComponent<Button>();
		var panel = GetComponent<CelebPanel>();
		button.onClick = new Button.ButtonClickedEvent();
		button.onClick.AddListener(panel.OnButton);
	}
}

/// Downloads url with Toolbox.Download and logs the outcome, and logs what Toolbox.DeviceID finds.
public class ToolboxExample : MonoBehaviour
{
	public string url = "http://images.example/celebs/BradPitt.png";
	public float timeOut = 10f;

	void Start()
	{
		Debug.Log("[Toolbox] download " + url);
		Toolbox.Download.BeginDownload(url, timeOut, null, (success, www, context) =>
		{
			if (success) Debug.Log("[Toolbox] downloaded " + www.bytes.Length + " bytes");
			else Debug.Log("[Toolbox] download failed: " + (www != null ? www.error : "timed out"));
		});
		Debug.Log("[Toolbox] DeviceID.GetID() = " + (Toolbox.DeviceID.GetID() ?? "null"));
		Debug.Log("[Toolbox] DeviceID.GetActiveMACAddresses() = " + Toolbox.DeviceID.GetActiveMACAddresses());
	}
}
