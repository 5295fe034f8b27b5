/*
 * On click, sets the target object active or inactive according to state through NGUI's activation
 * helper; with no target assigned the click does nothing.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a button will make it so that clicking on it will activate the specified target object, deactivating self.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Object that will be activated when this button gets clicked.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Whether the target will be set active or inactive.
	/// </summary>

	public bool state = true;

	void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
