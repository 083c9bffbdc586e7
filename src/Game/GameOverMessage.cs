using System.Collections.Generic;

// Game core: the result of a finished level, for the result screen.
public class GameOverMessage
{
    public int levelId;
    public bool isWin;
    public int star;
    public int score;
    public int coin;
    public float distance;
    public List<UDataItem> rewards = new List<UDataItem>();
}
