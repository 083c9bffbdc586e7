/*
 * Static UI helpers for setting button sprites and fetching button labels. Only getBuyBtnText
 * returns a fixed string; the other text getters return null.
 */
using Data;
using UnityEngine;
using LocalRank;
using UnityEngine.UI;
using DG.Tweening;
using Howin;

public class UIUtil  {
    public static void SetButtonSprite(Button button, Image sprite, string spriteName)
    {
        
    }

    public static string getPushBuyBtnText()
    {

        return null;
    }

    public static string getUnlockBtnText()
    {
        return null;
    }

    public static string getBuyBtnText()
    {
        return "购 买";
    }
}
