/*
 * Runs a settings panel. Start finds the buttons by name, sets the vibrate and sound icons from
 * the shared CrossSceneData flags, asks whether the consent option applies and shows the consent
 * banner. Toggle slides the buttons out from the settings button, or back in, with a pair of
 * frame-stepped coroutines. The moving and showing flags let only one of those coroutines run at a
 * time and choose its direction. The toggle methods flip the shared flags and swap sprites, and
 * the other public methods pass taps on to the store, consent and leaderboard calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    public Sprite vibrateOn;
    public Sprite vibrateOff;
    public Sprite soundOn;
    public Sprite soundOff;

    /// <summary>
    /// These are looked up by name in Start. GameObject.Find only returns active objects, so these
    /// buttons must be active in the scene by then.
    /// </summary>
    GameObject vibrateButton;
    GameObject soundButton;
    GameObject restorePurchasesButton;
    GameObject gdprButton;
    GameObject settingsButton;

    /// <summary>
    /// showing says whether the panel is open. moving is true while either routine runs, and it
    /// makes Toggle ignore taps.
    /// </summary>
    bool showing;
    bool moving;
    bool showGDPR;
    bool gdprShown;

    void Start()
    {
        // showGDPR stays false until this callback runs. Each show keeps it in gdprShown, so the
        // consent button only slides and fades in once the answer has arrived, and the hide that
        // follows undoes that same show.
        VoodooSauce.RequestGdprApplicability(GDPRCallback);
        vibrateButton = GameObject.Find("VibrateButton");
        restorePurchasesButton = GameObject.Find("RestorePurchasesButton");
        soundButton = GameObject.Find("SoundButton");
        gdprButton = GameObject.Find("GDPRButton");
        settingsButton = GameObject.Find("SettingsButton");

        // The icons follow the shared flags only here and in the two toggle methods, so the first
        // sprite matches the flag's value when this object starts.
        if (CrossSceneData.theCrossSceneData.vibrate)
        {
            vibrateButton.GetComponent<Image>().sprite = vibrateOn;
        }
        else
        {
            vibrateButton.GetComponent<Image>().sprite = vibrateOff;
        }

        if (CrossSceneData.theCrossSceneData.sound)
        {
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = soundOff;
        }

        ShowGDPRBanner();
    }

    void GDPRCallback(bool show)
    {
        showGDPR = show;
    }

    public void ToggleVibrate()
    {
        if (CrossSceneData.theCrossSceneData.vibrate)
        {
            CrossSceneData.theCrossSceneData.TurnOffVibrate();
            vibrateButton.GetComponent<Image>().sprite = vibrateOff;
        }
        else
        {
            CrossSceneData.theCrossSceneData.TurnOnVibrate();
            vibrateButton.GetComponent<Image>().sprite = vibrateOn;
            // The pulse fires only on switching on, after TurnOnVibrate, so it matches the new
            // setting; turning vibration off gives no pulse.
            iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
        }
    }

    public void ToggleSound()
    {
        if (CrossSceneData.theCrossSceneData.sound)
        {
            CrossSceneData.theCrossSceneData.TurnOffSound();
            soundButton.GetComponent<Image>().sprite = soundOff;
        }
        else
        {
            CrossSceneData.theCrossSceneData.TurnOnSound();
            soundButton.GetComponent<Image>().sprite = soundOn;
            // The sample sound plays only after TurnOnSound, so it is heard with sound already
            // enabled.
            GameObject.Find("BounceSound").GetComponent<Sound>().Play();
        }
    }

    public void Toggle()
    {
        // Taps during a slide are dropped, because starting the other routine then would move the
        // buttons from mid-path and leave them away from their rest positions.
        if (!moving)
        {
            if (showing)
            {
                StartCoroutine("HideRoutine");
            }
            else
            {
                StartCoroutine("ShowRoutine");
            }
        }
    }

    IEnumerator ShowRoutine()
    {
        moving = true;
        gdprShown = showGDPR;

        // The consent button takes the top menu's place while the panel is open, so the top menu
        // is made invisible and stops taking taps.
        if (gdprShown)
        {
            CanvasGroup topMenuCG = GameObject.Find("TopMenu").GetComponent<CanvasGroup>();
            topMenuCG.alpha = 0;
            topMenuCG.blocksRaycasts = false;
        }

        CanvasGroup restorePurchasesButtonCG = restorePurchasesButton.GetComponent<CanvasGroup>();
        CanvasGroup vibrateButtonCG = vibrateButton.GetComponent<CanvasGroup>();
        CanvasGroup gdprButtonCG = gdprButton.GetComponent<CanvasGroup>();
        CanvasGroup soundButtonCG = soundButton.GetComponent<CanvasGroup>();
        // The step scales with screen height. At 1920 pixels high it is 21.12. Over the 13 frames
        // (i = 0 to 12) the vibrate button moves about 275 pixels left, restore twice that, sound
        // three times and consent four times, while the settings button turns 91 degrees.
        float moveAmount = 0.011f * Screen.height;
        for (int i = 0; i <= 12; i++)
        {
            vibrateButtonCG.transform.position += new Vector3(-1 * moveAmount, 0, 0);
            // Alpha rises in twelfths, from 0 on the first frame to 1 on the last.
            vibrateButtonCG.alpha = i / 12.0f;
            restorePurchasesButton.transform.position += new Vector3(-2 * moveAmount, 0, 0);
            restorePurchasesButtonCG.alpha = i / 12.0f;
            soundButtonCG.transform.position += new Vector3(-3 * moveAmount, 0, 0);
            soundButtonCG.alpha = i / 12.0f;
            if (gdprShown)
            {
                gdprButton.transform.position += new Vector3(-4 * moveAmount, 0, 0);
                gdprButtonCG.alpha = i / 12.0f;
            }
            settingsButton.transform.Rotate(new Vector3(0, 0, 7));
            yield return null;
        }

        // The buttons accept taps only after they reach their place.
        restorePurchasesButtonCG.blocksRaycasts = true;
        vibrateButtonCG.blocksRaycasts = true;
        soundButtonCG.blocksRaycasts = true;
        if (gdprShown)
        {
            gdprButtonCG.blocksRaycasts = true;
        }

        moving = false;
        showing = true;
    }

    IEnumerator HideRoutine()
    {
        moving = true;

        // This brings back the top menu that ShowRoutine hid.
        if (gdprShown)
        {
            CanvasGroup topMenuCG = GameObject.Find("TopMenu").GetComponent<CanvasGroup>();
            topMenuCG.alpha = 1;
            topMenuCG.blocksRaycasts = true;
        }

        CanvasGroup restorePurchasesButtonCG = restorePurchasesButton.GetComponent<CanvasGroup>();
        CanvasGroup vibrateButtonCG = vibrateButton.GetComponent<CanvasGroup>();
        CanvasGroup gdprButtonCG = gdprButton.GetComponent<CanvasGroup>();
        CanvasGroup soundButtonCG = soundButton.GetComponent<CanvasGroup>();
        float moveAmount = 0.011f * Screen.height;
        // Taps are cut off before the slide starts, so no button can be pressed while it leaves.
        restorePurchasesButtonCG.blocksRaycasts = false;
        vibrateButtonCG.blocksRaycasts = false;
        soundButtonCG.blocksRaycasts = false;
        if (gdprShown)
        {
            gdprButtonCG.blocksRaycasts = false;
        }

        // The same 13 steps run in the opposite direction, so each button moves back by the
        // distance ShowRoutine moved it, as long as the screen height has not changed. The
        // settings button turns back 91 degrees.
        for (int i = 0; i <= 12; i++)
        {
            vibrateButtonCG.transform.position += new Vector3(1 * moveAmount, 0, 0);
            vibrateButtonCG.alpha = (12 - i) / 12.0f;
            restorePurchasesButton.transform.position += new Vector3(2 * moveAmount, 0, 0);
            restorePurchasesButtonCG.alpha = (12 - i) / 12.0f;
            soundButtonCG.transform.position += new Vector3(3 * moveAmount, 0, 0);
            soundButtonCG.alpha = (12 - i) / 12.0f;
            if (gdprShown)
            {
                gdprButton.transform.position += new Vector3(4 * moveAmount, 0, 0);
                gdprButtonCG.alpha = (12 - i) / 12.0f;
            }
            settingsButton.transform.Rotate(new Vector3(0, 0, -7));
            yield return null;
        }

        moving = false;
        showing = false;
    }

    public void ShowGDPR()
    {
        VoodooSauce.ShowGDPRSettings(OnGDPRClosed);
    }

    void OnGDPRClosed()
    {
    }

    public void NoAds()
    {
        // Starts a purchase with a fixed product identifier.
        VoodooSauce.Purchase("io.voodoo.blockballsnoads");
    }

    public void RestorePurchases()
    {
        VoodooSauce.RestorePurchases();
    }

    public void ShowLeaderboard()
    {
        GameServices.theGameServices.ShowLeaderboard();
    }

    /// <summary>
    /// Start also calls this, once the buttons are set up.
    /// </summary>
    public void ShowGDPRBanner()
    {
        VoodooSauce.ShowGDPRBanner();
    }
}
