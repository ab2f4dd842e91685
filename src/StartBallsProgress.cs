/*
 * Shows coin progress toward the next starting ball as a bar and a "current/next" label. The bar
 * starts at height 30 and, once StartAnimation is called, eases toward 30 plus the coin fraction
 * times 289.6.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartBallsProgress : MonoBehaviour
{
	public Text nextBallText;
	public Text startBallsText;
	public RectTransform StartBallsBarInner;
	private float currentHeight = 30;
	private float totalHeight;
	private bool startAnimation;

	// Use this for initialization
	void Start()
	{
		// The next-ball label always reads 4.
		int nextBall = 3;
		nextBallText.text = (nextBall+1).ToString();

		float percent = CrossSceneData.theCrossSceneData.GetCoinsPercent();
		totalHeight = 30 + (percent * 289.6f);
		StartBallsBarInner.sizeDelta = new Vector2(86.1f, currentHeight);

		int currentCoins = CrossSceneData.theCrossSceneData.GetCurrentCoinsCount();
		int maxCoins = CrossSceneData.theCrossSceneData.GetNextCoinsCount();
		string curCoinStr = string.Empty, maxCoinStr = string.Empty;

		// Counts of 10000 or more show whole thousands, so 12345 shows "12k". Counts from 1000 to
		// 9999 keep one decimal, so 2345 gives 23/10 and shows "2.3k", and 2000 shows "2k".
		if (currentCoins >= 10000)
			curCoinStr = (currentCoins / 1000).ToString() + "k";
		else if (currentCoins >= 1000)
			curCoinStr = (((currentCoins / 100) / 10.0f)).ToString() + "k";
		else
			curCoinStr = currentCoins.ToString();

		if (maxCoins >= 10000)
			maxCoinStr = (maxCoins / 1000).ToString() + "k";
		else if (maxCoins >= 1000)
			maxCoinStr = (((maxCoins / 100) / 10.0f)).ToString() + "k";
		else
			maxCoinStr = maxCoins.ToString();

		startBallsText.text = curCoinStr + "/" + maxCoinStr;
	}

	public void StartAnimation()
	{
		startAnimation = true;
	}

	void Update()
	{
		if (!startAnimation)
			return;

		if(currentHeight < totalHeight - 0.1f)
		{
			// Each frame closes 5% of the remaining gap, which slows near the target and stops
			// within 0.1. The speed depends on frame rate.
			currentHeight = (0.95f * currentHeight) + (0.05f * totalHeight);
			StartBallsBarInner.sizeDelta = new Vector2(86.1f, currentHeight);
		}
	}
}
