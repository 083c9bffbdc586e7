/*
 * Loads the game config table once into three dictionaries keyed by row name, one per value type,
 * and serves typed lookups from them. Every public getter calls Init first, so the table is read
 * on the first lookup of any kind. A key that is missing returns the caller's default.
 */
using System.Collections.Generic;
using UTools;

public static class DataManagerGameConfig
{
    //根据type 初始化某些数据
    static Dictionary<string, float> floatDic = new Dictionary<string, float>();
    static Dictionary<string, int> intDic = new Dictionary<string, int>();
    static Dictionary<string, string> stringDic = new Dictionary<string, string>();
    static bool isInit = false;


    static void Init()
    {
        if (isInit)
            return;
        // The flag is set before the loop, so if a row fails to parse, the exception escapes and
        // later calls do not retry, leaving the dictionaries partly filled.
        isInit = true;

        List <UDataGameConfig> datas = UDataManager.Find<UDataGameConfig>();
        for (int i = 0; i < datas.Count; i++)
        {
            UDataGameConfig data = datas[i];
            // valType holds the enum's integer value as text. A type not matched below is skipped,
            // and Add throws if two rows of the same type share a name.
            switch ((GameConfigType) (int.Parse(data.valType)))
            {
                case GameConfigType.整型:
                    intDic.Add(data.name,int.Parse(data.val));
                    break;
                case GameConfigType.小数型:
                    floatDic.Add(data.name, float.Parse(data.val));
                    break;
                case GameConfigType.字符型:
                    stringDic.Add(data.name, data.val);
                    break;
            }
        }
    }

    public static int GetInt(string key, int defVal = 0)
    {
        Init();
        int data;
        if (intDic.TryGetValue(key, out data))
            return data;
        else
            return defVal;
    }

    public static bool GetBool(string key, bool defVal = false)
    {
        Init();
        int data;
        // True only when the stored int is exactly 1; a stored 2 yields false, not the default.
        if (intDic.TryGetValue(key, out data))
            return data == 1;
        else
            return defVal;
    }

    public static float GetFloat(string key, float defVal = 0)
    {
        Init();
        float data;
        if (floatDic.TryGetValue(key, out data))
            return data;
        else
            return defVal;
    }

    public static string Getstring(string key, string defVal = "")
    {
        Init();
        string data;
        if (stringDic.TryGetValue(key, out data))
            return data;
        else
            return defVal;
    }
}
