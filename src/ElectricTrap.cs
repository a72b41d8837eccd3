using UnityEngine;

/// <summary>
/// Trap that has Electric behaviours when associated EMP(s) change state.
/// </summary>
public class ElectricTrap : MonoBehaviour 
{
	/// <summary>
	/// Current state
	/// will be used to triger ElectricTraps when they first enable.
	/// </summary>
	protected bool currentState;

	private void OnEnable()
	{
		GameEventDispatcher.AddListener ("OnEMPStateChange", this.OnEMPStateChangeEvent);
		this.currentState = EMPManager.Instance.CurrentState;
	}
	
	private void OnDisable()
	{
		GameEventDispatcher.RemoveListener ("OnEMPStateChange", this.OnEMPStateChangeEvent);
	}
	
	private void OnEMPStateChangeEvent(object sender, GameEvent e)
	{
		OnEMPStateChange empState = (OnEMPStateChange)e;
		this.OnEMPState(empState.state);
	}

	protected virtual void OnEMPState(bool state)
	{
	}
}
