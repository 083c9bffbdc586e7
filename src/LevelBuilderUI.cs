/*
 * Level-select panel. Show restarts the menu music when flagged, opens the panel by name, picks
 * the level to focus and calls Init. Init rebuilds one item per level config, widens the content
 * to fit, marks step items below the current level as reached, and slides the grid toward the
 * chosen level. While enabled, it refreshes coin and diamond counts on data changes, and a gift
 * button shows when a gift kind is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class LevelBuilderUI : UPanelBase<LevelBuilderUI>
{

	public static string c_name = "LevelBuilderUI";

    public GameObject levelItemObj;

    public Transform levelItemParent;


	List<UILevelItem> levelLst = new List<UILevelItem>();

    public Text coinCountText;

    public Text dimonCountText;

	[HowinInspectorLabel("是否解锁所有关卡")]
	public bool isNeedUnLockAllLevel = false;

    public Material greyMaterial;

    List<UDataLevelConfig> levelDataLst;

	public List<LevelUIStepItem> levelStepItemLst;

    //gift block

	public GameObject giftObj;

	public Transform mTansform;
	public RectTransform mRectTransform;

	float size = 80;
	float space = 0;
	public UnityEngine.UI.GridLayoutGroup group;

	int curLevelId;

	int sliderIndex = 8;

	// Where the grid stood before any open moved it.
	float? gridStartX;

	void Start () {
	}


	public static void Show(bool isNeedSpeak = true, int _curLevelId = -1)
	{
		if(MusicManager.isNeedPlayBgm ||  UPlayerUtils.GetInt("IsNeedPlayBgm",0) == 1)
		{
			MusicManager.instance.StopBGM();
			MusicManager.isNeedPlayBgm = false;
			UPlayerUtils.Save("IsNeedPlayBgm",0);
			MusicManager.instance.PlayMenuBGM();
		}
		USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
		// Any negative id, not only -1, falls back to the player's current game level.
		if(_curLevelId < 0)
		{
			//level Id = -1 show curlevelId
			_curLevelId = LevelModelInterface.GetGameLevelId();
		}
		// curLevelId must be set before Init, because MoveLevelItemGrid reads it to place the
		// grid.
		UPanelBase<LevelBuilderUI>.Instance.curLevelId = _curLevelId;
		UPanelBase<LevelBuilderUI>.Instance.Init(isNeedSpeak);
	}

    public override void _OnEnable()
    {
        DataManager.addListener(listener);
        // The back action closes the panel the same way as the close button.
        specialBackFunction = OnCloseBtnClick;

        RefeshGift();
    }

    public override void _OnDisable()
    {
        base._OnDisable();
        DataManager.removeListener(listener);
    }

    /// <summary>
    /// The changed id is ignored, so any data change refreshes both counters.
    /// </summary>
    void listener(int id)
    {
        RefeshStoreItem();
    }

	public void RefeshStoreItem()
	{
        dimonCountText.text = DataManager.getCount((int)ItemIDCustom.Diamond).ToString();
		coinCountText.text = DataManager.getCount((int)ItemIDCustom.Coin).ToString();
	}

	public void Init(bool isNeedSpeak = true)
	{
		RefeshStoreItem();
		InitLevelItemGrid();
		RefeshSpeak(isNeedSpeak);


		SetTransSize();
		//step
		RefeshStepItem();
		MoveLevelItemGrid();
	}

	public void RefeshStepItem()
	{
		int curId = LevelModelInterface.GetGameLevelId();
		for(int i = 0;i < levelStepItemLst.Count;i ++)
		{
			// Steps are compared with the game's level, not curLevelId; e.g. level 3 marks steps 0
			// to 2 as reached.
			if(i < curId)
			{
				levelStepItemLst[i].Init(true);
			}
			else
			{
				levelStepItemLst[i].Init(false);
			}
		}
	}

	/// <summary>
	/// 刷新NPC对话
	/// </summary>
	public void RefeshSpeak(bool isNeedSpeak = true)
	{
		if(isNeedSpeak)
		{
			UISpeak.Show(13001,null,null);
		}
	}

	void InitLevelItemGrid()
	{
		// Old items are deleted first so each Init builds one item per level config.
		UI_TransformExtension.UIDeleteAllChild(levelItemParent);
		levelDataLst = DataManagerLevel.getDataByCondition((UDataLevelConfig _levelData) => {return true;});
		for(int i = 0;i < levelDataLst.Count;i ++)
		{
            GameObject go = Instantiate(levelItemObj);
          	go.transform.SetParent(levelItemParent,false);
            levelLst.Add(go.GetComponent<UILevelItem>());
            go.GetComponent<UILevelItem>().Init(levelDataLst[i].id);
		}
	}

	public void RefeshLevelGrid()
	{
	}

	public void OnCloseBtnClick()
	{
		HidePanelSelf();
		ModelShow.Show();
		RoleUI.Show(false,2);
	}

    public void OnClickStoreBtn()
    {
        ShopUI.Show(null);
    }

	void SetTransSize()
	{
		size = group.cellSize.x;

		space = group.spacing.x;
		Vector2 tempSize = mRectTransform.sizeDelta;
		// Width is child count times (cell width + spacing - 17), e.g. 10 children with 80-wide
		// cells and no spacing give 10 * 63 = 630.
		tempSize.x = mTansform.childCount *(size + space - 17);
		mRectTransform.sizeDelta = tempSize;
	}

	//移动
	public void MoveLevelItemGrid()
	{
		sliderIndex = curLevelId;
		// Only the first call records the resting x, so later opens measure from it rather than
		// from where the last tween stopped.
		if(gridStartX == null)
		{
			gridStartX = levelItemParent.localPosition.x;
		}
		// At level 2 or lower no tween runs, and the grid keeps whatever x it has.
		if(sliderIndex <= 2)
		{
			return ;
		}
		size = group.cellSize.x;
		space = group.spacing.x;
		// Shifts left from the start by one cell stride per level past 2, e.g. level 5 with 80 wide
		// cells moves 3 * 63 = 189 over 0.8 seconds, however often the screen opens.
		levelItemParent.DOLocalMoveX(gridStartX.Value - (sliderIndex - 2) * (size + space - 17), 0.8f);
	}

	//gift

	List<int> giftLst = new List<int>();

	public void RefeshGift()
	{
		GetGiftIndex();
	}

	/// <summary>
	/// return gift index
	/// </summary>
	/// <returns>The gift index.</returns>
	public int GetGiftIndex()
	{
		// Rebuilt on every call, so visibility and choice follow current data.
		giftLst.Clear();

		List<UDataMountConfig> dataLst = DataManagerMount.getDataByCondition((UDataMountConfig _mountData) =>
		{
			if(DataManager.isGet(_mountData))
			{	
				return false;
			}
			return true;
		});
		// Kind 1 is offered while any mount config is not yet owned.
		if(dataLst.Count > 0)
		{
			giftLst.Add(1);
		}
        // Kind 3 is offered while the count of item 107 is zero or less.
        if (!(DataManager.getCount(DataManagerItem.getDataByID(107)) > 0))
        {
            giftLst.Add(3);
        }

		if(giftLst.Count <= 0)
		{
			giftObj.SetActive(false); 
			return -1;
		}
		else
		{
			giftObj.SetActive(true);
		}

		// The integer Range excludes its upper bound, so each offered kind is equally likely.
		return giftLst[UnityEngine.Random.Range(0,giftLst.Count)];
	}


	public void OnGiftBtnClick()
	{
		// A fresh random pick is made at click time and may differ from the one made on enable;
		// only kind 1 opens a panel.
		switch (GetGiftIndex())
		{
			case 1:
				DriveGiftUI.Show();
				break;
			case 2:
				break;
			case 3:
				break;
		}
	}

}
