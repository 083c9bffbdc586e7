/*
 * Contract through which the UI reaches game logic. Through it the UI queries the run (distance,
 * score, coins, pause and state flags), uses props, skills and pets, plays effects and animations,
 * and shows video objects. Implementations supply both the methods and the read-write properties.
 */
using UnityEngine;
using System.Collections.Generic;

public interface UIInterface   {

    int getPlayerItemDropAdd();

    bool getIsRowing();

    void setXiaobaiDistance(int distance);
    string getStartTime();

    bool isTutorial();
    void addPet();

    int getDistance();

    //是否有角色技能 有者消耗
    bool UseRoleSkill(int skillID, bool release);

    bool isDoubleCoin();
    bool isPowerUpShark();
    bool isPowerUpDophin();
    int getPowerUpItemNum();

    int getRideSharkPropNum();
    int getRideDolphinPropNum();

    void overCg();

    string getObstacleName();

    string getPlayerRunTime();

    int getPlayerScore();
    void createRoadAndRole(bool bl);
    void Resurrection();
    float getLoadAssetPercent();
    bool isAssetLoading();
    void PlayHumanAnima(GameObject player);
    void playHumanHello(GameObject player);

    int getSingleRoundCoin();
    int getPlayerSingleRoundCurrencyWithoutEncode();

    void addCoin(int num);
    void setDoubleCoin(bool bl);
    /// <summary>
    /// Read-write properties: an implementation must supply both a getter and a setter.
    /// </summary>
    int acquiredToyCardDistance
    {
        get;
        set;
    }
    Dictionary<int, Item>  costItem();
    Item acquiredToyCard
    {
        get;
        set;
    }


    int disCheck
    {
        get;
        set;
    }

    bool isPre1000
    {
        get;
        set;
    }

    void OnRide();
    bool PauseGame();

    void PlayEffectAtParent(string effectName, Transform parentTrans);
    void PlayEffect(string effectName, Vector3 pos);
    /// <summary>
    /// The four PlayEffect overloads place an effect at a point, follow a transform, or take a full
    /// position, rotation and scale; PlayEffectAtParent parents it instead.
    /// </summary>
    void PlayEffect(string effectName, Transform followTr);
    void PlayEffect(string effectName, Vector3 pos, Quaternion rot, Vector3 scale);

    float getCurNum();

    void ReverseGameState();

    void SaveGameStateAndPause();

    void LogGameState();

    bool JudgeGameState(int index);

    void SetGameState(int index);

    bool IsGameRunState();

    void ResumeGame();

    bool UseProp(TypeProp type, float duration);

    /// <summary>
    /// duration is passed by ref, so the implementation can overwrite the caller's variable.
    /// </summary>
    bool UseSkill(int skillId, int skillLevel, ref float duration);

    void PlayChoiceAnima(int petId);

    void PlayRoleChoiceAnima(int aniId);
    void PlayNeedPetAni();

    int getSkillItemId(int skillId);
    float GetSkillCDTime(int petid, int evoLevel);
    void PlayRoleFailAnim();

    void UseBufferProp();
    void UseRedPaperProp();

    bool UseDriverSkill(int skillID);

    void OnClickRetreat();
    void setCallsAndDistance(int count, int money);

    /// <summary>
    /// Returns a jagged array: each row is its own int array and can have its own length.
    /// </summary>
    int[][] getRankInfo();

    bool setRelay(bool bl);

    bool IsIdlePlaying(GameObject pet);
    void playIdleAni(GameObject obj, int idle);

    bool isTouchPetAvilable(GameObject obj);


    bool UseSkill(SkillV2 skill);

    bool UsePetSkill(SkillV2 skill);

    bool isShoot(int levelType);
    bool isTouchEnemyUI();
    bool isRun();

    void ShowSmallVideo(GameObject vedioRenderer, int itemId);
    /// <summary>
    /// Callers may omit type; it then defaults to UDataType.PLACE_HOLDER.
    /// </summary>
    void Show(GameObject objVideo, int playerItemID, int petItemID, int driverItemID, UDataType type = UDataType.PLACE_HOLDER);
}
