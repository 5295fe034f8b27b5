using UnityEngine;
using UnityEngine.SceneManagement;

namespace GlobalScripts
{
    /// <summary>
    /// Скрипт загрузчик игры. Привязан к главному меню
    /// </summary>
    public class GameLoader : MonoBehaviour
    {
        /// <summary>
        /// Начать новую игру
        /// </summary>
        public void StartNewGame()
        {
            int firstLaunch = PlayerPrefs.GetInt("FirstLaunch");
            int ratePressed = PlayerPrefs.GetInt("RatePressed");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("FirstLaunch", firstLaunch);
            PlayerPrefs.SetInt("RatePressed", ratePressed);
            UIInterfaceController.Instance.HideMenuCanvas();
            SimpleQuest.Instance.Inventory.RemoveAllItems();
            AdditionalUIItemsController.Instance.DeactivateAllHints();
            SceneManager.LoadSceneAsync("StartComics");
        }

        /// <summary>
        /// Продолжить прерванную игру(сцена последней игры сохраняется в системных переменных)
        /// </summary>
        public void LoadGame()
        {
            UIInterfaceController.Instance.HideMenuCanvas();
            UIInterfaceController.Instance.ShowMainCanvas();
            SceneManager.LoadSceneAsync(PlayerPrefs.GetString("SavedScene"));
        }

        /// <summary>
        /// Закрыть приложение
        /// </summary>
        public void ExitGame()
        {
            Application.Quit();
        }
    }
}
