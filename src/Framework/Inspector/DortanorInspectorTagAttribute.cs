// The second family's name for HowinInspectorTagAttribute.
public class DortanorInspectorTagAttribute : HowinInspectorTagAttribute
{
    public DortanorInspectorTagAttribute(string tag) : base(tag) { }
}
