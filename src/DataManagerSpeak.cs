/*
 * Lazily loads the speak config rows and finds them by id or by predicate. GetSpeakContents splits
 * one row's delimited text fields into one entry per message. IsGuideOver and CurGuideStep read
 * guide progress from saved player ints keyed "speak_system_level1300" plus a step number.
 */
using System.Collections.Generic;
using System;
using Utils;
using UEditor;

/// <summary>
/// One message entry built by GetSpeakContents; iconName stays null when the message has no icon
/// part.
/// </summary>
public class SpeakContentAttribute {
    public string iconName;
    public string roleName;
    public string content;
    public int posId;
    public string soundName;
}
public static class DataManagerSpeak {
    private static List<UDataSpeakConfig> list = null;
    /// <summary>
    /// Once true it stays true, so IsGuideOver stops reading storage after the first positive read.
    /// </summary>
    private static bool isGuideOver = false;

    private static void init() {
        // Loads the rows only on first use; later calls reuse the same list.
        if (list == null) {
            list = UDataManager.Find<UDataSpeakConfig>();
        }
    }
    public static UDataSpeakConfig getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].id == id)
                return list[i];
        }
        return null;
    }
    public static List<UDataSpeakConfig> getDataByCondition(Func<UDataSpeakConfig, bool> iter) {
        init();
        List<UDataSpeakConfig> result = new List<UDataSpeakConfig>();
        for (int i = 0; i < list.Count; i++) {
            if (iter(list[i]))
                result.Add(list[i]);
        }
        return result;
    }
    public static SpeakContentAttribute[] GetSpeakContents(this UDataSpeakConfig speak) {
        // The four fields are parallel and indexed by message: messeage "a|hi;bye" gives two
        // entries, the first with icon "a" and content "hi", the second with content "bye".
        // appearWay, sound and headItemID each need at least that many elements, or the indexing
        // below throws.
        string[] messeages=speak.messeage.Split(';');
        string[] posIds=speak.appearWay.Split(',');
        string[] soundNames=speak.sound.Split(',');
        string[] roleNames = speak.headItemID.Split('|');
        SpeakContentAttribute[] result = new SpeakContentAttribute[messeages.Length];
        for(int i=0;i< messeages.Length;i++) {
            result[i] = new SpeakContentAttribute();

            string[] parts= messeages[i].Split('|');
            // A message that splits into more than two parts leaves both icon and content null.
            if (parts.Length == 1)
                result[i].content = parts[0];
            else if(parts.Length==2) {
                result[i].iconName = parts[0];
                result[i].content = parts[1];
            }
            result[i].roleName = roleNames[i];
            result[i].posId = int.Parse(posIds[i]);
            result[i].soundName = soundNames[i];
        }
        return result;
    }

    public static bool IsGuideOver {
        get {
            if (!isGuideOver) {
                // String concatenation appends the digit, so the key read is
                // "speak_system_level13004", the last guide step.
                isGuideOver = UPlayerUtils.GetInt("speak_system_level1300"+4, 0) == 1;
            }
            return isGuideOver;
        }
    }
    private static int lastStep=1;
    public static int CurGuideStep {
        get {
            if (IsGuideOver)
                return 0;
            // Scans steps from lastStep up to 4 and stops at the first one not saved as done. When
            // steps 1 to 4 are all saved, lastStep keeps its old value. lastStep never goes down.
            for (int i = lastStep; i < 5; i++) {
                if (UPlayerUtils.GetInt("speak_system_level1300" + i, 0)==0) {lastStep = i; break; }
            }
            return lastStep;
        }
    }
}
