/*
 * Plays the object's Animation when it is pressed. Once the animation finishes, it records the
 * object's position, rotation and a played flag in a shared XML file, keyed by object name and
 * active scene. On Start it reads back the saved entry for this object, if one exists, to restore
 * the transform and the flag, and it notifies the delegate's listeners when the flag is set. Both
 * load and save read the whole file, so saving one entry keeps the entries of other objects and
 * scenes.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class AnimationOnClick : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Invoked after the animation ends and again on Start when the saved state shows it already
    /// played; only handlers attached before this Start runs receive that second call.
    /// </summary>
    public delegate void AnimationPlayed();

    /// <summary>
    /// Delegate start when animation was played
    /// </summary>
    public AnimationPlayed animationPlayedDelegate;

    private SaveItemDatabase saveDatabase;

    private string saveFilePath;

    /// <summary>
    /// Becomes true after the first completed animation and is stored with the entry, so it
    /// survives scene reloads.
    /// </summary>
    private bool animationPlayed;

    private void Start()
    {
        saveFilePath = Application.dataPath + "/StreamingAssets/XML/save_items_data.xml";
        if (File.Exists(saveFilePath))
        {
            LoadState();
        }

        // With no save file or no matching entry the flag stays false and nothing is invoked.
        if (animationPlayed && animationPlayedDelegate != null)
        {
            animationPlayedDelegate();
        }
    }

    /// <summary>
    /// Clcik event (works only if it's have a classes with Collider and implement EventSystemUI interfaces)
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponent<Animation>().Play();
        StartCoroutine(SaveStateWhenAnimationWillEnd());
    }

    private IEnumerator SaveStateWhenAnimationWillEnd()
    {
        // Polls once per frame; each press starts its own coroutine, so each one saves once the
        // animation stops.
        while (GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        if (animationPlayedDelegate != null) animationPlayedDelegate();
        animationPlayed = true;
        SaveState();
    }

    public void LoadState()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(SaveItemDatabase));
        using (FileStream fs = new FileStream(saveFilePath, FileMode.Open))
        {
            saveDatabase = serializer.Deserialize(fs) as SaveItemDatabase;
        }
        // The first entry whose item name matches this object's name and whose scene matches the
        // active scene wins; the return keeps later matches from overriding it.
        foreach (SaveItemState item in saveDatabase.databaseList)
        {
            if (item.itemName == transform.name)
            {
                if (item.sceneName == SceneManager.GetActiveScene().name)
                {
                    gameObject.transform.position = new Vector3(item.Xposition, item.Yposition, item.Zposition);
                    gameObject.transform.rotation = Quaternion.Euler(item.Xrotation, item.Yrotation, item.Zrotation);
                    animationPlayed = item.animationPlayed;
                    return;
                }
            }
        }
    }

    public void SaveState()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(SaveItemDatabase));
        SaveItemState stateToSave = new SaveItemState();

        stateToSave.itemName = gameObject.name;
        stateToSave.sceneName = SceneManager.GetActiveScene().name;

        stateToSave.Xposition = transform.position.x;
        stateToSave.Yposition = transform.position.y;
        stateToSave.Zposition = transform.position.z;
        // Rotation is stored as Euler angles in degrees, the form LoadState passes back to
        // Quaternion.Euler.
        stateToSave.Xrotation = transform.rotation.eulerAngles.x;
        stateToSave.Yrotation = transform.rotation.eulerAngles.y;
        stateToSave.Zrotation = transform.rotation.eulerAngles.z;
        stateToSave.animationPlayed = animationPlayed;

        if (File.Exists(saveFilePath))
        {
            // Reads the saved entries without applying this object's old one, which would move it
            // back.
            using (FileStream savedFile = new FileStream(saveFilePath, FileMode.Open))
            {
                saveDatabase = serializer.Deserialize(savedFile) as SaveItemDatabase;
            }
        }
        else
        {
            saveDatabase = new SaveItemDatabase();
        }
        // Replaces the first entry with the same name and scene, so each object keeps one entry
        // per scene.
        for (int i = 0; i < saveDatabase.databaseList.Count; i++)
        {
            if (saveDatabase.databaseList[i].itemName == transform.name)
            {
                if (saveDatabase.databaseList[i].sceneName == SceneManager.GetActiveScene().name)
                {
                    Debug.Log("Put element data to already defined element");
                    saveDatabase.databaseList[i] = stateToSave;
                    break;
                }
            }

        }
        // Contains compares references here, so it finds stateToSave only if the loop above put it
        // in. For example, the first save of an object in a scene matches nothing, so the entry is
        // appended.
        if (!saveDatabase.databaseList.Contains(stateToSave))
        {
            Debug.Log("NewData");
            saveDatabase.databaseList.Add(stateToSave);
        }

        // FileMode.Create truncates the file, so the whole database is rewritten, including the
        // other entries read above.
        FileStream fs = new FileStream(Application.dataPath + "/StreamingAssets/XML/save_items_data.xml", FileMode.Create);
        serializer.Serialize(fs, saveDatabase);
        fs.Close();
    }
}
