/*
 * Checks the start scene's setup and the coin levels. Levels are bands of coins: each band starts
 * at a cutoff, and progress is the coin count inside the band over the band's size. The
 * start-balls view shows that progress as text and as a bar that eases only after StartAnimation.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : Scene
{
	[Fact]
	public void StartTargets60FpsPacesAdsAndLoadsTheGameKeepingCrossSceneData()
	{
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("Vibrate", 1);
		PlayerPrefs.SetInt("CoinsCount", 70);
		Example.LayOutStart();

		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(new[] { 40, 40, 4 }, VoodooSauce.interstitialAdsDisplayConditions);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Starting"));
		// The shared instance is the object laid out in the start scene, still there after "Game"
		// loads.
		Assert.Same(CrossSceneData.theCrossSceneData, Get<CrossSceneData>("CrossSceneData"));
		Assert.False(CrossSceneData.theCrossSceneData.sound);
		Assert.False(CrossSceneData.theCrossSceneData.vibrate);
		Assert.Equal(70, CrossSceneData.theCrossSceneData.coinsCount);
	}

	[Fact]
	public void CoinsAreSavedAndGiveTheLevelAndTheProgressInsideItsBand()
	{
		Open();
		CrossSceneData data = CrossSceneData.theCrossSceneData;
		// 55 coins: level 2 starts at 20 with a band of 30, so level 3 starts at 50 with a band of
		// 40. That leaves 5 coins into the band, and 5 / 40 = 0.125.
		data.AddCoins(30);
		data.AddCoins(25);

		Assert.Equal(55, PlayerPrefs.GetInt("CoinsCount"));
		Assert.Equal(3, data.GetLevel());
		Assert.Equal(5, data.GetCurrentCoinsCount());
		Assert.Equal(40, data.GetNextCoinsCount());
		Assert.Equal(0.125f, data.GetCoinsPercent());
	}

	[Fact]
	public void LevelCutoffsCountAtTheCutoffAndStopPastTheLast()
	{
		Open();
		CrossSceneData data = CrossSceneData.theCrossSceneData;
		// coins, level, coins inside the band, band size
		int[][] cases = { new[] { 19, 1, 19, 20 }, new[] { 20, 2, 0, 30 }, new[] { 49999, 45, 1999, 2000 }, new[] { 50000, 46, 1, 1 }, new[] { 90000, 46, 1, 1 } };
		foreach (int[] c in cases)
		{
			data.coinsCount = c[0];
			Assert.Equal(new[] { c[1], c[2], c[3] }, new[] { data.GetLevel(), data.GetCurrentCoinsCount(), data.GetNextCoinsCount() });
		}
	}

	[Fact]
	public void StartBallsShowCoinsAndEaseTheBarOnlyAfterStartAnimation()
	{
		// 1500 of a 2000 band shows as 1.5k/2k. The bar stays at its 30 floor until
		// StartAnimation, then eases toward 30 + 0.75 × 289.6 ≈ 247.2, since 1500 / 2000 = 0.75.
		PlayerPrefs.SetInt("CoinsCount", 21500);
		Open();
		Frames(30);
		Assert.Equal("1.5k/2k", Get<Text>("StartBallsText").text);
		Assert.Equal("4", Get<Text>("NextBallText").text);
		Assert.Equal(30, Get<RectTransform>("StartBallsBarInner").sizeDelta.y);

		Do("tap StartBallsProgress StartAnimation");
		Frames(10);
		float height = Get<RectTransform>("StartBallsBarInner").sizeDelta.y;
		Assert.InRange(height, 31, 200);
		Frames(300);
		Assert.InRange(Get<RectTransform>("StartBallsBarInner").sizeDelta.y, 30 + 0.75f * 289.6f - 0.1f, 30 + 0.75f * 289.6f);
	}

	[Fact]
	public void CoinsTextKeepsSmallCountsWhole()
	{
		// The thousands branch of 12000 would need a band over 10000 coins; no band is that wide.
		PlayerPrefs.SetInt("CoinsCount", 10999);
		Open();
		Frames(1);
		// 999 of a 1000-coin band: the count stays whole, and the band size shows as 1k.
		Assert.Equal("999/1k", Get<Text>("StartBallsText").text);
	}

	[Fact]
	public void StartTopSitsAtTheTopEdgeForTheScreenShape()
	{
		Open();
		Frames(1);
		// 10 × 1920 / 1080 + 1 ≈ 18.778, which follows the Screen height-to-width ratio.
		Assert.Equal(10f * 1920 / 1080 + 1, GameObject.Find("Top").transform.position.y, 4);
	}
}
