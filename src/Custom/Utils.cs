/*
 * Static helpers that store boolean progress flags in PlayerPrefs, collect components of a type
 * across the active scene, and list scene file names found under the Assets folder.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

namespace Custom
{
    public static class Utils
    {
        public static void SetProgressFlag(string flagName, string prefix, bool flag)
        {
            // The key is prefix followed by flagName, with a null prefix treated as empty; for
            // example prefix "L1_" and flag "Door" give key "L1_Door", stored as 1 or 0.
            PlayerPrefs.SetInt((prefix ?? string.Empty) + flagName, flag ? 1 : 0);
        }

        public static bool GetProgressFlag(string flagName, string prefix)
        {
            // A missing key reads as false, the same as a stored 0; any nonzero value reads as
            // true.
            if (PlayerPrefs.HasKey((prefix ?? string.Empty) + flagName))
            {
                return PlayerPrefs.GetInt((prefix ?? string.Empty) + flagName) != 0;
            }
            return false;
        }

        public static List<T> GetAllObjectsInScene<T>() where T : MonoBehaviour
        {
            List<T> objectsInScene = new List<T>();

            Scene scene = SceneManager.GetActiveScene();
            List<GameObject> rootGameObjects = new List<GameObject>();
            scene.GetRootGameObjects(rootGameObjects);
            foreach (GameObject gameObject in rootGameObjects)
            {
                // Passing true also collects components on inactive objects.
                objectsInScene.AddRange(gameObject.GetComponentsInChildren<T>(true));
            }

            return objectsInScene;
        }

        public static List<T> GetAllPrefabsWithType<T>() where T : MonoBehaviour
        {
            return null;
        }

        public static List<string> GetAllScenesNames()
        {
            // The path is relative to the process working directory; names lose their folder, so
            // same-named scenes in different folders appear more than once.
            string[] levelFiles = Directory.GetFiles("Assets", "*.unity", SearchOption.AllDirectories);
            List<string> scenes = new List<string>();
            foreach (string f in levelFiles)
            {
                scenes.Add(Path.GetFileNameWithoutExtension(f));
            }
            return scenes;
        }
    }
}
