// The game's table store: each UData* row class loads once from Resources/Data/<class name> (tab-separated text,
// first line the field names, one row a line) and every lookup hands out the same row objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class UDataManager
{
    static readonly Dictionary<Type, IList> tables = new Dictionary<Type, IList>();

    public static List<T> Find<T>() where T : UDataBase, new() { return new List<T>((List<T>)Load(typeof(T))); }

    // Rows whose field `field` reads `value`; an empty field name gives every row.
    public static List<T> Find<T>(string field, string value) where T : UDataBase, new()
    {
        List<T> rows = Find<T>();
        if (string.IsNullOrEmpty(field)) return rows;
        FieldInfo f = typeof(T).GetField(field);
        return rows.FindAll(r => f != null && Convert.ToString(f.GetValue(r), CultureInfo.InvariantCulture) == value);
    }

    static Dictionary<int, UDataBase> byId;

    // The row with this id in any table (an item first when two tables share an id).
    public static UDataBase GetValueById(int id)
    {
        if (byId == null)
        {
            byId = new Dictionary<int, UDataBase>();
            IEnumerable<Type> kinds = typeof(UDataBase).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(UDataBase)) && t != typeof(UDataPayConfig))
                .OrderBy(t => t == typeof(UDataItem) ? "" : t.Name, StringComparer.Ordinal);
            foreach (Type t in kinds)
                foreach (UDataBase row in Load(t))
                    if (!byId.ContainsKey(row.id)) byId[row.id] = row;
        }
        UDataBase found;
        return byId.TryGetValue(id, out found) ? found : null;
    }

    static IList Load(Type type)
    {
        IList rows;
        if (tables.TryGetValue(type, out rows)) return rows;
        rows = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
        tables[type] = rows;
        TextAsset asset = Resources.Load<TextAsset>("Data/" + type.Name);
        if (asset == null || string.IsNullOrEmpty(asset.text)) return rows;
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        string[] header = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) continue;
            string[] cells = lines[i].Split('\t');
            object row = Activator.CreateInstance(type);
            for (int c = 0; c < header.Length && c < cells.Length; c++)
            {
                FieldInfo f = type.GetField(header[c].Trim());
                if (f != null) f.SetValue(row, Parse(cells[c].Trim(), f.FieldType));
            }
            rows.Add(row);
        }
        return rows;
    }

    static object Parse(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        if (s.Length == 0) return Activator.CreateInstance(t);
        if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
        if (t == typeof(float)) return float.Parse(s, CultureInfo.InvariantCulture);
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }
}
