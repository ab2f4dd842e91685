/*
 * Runs the cannon skin picker, remembering the chosen skin and the last level seen in PlayerPrefs.
 * Start reads both, may move the selection to the newest unlocked skin, locks the skins above the
 * current level, then calls Select. Select moves the highlight between UI objects named "Selected"
 * plus a 1-based number, saves the index, and restyles the cannon sprites. Skin index n pairs with
 * the objects "Selected(n+1)" and "Locked(n+1)", so every one of those objects must exist in the
 * scene or GameObject.Find returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Skins : MonoBehaviour
{
	public int currentCannon = 0;
	/// <summary>
	/// Must hold at least 23 sprites, because Select reads index 22. Skins 0 and 1 share sprite 0,
	/// and each later skin n uses sprite n-1.
	/// </summary>
	public List<Sprite> cannonSprites;

	private void Start()
	{
		// A drag only begins after the pointer moves more than 7 pixels, so a tap with a little
		// wobble still counts as a click.
		GameObject.Find("EventSystem").GetComponent<EventSystem>().pixelDragThreshold = 7;

		currentCannon = PlayerPrefs.GetInt("CurrentCannon");

		int currentLevel = CrossSceneData.theCrossSceneData.GetLevel();
		GameObject.Find("CurrentLevelText").GetComponent<Text>().text = currentLevel.ToString();

		int lastLevel = PlayerPrefs.GetInt("LastLevel");
		// The first time a new level up to 24 is reached, the newest skin it unlocks is chosen.
		// For example, first reaching level 5 selects index 4, and level 24 selects index 23.
		if(currentLevel > lastLevel && currentLevel <= 24)
			currentCannon = Mathf.Min(23, currentLevel-1);
		// Saved after the comparison so that each level triggers the auto-select only once.
		PlayerPrefs.SetInt("LastLevel", currentLevel);

		// Locking runs before Select, so the overlays already match the level when the highlight
		// is drawn.
		SetLocked(currentLevel);
		Select(currentCannon);
	}

	public void Select(int index)
	{
		// This must run before currentCannon is reassigned, or the old highlight would stay
		// visible.
		GameObject.Find("Selected" + (currentCannon+1).ToString()).GetComponent<CanvasGroup>().alpha = 0.0f;
		
		currentCannon = index;

		GameObject.Find("Selected" + (currentCannon+1).ToString()).GetComponent<CanvasGroup>().alpha = 1.0f;
		
		PlayerPrefs.SetInt("CurrentCannon", currentCannon);
		
		SpriteRenderer back = GameObject.Find("CannonBack").GetComponent<SpriteRenderer>();
		SpriteRenderer top = GameObject.Find("CannonTop").GetComponent<SpriteRenderer>();
		Text ballCountText = GameObject.Find("BallCountText").GetComponent<Text>();
		// Skins 0 and 1 tint the default sprite and keep the top layer. Every later skin swaps the
		// back sprite and makes the top layer clear. Indices above 23 fall to the default case and
		// reuse sprite 22.
		switch (currentCannon)
		{
			// Simple story - never good to look back
			case 0:
				back.sprite = cannonSprites[0];
				ballCountText.color = Color.white;
				back.color = new Color(0.91764706f, 1, 0.9882353f, 1);
				top.color = Color.white;
				break;

			// Last good reminder
			case 1:
				back.sprite = cannonSprites[0];
				ballCountText.color = Color.white;
				back.color = new Color(0.68235296f, 0.65882355f, 0.9843137f, 1.0f);
				top.color = new Color(0.7764706f, 0.72156864f, 1.0f, 1.0f);
				break;

			// Paper Pen
			case 2:
				back.sprite = cannonSprites[1];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Balls Of Color
			case 3:
				back.sprite = cannonSprites[2];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Sketch Sketch Sketch
			case 4:
				back.sprite = cannonSprites[3];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Paper Trains
			case 5:
				back.sprite = cannonSprites[4];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Don't Care
			case 6:
				back.sprite = cannonSprites[5];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Me Before You
			case 7:
				back.sprite = cannonSprites[6];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Paper Cat
			case 8:
				back.sprite = cannonSprites[7];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Paper Cat
			case 9:
				back.sprite = cannonSprites[8];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Checklist
			case 10:
				back.sprite = cannonSprites[9];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Reflect
			case 11:
				back.sprite = cannonSprites[10];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Smile
			case 12:
				back.sprite = cannonSprites[11];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Blank
			case 13:
				back.sprite = cannonSprites[12];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Words
			case 14:
				back.sprite = cannonSprites[13];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Color
			case 15:
				back.sprite = cannonSprites[14];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Find X
			case 16:
				back.sprite = cannonSprites[15];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// To Do List
			case 17:
				back.sprite = cannonSprites[16];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Wish
			case 18:
				back.sprite = cannonSprites[17];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Animals
			case 19:
				back.sprite = cannonSprites[18];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Draw a line
			case 20:
				back.sprite = cannonSprites[19];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Draw a dot
			case 21:
				back.sprite = cannonSprites[20];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Simple
			case 22:
				back.sprite = cannonSprites[21];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			// Cannon
			case 23:
				back.sprite = cannonSprites[22];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;

			default:
				back.sprite = cannonSprites[22];
				ballCountText.color = Color.white;
				back.color = Color.white;
				top.color = Color.clear;
				break;
		}
		// Whatever colour the switch gave the count text, this line leaves it dark grey for every
		// skin.
		ballCountText.color = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	void SetLocked(int level)
	{
		// This counts down from 24 to just above the level. At level 20, Locked21 through Locked24
		// get covered, leaving skins 0 to 19 open. At level 24 or above, nothing is locked.
		for(int i=24; i>level; i--)
		{
			CanvasGroup lock_ = GameObject.Find("Locked" + i.ToString()).GetComponent<CanvasGroup>();
			lock_.alpha = 1.0f;
			// The overlay takes the clicks, so the locked button beneath it cannot be pressed.
			lock_.blocksRaycasts = true;
		}
	}
}
