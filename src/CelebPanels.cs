/*
 * Builds a three-by-three grid of CelebPanel tiles under foreground. It also ties the control
 * panel's visibility to whether foreground takes input: showing the panel turns off blocksRaycasts
 * on the foreground CanvasGroup one frame later, and hiding it turns it back on.
 */
using UnityEngine;
using System.Collections;

public class CelebPanels : MonoBehaviour
{
    public RectTransform foreground;
    public CelebPanel prefab;

	void Start()
    {
        Application.targetFrameRate = 60;

        Common.Support.ControlPanel.Create();

        Common.Support.ControlPanel.onShow += () =>
        {
            StartCoroutine(SetBlocksRaycasts(false));
        };

        Common.Support.ControlPanel.onHide += () =>
        {
            StartCoroutine(SetBlocksRaycasts(true));
        };

        // Columns start at x = -500 and step 500 to the right, giving -500, 0 and 500. Rows start
        // at y = 700 and drop 500 each time, giving 700, 200 and -300.
        var x = -500f;
        var y = 700f;

        var names = new string[]{
            "BradPitt",
            "Eminem",
            "JustinBieber"
        };

        for (int i = 0; i < 3; i++)
        {
            var panel = Instantiate<CelebPanel>(prefab);
            var rt = (panel.transform as RectTransform);
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position, so anchoredPosition below is relative to foreground.
            rt.SetParent(foreground, false);
            rt.anchoredPosition = new Vector2(x, y);
            panel.celebName = names[i];
            x += 500;
        }

        x = -500;
        y -= 500;
        names = new string[]{
            "HalleBerry",
            "JuliaRoberts",
            "MichaelJackson"
        };

        for (int i = 0; i < 3; i++)
        {
            var panel = Instantiate<CelebPanel>(prefab);
            var rt = (panel.transform as RectTransform);
            rt.SetParent(foreground, false);
            rt.anchoredPosition = new Vector2(x, y);
            panel.celebName = names[i];
            x += 500;
        }

        x = -500;
        y -= 500;
        names = new string[]{
            "JohnnyDepp",
            "DrewBarrymore",
            "GeorgeClooney"
        };

        for (int i = 0; i < 3; i++)
        {
            var panel = Instantiate<CelebPanel>(prefab);
            var rt = (panel.transform as RectTransform);
            rt.SetParent(foreground, false);
            rt.anchoredPosition = new Vector2(x, y);
            panel.celebName = names[i];
            x += 500;
        }
    }

    IEnumerator SetBlocksRaycasts(bool state)
    {
        yield return null; // Pause a frame to let events pass through
        foreground.GetComponent<CanvasGroup>().blocksRaycasts = state;
    }

    IEnumerator SetInteractable(bool state)
    {
        yield return null; // Pause a frame to let events pass through
        foreground.GetComponent<CanvasGroup>().interactable = state;
    }
}
