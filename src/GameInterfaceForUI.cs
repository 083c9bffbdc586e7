/// <summary>
/// UGUI接口实现
/// </summary>
using UnityEngine;
using Common;
using System.Collections.Generic;

/// <summary>
/// Implements UIInterface for the UI layer by routing game state, pause and resume, effects,
/// previews and skills to the game's managers.
/// </summary>
public class GameInterfaceForUI : MonoBehaviour, UIInterface
{
    public void Start()
    {
        // Registration happens only if LTUIInterface already exists at Start; nothing here retries
        // it later.
        if (LTUIInterface.instance)
        {
            LTUIInterface.instance.SetUIInterface(this);
        }
    }
    #region UIInterface 成员

    public float GetSkillCDTime(int petid, int evoLevel)
    {
        throw new System.NotImplementedException();
    }

    public void LogGameState()
    {
        // MonoBehaviour.print writes the current state to the Unity log.
        print(Master.GameState);
    }

    public bool JudgeGameState(int index)
    {
        // The index is compared with the enum's underlying number, so callers must pass
        // GameState's numeric values.
        return (int)Master.GameState == index;
    }
    public void SetGameState(int index)
    {
        // The cast has no range check, so an out-of-range number is stored as an unnamed GameState
        // value.
        Master.GameState = (GameState)index;
    }
    public bool IsGameRunState()
    {
        return Master.GameState == GameState.Running;
    }


    public bool IsIdlePlaying(GameObject pet)
    {
        throw new System.NotImplementedException();
    }

    public void OnClickRetreat()
    {
        throw new System.NotImplementedException();
    }

    public void OnRide()
    {
        throw new System.NotImplementedException();
    }

    public bool PauseGame()
    {
        // Pausing works only from Running and while Master.canPause is set; otherwise the state is
        // left as it is and false is returned.
        if (Master.GameState == GameState.Running && Master.canPause)
        {
            Master.GameState = GameState.Pause;
            if (PlayerControl.Instance != null)
            {
                // Dropping currentSwipe discards any swipe in progress when the pause starts.
                PlayerControl.Instance.currentSwipe = null;
            }
            return true;
        }
        return false;
    }

    public void PlayEffectAtParent(string effectName, Transform parentTrans)
    {
        // The effect methods below pass straight to the matching EffectControl overloads: attached
        // to a parent, at a world position, following a transform, or with full position, rotation
        // and scale.
        EffectControl.PlayAtParent(effectName, parentTrans);
    }

    public void PlayEffect(string effectName, Vector3 pos) {
        EffectControl.Play(effectName, pos);
    }

    public void PlayEffect(string effectName, Transform followTr) {
        EffectControl.Play(effectName, followTr);
    }

    public void PlayEffect(string effectName, Vector3 pos, Quaternion rot, Vector3 scale) {
        EffectControl.Play(effectName, pos, rot, scale);
    }

    public void PlayChoiceAnima(int petId)
    {
        throw new System.NotImplementedException();
    }

    public void PlayHumanAnima(GameObject player)
    {
        throw new System.NotImplementedException();
    }

    public void PlayNeedPetAni()
    {
        throw new System.NotImplementedException();
    }

    public void PlayRoleChoiceAnima(int aniId)
    {
        throw new System.NotImplementedException();
    }

    public void PlayRoleFailAnim()
    {
        throw new System.NotImplementedException();
    }

    public void ResumeGame()
    {
        // Sets Running whatever the previous state was, then resumes every sound through
        // USoundManager.
        Master.GameState = GameState.Running;
        USoundManager.ResumeAll("");
        HowinLog.Log("Sound ResumeAll");
    }

    public void Resurrection()
    {
        // Assumes PlayerControl.Instance exists, since there is no null test here.
        PlayerControl.Instance.Resurrection(false, true);
    }

    public void ReverseGameState()
    {
        throw new System.NotImplementedException();
    }

    public void SaveGameStateAndPause()
    {
        throw new System.NotImplementedException();
    }

    public void InitSmallVideo(int itemId) {
    }

    public void ShowSmallVideo(GameObject vedioRenderer, int itemId)
    {
        // Video preview requests go straight to PreviewSkillScene, and Show below goes to
        // PreviewPushScene, passing type through with PLACE_HOLDER as its default.
        PreviewSkillScene.Show(vedioRenderer, itemId);
    }

    public void Show(GameObject objVideo, int playerItemID, int petItemID, int driverItemID, UDataType type = UDataType.PLACE_HOLDER) {
        PreviewPushScene.Show(objVideo, playerItemID, petItemID, driverItemID, type);
    }

    public void UseBufferProp()
    {
        throw new System.NotImplementedException();
    }

    public bool UseDriverSkill(int skillID)
    {
        throw new System.NotImplementedException();
    }

    public bool UsePetSkill(SkillV2 skill)
    {
        // Both SkillV2 overloads return whatever GameControl's skill interface reports.
        return GameControl.instance.skillInf.UsePetSkill(skill);
    }

    public bool UseProp(TypeProp type, float duration)
    {
        throw new System.NotImplementedException();
    }

    public void UseRedPaperProp()
    {
        throw new System.NotImplementedException();
    }

    public bool UseRoleSkill(int skillID, bool release)
    {
        throw new System.NotImplementedException();
    }

    public bool UseSkill(SkillV2 skill)
    {
        return GameControl.instance.skillInf.UseSkill(skill);
    }

    public bool UseSkill(int skillId, int skillLevel, ref float duration)
    {
        throw new System.NotImplementedException();
    }
    #endregion

    public Item acquiredToyCard
    {
        get
        {
            throw new System.NotImplementedException();
        }
        set
        {
            throw new System.NotImplementedException();
        }
    }

    public int acquiredToyCardDistance
    {
        get
        {
            throw new System.NotImplementedException();
        }
        set
        {
            throw new System.NotImplementedException();
        }
    }

    public void addCoin(int num)
    {
        throw new System.NotImplementedException();
    }

    public void addPet()
    {
        throw new System.NotImplementedException();
    }

    public Dictionary<int, Item> costItem()
    {
        throw new System.NotImplementedException();
    }

    public void createRoadAndRole(bool bl)
    {
        throw new System.NotImplementedException();
    }

    public int disCheck
    {
        get
        {
            throw new System.NotImplementedException();
        }
        set
        {
            throw new System.NotImplementedException();
        }
    }

    public float getCurNum()
    {
        throw new System.NotImplementedException();
    }

    public int getDistance()
    {
        throw new System.NotImplementedException();
    }

    public bool getIsRowing()
    {
        throw new System.NotImplementedException();
    }

    public float getLoadAssetPercent()
    {
        // Reports 0 when AssetManager has no instance, so a polling UI sees no progress instead of
        // failing.
        if (AssetManager.instance != null)
            return AssetManager.instance.loadedAssetPercent;
        return 0;
    }

    public string getObstacleName()
    {
        throw new System.NotImplementedException();
    }

    public int getPlayerItemDropAdd()
    {
        throw new System.NotImplementedException();
    }

    public string getPlayerRunTime()
    {
        throw new System.NotImplementedException();
    }

    public int getPlayerScore()
    {
        throw new System.NotImplementedException();
    }

    public int getPlayerSingleRoundCurrencyWithoutEncode()
    {
        throw new System.NotImplementedException();
    }

    public int getPowerUpItemNum()
    {
        throw new System.NotImplementedException();
    }

    public int[][] getRankInfo()
    {
        throw new System.NotImplementedException();
    }

    public int getRideDolphinPropNum()
    {
        throw new System.NotImplementedException();
    }

    public int getRideSharkPropNum()
    {
        throw new System.NotImplementedException();
    }

    public int getSingleRoundCoin()
    {
        throw new System.NotImplementedException();
    }

    public int getSkillItemId(int skillId)
    {
        throw new System.NotImplementedException();
    }

    public string getStartTime()
    {
        throw new System.NotImplementedException();
    }

    public bool isAssetLoading()
    {
        throw new System.NotImplementedException();
    }

    public bool isDoubleCoin()
    {
        // Reads the live double-coin flag from the player's character, so it needs
        // PlayerControl.Instance.
        return PlayerControl.Instance.character.isDoubleCoin;
    }

    public bool isPowerUpDophin()
    {
        throw new System.NotImplementedException();
    }

    public bool isPowerUpShark()
    {
        throw new System.NotImplementedException();
    }

    public bool isPre1000
    {
        get
        {
            throw new System.NotImplementedException();
        }
        set
        {
            throw new System.NotImplementedException();
        }
    }

    public bool isRun()
    {
        throw new System.NotImplementedException();
    }

    public bool isShoot(int levelType)
    {
        throw new System.NotImplementedException();
    }

    public bool isTouchEnemyUI()
    {
        throw new System.NotImplementedException();
    }

    public bool isTouchPetAvilable(GameObject obj)
    {
        throw new System.NotImplementedException();
    }

    public bool isTutorial()
    {
        throw new System.NotImplementedException();
    }

    public void overCg()
    {
        throw new System.NotImplementedException();
    }

    public void playHumanHello(GameObject player)
    {
        throw new System.NotImplementedException();
    }

    public void playIdleAni(GameObject obj, int idle)
    {
        throw new System.NotImplementedException();
    }

    public void setCallsAndDistance(int count, int money)
    {
        throw new System.NotImplementedException();
    }

    public void setDoubleCoin(bool bl) {
    }

    public bool setRelay(bool bl)
    {
        throw new System.NotImplementedException();
    }

    public void setXiaobaiDistance(int distance)
    {
        throw new System.NotImplementedException();
    }
}
