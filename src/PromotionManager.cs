/*
 * Holds cross-promotion entries and their images. LoadData loads once per instance: in the editor
 * it parses the embedded JSON, and on devices it asks the SDK; both paths fill data and start
 * DownImg. DownImg downloads each entry's icon, banner and detail image in turn, then marks the
 * entry done. GetPromontion picks at random among done entries that have the textures asked for.
 * Awake publishes this object as instance and keeps it across scene loads.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

public class PromotionManager : MonoBehaviour
{
	bool isLoadData = false;

	private const int ERROR_COUNT = 3;

	public static PromotionManager instance;
	//广告数据列表
	PromotionDataVO[] data;

	public string testData = "[{\"id\":\"12\",\"title\":\" PUSH COC\",\"description\":\"PUSH11111\",\"download_link\":\"com.supercell.clashofclans\",\"icon\":\"http://images.example/images/gmg_lt_ad/59672a237c17b.jpg\",\"screen\":1,\"url_scheme\":\"com.example.game4\",\"img\":\"http://images.example/images/gmg_lt_ad/59a52aed4a89a.jpg\",\"banner\":\"http://img01.example:888/touxiang/2014/06/12/15/20140612151819125912.jpg\"}]";

	//判断是否显示内推
	public bool Is_ShowPromotion = false;


	void Awake()
	{
		instance = this;
		DontDestroyOnLoad (this);
	}
	
	
	void Start()
	{

	}

	//初始化
	public void Initialize()
	{
		LoadData();
		CheckIsPromotion();
	}

	//检查开关是否开启
	public bool CheckIsPromotion()
	{
		return Is_ShowPromotion;
	}

	public void LoadData()
	{
		// The flag is set before loading starts and is never reset, so a second call returns even
		// if the first load failed.
		if(isLoadData)return;

		isLoadData = true;

		if(Application.isEditor)
		{
			LoadDataFromJson(testData);
		}
		else
		{
			GMGSDK.GMGSDK.GetGamePromotionData(false,0, LoadDataCallback);
		}	
	}
	
	
	void LoadDataCallback(List<GameShowData> _list)
	{
		if(_list!=null && _list.Count > 0)
		{


			Debug.LogError("promotion info");
			
			
			int count = _list.Count;
			// Entries from the SDK are all kept and, unlike the JSON path, carry a click callback
			// for OpenUrl.
			data = new PromotionDataVO[count];
			
			for(int i=0;i<count;i++)
			{
				PromotionDataVO item = new PromotionDataVO();
				item.id = _list[i].id;
				item.title = _list[i].title;
				item.description = _list[i].description;
				item.download_link = _list[i].downloadUrl;
				item.icon = _list[i].icon;
				item.img = _list[i].img;
				item.banner = _list[i].banner;
				item.clickEvent = _list[i].clickEvt;
				
				data[i] = item;
			}
			StartCoroutine(DownImg());
		}
		else
		{
			Debug.LogError("promotion wrong");
		}
		
	}
	
	void LoadDataFromJson(string dataStr)
	{
		if(string.IsNullOrEmpty(dataStr))
		{
			Debug.LogError("内推数据为空");
		}
		else
		{
			List<object> list = (List<object>) Json.Deserialize(dataStr);
			
			if(list==null || list.Count==0)
			{
				Debug.LogError("内推数据为空");
			}
			else
			{
				// Random entries are removed until two remain: five entries take three removals
				// and leave two random survivors.
				while(list.Count > 2)
				{
					list.RemoveAt (Random.Range(0, list.Count));
				}
				data = new PromotionDataVO[list.Count];
				
				for(int i=0;i<list.Count;i++)
				{
					Dictionary<string,object> dic = (Dictionary<string,object>) list[i];
					PromotionDataVO item = new PromotionDataVO();
					// Indexing throws if a key is missing. The id goes through ToString, so a
					// number stored as text parses too.
					item.id = int.Parse(dic["id"].ToString());
					item.title = dic["title"].ToString();
					item.description = dic["description"].ToString();
					item.download_link = dic["download_link"].ToString();
					item.icon = dic["icon"].ToString();
					item.img = dic["img"].ToString();
					item.banner = dic["banner"].ToString();
					
					data[i] = item;
				}
				StartCoroutine(DownImg());
			}
		}
	}

	public void OpenUrl(PromotionPos pos, PromotionDataVO vo)
	{
		if(vo == null) return;

		// In the editor only a tip is shown; entries parsed from JSON have no clickEvent set.
		if(Application.isEditor)
		{
			USingletonMono<UPanelManager>.Instance.ShowTips("测试内推打开: " +pos);
		}
		else
			vo.clickEvent((int) pos);
	}
	

	private List<int> randomList = new List<int>();

	//下载图
	IEnumerator DownImg()
	{
		for (int i = 0; i < data.Length; i ++) {
			PromotionDataVO item = data[i];
			if(item.icon != null && item.icon != "")
			{
				WWW www = null;
				int errorCount = ERROR_COUNT;
				// The post-decrement runs the body for 3, 2 and 1, giving three attempts. A
				// texture 32 pixels wide or less counts as a failure and is retried.
				while(errorCount-- > 0)
				{
					www = new WWW (item.icon);
					// Yielding the request waits for it to finish, so downloads run one at a time,
					// in order.
					yield return www;
					bool isErrorMsg = !string.IsNullOrEmpty(www.error);
					if(!isErrorMsg && www.texture != null && www.texture.width > 32)
					{
						item.iconTexture = www.texture;
						break;
					}
					else
					{
						www.Dispose();
						www = null;
					}
				}
			}

			if(item.banner != null && item.banner != "")
			{
				WWW www = null;
				int errorCount = ERROR_COUNT;
				while(errorCount-- > 0)
				{
					www = new WWW (item.banner);
					yield return www;
					bool isErrorMsg = !string.IsNullOrEmpty(www.error);
					if(!isErrorMsg && www.texture != null && www.texture.width > 32)
					{
						item.bannerTexture = www.texture;
						break;
					}
					else
					{
						www.Dispose();
						www = null;
					}
				}
			}
			//img
			if(item.img != null && item.img != "")
			{
				WWW www = null;
				int errorCount = ERROR_COUNT;
				while(errorCount-- > 0)
				{
					www = new WWW (item.img);
					yield return www;
					bool isErrorMsg = !string.IsNullOrEmpty(www.error);
					if(!isErrorMsg && www.texture != null && www.texture.width > 32)
					{
						item.imgTexture = www.texture;
						break;
					}
					else
					{
						www.Dispose();
						www = null;
					}
				}
			}
			// Set even when every attempt failed, so done means tried, not loaded; GetPromontion
			// also checks the textures.
			item.isDone = true;
		}
	}
	
	//随机获得原生广告
	public PromotionDataVO GetPromontion(PromotionType type, bool hasDetail)
	{
		if(data == null || data.Length == 0)
			return null;
		randomList.Clear();
		for (int i = 0; i < data.Length; i++) {
			PromotionDataVO item = data[i];
			if(!item.isDone) continue;
			bool canRand = false;
			// ICON needs the icon texture and BANNER the banner texture. Any other type leaves
			// canRand false, so its entries are never chosen.
			if(type == PromotionType.ICON)
			{
				canRand = item.iconTexture != null;
			}
			else if(type == PromotionType.BANNER)
			{
				canRand = item.bannerTexture != null;
			}
			if(canRand)
			{
				// hasDetail additionally requires the detail image texture.
				if(hasDetail) canRand = item.imgTexture != null;
			}
			if(canRand)
				randomList.Add(i);
		}
		if(randomList.Count > 0)
		{
			int ind = 0;
			if(randomList.Count == 1)
			{
				ind =  randomList[0];
			}
			else
			{
				// The integer Range excludes its upper bound, so every candidate index can be
				// drawn.
				ind = randomList[Random.Range(0, randomList.Count)];
			}
			return data[ind];
		}
		return null;
	}

	[ContextMenu("输出Data")]
	public void LogTestData()
	{
	}
}

[System.Serializable]
public class PromotionUIItem
{
	public Transform rectTrans;
	public Vector2 nonePos;
}
