/*
 * When this object's SceneLoadByName loads a scene, clears the global hint open and close
 * callbacks so no earlier handlers run afterwards; the plain assignment replaces any prior
 * OnSceneLoad handler.
 */
using UnityEngine;

namespace Scene4Hall
{
    public class Scene4AdditionalHintRefresher : MonoBehaviour
    {
        void Start()
        {
            gameObject.GetComponent<SceneLoadByName>().OnSceneLoad = RefreshAdditionalButtonDelegate;
        }
        public void RefreshAdditionalButtonDelegate()
        {
            GlobalScripts.AdditionalUIItemsController.Instance.OnHintOpen = null;
            GlobalScripts.AdditionalUIItemsController.Instance.OnHintClose = null;
        }
    }
}
