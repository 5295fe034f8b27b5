using UnityEngine;
using UnityEngine.SceneManagement;

namespace GlobalScripts
{
    /// <summary>
    /// Дополнительные предметы, дополняющие набор функций игры
    /// </summary>
    public class AdditionalItem : MonoBehaviour
    {
        /// <summary>
        /// Тип подсказки, открываемый предметом
        /// </summary>
        public Hints hint;

        /// <summary>
        /// При нажатии предмет открывает доп. функционал игры из перечисления Hints
        /// </summary>
        private void Start()
        {
            if (GetComponent<OnColliderClickCheckpointChange>() != null)
            {
                GetComponent<OnColliderClickCheckpointChange>().OnReact += TakeHint;
            }
        }

        public void TakeHint()
        {
            AdditionalUIItemsController.Instance.ActivateButtons(hint);
            if (hint == default(Hints))
            {
                PlayerPrefs.SetInt("PuzzleHintPickedUp", 1);
            }
        }
    }
}
