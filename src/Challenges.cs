/*
 * Tracks the player's mission progress and coin rewards, keeping every counter and completion flag
 * in PlayerPrefs so they survive restarts. On start, DelayedUpdateRoutine hides the two mission
 * lists and updates the daily-open streak. It then fills one row per mission number 1 to 20 and
 * counts finished items, before fading the lists in. During play, CheckZone, CheckAnotherFirstShot
 * and CheckAnotherGamePlayed raise counters and pay out through CompleteIfReached.
 * ChallengeCompleted records the separate 48 GameChallenge items.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Challenges : MonoBehaviour
{
    /// <summary>
    /// Cached copies of the FirstShots and GamesPlayed preferences, loaded in DelayedUpdateRoutine
    /// and written back on each increment.
    /// </summary>
    private int firstShots;
    private int gamesPlayed;
    /// <summary>
    /// Finished items across mission numbers 1 to 20 plus the 48 GameChallenge keys, so
    /// SetCompletedChallenges shows it out of 68.
    /// </summary>
    private int completeCount;
    private Text currentChallengeText;
    private int currentChallenge = -1;
    /// <summary>
    /// Consecutive-day streak, kept at 1 or more.
    /// </summary>
    private int daysInARow = 1;
    private string currentChallengeString = string.Empty;
    private string currentChallengeCoins = string.Empty;

    private void Awake()
    {
        currentChallengeText = GameObject.Find("CurrentChallengeText").GetComponent<Text>();
    }

    private void Start()
    {
        StartCoroutine("DelayedUpdateRoutine");
    }

    private IEnumerator DelayedUpdateRoutine()
    {
        ShowCurrentChallenge();
        GameObject scrollView = GameObject.Find("ScrollViewChallenges");
        GameObject scrollView2 = GameObject.Find("ScrollViewChallenges2");
        // Both lists are made invisible and stop taking clicks while their rows are being filled.
        if (scrollView != null)
        {
            scrollView.GetComponent<CanvasGroup>().alpha = 0f;
            scrollView.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        if (scrollView2 != null)
        {
            scrollView2.GetComponent<CanvasGroup>().alpha = 0f;
            scrollView2.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        // Two frames pass with the lists hidden before any preference is read or any row text is
        // set.
        yield return null;
        yield return null;

        // NextOpenTime holds the last counted open plus 24 hours. For an open at 10:00 on day 1,
        // an open at 15:00 on day 2 is 5 hours past that mark, so the streak grows. An open on day
        // 4 is more than 28 hours past, so the streak resets to 1. An open before the mark changes
        // nothing.
        daysInARow = Mathf.Max(1, PlayerPrefs.GetInt("DaysInARow"));
        string nextOpenTimeString = PlayerPrefs.GetString("NextOpenTime");
        if (!string.IsNullOrEmpty(nextOpenTimeString))
        {
            DateTime nextOpenTime;
            // If parsing fails, nextOpenTime stays DateTime.MinValue, so the span is far above 28
            // hours and the streak resets to 1.
            DateTime.TryParse(nextOpenTimeString, out nextOpenTime);
            TimeSpan sinceNextOpen = DateTime.Now.Subtract(nextOpenTime);
            if (sinceNextOpen.TotalHours > 0)
            {
                if (sinceNextOpen.TotalHours < 28)
                {
                    daysInARow++;
                }
                else
                {
                    daysInARow = 1;
                }
                PlayerPrefs.SetInt("DaysInARow", daysInARow);
                PlayerPrefs.SetString("NextOpenTime", DateTime.Now.AddHours(24d).ToString());
            }
        }
        else
        {
            PlayerPrefs.SetString("NextOpenTime", DateTime.Now.AddHours(24d).ToString());
        }

        firstShots = PlayerPrefs.GetInt("FirstShots");
        gamesPlayed = PlayerPrefs.GetInt("GamesPlayed");

        // Calls run from the hardest tier down to the easiest. The last unfinished mission visited
        // sets the current-challenge fields, so the easiest unfinished tier wins.
        ShowProgressChallenge(20, "PLAY 500 GAMES", gamesPlayed, 500, "1k");
        ShowDaysChallenge(15, 7, 1000, "1k");
        ShowProgressChallenge(10, "GET 100 FIRST SHOTS", firstShots, 100, "1k");
        ShowLevelChallenge(5, 15, "1k");

        ShowProgressChallenge(19, "PLAY 100 GAMES", gamesPlayed, 100, "500");
        ShowDaysChallenge(14, 5, 500, "500");
        ShowProgressChallenge(9, "GET 50 FIRST SHOTS", firstShots, 50, "500");
        ShowLevelChallenge(4, 8, "500");

        ShowProgressChallenge(18, "PLAY 50 GAMES", gamesPlayed, 50, "150");
        ShowDaysChallenge(13, 4, 150, "150");
        ShowProgressChallenge(8, "GET 20 FIRST SHOTS", firstShots, 20, "150");
        ShowLevelChallenge(3, 5, "150");

        ShowProgressChallenge(17, "PLAY 20 GAMES", gamesPlayed, 20, "50");
        ShowDaysChallenge(12, 3, 50, "50");
        ShowProgressChallenge(7, "GET 10 FIRST SHOTS", firstShots, 10, "50");
        ShowLevelChallenge(2, 3, "50");

        ShowProgressChallenge(16, "PLAY 5 GAMES", gamesPlayed, 5, "20");
        ShowDaysChallenge(11, 2, 20, "20");
        ShowProgressChallenge(6, "GET 2 FIRST SHOTS", firstShots, 2, "20");
        ShowLevelChallenge(1, 1, "20");

        // This has to follow all twenty Show calls, because it adds to the completeCount they
        // build up.
        SetCompletedChallenges();

        if (scrollView != null)
        {
            // Eleven steps per list, alpha 0, 0.1 and so on up to 1, one per frame. The second
            // list starts fading only after the first is done.
            for (int i = 0; i <= 10; i++)
            {
                scrollView.GetComponent<CanvasGroup>().alpha = i / 10f;
                yield return null;
            }
            scrollView.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        if (scrollView2 != null)
        {
            for (int i = 0; i <= 10; i++)
            {
                scrollView2.GetComponent<CanvasGroup>().alpha = i / 10f;
                yield return null;
            }
            scrollView2.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    /// <summary>
    /// An unfinished mission gets its tick hidden and its row text set, for example "PLAY 100 GAMES
    /// 37/100". A finished one is only counted.
    /// </summary>
    private void ShowProgressChallenge(int number, string label, int progress, int goal, string coins)
    {
        if (PlayerPrefs.GetInt("Challenge" + number) == 0)
        {
            GameObject.Find("Check" + number).GetComponent<Image>().color = Color.clear;
            currentChallenge = number;
            string text = label + " " + progress + "/" + goal;
            GameObject.Find("ChallengeText" + number).GetComponent<Text>().text = text;
            currentChallengeString = text;
            currentChallengeCoins = coins;
        }
        else
        {
            completeCount += 1;
        }
    }

    /// <summary>
    /// Unlike the other missions, this one is completed while the list is shown. If the streak
    /// already meets the goal, it sets the flag, pays the reward and counts it here rather than in
    /// CompleteIfReached.
    /// </summary>
    private void ShowDaysChallenge(int number, int days, int reward, string coins)
    {
        if (PlayerPrefs.GetInt("Challenge" + number) == 0)
        {
            string label = "OPEN APP " + days + " DAYS IN A ROW";
            if (daysInARow >= days)
            {
                GameObject.Find("ChallengeText" + number).GetComponent<Text>().text = label;
                PlayerPrefs.SetInt("Challenge" + number, 1);
                CrossSceneData.theCrossSceneData.AddCoins(reward);
                completeCount += 1;
            }
            else
            {
                GameObject.Find("Check" + number).GetComponent<Image>().color = Color.clear;
                currentChallenge = number;
                string text = label + " " + daysInARow + "/" + days;
                GameObject.Find("ChallengeText" + number).GetComponent<Text>().text = text;
                currentChallengeString = text;
                currentChallengeCoins = coins;
            }
        }
        else
        {
            completeCount += 1;
        }
    }

    /// <summary>
    /// Only the tick is hidden here; the row text is left as it is in the scene, and completion
    /// comes from CheckZone.
    /// </summary>
    private void ShowLevelChallenge(int number, int level, string coins)
    {
        if (PlayerPrefs.GetInt("Challenge" + number) == 0)
        {
            GameObject.Find("Check" + number).GetComponent<Image>().color = Color.clear;
            currentChallenge = number;
            currentChallengeString = "COMPLETE LEVEL " + level;
            currentChallengeCoins = coins;
        }
        else
        {
            completeCount += 1;
        }
    }

    public void ShowCurrentChallenge()
    {
        StartCoroutine("SwitchCurrentChallengeTextRoutine");
        StartCoroutine("FadeInCurrentChallenge");
    }

    /// <summary>
    /// Alternates the heading every 3 seconds for as long as this component runs, by starting
    /// itself again at the end.
    /// </summary>
    private IEnumerator SwitchCurrentChallengeTextRoutine()
    {
        currentChallengeText.text = "CHALLENGES";
        yield return new WaitForSeconds(3f);
        currentChallengeText.text = "MISSIONS";
        yield return new WaitForSeconds(3f);
        StartCoroutine("SwitchCurrentChallengeTextRoutine");
    }

    private IEnumerator FadeInCurrentChallenge()
    {
        GameObject currentChallengeObject = GameObject.Find("CurrentChallenge");
        if (currentChallengeObject != null)
        {
            CanvasGroup currentChallengeCG = currentChallengeObject.GetComponent<CanvasGroup>();
            // Thirty-one frames take alpha from 0 to 1. If no CurrentChallenge object is found,
            // nothing happens.
            for (int i = 0; i <= 30; i++)
            {
                currentChallengeCG.alpha = i / 30f;
                yield return null;
            }
        }
    }

    /// <summary>
    /// The zone thresholds 1, 3, 5, 8 and 15 match the levels given to ShowLevelChallenge for
    /// missions 1 to 5, as do the rewards.
    /// </summary>
    public void CheckZone(int zone)
    {
        CompleteIfReached(1, zone >= 1, 20);
        CompleteIfReached(2, zone >= 3, 50);
        CompleteIfReached(3, zone >= 5, 150);
        CompleteIfReached(4, zone >= 8, 500);
        CompleteIfReached(5, zone >= 15, 1000);
    }

    public void CheckAnotherFirstShot()
    {
        // The counter is raised and saved before the checks, so the shot just made counts toward
        // every threshold.
        firstShots++;
        PlayerPrefs.SetInt("FirstShots", firstShots);
        CompleteIfReached(6, firstShots >= 2, 20);
        CompleteIfReached(7, firstShots >= 10, 50);
        CompleteIfReached(8, firstShots >= 20, 150);
        CompleteIfReached(9, firstShots >= 50, 500);
        CompleteIfReached(10, firstShots >= 100, 1000);
    }

    public void CheckAnotherGamePlayed()
    {
        gamesPlayed++;
        PlayerPrefs.SetInt("GamesPlayed", gamesPlayed);
        CompleteIfReached(16, gamesPlayed >= 5, 20);
        CompleteIfReached(17, gamesPlayed >= 20, 50);
        CompleteIfReached(18, gamesPlayed >= 50, 150);
        CompleteIfReached(19, gamesPlayed >= 100, 500);
        CompleteIfReached(20, gamesPlayed >= 500, 1000);
    }

    /// <summary>
    /// The saved flag is read first, so each mission pays out once even if its condition stays
    /// true. On success it also sets the "MISSION #n COMPLETED!" banner and flashes it.
    /// </summary>
    private void CompleteIfReached(int number, bool reached, int reward)
    {
        if (PlayerPrefs.GetInt("Challenge" + number) == 0 && reached)
        {
            PlayerPrefs.SetInt("Challenge" + number, 1);
            CrossSceneData.theCrossSceneData.AddCoins(reward);
            GameObject completed = GameObject.Find("ChallengeCompleted");
            completed.transform.Find("ChallengeCompletedText").GetComponent<Text>().text = "MISSION #" + number + " COMPLETED!";
            completed.GetComponent<CanvasTransitions>().FlashLeft();
        }
    }

    /// <summary>
    /// Ticks for unfinished GameChallenge items are made clear; finished ones keep their tick and
    /// add to the count.
    /// </summary>
    private void SetCompletedChallenges()
    {
        for (int a = 1; a <= 48; a++)
        {
            if (PlayerPrefs.GetInt("GameChallenge" + a) == 1)
            {
                completeCount++;
            }
            else
            {
                GameObject.Find("GameCheck" + a).GetComponent<Image>().color = Color.clear;
            }
        }
        GameObject.Find("ChallengesText").GetComponent<Text>().text = completeCount + "/68";
    }

    /// <summary>
    /// Adds 40 coins on every call, whether or not the flag was already 1. The tick is only updated
    /// the next time SetCompletedChallenges runs.
    /// </summary>
    public void ChallengeCompleted(int challenge)
    {
        PlayerPrefs.SetInt("GameChallenge" + challenge, 1);
        CrossSceneData.theCrossSceneData.AddCoins(40);
    }
}
