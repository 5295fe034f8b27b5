using UnityEngine;

namespace GlobalScripts
{
    /// <summary>
    /// Скрипт выставляет нужную дорожку фоновой музыки
    /// </summary>
    public class LevelBackgroundMusic : MonoBehaviour
    {
        /// <summary>
        /// Нужный ампл
        /// </summary>
        public AudioClip clip;

        /// <summary>
        /// При старте музыка выбранной сцены запускается
        /// </summary>
        private void Start()
        {
            BackgroundMusicController.Instance.PlayMusic(clip);
        }
    }
}
