/*
 * Drives the shot dots, the shot and combo popups, the feedback and the sliding panel through the
 * example's tap lines, then reads positions, scales, colours and alphas after counted frames. Most
 * of these animations use the straight curve, so their halfway frames give round values such as
 * 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : Scene
{
	static Transform TransformOf(string name) => GameObject.Find(name).transform;

	[Fact]
	public void ShotDotsArePlacedAndColouredUsedOrUnused()
	{
		Open();
		// Used dots are black at 0.45 alpha, unused ones are black at 0.15, and a dot outside the
		// shown count is clear.
		Color used = new Color(0, 0, 0, 0.45f), unused = new Color(0, 0, 0, 0.15f);
		Do("tap ShotCount Show4");
		Do("tap ShotCount SetShot2");
		// Both checks fit dots spaced 50 apart around ShotCount's centre: -75 to 75 with four
		// dots, -50 to 50 with three.
		Assert.Equal(new Vector3(75, 0, 0), TransformOf("Dot4").localPosition);
		Assert.Equal(new[] { used, used, unused, unused }, new[] { Get<Image>("Dot1").color, Get<Image>("Dot2").color, Get<Image>("Dot3").color, Get<Image>("Dot4").color });

		Do("tap ShotCount Show3");
		Do("tap ShotCount SetShot0");
		Assert.Equal(new Vector3(-50, 0, 0), TransformOf("Dot1").localPosition);
		Assert.Equal(new[] { unused, Color.clear }, new[] { Get<Image>("Dot3").color, Get<Image>("Dot4").color });
		// SetShot4 with three dots shown still colours Dot4 as used.
		Do("tap ShotCount SetShot4");
		Assert.Equal(used, Get<Image>("Dot4").color);
		// Hide and Show set the alpha at once, with no frames run.
		Do("tap ShotCount Hide");
		Assert.Equal(0, Get<CanvasGroup>("ShotCount").alpha);
		Do("tap ShotCount Show");
		Assert.Equal(1, Get<CanvasGroup>("ShotCount").alpha);
	}

	[Fact]
	public void ShotTextFlashesWhileTheShotDotsGiveWay()
	{
		Open();
		Frames(1);
		Do("tap ShotCountText SetTopText NICE");
		Do("tap ShotCountText SetBottomText SHOT");
		Do("tap ShotCountText Flash");
		// At frame 20 of the flash the text is at scale 0.4 and the shot dots are hidden. By frame
		// 50 it is half faded. By frame 61 it is gone and the dots are back at alpha 1.
		Frames(20);
		Assert.Equal("NICE", TransformOf("ShotCountText").Find("TextTop").GetComponent<Text>().text);
		Assert.Equal("SHOT", TransformOf("ShotCountText").Find("TextBottom").GetComponent<Text>().text);
		Assert.Equal(0.4f, TransformOf("ShotCountText").localScale.x, 3);
		Assert.Equal(0, Get<CanvasGroup>("ShotCount").alpha);
		Frames(30);
		Assert.Equal(0.5f, Get<CanvasGroup>("ShotCountText").alpha, 3);
		Frames(11);
		Assert.Equal(0, Get<CanvasGroup>("ShotCountText").alpha);
		Assert.Equal(1, Get<CanvasGroup>("ShotCount").alpha);
	}

	[Fact]
	public void ComboPopsOnItsCurveTiltsBackFadesAndEndsAtZeroScale()
	{
		Open();
		Frames(1);
		Do("tap Combo Show");
		Assert.True(Get<ParticleSystem>("Combo").isPlaying);
		Assert.Equal(Color.white, TransformOf("Combo").Find("TextTop").GetComponent<Text>().color);
		// Abs lets the tilt count in either direction. It falls from 11.2 to 7.7 degrees over 15
		// frames, a drop of 3.5.
		Assert.Equal(11.2f, System.Math.Abs(TransformOf("Combo").localEulerAngles.z), 3);
		Frames(15);
		// Fifteen of the combo's 30 frames put scale and alpha halfway, at 0.5. By frame 31 both
		// are 0.
		Assert.Equal(0.5f, TransformOf("Combo").localScale.x, 3);
		Assert.Equal(0.5f, Get<CanvasGroup>("Combo").alpha, 3);
		Assert.Equal(7.7f, System.Math.Abs(TransformOf("Combo").localEulerAngles.z), 3);
		Frames(16);
		Assert.Equal(Vector3.zero, TransformOf("Combo").localScale);
		Assert.Equal(0, Get<CanvasGroup>("Combo").alpha);
	}

	[Fact]
	public void FeedbackGrowsFadesAndRemovesItself()
	{
		Open();
		// After 41 frames the feedback is at scale 0.01 and half faded. By frame 62 its object has
		// been removed, so Find returns null.
		Frames(41);
		Assert.Equal(0.01f, TransformOf("Feedback").localScale.x, 4);
		Assert.Equal(0.5f, Get<CanvasGroup>("Feedback").alpha, 3);
		Frames(21);
		Assert.Null(GameObject.Find("Feedback"));
	}

	[Fact]
	public void PanelSlidesBetweenItsRestingPlaceAndOffScreen()
	{
		Open();
		Transform panel = TransformOf("ChallengeCompleted");
		panel.position = new Vector3(540, 960, 0);
		// A vertical panel starts a screen height above its resting place, where MoveOutTop leaves it.
		CanvasTransitions top = new GameObject("TopPanel").AddComponent<CanvasTransitions>();
		(top.moveVertical, top.transform.position) = (true, new Vector3(540, 960, 0));
		// After one frame both panels are off screen: the horizontal one at -width, and the
		// vertical one at 960 + 1920 = 2880.
		Frames(1);
		Assert.Equal(-Screen.width, panel.position.x);
		Assert.Equal(2880, top.transform.position.y);
		(string, float, float)[] slides = { ("MoveInLeft", 540, 960), ("MoveOutLeft", -540, 960), ("MoveInRight", 540, 960), ("MoveOutRight", 1620, 960), ("MoveInLeft", 540, 960), ("MoveOutTop", 540, 2880), ("MoveInTopInstant", 540, 960), ("MoveOutTop", 540, 2880), ("MoveInTop", 540, 960) };
		foreach ((string slide, float x, float y) in slides)
		{
			Do("tap ChallengeCompleted " + slide);
			Frames(20);
			Assert.Equal((x, y), (panel.position.x, panel.position.y));
		}

		// FlashTop has moved the panel in by frame 80 and back up to 2880 by frame 120.
		Do("tap ChallengeCompleted FlashTop");
		Frames(80);
		Assert.Equal(960, panel.position.y);
		Frames(40);
		Assert.Equal(2880, panel.position.y);
	}
}
