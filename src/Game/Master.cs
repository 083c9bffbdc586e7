// Game core: the run's global state (what the game is doing now, and whether a pause is allowed).
public static class Master
{
    public static GameState GameState = GameState.None;
    public static bool canPause = true;
}
