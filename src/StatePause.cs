/*
 * A state that does nothing on entry, exit or update.
 */
using UnityEngine;

public class StatePause : State {
    
	#region State implementation

    public override void EnterState() {
    }

    public override void ExitState() {
    }

	public override State UpdateState() {
		// Null requests no transition, so the machine stays here until ChangeState is called.
		return null;
	}

    #endregion

}
