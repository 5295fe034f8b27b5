using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class DontDestroy : MonoBehaviour {

	void Start () {
        DontDestroyOnLoad(gameObject);
    }

}
