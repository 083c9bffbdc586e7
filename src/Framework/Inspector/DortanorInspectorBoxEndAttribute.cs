using System;

// Inspector hint of the game's editor tools; carries its arguments, changes nothing at run time.
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
public class DortanorInspectorBoxEndAttribute : Attribute
{
}
