/*
 * Shows or hides the pause menu object. ExitToMenu loads the "MainMenu" scene directly through
 * SceneManager, bypassing SceneLoader, so OnSceneStartLoading is not raised.
 */
using Custom;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenuController : MonoBehaviour
{
    [SerializeField]
    private GameObject menu;

    public void OpenMenu()
    {
        menu.SetActive(true);
    }

    public void CloseMenu()
    {
        menu.SetActive(false);
    }

    public void ExitToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
