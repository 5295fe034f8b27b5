/*
 * Controls the matches puzzle. During a drag it disables every tagged match's collider and enables
 * only CorrectPosition, so the drop cast hits the target instead of another match. After the drag
 * it reverses this. OpenBox fires the optional onOpenBox event and changes the box checkpoint.
 */
using UnityEngine;
using System;
namespace Scene9Bedroom
{
    public class MatchesGameController : MonoBehaviour
    {

        public AbstractCheckpointChangeObject boxCheckpoint;

        private GameObject[] matches;
        private GameObject correctPositionGO;
        public Action onOpenBox;

        // Use this for initialization
        void Start()
        {
            // The matches are gathered once at Start, so matches tagged later are not included.
            matches = GameObject.FindGameObjectsWithTag("MatchesFromPuzzleGame");
            correctPositionGO = gameObject.transform.Find("CorrectPosition").gameObject;
        }

        public void OpenBox()
        {
            // The box still opens when no handler is subscribed.
            if(onOpenBox!=null)
            {
                onOpenBox();
            }
            boxCheckpoint.ChangeChekpoint();
        }

        public void OnBeginColliderDrag()
        {
            foreach (GameObject match in matches)
            {
                match.GetComponent<BoxCollider2D>().enabled = false;
            }
            correctPositionGO.GetComponent<BoxCollider2D>().enabled = true;
        }

        public void OnEndColliderDrag()
        {
            foreach (GameObject match in matches)
            {
                match.GetComponent<BoxCollider2D>().enabled = true;
            }
            correctPositionGO.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
