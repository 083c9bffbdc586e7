// The second family's name for HowinInspectorBoxStartAttribute.
public class DortanorInspectorBoxStartAttribute : HowinInspectorBoxStartAttribute
{
    public DortanorInspectorBoxStartAttribute(bool foldout) : base(foldout) { }
}
