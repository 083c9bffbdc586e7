using System;

// Inspector hint of the game's editor tools; carries its arguments, changes nothing at run time.
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
public class HowinInspectorButtonAttribute : Attribute
{
    public readonly string label, method;
    public int order;
    public HowinInspectorButtonAttribute(string label, string method)
    {
        this.label = label;
        this.method = method;
    }
}
