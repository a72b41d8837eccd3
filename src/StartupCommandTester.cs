/*
 * Draws an on-screen test panel whose button starts a startup query and logs the result;
 * ExecuteInEditMode makes the panel draw in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class StartupCommandTester : MonoBehaviour {
	public int boxPosX;
	public int boxPosY;
	private bool waitingData;
	
	void OnGUI(){
		GUI.BeginGroup(new Rect(boxPosX, boxPosY, 300, 180));
		
		GUI.Box(new Rect(0,0,300,180), string.Empty);
		
		GUI.Label(new Rect(10,10, 280, 22), "Send MultiCommand");
		
		// Needs a StartupQuery instance to exist, since SendStartupInfo reads
		// StartupQuery.Instance.
		if(GUI.Button(new Rect(10,110,280,60), "Sartup Query")) {
			waitingData = true;
			StartupQuery.SendStartupInfo(new GarvaRoStartupQueryRes(onStartupQueryRes));
		}
		
		GUI.EndGroup();
		
		if(waitingData){
			GUI.Box(new Rect(0, Screen.height-32, Screen.width, 22), "Waiting...");
		}
	}
	
	private void onStartupQueryRes(bool res, StartupInfo info){
		waitingData = false;
		Debug.Log(string.Format("onStartupQueryRes. res: {0} info: {1}", res, info));
	}
}
