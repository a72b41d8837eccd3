/*
 * Shows the prompt object for the requested tutorial type. Each frame, Update polls the input
 * check for that type: a sweep for Drag, a jump press for Jump. Once the check passes, it hides
 * the prompt, dispatches a step-complete event carrying the type and resets to None so polling
 * stops.
 */
using UnityEngine;

public class ActionGameUI : MonoBehaviour
{
	public GameObject Drag;
	public GameObject Jump;
	public GameObject Steer;
	public GameObject Parkour;

	private TutorialType tutorialType;

	/// <summary>
	/// The type is stored even when its object is unassigned, so Update still polls its input
	/// check.
	/// </summary>
	public void ActiveTutorial(TutorialType type)
	{
		tutorialType = type;
		
		switch (tutorialType)
		{
		case TutorialType.Drag:
			if (Drag)
			{
				Drag.SetActive(true);
			}
			break;
			
		case TutorialType.Jump:
			if (Jump)
			{
				Jump.SetActive(true);
			}
			break;
			
		case TutorialType.Steer:
			if (Steer)
			{
				Steer.SetActive(true);
			}
			break;

		case TutorialType.Parkour:
			if (Parkour)
			{
				Parkour.SetActive(true);
			}
			break;
		}
	}
	
	public void Update() 
	{
		if (tutorialType == TutorialType.None)
		{
			return;
		}

		switch (tutorialType)
		{
		case TutorialType.Drag:
			if (InputManager.CheckSweepCondition())
			{
				TutorialStepCompleted(Drag);
			}
			break;

		case TutorialType.Jump:
			if (InputManager.GetJumpDown())
			{
				TutorialStepCompleted(Jump);
			}
			break;

		case TutorialType.Steer:
			break;

		case TutorialType.Parkour:
			
			break;
		}
	}

	private void TutorialStepCompleted(GameObject go)
	{
		if (go)
		{
			go.SetActive(false);
		}

		// The event is built before tutorialType is reset below, so listeners receive the
		// completed step's type.
		GameEventDispatcher.Dispatch(this, new OnActionGameTutorialStepComplete(tutorialType));

		// Reset the tutorial type.
		tutorialType = TutorialType.None;
	}
}
