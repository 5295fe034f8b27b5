/*
 * A click on the lever tells the parent ChemicalMachine to react, snaps the arm to maxZAngle and
 * disables its collider. The collider stays off for one second plus a one-second swing back, so
 * the lever cannot be pulled again mid-animation. StopAnimCoroutine is hooked to the exit object's
 * press event; it cancels the swing and restores rotation and collider, so the lever works when
 * the machine is reopened.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class LeverArmController : MonoBehaviour
{
	private Collider2D collider2d;
	private ChemicalMachine machine;

	[SerializeField]
	private GameObject exitObject;

	[SerializeField]
	private float maxZAngle = -15;
	private Coroutine stickAnimCoroutine;

	private void Awake()
	{
		machine = GetComponentInParent<ChemicalMachine>();
		collider2d = GetComponent<Collider2D>();
		exitObject.GetComponent<OnClickSetActiveObjects>().OnPress += StopAnimCoroutine;
	}

	void OnMouseDown()
	{
		machine.React();
		stickAnimCoroutine = StartCoroutine(LeverArmAnimationCoroutine());
	}
	public void StopAnimCoroutine()
	{
		if (stickAnimCoroutine != null)
		{
			StopCoroutine(stickAnimCoroutine);
		}
		transform.rotation = Quaternion.Euler(Vector3.zero);
		collider2d.enabled = true;
	}
	private IEnumerator LeverArmAnimationCoroutine()
	{
		Vector3 rotation = new Vector3(0, 0, maxZAngle);
		transform.rotation = Quaternion.Euler(rotation);
		collider2d.enabled = false;
		yield return new WaitForSeconds(1);
		float timer = 0;
		while (timer < 1)
		{
			yield return null;
			timer += Time.deltaTime;
			transform.rotation = Quaternion.Euler(Vector3.Lerp(rotation, Vector3.zero, timer / 1));
		}
		collider2d.enabled = true;
	}
}
