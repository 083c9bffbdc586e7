using System;

// The game's cipher for its saved files. The saves are not decoded here: Decode refuses, and its callers
// (the editor test tool's file readers) report the error they catch.
public static class MD5Code
{
    public static string Decode(string text)
    {
        throw new NotSupportedException("encrypted saves are not decoded");
    }
}
