// Stand-in for the publisher's ad, consent and purchase SDK, which is not to be had here. It keeps
// what it was asked and prints what the player would see. Purchases answer unpaid: nothing is
// bought and nothing restored.
using System;
using System.Collections.Generic;

public static class VoodooSauce
{
	/// <summary>Whether consent rules apply to this player.</summary>
	public static bool gdprApplies = true;
	public static int[] interstitialAdsDisplayConditions;
	public static readonly List<string> asked = new List<string>();

	static void Ask(string whatThePlayerSees)
	{
		asked.Add(whatThePlayerSees);
		Console.WriteLine(whatThePlayerSees);
	}

	public static void SetInterstitialAdsDisplayConditions(int delayBeforeFirst, int delayBetween, int gamesBetween)
	{
		interstitialAdsDisplayConditions = new[] { delayBeforeFirst, delayBetween, gamesBetween };
		Ask($"Ads paced: first after {delayBeforeFirst} s, then every {delayBetween} s and {gamesBetween} games");
	}

	public static void RequestGdprApplicability(Action<bool> callback)
	{
		Ask("Consent applies: " + gdprApplies);
		callback(gdprApplies);
	}

	public static void ShowGDPRSettings(Action onClosed)
	{
		Ask("Consent settings shown");
		onClosed();
	}

	public static void ShowGDPRBanner() => Ask("Consent banner shown");

	public static void Purchase(string productId) => Ask("Purchase of " + productId + " asked: not paid, nothing bought");

	public static void RestorePurchases() => Ask("Restore asked: nothing to restore");
}
