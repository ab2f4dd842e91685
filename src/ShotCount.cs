/*
 * Lays out and shades a row of small dots that count shots. Show4 and Show3 place four or three
 * dots centred on the parent, and each SetShot method darkens the first few dots. Hide and Show
 * fade the whole row through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotCount : MonoBehaviour
{
    public Image dot1;
    public Image dot2;
    public Image dot3;
    public Image dot4;

    public void Show4()
    {
        // The dots sit 50 units apart around the centre, and the fourth starts at the faint shade.
        dot1.transform.localPosition = new Vector3(-75f, 0, 0);
        dot2.transform.localPosition = new Vector3(-25f, 0, 0);
        dot3.transform.localPosition = new Vector3(25f, 0, 0);
        dot4.transform.localPosition = new Vector3(75f, 0, 0);
        dot4.color = new Color(0, 0, 0, 0.15f);
    }

    public void Show3()
    {
        dot1.transform.localPosition = new Vector3(-50f, 0, 0);
        dot2.transform.localPosition = new Vector3(0, 0, 0);
        dot3.transform.localPosition = new Vector3(50f, 0, 0);
        // Alpha 0 hides the fourth dot without moving it, so Show4 has to place it again.
        dot4.color = new Color(0, 0, 0, 0);
    }

    /// <summary>
    /// SetShot0 to SetShot3 never touch dot4, which keeps the colour left by Show4, Show3 or
    /// SetShot4. The darker 0.45 alpha marks counted dots and the fainter 0.15 the rest.
    /// </summary>
    public void SetShot0()
    {
        dot1.color = new Color(0, 0, 0, 0.15f);
        dot2.color = new Color(0, 0, 0, 0.15f);
        dot3.color = new Color(0, 0, 0, 0.15f);
    }

    public void SetShot1()
    {
        dot1.color = new Color(0, 0, 0, 0.45f);
        dot2.color = new Color(0, 0, 0, 0.15f);
        dot3.color = new Color(0, 0, 0, 0.15f);
    }

    public void SetShot2()
    {
        dot1.color = new Color(0, 0, 0, 0.45f);
        dot2.color = new Color(0, 0, 0, 0.45f);
        dot3.color = new Color(0, 0, 0, 0.15f);
    }

    public void SetShot3()
    {
        dot1.color = new Color(0, 0, 0, 0.45f);
        dot2.color = new Color(0, 0, 0, 0.45f);
        dot3.color = new Color(0, 0, 0, 0.45f);
    }

    public void SetShot4()
    {
        dot1.color = new Color(0, 0, 0, 0.45f);
        dot2.color = new Color(0, 0, 0, 0.45f);
        dot3.color = new Color(0, 0, 0, 0.45f);
        dot4.color = new Color(0, 0, 0, 0.45f);
    }

    public void Hide()
    {
        // Only alpha changes here; whether the row still takes taps depends on its CanvasGroup's
        // blocksRaycasts setting.
        GetComponent<CanvasGroup>().alpha = 0;
    }

    public void Show()
    {
        GetComponent<CanvasGroup>().alpha = 1;
    }
}
