/*
 * Shows a rating window once per application run, when FirstLaunch is 1 and RatePressed is still 0
 * in PlayerPrefs. The static rateShown flag keeps later scenes from reopening it. The yes and
 * do-not-remind buttons set RatePressed so the window stays closed in later runs; the no button
 * only hides this object.
 */
using UnityEngine;

public class RateController : MonoBehaviour
{
    [SerializeField]
    private GameObject rateWindow;
    public static bool rateShown;

    private void Start()
    {
        if(PlayerPrefs.GetInt("RatePressed") == 0 && PlayerPrefs.GetInt("FirstLaunch") == 1 && !rateShown)
        {
            OpenRateWindow();
            rateShown = true;
        }
        else
        {
            CloseRateWindow();
        }
    }

    private void Update()
    {
       
    }

    public void YesButton()
    {
        PlayerPrefs.SetInt("RatePressed", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galmetro.horror.house.escape");
        gameObject.SetActive(false);
    }

    public void NoButton()
    {
        Debug.Log("check");
        gameObject.SetActive(false);
    }

    public void DoNotRemindButton()
    {
        PlayerPrefs.SetInt("RatePressed", 1);
        gameObject.SetActive(false);
    }

    public void OpenRateWindow()
    {
        rateWindow.SetActive(true);
    }

    public void CloseRateWindow()
    {
        rateWindow.SetActive(false);
    }
}
