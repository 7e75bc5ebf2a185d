/*
 * Opens and closes a menu by setting an Animator's "isOpen" bool. It hides the ask-a-quote button
 * while the menu is open and shows it again once the close animation has had time to play. In the
 * FPS state it also turns the two joysticks off and on.
 */
using UnityEngine;


public class Animations : MonoBehaviour {

	private bool alreadyOpen;

	[Tooltip("Drag & Drop State Machine gameobject here to get current state and show joystick if in FPS mod"), SerializeField]
	private StateMachine stateMachine;
	[Tooltip("Drag & drop ask a quote button reference"), SerializeField]
	private GameObject askQuoteButton;

	public bool AlreadyOpen {
		get {
			return alreadyOpen;
		}
	}

	void Start(){
		if(!stateMachine)
			stateMachine = FindObjectOfType<StateMachine>();
	}

	/// <summary>
	/// Ignored when already open unless force is true. Stopping WaitQuoteShow keeps a pending close
	/// from showing the quote button over the reopened menu.
	/// </summary>
	public void MenuOpen(Animator anim, bool force = false) {		//menu off to menu on
		if (!alreadyOpen || force) {
			anim.SetBool("isOpen", true);

			StartCoroutine("Wait", true);
			StopCoroutine("WaitQuoteShow");
			askQuoteButton.SetActive(false);

			if (this.stateMachine.CurrentState is StateFPS) {
				var state = this.stateMachine.CurrentState as StateFPS;
				state.joystick1.enabled = false;
				state.joystick2.enabled = false;
			}
		}
	}

	public void MenuClose(Animator anim, bool force = false) {		//menu on to menu off
		if (alreadyOpen || force) {
			anim.SetBool("isOpen", false);

			StartCoroutine("Wait", false);
			StartCoroutine("WaitQuoteShow", anim);

			if (this.stateMachine.CurrentState is StateFPS) {
				var state = this.stateMachine.CurrentState as StateFPS;
				state.joystick1.enabled = true;
				state.joystick2.enabled = true;
			}
		}
	}

	/// <summary>
	/// alreadyOpen only changes at the end of the frame, so a second open or close call in the same
	/// frame still sees the old value.
	/// </summary>
	System.Collections.IEnumerator Wait(bool set) {
		yield return new WaitForEndOfFrame();

		alreadyOpen = set;
	}

	System.Collections.IEnumerator WaitQuoteShow (Animator anim) {
		// The wait is the length of the layer-0 state playing when the close starts, plus 0.1
		// seconds.
		yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length + .1f);
		askQuoteButton.SetActive(true);
	}
}
