using UnityEngine;

/// <summary>
/// The Chartboost system for the editor, with the base class's defaults; CBManager destroys a
/// component of this kind in Start.
/// </summary>
public class EditorCB : CBSystem
{
}
