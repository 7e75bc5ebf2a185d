/*
 * Keeps one floor button enlarged by setting its Animator's "isBig" bool and clearing it on the
 * others. It remembers, per house ID, which button was chosen so RestartTo can select it again.
 * Update opens button 4 whenever BtBig is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationsMenuFloors : MonoBehaviour {

	/// <summary>
	/// Indexed by the active house ID, so IDs must be below 18. Start sets each entry to 4.
	/// </summary>
	private int[] _floorToSee = new int[18];
	public bool BtBig;

	public Animator[] Bt_animators = new Animator[5];

	private string FloorActif = string.Empty;

	[SerializeField]
	private StateMachine stateMachine;

	void Start () {
		for(int i = 0;i<_floorToSee.Length;i++){
			_floorToSee[i] = 4;
		}
	}

	void Update () {

		if (BtBig != true)
		{
			MenuFloorOpen (4);
			BtBig = true;
		}

		if(Input.GetKeyDown("a"))
		{
			Debug.Log ("sectionToActive : " + FloorActif);
		}
	}

	public void MenuFloorOpen (int sectionToActive) {

		if (this.stateMachine.CurrentState is StateFPS) {
			return;
		}

		// A hidden button or one with a disabled animator is never selected, and the saved floor
		// stays unchanged.
		if (!Bt_animators [sectionToActive].gameObject.activeSelf || !Bt_animators [sectionToActive].enabled) {
			return;
		}
		// When the button is already big, nothing happens, so the saved floor for the house is not
		// rewritten.
		if (!Bt_animators [sectionToActive].GetBool ("isBig")) {
			_floorToSee[HouseManager.Instance.ActiveHouse.ID] = sectionToActive;
			Bt_animators [sectionToActive].SetBool ("isBig", true);
			FloorActif = sectionToActive.ToString ();
			for (int i = 0; i < Bt_animators.Length; i++) {
				if (i != sectionToActive) {
					Bt_animators [i].SetBool ("isBig", false);
				}
			}
		}
	}

	public void RestartTo(){
		MenuFloorOpen(_floorToSee[HouseManager.Instance.ActiveHouse.ID]);
	}

	public void ResizAnimator(bool deactive)
	{
		for(int i = 0;i<Bt_animators.Length;i++){
			// Resets every button to white at 150/255 alpha and unit scale.
			Bt_animators[i].GetComponent<Image>().color = new Color(1,1,1, 150/255f);
			Bt_animators[i].transform.localScale = new Vector3(1,1,1); 
		}
	}
}
