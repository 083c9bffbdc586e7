/// <summary>
/// Holds an ID, a min/max interval pair and a price; init is empty.
/// </summary>
public class RedPaperDistance
{
    public int ID;
    public int minInterval;
    public int maxInterval;
    public int price;

    public void init()
    {
    }
}
