/*
 * Checks the missions screen against stored progress. Each test seeds PlayerPrefs, opens the game
 * as the example lays it out, runs frames or calls Challenges directly, and then reads texts,
 * check colours, coins and saved keys. Reaching a target pays coins once and saves its flag, and a
 * later open shows that flag as a white check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengesTests : Scene
{
	static string TextOf(string name) => Get<Text>(name).text;

	[Fact]
	public void MissionsScreenShowsProgressChecksCountAndFadesIn()
	{
		// These are seeded before Open so that the level reads them as it starts.
		PlayerPrefs.SetInt("FirstShots", 1);
		PlayerPrefs.SetInt("GamesPlayed", 3);
		PlayerPrefs.SetInt("Challenge1", 1);
		PlayerPrefs.SetInt("GameChallenge2", 1);
		Open();
		Frames(10);
		// After 10 frames the scroll view still takes no taps and CurrentChallenge is only partway
		// up its fade, so the fade lasts longer than 10 frames.
		CanvasGroup scrollView = Get<CanvasGroup>("ScrollViewChallenges");
		Assert.False(scrollView.blocksRaycasts);
		Assert.InRange(Get<CanvasGroup>("CurrentChallenge").alpha, 0.2f, 0.4f);
		Frames(30);

		// Counts read progress/target: 1 of 2 first shots, 3 of 5 games. Only Challenge1 and
		// GameChallenge2 are stored as 1, so only Check1 and GameCheck2 are white and the others
		// are clear.
		Assert.Equal("GET 2 FIRST SHOTS 1/2", TextOf("ChallengeText6"));
		Assert.Equal("PLAY 5 GAMES 3/5", TextOf("ChallengeText16"));
		Assert.Equal("OPEN APP 2 DAYS IN A ROW 1/2", TextOf("ChallengeText11"));
		Assert.Equal(Color.white, Get<Image>("Check1").color);
		Assert.Equal(Color.clear, Get<Image>("Check2").color);
		Assert.Equal(Color.clear, Get<Image>("GameCheck1").color);
		Assert.Equal(Color.white, Get<Image>("GameCheck2").color);
		// Two done out of the 20 + 48 = 68 slots.
		Assert.Equal("2/68", TextOf("ChallengesText"));
		foreach (string name in new[] { "ScrollViewChallenges", "ScrollViewChallenges2" })
			Assert.True(Get<CanvasGroup>(name).alpha == 1 && Get<CanvasGroup>(name).blocksRaycasts);
		Assert.Equal(1, Get<CanvasGroup>("CurrentChallenge").alpha);

		// The title alternates: CHALLENGES at frame 40, MISSIONS by frame 190, and CHALLENGES
		// again by frame 370.
		Assert.Equal("CHALLENGES", TextOf("CurrentChallengeText"));
		Frames(150);
		Assert.Equal("MISSIONS", TextOf("CurrentChallengeText"));
		Frames(180);
		Assert.Equal("CHALLENGES", TextOf("CurrentChallengeText"));
	}

	[Fact]
	public void AnOpenInsideTheWindowAddsADayAndPaysTheDayMissions()
	{
		PlayerPrefs.SetInt("DaysInARow", 1);
		// A NextOpenTime 27 hours in the past lies inside the window. The open raises the streak
		// from 1 to 2, pays mission 11's 20 coins, drops its counter from the text, shows the next
		// target as 2/3, and sets a new NextOpenTime about 24 hours ahead.
		PlayerPrefs.SetString("NextOpenTime", DateTime.Now.AddHours(-27).ToString());
		Open();
		Frames(3);

		Assert.Equal(2, PlayerPrefs.GetInt("DaysInARow"));
		Assert.Equal(1, PlayerPrefs.GetInt("Challenge11"));
		Assert.Equal(20, PlayerPrefs.GetInt("CoinsCount"));
		Assert.Equal("OPEN APP 2 DAYS IN A ROW", TextOf("ChallengeText11"));
		Assert.Equal("OPEN APP 3 DAYS IN A ROW 2/3", TextOf("ChallengeText12"));
		Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("NextOpenTime")), DateTime.Now.AddHours(23.9), DateTime.Now.AddHours(24));
	}

	[Fact]
	public void StreakWindowsOnlyCountOpensAfterNextOpenTime()
	{
		string early = DateTime.Now.AddHours(1).ToString();
		// stored NextOpenTime, days in a row after the open, NextOpenTime after the open (null: a new one)
		(string, int, string)[] cases = { (early, 3, early), (DateTime.Now.AddHours(-29).ToString(), 1, null), ("not a date", 1, null), ("", 3, null) };
		foreach ((string stored, int days, string next) in cases)
		{
			// Each case clears the state as the Scene constructor does, so only its two keys are
			// stored.
			Application.Quit();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("DaysInARow", 3);
			PlayerPrefs.SetString("NextOpenTime", stored);
			Open();
			Frames(3);
			Assert.Equal(days, PlayerPrefs.GetInt("DaysInARow"));
			string nextOpenTime = PlayerPrefs.GetString("NextOpenTime");
			// The stored string is passed as the message, so a failure names its case.
			Assert.True(next == null ? DateTime.Parse(nextOpenTime) > DateTime.Now.AddHours(23) : nextOpenTime == next, stored);
		}
	}

	[Fact]
	public void AReachedMissionIsPaidOnceAndFlashesItsNumber()
	{
		Open();
		Frames(3);
		Challenges challenges = Get<Challenges>("Challenges");
		// Zone 3 completes mission #2 and pays 70 coins. The panel is at x 0 after 21 frames and
		// off screen at -width after 91 frames. A second call pays nothing.
		challenges.CheckZone(3);
		Assert.Equal(70, CrossSceneData.theCrossSceneData.coinsCount);
		Assert.Equal("MISSION #2 COMPLETED!", TextOf("ChallengeCompletedText"));
		Frames(21);
		// The third argument rounds both values to 3 decimal places before comparing them.
		Assert.Equal(0, GameObject.Find("ChallengeCompleted").transform.position.x, 3);
		Frames(70);
		Assert.Equal(-Screen.width, GameObject.Find("ChallengeCompleted").transform.position.x, 3);

		challenges.CheckZone(3);
		Assert.Equal(70, CrossSceneData.theCrossSceneData.coinsCount);
	}

	[Fact]
	public void ShotAndGameCountsAreSavedAndPayEachMissionOnce()
	{
		PlayerPrefs.SetInt("FirstShots", 1);
		PlayerPrefs.SetInt("GamesPlayed", 4);
		Open();
		Frames(3);
		Challenges challenges = Get<Challenges>("Challenges");
		// Starting from 1 first shot and 4 games, two more of each give 3 and 6. That reaches
		// missions 6 and 16, which pay 40 coins between them, but not 7 and 17.
		challenges.CheckAnotherFirstShot();
		challenges.CheckAnotherFirstShot();
		challenges.CheckAnotherGamePlayed();
		challenges.CheckAnotherGamePlayed();

		Assert.Equal(3, PlayerPrefs.GetInt("FirstShots"));
		Assert.Equal(6, PlayerPrefs.GetInt("GamesPlayed"));
		// The & gives 1 only if both flags are 1, and the | below gives 0 only if both are 0.
		Assert.Equal(1, PlayerPrefs.GetInt("Challenge6") & PlayerPrefs.GetInt("Challenge16"));
		Assert.Equal(0, PlayerPrefs.GetInt("Challenge7") | PlayerPrefs.GetInt("Challenge17"));
		Assert.Equal(40, CrossSceneData.theCrossSceneData.coinsCount);
		// The games are counted after the shots, so #16 is the last text shown.
		Assert.Equal("MISSION #16 COMPLETED!", TextOf("ChallengeCompletedText"));
	}

	[Fact]
	public void AnInGameChallengeIsSavedPaidAndCountedOnTheNextOpen()
	{
		Open();
		// ChallengeCompleted saves the flag and pays 40 coins at once, with no frames run. The
		// reopen reads the flag back, which gives 1/68 and a white GameCheck7.
		Get<Challenges>("Challenges").ChallengeCompleted(7);
		Assert.Equal(1, PlayerPrefs.GetInt("GameChallenge7"));
		Assert.Equal(40, PlayerPrefs.GetInt("CoinsCount"));

		Open();
		Frames(3);
		Assert.Equal("1/68", TextOf("ChallengesText"));
		Assert.Equal(Color.white, Get<Image>("GameCheck7").color);
	}
}
