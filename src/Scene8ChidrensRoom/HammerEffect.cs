/*
 * Each time the item reaction fires, spawns the hammer effect prefab at this object's position and
 * attaches DestroyAfterTime so the copy is removed later.
 */
using UnityEngine;

namespace Scene8ChidrensRoom
{
	public class HammerEffect : MonoBehaviour
	{
		[SerializeField]
		private GameObject hammerEffectPrefab;
		// Use this for initialization
		void Start()
		{
			GetComponent<OnReactWithItemCheckpointChange>().OnReact += ShowHammerEffect;
		}

		void ShowHammerEffect()
		{
			GameObject temp = Instantiate(hammerEffectPrefab);
			temp.transform.position = transform.position;
			temp.AddComponent<DestroyAfterTime>();
			temp.GetComponent<DestroyAfterTime>().Init();
		}
	}
}
