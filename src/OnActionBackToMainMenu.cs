/*
 * Game event tagged OnActionBackToMainMenu, with a CurrentState IAction field left unset.
 */
using UnityEngine;

public class OnActionBackToMainMenu : GameEvent {
	public const string NAME = "OnActionBackToMainMenu";
	public IAction CurrentState;
	
	public OnActionBackToMainMenu() {
		name = NAME;
	}
}
