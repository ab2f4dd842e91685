/*
 * Grows a feedback object from zero along a curve, fades it out and then destroys it; Start sets
 * all of this off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowFeedback : MonoBehaviour
{
    CanvasGroup cg;
    public AnimationCurve expandCurve;

    // Use this for initialization
    void Start()
    {
        transform.localScale = Vector3.zero;
        cg = GetComponent<CanvasGroup>();
        StartCoroutine("ShowRoutine");
    }

    IEnumerator ShowRoutine()
    {
        for (int i = 0; i <= 60; i++)
        {
            // Curve time runs from 0 to 1.5. Alpha falls from 0.975 at frame 21 to 0 at frame 60.
            transform.localScale = 0.01f * expandCurve.Evaluate(i / 40.0f) * Vector3.one;
            if (i > 20)
            {
                cg.alpha = (60 - i) / 40.0f;
            }
            yield return null;
        }
        Destroy(gameObject);
    }
}
