/*
 * Drives one tile on the level-select screen. Init looks up the level's data by id, then sets its
 * number label, lock state, type sprite and stars. Tiles at or below the player's current level,
 * or all tiles when unlock-all is set, are clickable and coloured; the rest are greyed. Clicking
 * stores the chosen level, resets saved per-run values, enters the level and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILevelItem : MonoBehaviour
{
    [HowinInspectorLabel("收集关图片名")]
    public string collectLevelImgName = "LevelBuilderUI_071";
    [HowinInspectorLabel("Boss关图片名")]
    public string bossLevelImgName = "LevelBuilderUI_072";
    [HowinInspectorLabel("到退关图片名")]
    public string backLevelImgName = "LevelBuilderUI_073";
    [HowinInspectorLabel("跑酷关图片名")]
    public string runLevelImgName = "LevelBuilderUI_03";
    [HowinInspectorLabel("杀怪关图片名")]
    public string killLevelImgName = "LevelBuilderUI_074";

    public Image levelImg;
	[HideInInspector]
	public int levelId;
    public Button StartLevelBtn;
    UDataLevelConfig levelData;
    public GameObject nextLevelTipObj;
    public Text levelCountText;
    public List<GameObject> starLst;

    public GameObject starObj;
    public void Init(int _levelId)
    {
        levelId = _levelId;
        levelData = DataManagerLevel.getDataByID(levelId);
        levelCountText.text = levelData.level.ToString();
        // Only level 8 hides its number text.
        if (levelData.level == 8)
        {
            levelCountText.gameObject.SetActive(false);
        }
        // Must be read before the refresh calls, which compare levelData.level against it.
        curUnLockLevel = LevelModelInterface.GetGameLevelId();
        RefeshLevelState();
        RefeshStar();
        
    }

    public void RefeshStar()
    {
        // Stars are saved under the level id followed by "LevelStar", defaulting to 0. With 2
        // saved stars and three star objects, the first two show and the third hides.
        int curStarNum = UPlayerUtils.GetInt(levelData.id + "LevelStar", 0);
        for (int i = 0; i < starLst.Count; i++)
        {
            if (i < curStarNum)
            {
                starLst[i].SetActive(true);
            }
            else
            {
                starLst[i].SetActive(false);

            }
        }
    }
    public void RefeshLevelState()
    {
        if (levelData.level <= curUnLockLevel || LevelBuilderUI.Instance.isNeedUnLockAllLevel)
        {
            StartLevelBtn.enabled = true;
            RefeshImg(true);
            starObj.SetActive(true);
        }
        else
        {
            starObj.SetActive(false);
            // A locked tile's button is off, and the grey material marks it as locked.
            StartLevelBtn.enabled = false;
            RefeshImg(false);
        }

        // Runs after the lock branch and overrides it for the current level, showing only the
        // next-level tip. Any other tile re-shows its image, even when locked.
        if (levelData.level == curUnLockLevel)
        {
            starObj.SetActive(false);
            levelImg.gameObject.SetActive(false);
            nextLevelTipObj.SetActive(true);
        }
        else
        {
            levelImg.gameObject.SetActive(true);
            nextLevelTipObj.SetActive(false);


        }
    }

    void RefeshImg(bool isUnLock)
    {
        // The Inspector sprite names are keyed by level type. Jump, protect and unlisted types
        // keep whatever sprite levelImg already has.
        switch ((LevelType)(levelData.levelType))
        {
            case LevelType.collect:
                ImageUtil.SetSprite(levelImg, collectLevelImgName);
                break;
            case LevelType.bossFight:
                ImageUtil.SetSprite(levelImg, bossLevelImgName);
                break;
            case LevelType.backAttack:
                ImageUtil.SetSprite(levelImg, backLevelImgName);
                break;
            case LevelType.infinite:
                ImageUtil.SetSprite(levelImg, runLevelImgName);
                break;
            case LevelType.kill:
                ImageUtil.SetSprite(levelImg, killLevelImgName);
                break;
            case LevelType.jump:
                break;
            case LevelType.protect:
                break;
        }


        if (isUnLock)
        {
            levelImg.gameObject.SetActive(true);
            // Clearing the material undoes any earlier grey material.
            levelImg.material = null;
        }
        else
        {
            levelImg.material = LevelBuilderUI.Instance.greyMaterial;
        }
    }
    int curUnLockLevel=1;
    public void OnLevelBtnClick()
    {
        GameHelper.isGame = true;
        ModelLevelUIController.ModelLevelImpl = new LevelModelInterface();
        // The level number is stored here, not the level id, and this happens before
        // EnterModelLevel is called.
        UGameDataManager.setVal(GameData.GameLevel_Id, levelData.level);
		UPlayerUtils.Save("KaiJiaCurStar", 0);
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        GameData.curGamePickCoin = UGameDataManager.getVali(GameData.PickUp_Id);
        GameData.curGamePickScore = (int)DynamicData.RunScore;
		USingletonMono<UPanelManager>.Instance.HidePanel(LevelBuilderUI.c_name, true);
        UPlayerUtils.Save("KaiJiaResurrection", 0);
        USDKUtils.ULogSender.SendStartGameLog();
    }

}
