// The second family's name for HowinInspectorLabelAttribute.
public class DortanorInspectorLabelAttribute : HowinInspectorLabelAttribute
{
    public DortanorInspectorLabelAttribute(string label) : base(label) { }
}
