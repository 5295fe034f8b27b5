/*
 * Keeps this object alive across scene loads, starting from its Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class DontDestroy : MonoBehaviour {

	void Start () {
        DontDestroyOnLoad(gameObject);
    }

}
