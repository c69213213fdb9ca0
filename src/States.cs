/// <summary>
/// Enums for a level's outcome and for whether the game is in the menu or in a level.
/// </summary>
public class LevelState
{
    public enum state { Game, Win, Lose }
}

public class GameState
{
    public enum state { MainMenu, Game }
}
