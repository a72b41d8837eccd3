/*
 * Plain record of one event firing: when it fired, who sent it, and which event.
 */
using System;

public class GameEventLogEntry
{
	public DateTime timestamp;
	
	public object sender;
	
	public GameEvent triggeredEvent;
}
