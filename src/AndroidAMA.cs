/*
 * Android Amazon ads system that adds nothing to the shared CommonAMA behaviour.
 */
using UnityEngine;

using com.amazon.mas.cpt.ads;

public class AndroidAMA : CommonAMA
{
}
