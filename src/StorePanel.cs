using DG.Tweening;
using Howin;
using System.Collections.Generic;
using UnityEngine;
#region

#endregion

/// <summary>
/// Paged store grid of int_colNum by int_rowNum items per page, with pages laid side by side
/// f_itemContentWidth apart.
/// </summary>
public class StorePanel : MonoBehaviour
{
    public const string str_name = "StorePanel2";
    public int int_rowNum = 3;
    public int int_colNum = 2;
    public float f_distanceX = 240;
    public float f_distanceY = 300;
    private int int_page = 1; 
    public GameObject obj_storeItemContent;
    public Vector3 vec3_firstItemPosition = new Vector3(120, -120, 0);
    public float f_itemContentWidth = 480;
    public GameObject prefab_storeItem;
    public List<GameObject> lstObj_storeItem = new List<GameObject>();
    public UIPositionPoint nodes;
    int curPage = 1;
    public float f_itemContentDefaultPositionX = 0;

    #region S_单例模式

    private static StorePanel _instance;

    public static StorePanel instance
    {
        get { return _instance; }
    }

    public void Awake()
    {
        _instance = this;
    }

    #endregion S_单例模式

    public void OnEnable()
    {
        GameHelper.addListenerCount(OnItemCountChange);
        GameHelper.addListenerLevel(OnItemLevelChange);
    }

    public void OnDisable()
    {
        GameHelper.removeListenerCount(OnItemCountChange);
        GameHelper.removeListenerLevel(OnItemLevelChange);
    }

	public static void Show()
	{
		instance.RefreshPage();
	}

    private void RefreshPage()
    {
        // Builds items only once; a non-empty list means the page is already filled.
        if (lstObj_storeItem != null && lstObj_storeItem.Count != 0) return;

       int itemCount = StoreManager.instance.getCount();

        for (int i = 0;  i< itemCount;  i++)
        {
            // With 3x2 defaults, item 6 starts page 2 and widens the content by one page width.
            if(i >= int_page * int_colNum * int_rowNum)
            {
                int_page++;
                obj_storeItemContent.GetComponent<RectTransform>().sizeDelta = new Vector2(obj_storeItemContent.GetComponent<RectTransform>().rect.width + f_itemContentWidth, obj_storeItemContent.GetComponent<RectTransform>().rect.height);
            }
            GameObject _storeItemObj = GameObject.Instantiate(prefab_storeItem);
            _storeItemObj.transform.SetParent(obj_storeItemContent.transform, false);
            // The page offset adds a fixed 2 columns per page, which equals int_colNum only at its
            // default of 2. Example: i=7 gives column 1, row 0, page 2, so x = 240*(1+2) = 720,
            // then shifted by vec3_firstItemPosition.
            _storeItemObj.transform.localPosition = new Vector3(f_distanceX * (i % (int_colNum * int_rowNum) % int_colNum + (int_page - 1) * 2), -f_distanceY * (i % (int_colNum * int_rowNum) / int_colNum), 0) + vec3_firstItemPosition;
            _storeItemObj.transform.localScale = Vector3.one;
            _storeItemObj.GetComponent<StoreItemUI>().BindItem(StoreManager.instance.getStoreItemByIndex(i));
            lstObj_storeItem.Add(_storeItemObj);
        }
        RefreshNodes(curPage - 1, int_page);

    }

    public void RefreshNodes(int index, int count)
    {
        nodes.init(index, count);
    }


    public void Update()
    {
        //可以通过位置来判断是第几页
        float pagePos = Mathf.Abs(obj_storeItemContent.transform.localPosition.x - f_itemContentDefaultPositionX) / f_itemContentWidth +1;
        int wholePage = (int)pagePos;
        if (Mathf.Abs(pagePos - wholePage) <= 0.5f && curPage != wholePage)
        {
            curPage = wholePage;
            RefreshNodes(curPage - 1, int_page);
        }
        else if (Mathf.Abs(pagePos - wholePage) > 0.5f && curPage != wholePage + 1)
        {
            curPage = wholePage + 1;
            RefreshNodes(curPage - 1, int_page);
        }
    }

    public void OnClickPrevious()
    {
        float pagePos = Mathf.Abs(obj_storeItemContent.transform.localPosition.x - f_itemContentDefaultPositionX) / f_itemContentWidth + 1;
        // When the content is already at or near curPage's position, go back one full page;
        // otherwise snap to curPage's own start.
        int targetPageIndex = (pagePos - curPage <= 0.1f) ? curPage - 2 : curPage - 1;
        if (curPage > 1)
        {
            obj_storeItemContent.transform.DOLocalMoveX(f_itemContentDefaultPositionX + -f_itemContentWidth * targetPageIndex, 0.3f);
        }
        else
        {
            // On page 1 it only nudges a fifth of a page past the start; nothing clamps it back
            // here.
            obj_storeItemContent.transform.DOLocalMoveX(f_itemContentDefaultPositionX + f_itemContentWidth * 0.2f, 0.3f);
        }
    }


    public void OnClickNext()
    {
        float pagePos = Mathf.Abs(obj_storeItemContent.transform.localPosition.x - f_itemContentDefaultPositionX) / f_itemContentWidth + 1;        
        // When the content is behind curPage, snap to curPage first instead of skipping ahead.
        int targetPageIndex = (pagePos - curPage <= -0.1f) ? curPage - 1 : curPage;
        if (curPage < int_page)
        {
            obj_storeItemContent.transform.DOLocalMoveX(f_itemContentDefaultPositionX + -f_itemContentWidth * targetPageIndex, 0.3f);
        }
        else
        {
            // On the last page it overshoots by 10% rather than moving to a page that doesn't
            // exist.
            obj_storeItemContent.transform.DOLocalMoveX(f_itemContentDefaultPositionX + -f_itemContentWidth * (curPage - 1) * 1.1f, 0.3f);
        }
    }


    public void OnClose()
    {
    }


    void OnItemCountChange(int i)
    {

    }


    void OnItemLevelChange(int i)
    {

    }
}
