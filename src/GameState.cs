/// <summary>
/// Round states. The pause and shop buttons pass these as ints to GameManager.SwitchState.
/// </summary>
public enum GameState
{
    Game,
    Shop,
    Pause
}
