/*
 * Builds a per-platform base folder path: a jar URL into the Android package's assets,
 * dataPath/Raw/ on iOS, otherwise dataPath plus a slash.
 */
using UnityEngine;

public class FileFromAssests : MonoBehaviour
{
    public static string c_path
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "jar:file://" + Application.dataPath + "!/assets/";
                case RuntimePlatform.IPhonePlayer:
                    return Application.dataPath + "/Raw/";
            }
            return Application.dataPath + "/";
        }
    }
}
