// Base of every table row: the id, the display name, and the level cap DataManager levels against (0 = none).
public class UDataBase
{
    public int id;
    public string name = "";
    public int levelMax;
    // What the player owns of this row before anything is bought or won.
    public int startCount;
}
