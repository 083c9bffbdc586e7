using System;
using System.Collections;
using UnityEngine;

// Runs an action after a delay on the behaviour's coroutines (unscaled time when ignoreTimeScale).
public static class MonoBehaviourExtension
{
    public static Coroutine SetCoroutine(this MonoBehaviour mono, Action action, float delay, bool ignoreTimeScale = false)
    {
        return mono.StartCoroutine(RunLater(action, delay, ignoreTimeScale));
    }

    static IEnumerator RunLater(Action action, float delay, bool ignoreTimeScale)
    {
        if (ignoreTimeScale) yield return new WaitForSecondsRealtime(delay);
        else yield return new WaitForSeconds(delay);
        action();
    }
}
