/*
 * Declares a MonoBehaviour with a static, parameterless ShowVedio entry point.
 */
using Data;
using UnityEngine;
using LocalRank;
using UnityEngine.UI;
using DG.Tweening;
using ViewSystem;
using MissionSystem;
public class UIVedio : MonoBehaviour {
    public static void ShowVedio()
    {
  
    }

    }
