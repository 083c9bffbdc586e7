// Game core: a piece of road read from a segment file.
public class Segment
{
    public string name;
}
