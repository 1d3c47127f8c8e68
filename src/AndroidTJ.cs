using UnityEngine;

/// <summary>
/// Android-specific Tapjoy code.
/// </summary>
public class AndroidTJ : CommonTJ
{
}
