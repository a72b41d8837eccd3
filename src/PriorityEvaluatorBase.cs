/*
 * Base of the incentive evaluators that IncentivesManager asks after a run, in priority order.
 * Evaluate says whether this evaluator's incentive should be shown now; Popup is that incentive.
 */
using UnityEngine;

public abstract class PriorityEvaluatorBase : MonoBehaviour {
	public IncentivePopup Popup;

	public abstract bool Evaluate();
}
