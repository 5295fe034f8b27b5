using UnityEngine;

public class MenuButtonsController : MonoBehaviour
{
    /// <summary>
    /// Кнопка продолжить (отключается, если нет сохраненной сцены)
    /// </summary>
    public GameObject continueButton;
    private void OnEnable()
    {
        if (PlayerPrefs.GetString("SavedScene") == string.Empty)
        {
            continueButton.SetActive(false);
        }
        else
        {
            continueButton.SetActive(true);
        }
    }
}
