/*
 * Shows a localized phrase through the dialog manager, with limits on how often it repeats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;
using GlobalScripts;

public class DialogPhrase : MonoBehaviour
{
    public bool onlyOneTime;

    public string key;

    public bool sayOnStart;

    /// <summary>
    /// Loaded from PlayerPrefs under scene name plus object name, so onlyOneTime holds across
    /// sessions.
    /// </summary>
    private bool isAlreadySay;

    /// <summary>
    /// Caps each instance at two sayings per scene load, except on an object named GlobalScripts,
    /// whose counter never advances.
    /// </summary>
    private int showCounter = 0;

    private bool blockCounter = false;

    void Start()
    {
        LocalizationController.Instance.CheckScene();
        isAlreadySay = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + gameObject.name));

        if (sayOnStart)
        {
            Say();
        }
    }

    public void Say()
    {
        // && binds tighter than ||, so onlyOneTime blocks only after a first saying, while the
        // count cap and the timed block apply in every case.
        if (onlyOneTime && isAlreadySay || showCounter >= 2 || blockCounter)
        {
            return;
        }

        isAlreadySay = true;
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + gameObject.name, 1);

        SimpleQuest.Instance.Dialogs.Say(LanguageManager.Instance.GetTextValue(key));

        if(gameObject.name != "GlobalScripts")
        {
            showCounter++;
        }

        StartCoroutine(WaitForTextShowing());
    }

    /// <summary>
    /// Sets blockCounter for three seconds, so further calls to Say in that window return early.
    /// </summary>
    IEnumerator WaitForTextShowing()
    {
        blockCounter = true;
        yield return new WaitForSeconds(3f);
        blockCounter = false;
    }
}
