/*
 * Fills an NGUI popup list with every language the localization system knows, selects the current
 * one, and switches the active language when the player picks another entry.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;
	static EventDelegate.Callback eh;

	void Awake()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}

	void Start()
	{
		EventDelegate.Add(mList.onChange, delegate() 
		{
			Localization.language = UIPopupList.current.value;
		});
	}

	/// <summary>
	/// Rebuilds the items from scratch; does nothing until both the list and the known languages
	/// exist.
	/// </summary>
	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
			{
				mList.items.Add(Localization.knownLanguages[i]);
			}
			mList.value = Localization.language;
		}
	}
}
