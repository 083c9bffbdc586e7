// The second family's name for HowinInspectorHideAttribute.
public class DortanorInspectorHideAttribute : HowinInspectorHideAttribute
{
}
