// The UIInterface LTUIInterface uses while no game scene runs (the menu): no run in progress, so zeros, false, empty and no-ops; the previews show as GameInterfaceForUI shows them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements every UIInterface member with fixed results that need no running game: queries give
/// zero, false, empty strings or fresh empty collections, and commands do nothing. Only the four
/// auto-properties hold values set from outside. State checks answer as if the state were always
/// READY. The two video preview calls are the only members that do real work, and they pass their
/// arguments straight to PreviewSkillScene and PreviewPushScene.
/// </summary>
public class TestUIInterface : UIInterface
{
    /// <summary>
    /// These four properties keep whatever callers assign, starting at 0, null, 0 and false; no
    /// other member reads or changes them.
    /// </summary>
    public int acquiredToyCardDistance { get; set; }
    public Item acquiredToyCard { get; set; }
    public int disCheck { get; set; }
    public bool isPre1000 { get; set; }

    public int getPlayerItemDropAdd() { return 0; }
    public bool getIsRowing() { return false; }
    public void setXiaobaiDistance(int distance) { }
    public string getStartTime() { return ""; }
    public bool isTutorial() { return false; }
    public void addPet() { }
    public int getDistance() { return 0; }
    public bool UseRoleSkill(int skillID, bool release) { return false; }
    public bool isDoubleCoin() { return false; }
    public bool isPowerUpShark() { return false; }
    public bool isPowerUpDophin() { return false; }
    public int getPowerUpItemNum() { return 0; }
    public int getRideSharkPropNum() { return 0; }
    public int getRideDolphinPropNum() { return 0; }
    public void overCg() { }
    public string getObstacleName() { return ""; }
    public string getPlayerRunTime() { return ""; }
    public int getPlayerScore() { return 0; }
    public void createRoadAndRole(bool bl) { }
    public void Resurrection() { }
    public float getLoadAssetPercent() { return 0f; }
    public bool isAssetLoading() { return false; }
    public void PlayHumanAnima(GameObject player) { }
    public void playHumanHello(GameObject player) { }
    public int getSingleRoundCoin() { return 0; }
    public int getPlayerSingleRoundCurrencyWithoutEncode() { return 0; }
    public void addCoin(int num) { }
    public void setDoubleCoin(bool bl) { }
    /// <summary>
    /// A new empty dictionary is built on every call, so a caller that fills the result does not
    /// affect what later calls return.
    /// </summary>
    public Dictionary<int, Item> costItem() { return new Dictionary<int, Item>(); }
    public void OnRide() { }
    public bool PauseGame() { return false; }
    public void PlayEffectAtParent(string effectName, Transform parentTrans) { }
    public void PlayEffect(string effectName, Vector3 pos) { }
    public void PlayEffect(string effectName, Transform followTr) { }
    public void PlayEffect(string effectName, Vector3 pos, Quaternion rot, Vector3 scale) { }
    public float getCurNum() { return 0f; }
    public void ReverseGameState() { }
    public void SaveGameStateAndPause() { }
    // The menu always waits before a run (READY); there is no run whose state could be set.
    public void LogGameState() { Debug.Log(GameState.READY); }
    /// <summary>
    /// True only when index equals READY's integer value; every other index, including any outside
    /// the enum, gives false.
    /// </summary>
    public bool JudgeGameState(int index) { return index == (int)GameState.READY; }
    /// <summary>
    /// The index is ignored, so JudgeGameState keeps reporting READY after any call here.
    /// </summary>
    public void SetGameState(int index) { }
    public bool IsGameRunState() { return false; }
    public void ResumeGame() { }
    public bool UseProp(TypeProp type, float duration) { return false; }
    /// <summary>
    /// The ref duration is never assigned, so the caller's value comes back unchanged along with
    /// false.
    /// </summary>
    public bool UseSkill(int skillId, int skillLevel, ref float duration) { return false; }
    public void PlayChoiceAnima(int petId) { }
    public void PlayRoleChoiceAnima(int aniId) { }
    public void PlayNeedPetAni() { }
    public int getSkillItemId(int skillId) { return 0; }
    public float GetSkillCDTime(int petid, int evoLevel) { return 0f; }
    public void PlayRoleFailAnim() { }
    public void UseBufferProp() { }
    public void UseRedPaperProp() { }
    public bool UseDriverSkill(int skillID) { return false; }
    public void OnClickRetreat() { }
    public void setCallsAndDistance(int count, int money) { }
    /// <summary>
    /// Returns a zero-length outer array rather than null, so callers can loop over it or read its
    /// Length without a null check.
    /// </summary>
    public int[][] getRankInfo() { return new int[0][]; }
    public bool setRelay(bool bl) { return false; }
    public bool IsIdlePlaying(GameObject pet) { return false; }
    public void playIdleAni(GameObject obj, int idle) { }
    public bool isTouchPetAvilable(GameObject obj) { return false; }
    public bool UseSkill(SkillV2 skill) { return false; }
    public bool UsePetSkill(SkillV2 skill) { return false; }
    public bool isShoot(int levelType) { return false; }
    public bool isTouchEnemyUI() { return false; }
    public bool isRun() { return false; }
    public void ShowSmallVideo(GameObject vedioRenderer, int itemId) { PreviewSkillScene.Show(vedioRenderer, itemId); }
    /// <summary>
    /// The optional type, PLACE_HOLDER when omitted, is forwarded unchanged with the three item
    /// IDs.
    /// </summary>
    public void Show(GameObject objVideo, int playerItemID, int petItemID, int driverItemID, UDataType type = UDataType.PLACE_HOLDER) { PreviewPushScene.Show(objVideo, playerItemID, petItemID, driverItemID, type); }
}
