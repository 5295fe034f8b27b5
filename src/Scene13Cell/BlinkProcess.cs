/*
 * Advances the checkpoint on this object's LocalSceneCheckpointChangeObject as soon as it starts.
 */
using UnityEngine;

namespace Scene13Cell
{
    public class BlinkProcess : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            GetComponent<LocalSceneCheckpointChangeObject>().ChangeChekpoint();
        }
    }
}
