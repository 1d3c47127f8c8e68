using UnityEngine;

/// <summary>
/// iOS-specific Tapjoy code.
/// </summary>
public class iOSTJ : CommonTJ
{
}
