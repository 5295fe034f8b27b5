/*
 * Relays each spoken phrase to the OnSpeech listeners.
 */
using System;
using UnityEngine;

public class DialogManager : MonoBehaviour 
{
    public event Action<string> OnSpeech = delegate { };

    public void Init()
    {

    }

    public void Say(string phrase)
    {
        OnSpeech(phrase);
    }
}
