/*
 * Pops up a two-line text along a scale curve and fades it away, while the shot-count dots dim and
 * then come back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShotCountText : MonoBehaviour
{
    public AnimationCurve scaleCurve;
    public CanvasGroup shotCount;

    CanvasGroup cg;

    Text textTop;
    Text textBottom;

    // Use this for initialization
    void Start()
    {
        cg = GetComponent<CanvasGroup>();
        textTop = transform.Find("TextTop").GetComponent<Text>();
        textBottom = transform.Find("TextBottom").GetComponent<Text>();
        // Zero scale keeps the text invisible until Flash runs.
        transform.localScale = Vector3.zero;
    }

    public void SetTopText(string text)
    {
        textTop.text = text;
    }

    public void SetBottomText(string text)
    {
        textBottom.text = text;
    }

    public void Flash()
    {
        cg.alpha = 1;
        transform.localScale = Vector3.zero;
        // A flash still running is stopped, so only the newest drives the text and the dots.
        StopCoroutine("FlashRoutine");
        StopCoroutine("HideShowShotCountRoutine");
        StartCoroutine("FlashRoutine");
        StartCoroutine("HideShowShotCountRoutine");
    }

    IEnumerator HideShowShotCountRoutine()
    {
        // Timing is counted in frames, not seconds: the dots fade out over 21 frames and back in
        // over 41.
        for (int i = 0; i <= 20; i++)
        {
            shotCount.alpha = (20 - i) / 20.0f;
            yield return null;
        }

        for (int i = 0; i <= 40; i++)
        {
            shotCount.alpha = (i) / 40.0f;
            yield return null;
        }
    }

    IEnumerator FlashRoutine()
    {
        for (int i = 0; i <= 60; i++)
        {
            // i / 50 runs from 0 to 1.2, so the last ten frames read the curve past time 1. Alpha
            // starts to drop at frame 40 and goes from 1 to 0 by frame 60.
            transform.localScale = Vector3.one * scaleCurve.Evaluate(i / 50.0f);
            if (i >= 40)
            {
                cg.alpha = (60 - i) / 20.0f;
            }
            yield return null;
        }
    }
}
