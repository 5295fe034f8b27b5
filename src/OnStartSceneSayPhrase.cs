/*
 * At scene start, says the DialogPhrase once if the key plus "_showed" is unset in PlayerPrefs;
 * with showOnce the flag is then set, so the phrase is not repeated in later sessions.
 */
using UnityEngine;
[RequireComponent(typeof(DialogPhrase))]
[RequireComponent(typeof(Collider2D))]
public class OnStartSceneSayPhrase : MonoBehaviour
{



    public bool showOnce;

    void Start()
    {
        string key = GetComponent<DialogPhrase>().key;

        if (PlayerPrefs.GetInt(key + "_showed") == 0)
        {
            GetComponent<DialogPhrase>().Say();
            if(showOnce)
            {
                PlayerPrefs.SetInt(key + "_showed", 1);
            }
        }
    }
}
