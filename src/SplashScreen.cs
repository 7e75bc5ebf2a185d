/*
 * Shows the splash page for timeLoading seconds (3) the first time this component starts, and then
 * the start page. The static PlayFirstTime flag outlives scene reloads, so later loads go straight
 * to the start page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    public GameObject PageStart;
    public GameObject PageSplash;
    public static bool PlayFirstTime = true;
    private float timeLoading = 3;

    void Start ()
    {
        if (PlayFirstTime)
        {
            PageSplash.SetActive(true);
            StartCoroutine(LoadingSplash(timeLoading));
            PlayFirstTime = false;
        }
        else
        {
            PageStart.SetActive(true);
        }
    }
	
	void Update ()
    {
    }

    /// <summary>
    /// The parameter shadows the field of the same name. Start passes the field, so the delay is 3
    /// seconds.
    /// </summary>
    IEnumerator LoadingSplash(float timeLoading)
    {
        yield return new WaitForSeconds(timeLoading);
        PageSplash.SetActive(false);
        PageStart.SetActive(true);
    }
}
