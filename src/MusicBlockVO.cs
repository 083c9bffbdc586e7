/*
 * Data records for the music segment: a block spanning startZ to endZ with its UI rect and flags,
 * a combo entry, and an inspector-set combo tip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UTools;

internal class MusicBlockVO {
    public MusicSite site;
    public float startZ;
    public float endZ;
    public RectTransform block;
    public float width;
    public bool isActive = false;
    public bool isShow = false;
    public bool isTape = false;

    public void Update(Vector3 playerPos) { }
}

internal class MusicComboVO {
    public int id;
    public bool isTape;
}

[Serializable]
public class MusicComboTipVO {
    public int count = 0;
    public Sprite sprite;
    public string effect;
}
