// The game's drop settings: how far apart (in metres run) the cards a run drops lie.
public class ItemDropMgr
{
    public static ItemDropMgr instance = new ItemDropMgr();
    public int CardMinDistance = 300;
    public int CardMaxDistance = 600;
}
