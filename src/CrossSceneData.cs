/*
 * Keeps settings and coin progress in one object that survives scene loads, reached through the
 * static theCrossSceneData. Awake reads vibrate, sound and coins from PlayerPrefs, and the toggles
 * and AddCoins write them back at once. Coin totals map to levels through the ascending
 * coinCutoffs table.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossSceneData : MonoBehaviour {

	public static CrossSceneData theCrossSceneData;
	public bool menuInsant = false;
	public bool vibrate = true;
	public bool sound = true;
	public List<int>availableLevelIndices;
	/// <summary>
	/// Reaching each threshold raises the level by one, so the top level is 46.
	/// </summary>
	private int[]coinCutoffs = new int[]{
		20,50,90,140,210,300,410,540,710,1000,1500,2000,3000,4000,5000,6000,7000,8000,9000,10000,
		11000,12000,13000,14000,15000,16000,17000,18000,19000,20000,22000,24000,26000,28000,30000,32000,34000,36000,38000,40000,
		42000,44000,46000,48000,50000};


	void Awake(){
		if (theCrossSceneData == null) {
			theCrossSceneData = this;
			DontDestroyOnLoad(this.transform.gameObject);
		} else {
			Destroy (this);
		}

		availableLevelIndices = new List<int> ();
		ResetAvailableLevelIndices ();


		// A stored 1 means off; an unset key reads as 0, leaving the option on.
		if (PlayerPrefs.GetInt ("Vibrate") == 1) {
			vibrate = false;
		}

		if (PlayerPrefs.GetInt ("Sound") == 1) {
			sound = false;
		}
		coinsCount = PlayerPrefs.GetInt ("CoinsCount");
	}

	/// <summary>
	/// Appends 0 to 41 without clearing the list.
	/// </summary>
	public void ResetAvailableLevelIndices(){
		for (int i = 0; i <= 41; i++) {
			availableLevelIndices.Add(i);
		}
	}

	public void TurnOnVibrate(){
		vibrate = true;
		PlayerPrefs.SetInt ("Vibrate", 0);
	}

	public void TurnOffVibrate(){
		vibrate = false;
		PlayerPrefs.SetInt ("Vibrate", 1);
	}

	/// <summary>
	/// Counts cutoffs reached: 60 coins passes 20 and 50 but not 90, giving level 3.
	/// </summary>
	public int GetLevel(){
		int i = 1;
		for (int k = 0; k < coinCutoffs.Length; k++) {
			if (coinsCount < coinCutoffs[k]) {
				break;
			} else {
				i++;
			}
		}
		return i;
	}

	public int coinsCount = 0;
	public void AddCoins(int count){
		coinsCount += count;
		PlayerPrefs.SetInt ("CoinsCount", coinsCount);
	}
	public float GetCoinsPercent(){
		return (float)GetCurrentCoinsCount() / GetNextCoinsCount();
	}
	/// <summary>
	/// Coins within the current band: 60 gives 60 - 50 = 10, and against the band width 40 the
	/// percent is 0.25. At 50000 or more both methods return 1.
	/// </summary>
	public int GetCurrentCoinsCount(){
		if (coinsCount < coinCutoffs [0]) {
			return coinsCount;
		} else {
			for (int i = 1; i < coinCutoffs.Length; i++) {
				if (coinsCount < coinCutoffs [i]) {
					return coinsCount - coinCutoffs[i-1];
				}
			}
		}
		return 1;
	}
	public int GetNextCoinsCount(){
		if (coinsCount < coinCutoffs [0]) {
			return coinCutoffs [0];
		} else {
			for (int i = 1; i < coinCutoffs.Length; i++) {
				if (coinsCount < coinCutoffs [i]) {
					return coinCutoffs [i] - coinCutoffs [i-1];
				}
			}
		}
		return 1;
	}
	public void TurnOnSound(){
		sound = true;
		PlayerPrefs.SetInt ("Sound", 0);
	}

	public void TurnOffSound(){
		sound = false;
		PlayerPrefs.SetInt ("Sound", 1);
	}

	public int currentChallenge = 0;
	public bool StartOnChallengesMennu = false;

	public bool firstSessionGame = true;
	public float challengesViewportContentY = 0;
}
