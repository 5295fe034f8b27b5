/*
 * On a start where "NewGameStarted" is 0 or unset, disables the inventory slots once and sets that
 * flag. "FirstLaunch" is set to 1 on every start.
 */
using UnityEngine;

namespace Scene1HouseEntrance
{
    public class RefreshInventoryWithNewGame : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            if (PlayerPrefs.GetInt("NewGameStarted") == 0)
            {
                UIInventory.Instance.DisableItemSlots();
                PlayerPrefs.SetInt("NewGameStarted", 1);
            }

            PlayerPrefs.SetInt("FirstLaunch", 1);
        }
    }
}
