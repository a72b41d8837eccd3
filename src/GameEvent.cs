/// <summary>
/// Names an event once at construction; the parameterless constructor leaves the name null.
/// </summary>
public class GameEvent
{
	protected string name;
	
	public GameEvent()
	{
	}

	public GameEvent(string name)
	{
		this.name = name;
	}

	public string Name
	{
		get
		{
			return this.name;
		}
	}
}
