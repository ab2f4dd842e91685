/*
 * Keeps the first instance alive across level loads as the shared one; any later one destroys only
 * its own component.
 */
using UnityEngine;

public class GameServices : MonoBehaviour
{
	public static GameServices theGameServices;

	void Awake()
	{
		if (theGameServices == null) {
			theGameServices = this;
			DontDestroyOnLoad(this.transform.gameObject);
		} else {
			Destroy (this);
		}
	}

	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}
}
