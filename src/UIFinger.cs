/*
 * Declares two event types and a guide-finger object whose visibility is fixed when it wakes.
 * PlayerLevelUpEvent carries the new level, and GameDataChangeEvent carries only its tag.
 */
using UnityEngine;
using Common;

public class PlayerLevelUpEvent
{
    public const string EVT_TAG = "PlayerLevelUpEvent";

    public int curLevel;

    public PlayerLevelUpEvent(int curLevel)
    {
        this.curLevel = curLevel;
    }
}

public class GameDataChangeEvent : UGameEvent
{
    public const string Evt_tag = "GameDataChangeEvent";
    public GameDataChangeEvent() : base(Evt_tag) { }
}

public class UIFinger:MonoBehaviour
{
    public void Awake()
    {
        // Visibility is decided once in Awake, so later changes to the setting do not affect a
        // finger that is already awake.
        gameObject.SetActive(DataController.instance.isShowFinger());  
    }
   }
