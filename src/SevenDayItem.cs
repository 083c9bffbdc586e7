#region

using System;
using DG.Tweening;
using Howin;
using LanguageData;
using MissionSystem;
using PetSystem;
using Spine.Unity;
using Stage;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UTools;

#endregion

/// <summary>
/// Serializable data row: itemID and Count are set from data, while Iitem only returns _item, which
/// nothing in this class assigns.
/// </summary>
[Serializable]
public class SevenDayItem : IItemData
{
    public int itemID;
    private Item _item;

    public Item Iitem
    {
        get
        {
            return _item;
        }
    }

    public int Count;
}
