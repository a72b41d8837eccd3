/*
 * Game settings applied at boot, before the first backend command: the backend commands log their
 * traffic only in the editor.
 */
using UnityEngine;

public static class ConfigParams {

	public static void LoadSettings(){
		GarvaRoInfo.Instance.showDebugMessages = Application.isEditor;
	}
}
