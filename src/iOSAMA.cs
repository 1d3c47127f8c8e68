/*
 * iOS Amazon ads system that adds nothing to the shared CommonAMA behaviour.
 */
using UnityEngine;

public class iOSAMA : CommonAMA
{
}
