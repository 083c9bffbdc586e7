/*
 * Registers a sound filter once with USoundManager; priorities of 100 or more carry a minimum
 * quality level in their hundreds.
 */
using UnityEngine;
/// <summary>声音控制器</summary>
public class SoundHandler  {

    private static bool isInit = false;
    /// <summary>初始化</summary>
    public static void Init() {
        if (isInit) return;
        isInit = true;
        
        USoundManager.SetAllowPropHandler(new SoundHandler().Handler);
    }
    /// <summary>处理声音</summary>
    private bool Handler(UDataSoundProp item) {
        int priority = item.priority;
        if (priority < 100) return true;
        item.priority = priority % 100;
        // For example, priority 205 is rewritten to 5, and the integer division gives level 2, so
        // the sound plays only when QualityNum is at least 2.
        if (Mathf.RoundToInt(priority / 100) > QualityManager.instance.QualityNum) return false;
        return true;
    }
}
