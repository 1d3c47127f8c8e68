/*
 * Declares an empty serializable class that holds no data or behavior.
 */
using UnityEngine;
using System;

[Serializable]
public class InspectorButton
{
}
