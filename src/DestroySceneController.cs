/*
 * On Start destroys every object tagged ObjToDestroy, then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroySceneController : MonoBehaviour
{
    private void Start()
    {
        var gameobjs = GameObject.FindGameObjectsWithTag("ObjToDestroy");
        foreach (var item in gameobjs)
        {
            Destroy(item);
        }
        SceneManager.LoadScene("MainMenu");
    }
}
