/*
 * Writes random log messages forever, at random intervals, to exercise log output.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LogTest : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return null;

        float time = 0;
        float threshold = 0f;

        while (true)
        {
            yield return null;

            time += Time.unscaledDeltaTime;
            if (time > threshold)
            {
                time = 0;

                // The new threshold, in the range 0 to 1, sets both the next wait in seconds and
                // the level. Under 0.8 it logs, from 0.8 to 0.9 it warns, and above that it
                // errors, roughly 80/10/10.
                threshold = UnityEngine.Random.value;

                // Lengths run from 1 to 499, and about one character in five is a space.
                var rlength = UnityEngine.Random.Range(1, 500);
                var rchars = new char[rlength];
                for (int i = 0; i < rlength; i++)
                {
                    if (Random.value < 0.2f)
                    {
                        rchars[i] = ' ';
                    }

                    else
                    {
                        // Range with int arguments excludes the maximum, so codes run from 65 to
                        // 121: A-Z, some punctuation and a-y.
                        rchars[i] = (char)UnityEngine.Random.Range(65, 122);
                    }
                }

                var rs = new string(rchars);

                var now = System.DateTime.Now;
                var s = string.Format("time = {0}, date = {1}, threshold = {2} {3}",
                    now.ToLongTimeString(),
                    now.ToLongDateString(),
                    threshold,
                    rs
                );
                if (threshold < 0.8f)
                {
                    Debug.Log(s);
                }

                else if (threshold < 0.9f)
                {
                    Debug.LogWarning(s);
                }
           
                else
                {
                    Debug.LogError(s);
                }
            }
        }
    }
}
