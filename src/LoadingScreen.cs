/*
 * Shows a loading panel with a fill bar while a scene loads asynchronously. Start resolves missing
 * references by tag, zeros the bar and hides the panel; LoadLevelAsync shows the panel and runs
 * WaitLoading, which copies load progress into the bar each frame until the load finishes.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	[SerializeField]
	private GameObject loadScreen;
	[SerializeField]
	private Image loadBar;

	public static LoadingScreen Instance;

	private void Awake()
    {
		if(!Instance)
        {
			Instance = this;
        }
        else
        {
			Destroy(this);
        }
    }

	// Use this for initialization
	void Start ()
    {
		if(!loadBar)
        {
			loadBar = GameObject.FindGameObjectWithTag("loadBarFill").GetComponent<Image>();
        }

		loadBar.fillAmount = 0;

		if(!loadScreen)
        {
			loadScreen = GameObject.FindGameObjectWithTag("loadingScreen");
        }

		loadScreen.SetActive(false);
	}
	
	public void LoadLevelAsync(int lvlNum)
	{
		loadScreen.SetActive(true);
		// Stopping by name ends an earlier load's loop, so a previous coroutine stops writing the
		// bar.
		StopCoroutine("WaitLoading");
		StartCoroutine("WaitLoading", lvlNum);
	}

	private IEnumerator WaitLoading(int lvl)
	{
		yield return null;    //Wait on first frame to deactivate/activate GO (initialisation)

		loadBar.fillAmount = 0;

		AsyncOperation async = SceneManager.LoadSceneAsync(lvl);

		while (!async.isDone)
		{
			loadBar.fillAmount = async.progress;

			yield return null;
		}

		loadScreen.SetActive(false);
		loadBar.fillAmount = 0;

		yield return null;
	}
}
