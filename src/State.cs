using UnityEngine;

/// <summary>
/// A state that StateMachine drives: it enters, updates each frame and exits.
/// </summary>
public abstract class State : MonoBehaviour
{
	public abstract void EnterState();

	public abstract void ExitState();

	/// <summary>
	/// Returns the State to switch to, or null to stay.
	/// </summary>
	public abstract State UpdateState();
}
