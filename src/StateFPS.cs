/*
 * First-person walk state. Start reads the persisted tutorial flag, finds the player and bird-eye
 * state if they are not assigned, records the spawn position and hides the player and joystick.
 * EnterState puts the player back at that position, shows the tutorial only on the first ever
 * entry, shows the joystick and makes playerCam the HouseManager's current camera. ExitState hides
 * the player and joystick again. UpdateState returns birdEyeState after GoToBirdEye is called or
 * space is released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class StateFPS : State {

    [Tooltip("Drag & drop GameObject player reference for FPS view")]
    [SerializeField]
    private GameObject player = null;
    [Tooltip("Drag & drop GameObject with bird eye state on it")]
    [SerializeField]
    private State birdEyeState = null;
    [Tooltip("Drag & drop reference to Camera for bird eye mod")]
    [SerializeField]
    private Camera birdEyeCam = null;
    [SerializeField]
    [Tooltip("Drag & drop reference to Joystick for FPS view")]
    private GameObject joystick = null;
    [SerializeField]
    public Image joystick1;
    [SerializeField]
    public Image joystick2;
    [Tooltip("Drag & drop reference to FPS tuto first time")]
    [SerializeField]
    private GameObject tutorielFPS = null;
    /// <summary>
    /// 1 until the FPS tutorial has been shown. It is persisted under the "firstTimeFPS" key.
    /// </summary>
    private int firstTimeInFPS;

    private bool goToBirdEye = false;

    [SerializeField]
    [Tooltip("Trigger to reset tutorial launch")]
    private bool resetTutoriel = false;

    [SerializeField]
    [Tooltip("References to Bottom_Center_Menu interface Animation script")]
    private Animations anim = null;

    [SerializeField]
    private GameObject playerCam;

    private Vector3 Pos;

    public GameObject GetCamera()
    {
        return playerCam;
    }

    private void Start()
    {
        // Forces the tutorial to show again on the next entry.
        if (resetTutoriel)
            PlayerPrefs.SetInt("firstTimeFPS", 1);
        firstTimeInFPS = PlayerPrefs.GetInt("firstTimeFPS", 1);

        if (!player)
            player = GameObject.FindGameObjectWithTag("Player");
        if (!birdEyeState)
            birdEyeState = FindObjectOfType<StateBirdEye>();

        ShowJoystick(false);

        // The parent's position is taken as the spawn point. ResetPlayer later moves the player
        // object itself, not its parent, to that point.
        Pos = player.transform.parent.position;
        // The player stays hidden until EnterState.
        player.SetActive(false);
    }

    public FirstPersonController FPC;
    public void ResetPlayer()
    {
        // Restores the spawn point on every entry, so each visit starts at the same place.
        player.transform.position = Pos;

        FPC.Reset();
    }

    public override void EnterState()
    {
        ResetPlayer();

        player.SetActive(true);

        goToBirdEye = false;
        // Turns off the orbit flag that StateBirdEye turns on.
        TBOrbit.Interrupteur = false;

        if (firstTimeInFPS == 1)
        {
            tutorielFPS.SetActive(true);
            // Written at once, so the tutorial is not shown again even after a restart.
            PlayerPrefs.SetInt("firstTimeFPS", 0);
            firstTimeInFPS = 0;
        }
        else
            tutorielFPS.SetActive(false);

        ShowJoystick(true);
        // The joystick images are enabled as well as their parent object.
        joystick1.enabled = true;
        joystick2.enabled = true;

        // Switches the current camera off and the player camera on, as StateConfigurator
        // switches HouseManager.CurrentCamera.
        HouseManager.Instance.CurrentCamera.SetActive(false);
        HouseManager.Instance.CurrentCamera = playerCam;
        HouseManager.Instance.CurrentCamera.SetActive(true);

        // The bird-eye camera is turned off here, and StateBirdEye turns it back on when it is
        // entered.
        birdEyeCam.gameObject.SetActive(false);
    }

    public override void ExitState()
    {
        player.SetActive(false);
        ShowJoystick(false);
    }

    public override State UpdateState()
    {
        if (goToBirdEye)
        {
            return birdEyeState;
        }

        if (Input.GetKeyUp("space") && !goToBirdEye)
        {
            GoToBirdEye();
        }

        return null;
    }

    public void GoToBirdEye()
    {
        goToBirdEye = true;
    }

    public void ShowJoystick(bool isShow)
    {
        if (isShow)
            joystick.SetActive(true);
        else
            joystick.SetActive(false);
    }
}
