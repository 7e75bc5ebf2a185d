/*
 * Captures the current screen as a JPEG and posts it to the logged-in user's photos through the
 * Facebook Graph API. Awake starts the SDK. Share either starts the upload coroutine directly or
 * logs in first with publish permission, and AuthCallback then starts the same coroutine.
 * PostCallback reports the result, logs the user out and clears CurrentlySharing, which Share
 * checks to refuse a second share while one is running. The screenshot panel and watermark are
 * swapped before the capture so that the watermark appears in the image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using I2.Loc;

public class ShareShot : MonoBehaviour
{
    public enum SocialMedia
    {
        Facebook = 0,
        Google = 1,
    }

    /// <summary>
    /// Set true by ShareImageShot and set false again only in PostCallback.
    /// </summary>
    private bool CurrentlySharing = false;

    public GameObject ScreenShotScreen;
    public GameObject ScreenShotWatermark;
    public GameObject ShareSuccessScreen;
    public GameObject ShareFailedScreen;
    public SocialMedia UsedMedia;
    public string FRDefaultMessage = "Look at my new house !";
    public string NLDefaultMessage = "Look at my new house !";
    private string lastResponse = string.Empty;

    private void Awake()
    {
        if (!FB.IsInitialized)
            FB.Init(InitCallback, OnHideUnity);
        else
            FB.ActivateApp();
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
            FB.ActivateApp();
        else
            Debug.Log("Failed to Initialize the Facebook SDK");
    }

    /// <summary>
    /// Pauses game time while the SDK hides the game, for example behind a login dialog, and
    /// resumes it when the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    void Start ()
    {
	}
	
	void Update ()
    {
    }

    public void Login()
    {
        // Asks only for the "publish_actions" permission, which the upload to "me/photos" needs.
        List<string> PermList = new List<string>();
        PermList.Add("publish_actions");
        FB.LogInWithPublishPermissions(PermList, AuthCallback);
    }

    void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            StartCoroutine(ShareImageShot());
        }
        else
        {
            // On a failed or cancelled login the screenshot panel comes back and the watermark is
            // hidden again, undoing what Share set.
            Debug.Log("User cancelled login");
            ScreenShotScreen.SetActive(true);
            ScreenShotWatermark.SetActive(false);
        }
    }

    public void Share()
    {
        if (!CurrentlySharing)
        {
            if (!FB.IsLoggedIn)
            {
                Login();
            }
            else
            {
                StartCoroutine(ShareImageShot());

                // The analytics hit is sent only when the user was already logged in, not when the
                // share goes through Login first.
                if (GAManager.Instance)
                {
                    GAManager.Instance.SendHit(ShareType.Post);
                }
            }
            // These run in the same frame as the calls above. ShareImageShot waits until the end
            // of the frame, so the captured frame has the watermark and not the panel.
            ScreenShotScreen.SetActive(false);
            ScreenShotWatermark.SetActive(true);
        }
    }

    IEnumerator ShareImageShot()
    {
        CurrentlySharing = true;
        // ReadPixels has to run after the frame has finished rendering, or it reads an incomplete
        // back buffer.
        yield return new WaitForEndOfFrame();
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
        byte[] dataToSave = screenTexture.EncodeToJPG();
        // The pixels are already encoded, so the texture is destroyed to free its memory.
        DestroyObject(screenTexture);

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", dataToSave, "telmedex.jpg");
        // The caption is added only for "fr-BE" and "nl-BE". Any other language code posts the
        // image with no caption.
        if (LocalizationManager.CurrentLanguageCode == "fr-BE")
            wwwForm.AddField("name", FRDefaultMessage);
        else if (LocalizationManager.CurrentLanguageCode == "nl-BE")
            wwwForm.AddField("name", NLDefaultMessage);

        FB.API("me/photos", Facebook.Unity.HttpMethod.POST, PostCallback, wwwForm);
        // The UI is restored as soon as the request is sent, without waiting for PostCallback.
        ScreenShotScreen.SetActive(true);
        ScreenShotWatermark.SetActive(false);
    }

    private void PostCallback(IGraphResult result)
    {

        if (result.Error != null)
        {
            lastResponse = "Error Response:\n" + result.Error;
            Debug.Log("Facebook sharing completed with Error.");
            Debug.Log(lastResponse);
        }
        else
        {
            lastResponse = "Success Response:\n" + result.RawResult;
            Debug.Log("Facebook sharing completed with success.");
            Debug.Log(lastResponse);

            if (ShareSuccessScreen)
            {
                ShareSuccessScreen.SetActive(true);
            }
        }

        // Logging out after every post means the next Share goes through Login again.
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }

        CurrentlySharing = false;
    }
}
