/*
 * Overhead orbit-camera state of the view state machine. EnterState turns on the bird-eye camera,
 * the right menu and the static TBOrbit.Interrupteur flag, resets the orbit, hides the player and
 * reports the current house section. ExitState restores the full-house menu before hiding the menu
 * and camera. UpdateState hands over to fpsState once GoToFPS is called or space is released. The
 * goToFPS latch is cleared on every entry, so each visit starts fresh.
 */
using UnityEngine;

public class StateBirdEye : State {

    [SerializeField]
    [Tooltip("Drag & drop reference to Camera for bird eye mod")]
    private Camera birdEyeCam = null;
    [SerializeField]
    [Tooltip("Drag & drop Middle_Right_Menu references")]
    private GameObject middleRightMenu = null;
    [SerializeField]
    [Tooltip("Drag & drop GameObject with FPS state on it")]
    private State fpsState = null;
    [SerializeField]
    [Tooltip("Drag & drop GameObject player reference for hiding if bird eye view first")]
    private GameObject player;
    [SerializeField]
    [Tooltip("References to Bottom_Center_Menu interface Animation script")]
    private Animations anim = null;
    [SerializeField]
    [Tooltip("TB Orbit ref")]
    private TBOrbit tbOrbitRef;

    private bool goToFPS = false;

    /// <summary>
    /// The menu stays hidden from scene start until this state is first entered.
    /// </summary>
    private void Start()
    {
        // Find middleRightMenu Object (PincipalView = BirdEye)
        if (!middleRightMenu)
            middleRightMenu = GameObject.Find("Middle_Right_Menu");
        if (!tbOrbitRef)
            tbOrbitRef = FindObjectOfType<TBOrbit>();

        // Deactivated smartphone menu
        middleRightMenu.SetActive(false);
    }

    public void ResetOrbit()
    {
        tbOrbitRef.Reset();
    }

    public override void EnterState()
    {
        // Find referennce BirdEye camera
        if (!birdEyeCam)
            birdEyeCam = GameObject.Find("CameraBirdEye").GetComponent<Camera>();

        goToFPS = false;

        // Menu App button activated
        middleRightMenu.SetActive(true);

        birdEyeCam.gameObject.SetActive(true);
        // Static flag shared with StateFPS, which sets it back to false on its own entry.
        TBOrbit.Interrupteur = true;

        ResetOrbit();
        player.SetActive(false);

        HouseManager.Instance.UpdateSituation(HouseManager.Instance.CurrentSection.ToString());
    }


    /// <summary>
    /// The menu is reset to show the whole house while it is still active, then it is hidden.
    /// </summary>
    public override void ExitState()
    {
        // Right menu shown
        middleRightMenu.GetComponent<Middle_Right_Menu>().ShowFullHouse();
        // Right menu shown
        middleRightMenu.GetComponent<AnimationsMenuFloors>().ResizAnimator(true);
        // Menu App button desactivated
        middleRightMenu.SetActive(false);

        birdEyeCam.gameObject.SetActive(false);

    }

    public override State UpdateState()
    {

        // Checked before the key test, so the transition happens on the frame after the flag is
        // set.
        if (goToFPS)
        {
            return fpsState;
        }

        if (Input.GetKeyUp("space") && !goToFPS)
        {
            GoToFPS();
        }

        return null;
    }

    public void GoToFPS()
    {
        goToFPS = true;
    }
}
