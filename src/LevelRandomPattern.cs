/*
 * Builds running probability totals over a setting's per-stage unit table, then picks unit types
 * by weighted draw, with a luck-based bonus pick.
 */
using UnityEngine;

public class LevelRandomPattern {

	public LevelRandomUnit[][] pattern;

	public LevelRandomPattern(SettingId sid){

		switch(sid){

			case SettingId.TRAIN:
				pattern = TrainPattern.pattern;
				break;
		}

		int i, j;
		float accum;

		for(i=0; i<pattern.Length ;i++){

			accum = 0f;

			for(j=0; j<pattern[i].Length ; j++){
				// Running total: for example, probs 0.5, 0.3, 0.2 give 0.5, 0.8, 1.0.
				pattern[i][j].probAccum = pattern[i][j].prob + accum;
				accum += pattern[i][j].prob;
			}
		}

	}


	public LevelRandomUnitType GetRandomUnitType(int lvlNum , bool canBeConnector = true){

		// With the default true, this always returns CON0.
		if(canBeConnector == true){
			return LevelRandomUnitType.CON0;
		}

		if(lvlNum >= pattern.Length) lvlNum = pattern.Length-2;

		float luck = CharHelper.GetProps().CharacterPropsDynamic.Luck;


		// A luck of 5 makes this chance 0.1, and a hit returns row 10's last unit.
		if(Random.Range(0f,1f) < 0.02f * luck){
			return pattern[10][pattern[10].Length-1].unitType;
		}



		float rand = Random.Range(0f, 1f);

		int unitIndex;


		for(unitIndex=0 ; unitIndex<pattern[lvlNum].Length ; unitIndex++){

			if(rand <= pattern[lvlNum][unitIndex].probAccum){
				return pattern[lvlNum][unitIndex].unitType;				
			}

		}

		return pattern[lvlNum][pattern[lvlNum].Length-1].unitType;
	}

}
