/*
 * Holds an on/off pulse state: Activate turns it on and Update turns it off once the character's
 * EMPDuration has passed.
 */
using UnityEngine;

public class EMPManager : MonoBehaviour {
    private static EMPManager instance = null;


	public bool state= false;
    float timer = 0;


    public static EMPManager Instance {
        get  {
            if (instance == null){
                instance = FindObjectOfType<EMPManager>();
            }
            return instance;
        }
    }

	private void Awake(){
		instance= this;
	}

    public bool CurrentState{
        get{
            return state;
        }
    }

    private void Update(){
        if(state == true){
            timer+= Time.deltaTime;
            if(timer >= CharHelper.GetProps().CharacterPropsDynamic.EMPDuration){
                timer=0;
                state= false;
            }
        }
    }

    public void Activate(){
        // Activating while already on does not restart the timer, so the original expiry stands.
        state=true;
    }
}
