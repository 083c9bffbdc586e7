/// <summary>
/// Holds reward settings that all default to 1, except payID, which defaults to 0.
/// </summary>
public class RedPaperItem
{
    public int ID = 1;
    public int rewardID = 1;
    public int rewardNumber = 1;
    public int goal = 1;
    public int payID = 0;

    public void init()
    {
    }
}
