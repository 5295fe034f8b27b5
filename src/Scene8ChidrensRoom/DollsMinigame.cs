/*
 * Runs the dolls puzzle. After each drop, CheckDolls combines every slot's match result with AND.
 * When all match, it fires onWin, turns off hints and the schedule button, plays the win sound on
 * a temporary object and sets the win checkpoint. ChangeDollsPosition zooms the slots in or out
 * depending on which trigger object is passed.
 */
using GlobalScripts;
using UnityEngine;

namespace Scene8ChidrensRoom
{
    public class DollsMinigame : MonoBehaviour
    {

		[SerializeField]
		private string winDollsMinigameCheckpoint = "DollsMinigameWin";
		private bool isWin = false;
		
		public GameObject standartPosition;
		public GameObject zoomedPosition;
		public GameObject toGameObject;
		public GameObject fromGameObject;
		public AudioClip sound;
		public System.Action onWin;

		void Start()
		{
			// The puzzle starts in the normal, zoomed-out layout.
			ChangeDollsPosition(fromGameObject);
		}

        public void CheckDolls()
        {
            // Starts true and ANDs each slot, so one wrong doll makes it false. With no slots it
            // stays true.
            isWin = true;
            foreach (DollSlot slot in GetComponentsInChildren<DollSlot>())
            {
                isWin &= slot.IsCorrectDollInSlot();
            }
            if (isWin)
            {
				onWin();
                //Геймплейные подсказки должны быть неактивны
                AdditionalUIItemsController.Instance.ChangeHintState(false);
                AdditionalUIItemsController.Instance.DeactivateButtons(Hints.Schedule);
                // The sound plays from a new object that DestroyAfterTime removes later.
                GameObject temp=new GameObject("Sound");
                temp.AddComponent<AudioSource>();
                temp.GetComponent<AudioSource>().clip = sound;
                temp.GetComponent<AudioSource>().Play();
                temp.AddComponent<DestroyAfterTime>();
                temp.GetComponent<DestroyAfterTime>().Init();
                SimpleQuest.Instance.Checkpoints.SetLocalSceneCheckpoint(winDollsMinigameCheckpoint, true);
            }
        }

		public void ChangeDollsPosition(GameObject positionObject)
		{
			if (positionObject == fromGameObject)
			{
				foreach (DollSlot slot in GetComponentsInChildren<DollSlot>())
				{
					slot.DollsZoomOut();
				}
				// Expects each direct child to have a first child with a BoxCollider2D. These
				// colliders are off in the normal layout and on only when zoomed in.
				for (int i = 0; i < transform.childCount; i++)
				{
					transform.GetChild(i).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
				}
			}

			if (positionObject == toGameObject)
			{
				foreach (DollSlot slot in GetComponentsInChildren<DollSlot>())
				{
					slot.DollsZoomIn();
				}
				for (int i = 0; i < transform.childCount; i++)
				{
					transform.GetChild(i).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
				}
			}
		}
	}
}
