// The player (host): registers the scenes, boots scene 0, then runs frames and clicks read from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads commands one line at a time from stdin. Each command steps the engine, calls a method on a
/// live component by reflection, or prints the texts of the open panels.
/// </summary>
static class Program
{
    /// <summary>
    /// The scenes must be registered before Boot, which loads scene 0. The loop stops on "quit", at
    /// end of input, or once EngineHost.QuitRequested is set, and it returns 0 in every case.
    /// </summary>
    static int Main()
    {
        Scenes.Register();
        Guard(EngineHost.Boot);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) continue;
            switch (p[0])
            {
                // A missing or unparsable count runs a single frame, so "frames x" gives 1.
                case "frames": Guard(() => EngineHost.Frames(p.Length > 1 && int.TryParse(p[1], out var n) ? n : 1)); break;
                // Everything after the method name is joined back with single spaces, so "click
                // ShopUI Buy a  b" passes "a b".
                case "click": if (p.Length < 3) Console.WriteLine("Error: usage: click Class[#N] Method [arg]"); else Click(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null); break;
                case "screen": Screen(); break;
                case "quit": return 0;
                default: Console.WriteLine("Error: unknown command '" + p[0] + "' (frames N | click Class[#N] Method [arg] | screen | quit)"); break;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reflection wraps a thrown exception in TargetInvocationException, so the inner one is logged
    /// instead. No exception escapes to end the command loop.
    /// </summary>
    static void Guard(Action a)
    {
        try { a(); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        catch (Exception e) { Debug.LogException(e); }
    }

    static void Click(string cls, string method, string arg)
    {
        var at = cls.Split('#');     // Class#N: the N-th active carrier (1, the first, by default)
        // "ShopUI#2" picks the second active component whose type name is exactly ShopUI. A
        // missing or unparsable N gives 1, and N of 0 or less skips nothing.
        int n = at.Length > 1 && int.TryParse(at[1], out var k) ? k : 1;
        var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.GetType().Name == at[0]).Skip(n - 1).FirstOrDefault();
        if (target == null) { Console.WriteLine("Error: no active object #" + n + " carries " + at[0]); return; }
        MethodInfo m = null;
        // Walks from the runtime type up its bases and stops at the first type that declares a
        // match. With an argument, a one-parameter overload beats a parameterless one.
        for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(x => x.Name == method && x.GetParameters().Length <= (arg == null ? 0 : 1))
                .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
        if (m == null) { Console.WriteLine("Error: " + at[0] + " has no method " + method + (arg == null ? "()" : "(arg)")); return; }
        Guard(() =>
        {
            var ps = m.GetParameters();
            m.Invoke(m.IsStatic ? null : target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
        });
        // One frame always follows a click, even when the call threw.
        Guard(EngineHost.Frame);
    }

    static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        // "1" or any case of "true" is true. "0" reaches bool.Parse and throws, which the Guard
        // around Invoke logs.
        if (t == typeof(bool)) return s == "1" || bool.Parse(s);
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    static bool IsPanel(Type t)
    {
        for (; t != null; t = t.BaseType)
            if (t.IsGenericType && t.GetGenericTypeDefinition().Name == "UPanelBase`1") return true;
        return false;
    }

    static void Screen()
    {
        // Distinct prints a GameObject once even when it carries several panel components.
        var panels = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => IsPanel(c.GetType())).Select(c => c.gameObject).Distinct().ToList();
        if (panels.Count == 0)
        {
            foreach (var g in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null)) Console.WriteLine(g.name);
            return;
        }
        foreach (var panel in panels)
        {
            var popup = panel.GetComponent<Popup>();     // a popup's backdrop: the dimming Image behind it
            bool dimmed = popup != null && popup.m_background != null && popup.m_background.activeInHierarchy && popup.m_background.GetComponent<UnityEngine.UI.Image>() != null;
            Console.WriteLine(panel.name + (dimmed ? " (over its backdrop)" : ""));
            foreach (var c in panel.GetComponentsInChildren<Component>())
            {
                if (c is UI_SpriteLabel digits && digits.mText != "") Console.WriteLine("  " + digits.mText);
                var prop = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
                // Any component with a public string "text" property is printed unless it is a
                // disabled Behaviour.
                if (prop == null || prop.PropertyType != typeof(string) || c is Behaviour b && !b.enabled) continue;
                if (prop.GetValue(c) is string text && text != "") Console.WriteLine("  " + text.Replace("\n", " "));
            }
        }
    }
}
