/*
 * Creates the shared control panel when the scene starts.
 */
using UnityEngine;

public class TestControlPanel : MonoBehaviour
{
	void Start()
    {
        Common.Support.ControlPanel.Create();
	}
}
