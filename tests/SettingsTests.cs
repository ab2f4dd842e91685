/*
 * Checks the settings row and the settings actions. Toggle slides the buttons out step by step,
 * enabling taps only once they have arrived, and slides them back. The vibrate and sound toggles
 * save a flag where 1 means off, swap the button sprite, and pulse or play when turned on. The
 * consent, purchase and leaderboard taps are checked by what VoodooSauce and Social record or
 * print.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Scene
{
	static Vector3 PositionOf(string name) => GameObject.Find(name).transform.position;

	[Fact]
	public void SettingsRowSlidesOutThenTakesTapsAndSlidesBack()
	{
		Open();
		Frames(1);
		Do("tap Settings Toggle");
		// After 12 frames the buttons are fully visible but still take no taps. At frame 13 they
		// do.
		Frames(12);
		Assert.Equal(1, Get<CanvasGroup>("VibrateButton").alpha);
		Assert.False(Get<CanvasGroup>("VibrateButton").blocksRaycasts);
		Frames(1);
		// step = 0.011 × 1920 × 13 ≈ 274.56. Vibrate sits one step left of 0, Sound three steps,
		// and GDPR four. TopMenu hides, and SettingsButton turns 91 degrees.
		float step = 0.011f * Screen.height * 13;
		Assert.Equal(-step, PositionOf("VibrateButton").x, 2);
		Assert.Equal(-3 * step, PositionOf("SoundButton").x, 2);
		Assert.Equal(-4 * step, PositionOf("GDPRButton").x, 2);
		Assert.True(Get<CanvasGroup>("SoundButton").blocksRaycasts && Get<CanvasGroup>("GDPRButton").blocksRaycasts);
		Assert.Equal(0, Get<CanvasGroup>("TopMenu").alpha);
		Assert.Equal(91, GameObject.Find("SettingsButton").transform.localEulerAngles.z);

		// Sliding back also takes 13 frames: GDPR returns to 0, Restore Purchases hides and
		// refuses taps, and TopMenu shows again.
		Do("tap Settings Toggle");
		Frames(13);
		Assert.Equal(0, PositionOf("GDPRButton").x, 2);
		Assert.Equal(0, Get<CanvasGroup>("RestorePurchasesButton").alpha);
		Assert.False(Get<CanvasGroup>("RestorePurchasesButton").blocksRaycasts);
		Assert.Equal(1, Get<CanvasGroup>("TopMenu").alpha);
	}

	[Fact]
	public void SettingsRowIgnoresTapsWhileSlidingAndLeavesConsentOutWhereItDoesNotApply()
	{
		// gdprApplies is static, so the finally resets it for later tests.
		VoodooSauce.gdprApplies = false;
		try
		{
			Open();
			Frames(1);
			Do("tap Settings Toggle");
			Frames(5);
			// This Toggle comes 5 frames into the slide and is ignored. After 13 frames in all the
			// row is fully out, but GDPRButton stays at 0 and hidden because consent does not
			// apply.
			Do("tap Settings Toggle");
			Frames(8);
			Assert.Equal(-0.011f * Screen.height * 13, PositionOf("VibrateButton").x, 2);
			Assert.Equal(0, PositionOf("GDPRButton").x);
			Assert.Equal(0, Get<CanvasGroup>("GDPRButton").alpha);
			Assert.Equal(1, Get<CanvasGroup>("TopMenu").alpha);
		}
		finally
		{
			VoodooSauce.gdprApplies = true;
		}
	}

	[Fact]
	public void VibrationIsSavedShownAndPulsesWhenTurnedOn()
	{
		Open();
		Frames(1);
		// Cleared first so that only pulses from this test count. Turning vibration off stores 1
		// and shows vibrateOff with no pulse. Turning it back on pulses ImpactMedium.
		iOSHapticFeedback.Instance.lastTriggered = null;
		Do("tap Settings ToggleVibrate");
		Assert.Equal(1, PlayerPrefs.GetInt("Vibrate"));
		Assert.Equal("vibrateOff", Get<Image>("VibrateButton").sprite.name);
		Assert.Null(iOSHapticFeedback.Instance.lastTriggered);

		Do("tap Settings ToggleVibrate");
		Assert.Equal(0, PlayerPrefs.GetInt("Vibrate"));
		Assert.Equal("vibrateOn", Get<Image>("VibrateButton").sprite.name);
		Assert.Equal(iOSHapticFeedback.iOSFeedbackType.ImpactMedium, iOSHapticFeedback.Instance.lastTriggered);
	}

	[Fact]
	public void SoundIsSavedShownSilentWhileOffAndKeptAcrossLoads()
	{
		Open();
		Frames(1);
		AudioSource bounce = Get<AudioSource>("BounceSound");
		Do("tap Settings ToggleSound");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("soundOff", Get<Image>("SoundButton").sprite.name);
		// While sound is off, PlayAtVolume leaves the source silent. Turning sound back on plays
		// it at once.
		Get<Sound>("BounceSound").PlayAtVolume(0.5f);
		Assert.False(bounce.isPlaying);

		Do("tap Settings ToggleSound");
		Assert.Equal("soundOn", Get<Image>("SoundButton").sprite.name);
		Assert.True(bounce.isPlaying);
		Do("tap BounceSound Stop");
		// The tap passes "0.5" converted to a float, and the volume reads back 0.5.
		Do("tap BounceSound PlayAtVolume 0.5");
		Assert.True(bounce.isPlaying && bounce.volume == 0.5f);

		// Loading "Game" again keeps the same AudioSource object under that name.
		Application.LoadLevel("Game");
		Assert.Same(bounce, Get<AudioSource>("BounceSound"));
	}

	[Fact]
	public void ConsentBannerShowsAtStartAndItsSettingsOnTap()
	{
		Open();
		Frames(1);
		Assert.Contains("Consent banner shown", VoodooSauce.asked);
		Do("tap Settings ShowGDPR");
		// [^1] is the last entry the SDK recorded.
		Assert.Equal("Consent settings shown", VoodooSauce.asked[^1]);
	}

	[Fact]
	public void PurchasesAreAskedOfTheStore()
	{
		Open();
		Do("tap Settings NoAds");
		Do("tap Settings RestorePurchases");
		// The purchase line is second to last, and the restore line is last.
		Assert.Contains("io.voodoo.blockballsnoads", VoodooSauce.asked[^2]);
		Assert.StartsWith("Restore", VoodooSauce.asked[^1]);
	}

	[Fact]
	public void LeaderboardIsShown()
	{
		Open();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Social prints to the console, so output goes to a StringWriter. The finally restores the
		// real writer even if the tap throws.
		Console.SetOut(output);
		try
		{
			Do("tap Settings ShowLeaderboard");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Leaderboard shown", output.ToString());
	}
}
