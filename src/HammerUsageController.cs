/*
 * Counts each firing of this object's item reaction in the PlayerPrefs key "HammerUsed", which
 * persists between sessions. Once the count reaches two, it calls ChangeInventory on the same
 * object.
 */
using UnityEngine;
using GlobalScripts;

public class HammerUsageController : MonoBehaviour {
    // Use this for initialization
    void Start ()
    {
        GetComponent<OnReactWithItemCheckpointChange>().OnReact += CheckHammerUsageCount;
	}

    public void CheckHammerUsageCount()
	{
        int count = PlayerPrefs.GetInt("HammerUsed");
        count++;
        PlayerPrefs.SetInt("HammerUsed", count);
        if(count>=2)
		{
            GetComponent<InventoryChangeObject>().ChangeInventory();
		}
	}
}
