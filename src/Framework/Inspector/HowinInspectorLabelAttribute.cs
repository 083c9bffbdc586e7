using System;

// Inspector hint of the game's editor tools; carries its arguments, changes nothing at run time.
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
public class HowinInspectorLabelAttribute : Attribute
{
    public readonly string label;
    public HowinInspectorLabelAttribute(string label) { this.label = label; }
}
