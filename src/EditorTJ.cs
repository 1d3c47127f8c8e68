/*
 * Holds inspector settings for simulating Tapjoy in the editor: a currency balance and amount to
 * earn, and per operation whether it can begin and, for the asynchronous ones, a frame delay and a
 * success flag. TJManager.Start destroys this component.
 */
using Common.Support;
using UnityEngine;

/// <summary>
/// Inspector settings for simulating Tapjoy within the editor.
/// </summary>
public class EditorTJ : TJSystem
{
	[Header ("Currency")]
	public int currencyBalance;
	public int currencyToEarn;

	[Header ("Request Placement")]
	public bool requestPlacementCanBegin = true;
	public int requestPlacementFramesDelay = 60;
	public bool requestPlacementSuccess = true;

	[Header ("Show Placement")]
	public bool showPlacementCanBegin = true;

	[Header ("Request Currency")]
	public bool requestCurrencyCanBegin = true;
	public int requestCurrencyFramesDelay = 60;
	public bool requestCurrencySuccess = true;

	[Header ("Spend Currency")]
	public bool spendCurrencyCanBegin = true;
	public int spendCurrencyFramesDelay = 60;
	public bool spendCurrencySuccess = true;
}
