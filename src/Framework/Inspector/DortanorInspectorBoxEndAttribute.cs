// The second family's name for HowinInspectorBoxEndAttribute.
public class DortanorInspectorBoxEndAttribute : HowinInspectorBoxEndAttribute
{
}
