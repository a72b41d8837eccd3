/*
 * Gives the main menu's name as a constant string through a static property.
 */
using UnityEngine;

public class Levels {
	
	public static string MainMenu{
		get{
			return "MainMenuCommon";
		}
	}
	
}
