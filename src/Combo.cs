/*
 * Plays a combo popup: a particle burst plus a tilted label that scales along scaleCurve and fades
 * out over a set number of frames. It stays hidden at zero scale until Show is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Combo : MonoBehaviour
{
    public List<Color> colors;
    public AnimationCurve scaleCurve;
    public int frames;
    public ParticleSystem particles;
    private CanvasGroup cg;

    private void Start()
    {
        cg = GetComponent<CanvasGroup>();
        transform.localScale = Vector3.zero;
    }

    public void Show()
    {
        particles.Play();
        StartCoroutine("ShowRoutine");
    }

    private IEnumerator ShowRoutine()
    {
        cg.alpha = 1f;
        // Both labels take the first entry of colors, so the list must not be empty.
        Color newColor = colors[0];
        transform.Find("TextTop").GetComponent<Text>().color = newColor;
        transform.Find("TextBottom").GetComponent<Text>().color = newColor;
        float rotateAmount = -0.7f;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            rotateAmount *= -1f;
        }
        // Starts at 11.9 degrees one way or the other, since -17 × ±0.7 gives ∓11.9.
        transform.localEulerAngles = new Vector3(0f, 0f, -17f * rotateAmount);
        for (int i = 0; i <= frames; i++)
        {
            transform.localScale = Vector3.one * scaleCurve.Evaluate((float)i / frames);
            // Only the first 20 percent of frames turn the label. With frames = 30, steps i = 0 to
            // 5 turn it by 0.7 degrees each, 4.2 in total, back toward upright.
            if (i < 0.2f * frames)
            {
                transform.Rotate(new Vector3(0f, 0f, rotateAmount));
            }
            cg.alpha = 1f - (float)i / frames;
            yield return null;
        }
        transform.localScale = Vector3.zero;
    }
}
