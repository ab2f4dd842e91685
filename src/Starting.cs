/*
 * Caps the frame rate at 60, sets interstitial ad display conditions, clears menuInsant and loads
 * the "Game" scene.
 */
using UnityEngine;

public class Starting : MonoBehaviour
{
    void Start()
	{	
		Application.targetFrameRate = 60;

        VoodooSauce.SetInterstitialAdsDisplayConditions(40, 40, 4);

		CrossSceneData.theCrossSceneData.menuInsant = false;
		Application.LoadLevel("Game");
	}

	void OnApplicationPause(bool pauseStatus) {
	}
}
