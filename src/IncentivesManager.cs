/*
 * Picks the incentive popup to show after a run. ShowIncentive asks the evaluators in priority
 * order (the order of Evaluators) and shows the popup of the first one that wants it; the callback
 * gets true when that popup closes, or false at once when no evaluator wants one.
 */
using UnityEngine;

public class IncentivesManager : MonoBehaviorSingleton<IncentivesManager> {

	public PriorityEvaluatorBase[] Evaluators;

	public void ShowIncentive(IncentivePopup.OnClose onClose){
		if(Evaluators != null){
			foreach(PriorityEvaluatorBase evaluator in Evaluators){
				if(evaluator.Evaluate()){
					evaluator.Popup.Show(delegate(bool res){
						if(onClose != null){
							onClose(true);
						}
					});
					return;
				}
			}
		}

		if(onClose != null){
			onClose(false);
		}
	}
}
