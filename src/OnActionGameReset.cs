/// <summary>
/// Reset event holding the two flags given to its constructor, isRevive and createChunks, plus an
/// unset CurrentState.
/// </summary>
public class OnActionGameReset : GameEvent {
	public const string NAME = "OnActionGameReset";
	public IAction CurrentState;
    public bool isRevive = false;
    public bool createChunks = false;
	
    public OnActionGameReset(bool isRevive, bool createChunks) {
		name = NAME;
        this.isRevive = isRevive;
        this.createChunks = createChunks;
	}
}
