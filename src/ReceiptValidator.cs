/*
 * Checks a store receipt with the backend for ShopInAppsBilling. The request is blValidateReceipt's;
 * this component pumps it each frame while it waits and turns its reply into the billing callback:
 * (true, true) when the backend answered ok, (true, false) when it answered otherwise (a rejection),
 * and (false, false) for a failed request, which the caller retries.
 */
using UnityEngine;

public class ReceiptValidator : MonoBehaviorSingleton<ReceiptValidator> {

	private bool waiting;
	private GarvaRoReceiptValidatorRes validatorRes;

	void Update(){
		if(waiting){
			blValidateReceipt.Update();
		}
	}

	public void ValidateReceipt(string receipt, bool isTest, GarvaRoReceiptValidatorRes cbfn){
		validatorRes = cbfn;
		waiting = true;
		blValidateReceipt.ValidateReceipt(receipt, isTest, onValidateReceiptRes);
	}

	private void onValidateReceiptRes(bool res, string str){
		waiting = false;
		Debug.Log(string.Format("ReceiptValidator. res: {0} str: {1}", res, str));
		validatorRes(blValidateReceipt.answered, res);
	}
}
