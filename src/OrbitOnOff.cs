using UnityEngine;

/// <summary>
/// Turns camera orbit off while the screen is touched and back on afterwards.
/// </summary>
public class OrbitOnOff : MonoBehaviour {
	//State variable for knowing if we are in state 1 for orbit 
	[Tooltip("StateMachine")]
	[SerializeField]
	private StateMachine stateMachine;

	//Init Orbit Off during move, activate when we touch screen
	public void OrbitOff()
	{
		TBOrbit.Interrupteur = false;
	}

	//Init Orbit on when stop touching the screen
	public void OrbitOn()
	{
		//if current state is orbit
		if(stateMachine.CurrentState is StateBirdEye)
		{
			// Orbit comes back on only in the bird's-eye state, so it stays off in any other
			// state.
			TBOrbit.Interrupteur = true;
		}
	}
}
