/*
 * Switches from the main menu to a screenshot menu and back, disabling the two joystick images
 * while in FPS mode. If the menu's Animations reports it is open, WaitForClose plays the close
 * animation and waits for its length plus 0.3 seconds before swapping menus.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class PrepareScreenShot : MonoBehaviour
{
	[SerializeField]
	private Animations anim;
	[SerializeField]
	private GameObject mainMenuRef;
	[SerializeField]
	private GameObject screenShotMenu;

	[SerializeField]
	[Tooltip("Reference to the joysticks")]
	private Image joystick1;
	[SerializeField]
	[Tooltip("Reference to the joysticks")]
	private Image joystick2;

	private bool fpsMode;

	public bool FPSmode
	{
		get
		{
			return fpsMode;
		}

		set
		{
			fpsMode = value;
		}
	}

	public void CheckForScreenShot()
	{
		if(anim.AlreadyOpen)
		{
			StartCoroutine("WaitForClose");
		}
		else
		{
			mainMenuRef.SetActive (false);
			screenShotMenu.SetActive (true);

			if(FPSmode)
			{
				joystick1.enabled = false;
				joystick2.enabled = false;
			}
		}
	}

	public void QuitScreenShot()
	{
		mainMenuRef.SetActive (true);
		screenShotMenu.SetActive (false);

		if(FPSmode)
		{
			joystick1.enabled = true;
			joystick2.enabled = true;
		}
	}

	// wait for close main menu animation
	private IEnumerator WaitForClose()
	{
		Animator animator = anim.GetComponent<Animator>();
		anim.MenuClose(animator, false);

		// The state length is read right after MenuClose, and the extra 0.3 seconds adds margin
		// before the menu object is deactivated.
		yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length + 0.3f);

		mainMenuRef.SetActive (false);
		screenShotMenu.SetActive (true);

		if(FPSmode)
		{
			joystick1.enabled = false;
			joystick2.enabled = false;
		}
	}

	public void JustCloseJoy()
	{
	}
}
