/*
 * On a click, plays this key's sound and passes its note letter to the PianoController on the
 * parent object.
 */
using UnityEngine;

namespace Scene9Bedroom
{
    public class PianoButton : MonoBehaviour 
    {
        [SerializeField]
        private char noteLetter;
    
        void OnMouseDown()
        {
            GetComponent<AudioSource>().Play();
            transform.parent.GetComponent<PianoController>().CheckState(noteLetter);
        }
    }
}
