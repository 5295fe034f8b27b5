/*
 * Checks every frame for a scene change; on each one it reapplies a language chosen from the
 * device's system language and saves the scene name under SavedScene unless it is MainMenu or
 * StartComics. The language maps SystemLanguage values to SmartLocalization codes, defaulting to
 * English, and sets the Language pref to 1 only for Russian.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using SmartLocalization;

namespace GlobalScripts
{
    public class LocalizationController : MonoBehaviour
    {


        /// <summary>
        /// Saved scene name to change language when user will change location
        /// </summary>
        public Scene savedScene;


        /// <summary>
        /// Only the first instance is stored; later copies are not destroyed, so each one still
        /// runs its own checks.
        /// </summary>
        public static LocalizationController Instance;
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
               
            }
        }
        void Start()
        {
            // Checked in Start too, so the first scene is handled before the first Update.
            CheckScene();   
        }
        private void Update()
        {
            CheckScene();
            
        }

        public void CheckScene()
        {
            // Runs once per switch of the active scene; later frames in the same scene do nothing.
            if (savedScene != SceneManager.GetActiveScene())
            {
                ChangeLang();
                savedScene = SceneManager.GetActiveScene();
                // These two are never stored, so SavedScene keeps the last other scene: going from
                // Level2 to MainMenu leaves Level2 saved.
                if (savedScene.name != "MainMenu"&& savedScene.name != "StartComics")
                {
                    PlayerPrefs.SetString("SavedScene", savedScene.name);
                }
            }
        }

        public void ChangeLang()
        {
            string lang = "en";
            // Reset to 0 first so that only the Russian case leaves it at 1.
            PlayerPrefs.SetInt("Language", 0);
            // Languages not listed keep the en default, as English sets explicitly.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Arabic:
                    lang = "ar";
                    break;

                case SystemLanguage.ChineseSimplified:
                    lang = "zh-CHS";
                    break;
                case SystemLanguage.ChineseTraditional:
                    lang = "zh-CHT";
                    break;
                case SystemLanguage.Czech:
                    lang = "cs";
                    break;
                case SystemLanguage.Danish:
                    lang = "da";
                    break;
                case SystemLanguage.Dutch:
                    lang = "nl-NL";
                    break;
                case SystemLanguage.English:
                    lang = "en";
                    break;
                case SystemLanguage.Finnish:
                    lang = "fi";
                    break;
                case SystemLanguage.French:
                    lang = "fr";
                    break;
                case SystemLanguage.German:
                    lang = "de";
                    break;
                case SystemLanguage.Greek:
                    lang = "el";
                    break;
                case SystemLanguage.Hebrew:
                    lang = "he";
                    break;
                case SystemLanguage.Indonesian:
                    lang = "id";
                    break;
                case SystemLanguage.Italian:
                    lang = "it";
                    break;
                case SystemLanguage.Japanese:
                    lang = "ja";
                    break;
                case SystemLanguage.Korean:
                    lang = "ko";
                    break;
                case SystemLanguage.Norwegian:
                    lang = "no";
                    break;
                case SystemLanguage.Faroese:
                    lang = "fo";
                    break;
                case SystemLanguage.Polish:
                    lang = "pl";
                    break;
                case SystemLanguage.Portuguese:
                    lang = "pt";
                    break;
                case SystemLanguage.Russian:
                    lang = "ru";
                    PlayerPrefs.SetInt("Language", 1);
                    break;
                case SystemLanguage.Spanish:
                    lang = "es";
                    break;
                case SystemLanguage.Swedish:
                    lang = "sv";
                    break;
                case SystemLanguage.Thai:
                    lang = "th";
                    break;
                case SystemLanguage.Turkish:
                    lang = "tr";
                    break;
                case SystemLanguage.Vietnamese:
                    lang = "vi";
                    break;
            }
            // Called on every scene change, so the language is reapplied even if the system
            // language is unchanged.
            LanguageManager.Instance.ChangeLanguage(lang);
        }
    }
}
