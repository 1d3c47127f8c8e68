/*
 * Logs the GridCellComplete color preset at startup, then ends after one frame.
 */
using UnityEngine;
using System.Collections;

public class TestPresets : MonoBehaviour
{
    void Awake()
    {
    }

	IEnumerator Start()
    {
        var c = ColorPresets.Get("GridCellComplete");
        Debug.Log(c);
        yield return null;
    }
}
