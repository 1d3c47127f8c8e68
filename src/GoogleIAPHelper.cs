using UnityEngine;

/// <summary>
/// Scene object of the Google Play billing plugin on Google builds; the game calls nothing on it.
/// </summary>
public class GoogleIAPHelper : MonoBehaviour
{
}
