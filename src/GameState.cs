/// <summary>
/// IDLE is play: the world runs. PAUSE holds it (before the start and while paused), END after
/// the stage is over.
/// </summary>
public enum GameState {
	IDLE,
	PAUSE,
	END
}
