/*
 * Captures the whole screen as a JPEG through NativeToolkit, and separately reports the active
 * house's options to analytics. TakeScreenShot runs the ScreenshotEncode coroutine, which hides
 * the screenshot menu and joystick images, waits for frames to render, reads the screen into a
 * texture, saves it under a numbered name and then calls back to restore the UI. SendHit turns the
 * active house's integer option indices into text labels and sends them with the house name and
 * kitchen position. The count of saves is loaded from PlayerPrefs in Start and written back on
 * each capture, so file numbers keep rising across sessions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShot : MonoBehaviour
{
    private int resWidth = 1980;
    private int resHeight = 1200;
    /// <summary>
    /// Analytics Variables
    /// </summary>
    int count;
    /// <summary>
    /// SendHit fills these four labels; an index with no matching case leaves the earlier value,
    /// which is null before the first match.
    /// </summary>
    public string GA_AtticName;
    public string GA_BathroomName;
    public string GA_FrameName;
    public string GA_BricksName;

    [Tooltip("Screenshot done panel")]
    [SerializeField] GameObject screenShotPanel;

    [Tooltip("Screenshot Label deco panel")]
    [SerializeField] GameObject screenShotLabel;

    [Tooltip("Screenshot Menu panel")]
    [SerializeField] GameObject screenShotMenu;
    
    [SerializeField]
    [Tooltip("Main menu")]
    GameObject mainMenu;

    [Tooltip("StateMachine")]
    [SerializeField] StateMachine stateMachine;

    [SerializeField]
    [Tooltip("Joystick")]
    GameObject joystick;
    /// <summary>
    /// The capture disables these objects' Image components and the callback turns them back on;
    /// both must be assigned because they are used without null checks.
    /// </summary>
    [SerializeField] GameObject joystickLeft, joystickRight;

    [SerializeField] GameObject tHouseName;
    [Tooltip("Animation menu close")]
    [SerializeField] Animations anim;

    /// <summary>
    /// The callback runs only after the image is saved. It hides the label and screenshot menu,
    /// shows the done panel and main menu, and ignores its bool argument.
    /// </summary>
    public void TakeScreenShot()
    {
        StartCoroutine(ScreenshotEncode(delegate (bool done) {

            if (screenShotLabel)
                screenShotLabel.SetActive(false);
            if (screenShotMenu)
                screenShotMenu.SetActive(false);
            if (screenShotPanel)
                screenShotPanel.SetActive(true);
            if (mainMenu)
                mainMenu.SetActive(true);
            joystickLeft.GetComponent<Image>().enabled = true;
            joystickRight.GetComponent<Image>().enabled = true;

        }));
    }
    void Start()
    {
        // With the default of 0, the first capture is numbered 1.
        count = PlayerPrefs.GetInt("ScreenShotNb", 0);
    }
    /// <summary>
    /// Envoi des analytics
    /// </summary>
    public void SendHit()
    {
        switch (HouseManager.Instance.ActiveHouse.FrameColorActive)
        {
            case 0:
                GA_FrameName = "Gris souris";
                break;
            case 1:
                GA_FrameName = "Gris anthracite";
                break;
            case 2:
                GA_FrameName = "Blanc lisse";
                break;
        }
        switch (HouseManager.Instance.ActiveHouse.ActiveAttic)
        {
            case 0:
                GA_AtticName = "Simple";
                break;
            case 1:
                GA_AtticName = "Cloisoné";
                break;
            case 2:
                GA_AtticName = "Aménagé";
                break;
        }
        switch (HouseManager.Instance.ActiveHouse.ActiveBathRoom)
        {
            case 0:
                GA_BathroomName = "Base";
                break;
            case 1:
                GA_BathroomName = "Base + douche";
                break;
            case 2:
                GA_BathroomName = "Grande";
                break;
        }
        // Brick indices 0 to 7 map to eight labels.
        switch (HouseManager.Instance.ActiveHouse.BrickColorActive)
        {
            case 0:
                GA_BricksName = "Cayenne beige";
                break;
            case 1:
                GA_BricksName = "Cayenne gris foncé";
                break;
            case 2:
                GA_BricksName = "Bruyere blanc";
                break;
            case 3:
                GA_BricksName = "Bruyere gris";
                break;
            case 4:
                GA_BricksName = "Gala beige";
                break;
            case 5:
                GA_BricksName = "Gala gris foncé";
                break;
            case 6:
                GA_BricksName = "Leto";
                break;
            case 7:
                GA_BricksName = "Perla";
                break;
        }

        // Without a GAManager instance, nothing is sent or logged, but the labels are still
        // updated.
        if (GAManager.Instance)
        {
            GAManager.Instance.SendHit(6,HouseManager.Instance.ActiveHouse.HouseName,GA_BricksName, GA_FrameName, GA_AtticName, GA_BathroomName,HouseManager.Instance.ActiveHouse.ActiveKitchenPos);
            Debug.Log("-----------");
            Debug.Log("SEND TO ANALYTICS");
            Debug.Log("Kitchen Position : " + HouseManager.Instance.ActiveHouse.ActiveKitchenPos);
            Debug.Log("Attic : " + GA_AtticName);
            Debug.Log("Brick : " + GA_BricksName);
            Debug.Log("Frame : " + GA_FrameName);
        }
    }

    IEnumerator ScreenshotEncode(Action<bool> action)
    {
        if (screenShotMenu)
            screenShotMenu.SetActive(false);

        joystickLeft.GetComponent<Image>().enabled = false;
        joystickRight.GetComponent<Image>().enabled = false;
        // wait for graphics to render
        yield return new WaitForEndOfFrame();
        // The label is turned on after the first end-of-frame wait, so the second wait renders it
        // into the frame that is captured.
        if (screenShotLabel)
            screenShotLabel.SetActive(true);

        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        // The RGB24 texture has no mipmaps and matches the current screen size. ReadPixels reads
        // the rendered frame, which is why it comes after the end-of-frame wait.
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        // Waits one more frame before saving.
        yield return 0;
        // For example, a stored value of 4 becomes 5 and is persisted before the save, so this
        // file's name ends in 5.
        count++;
        PlayerPrefs.SetInt("ScreenShotNb", count);
        NativeToolkit.SaveImage(texture, "Telmedex" + count, "jpg");
        DestroyObject(texture);

        // Always reports true.
        action(true);
    }
}
