using UnityEngine;
using UnityEngine.SceneManagement;

public class StateMachine : MonoBehaviour {

	[SerializeField]
	private State currentState;		// initial state

	[SerializeField]
	private State nextState;

	public State CurrentState { get { return currentState; } }



	private void Update() {
		State selfTransition = null;

		if (currentState) {
			selfTransition = currentState.UpdateState();	// call the Update function of the current state.
		}

		if (selfTransition) {
			nextState = selfTransition;		// call transition function with self-switching state
		}

		// call change state only when nextState is not default state (self state)
		if (nextState && nextState != currentState) {
			ChangeState(nextState);		// perform transition
		}
	}


	public void ChangeState(State newState) {
		if (currentState) {
			currentState.ExitState();	// exit current state
		}

		currentState = newState;		// change state
		// Passing null only exits the current state; nextState keeps its old value.
		if (newState) {
			currentState.EnterState();	// enter next state
			// Cleared before the nested Update so the handled request is not replayed; the new
			// state then runs in this same frame.
			nextState = null;
			Update();
		}
	}

}
