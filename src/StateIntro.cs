/*
 * Entry state that shows the tutorial screen on the first app run unless skipTutoriel is set. It
 * stays until GoToPlay is called, and otherwise moves straight to nextState. The "firstTimeInApp"
 * PlayerPrefs key makes the tutorial show only once across restarts.
 */
using UnityEngine;

public class StateIntro : State {

    [SerializeField]
    [Tooltip("Reference to tutoriel screen")]
    private GameObject tuto1 = null;

    private bool goInPlayMod = false;

    [SerializeField]
    [Tooltip("Next State, choose if you want to begin with FPS or Birdeye")]
    private State nextState;

    [SerializeField]
    [Tooltip("Trigger to reset tutorial launch")]
    private bool resetTutoriel = false;

    [Tooltip("Check this if you want to skip the tutoriel")]
    public bool skipTutoriel = false;

    /// <summary>
    /// Read from PlayerPrefs "firstTimeInApp" at Start: 1 until the tutorial was shown once.
    /// </summary>
    private int firstTimeInApp = 1;

    private void Start()
    {
        // Makes the tutorial show again on the next entry.
        if (resetTutoriel)
            PlayerPrefs.SetInt("firstTimeInApp", 1);
        firstTimeInApp = PlayerPrefs.GetInt("firstTimeInApp", 1);

        goInPlayMod = false;
    }

    public override void EnterState()
    {
        goInPlayMod = false;
        if (firstTimeInApp == 1 && !skipTutoriel)
        {
            tuto1.SetActive(true);
            // Only the stored key is cleared here. The field keeps its value until the next Start
            // reads it.
            PlayerPrefs.SetInt("firstTimeInApp", 0);

        }
        else
        {
            tuto1.SetActive(false);
            // With no tutorial to show, the next UpdateState moves to nextState at once.
            goInPlayMod = true;
        }

    }

    public override void ExitState()
    {
    }

    public override State UpdateState() 
    {
        if (goInPlayMod)
        {
            return nextState;
        }

        return null;
    }

    /// <summary>
    /// Called to leave the tutorial screen.
    /// </summary>
    public void GoToPlay()
    {
        goInPlayMod = true;
    }

    

}
