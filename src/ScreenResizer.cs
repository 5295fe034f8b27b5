/*
 * On Awake records the active scene as SavedScene in PlayerPrefs and scales this object by the
 * main camera's aspect ratio, which is pixel width divided by pixel height.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenResizer : MonoBehaviour
{
    /// <summary>
    /// Текущая камера
    /// </summary>
    private Camera mainCamera;

    public void Awake()
    {        
        mainCamera = Camera.main;
        float aspect = mainCamera.pixelRect.size.x / mainCamera.pixelRect.size.y;
        // Every scene that has this component overwrites SavedScene, the value the menu uses to
        // continue a game.
        PlayerPrefs.SetString("SavedScene", SceneManager.GetActiveScene().name);
        //Авторские разрешения и соотношения сторон
        //1125х810 = 1.39
        //640x480 = 1.33
        //1280x960 = 1.33
        //1920x1080 = 1.78       
        //1280x854 = 1.5
        //1024 х 600 = 1.7
        //"640х360 = 1.8  
        //1280 x 800 (16:10) = 1.6
        //1080 x 1920(9:16) = 0.56
        //2560(DPI 641) x 1440 = 1.8
        //800х445 = 1.8 
        //1920х1200 = 1.6
        //1200х900 = 1.3
        //Корекция под iphone X
        //2792х1224 = 2.28
        if (aspect <= 1.18f)
        {
            // The ranges do not overlap: up to 1.18 keeps scale 1, up to 1.4 gives 0.85, up to
            // 1.65 gives 0.95, up to 1.9 gives 1.1, and 1.9 or more gives 1.2, with z always 1.
            // For example, 1920x1080 gives 1.78, so the scale is 1.1.
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        if (aspect > 1.18f && aspect <= 1.4f)
        {
            gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
        }
        if (aspect > 1.4f && aspect <= 1.65f)
        {
            gameObject.transform.localScale = new Vector3(0.95f, 0.95f, 1f);
        }
        if (aspect > 1.65f && aspect <= 1.8f)
        {
            gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        }
        if (aspect > 1.8f && aspect < 1.9f)
        {
            gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        }
        if (aspect >= 1.9f)
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }
}
