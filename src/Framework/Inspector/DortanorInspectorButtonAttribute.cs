// The second family's name for HowinInspectorButtonAttribute.
public class DortanorInspectorButtonAttribute : HowinInspectorButtonAttribute
{
    public DortanorInspectorButtonAttribute(string label, string method) : base(label, method) { }
}
