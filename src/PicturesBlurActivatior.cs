/*
 * Attaches the blur controller's toggle to the OnPress delegate of the attached
 * OnClickSetActiveObjects, if there is one.
 */
using UnityEngine;

public class PicturesBlurActivatior : MonoBehaviour
{
    [SerializeField]
    private BlurController blurController;

    private void Start()
    {        
        if(GetComponent<OnClickSetActiveObjects>() != null)
        {
            GetComponent<OnClickSetActiveObjects>().OnPress += blurController.BlurControll;
        }
    }
}
