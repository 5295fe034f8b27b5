/*
 * Subscribes to the box-opening button in Start; each press moves every match back to its reset
 * position through its MatchesDragController and re-enables its BoxCollider2D.
 */
using UnityEngine;

namespace Scene9Bedroom
{
    public class MatchesRefreshOnOpen : MonoBehaviour 
    {
        public GameObject[] matches;
    
        [SerializeField]
        private GameObject toBoxGO;
    
        void Start()
        {
            toBoxGO.GetComponent<OnClickSetActiveObjects>().OnPress += RefreshMatchesPos;
        }
    
        public void RefreshMatchesPos()
        {
            foreach (GameObject item in matches)
            {
                item.GetComponent<MatchesDragController>().RefreshPosition();
                item.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }
}
