// Stands in for the NGUI plug-in: the popup list, event delegates, localization bridge,
// activation helper and position tween that the game's scripts use.
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

/// <summary>
/// A list of string choices; setting value makes this list current and runs onChange.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    /// <summary>
    /// The list whose value was set most recently; callbacks read the new value through it.
    /// </summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue;

    public string value
    {
        get
        {
            return mValue;
        }
        set
        {
            mValue = value;
            current = this;
            EventDelegate.Execute(onChange);
        }
    }

    public void Clear()
    {
        items.Clear();
    }
}

/// <summary>
/// Wraps a parameterless callback so it can be kept in a list and run later.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
    }

    /// <summary>
    /// Appends a delegate for call to list and returns it; a null list or callback adds nothing.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null)
        {
            return null;
        }

        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    /// <summary>
    /// Runs every delegate in list in order; a copy is walked so callbacks may change the list.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }

        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }
}

/// <summary>
/// Hands on to SmartLocalization's LanguageManager, so choosing a language here also switches the
/// game's phrases.
/// </summary>
public static class Localization
{
    /// <summary>
    /// Codes of the languages that have a file, e.g. en and ru.
    /// </summary>
    public static string[] knownLanguages
    {
        get
        {
            return LanguageManager.KnownLanguageCodes();
        }
    }

    /// <summary>
    /// The code of the loaded language; setting a code with no file leaves it unchanged.
    /// </summary>
    public static string language
    {
        get
        {
            return LanguageManager.Instance.LoadedLanguage;
        }
        set
        {
            LanguageManager.Instance.ChangeLanguage(value);
        }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}

/// <summary>
/// Moves transform.localPosition between from and to over duration seconds of game time. Play
/// heads for to and PlayReverse for from, each starting where the tween currently is.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;

    /// <summary>
    /// 0 is at from, 1 is at to.
    /// </summary>
    private float mFactor;

    /// <summary>
    /// +1 while playing forward, -1 while playing in reverse, 0 when stopped.
    /// </summary>
    private int mDirection;

    public void Play()
    {
        mDirection = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1;
        enabled = true;
    }

    void Update()
    {
        if (mDirection == 0)
        {
            return;
        }

        if (duration > 0f)
        {
            mFactor += mDirection * Time.deltaTime / duration;
        }
        else
        {
            mFactor = mDirection > 0 ? 1f : 0f;
        }

        if (mFactor >= 1f)
        {
            mFactor = 1f;
            mDirection = 0;
        }
        else if (mFactor <= 0f)
        {
            mFactor = 0f;
            mDirection = 0;
        }

        transform.localPosition = new Vector3(
            from.x + (to.x - from.x) * mFactor,
            from.y + (to.y - from.y) * mFactor,
            from.z + (to.z - from.z) * mFactor);
    }
}
