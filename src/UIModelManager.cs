/*
 * Keeps a model under m_modelParent in step with a requested item. Init only records the id and
 * type and raises a flag. The next Update consumes the flag and calls Refresh, which destroys the
 * model for a negative id and otherwise rebuilds when there is no model or the id changed. The
 * particle refresh flag is consumed in Update only once a model exists.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIModelManager : MonoBehaviour
{
	private CallBack_Void m_callback;
	public TypeModelShow m_type = TypeModelShow.Default;
	public bool m_isMusicUpgrade = true;
	public bool m_isMusicModel = true;
	//  默认模型
	public GameObject m_model;
	public Transform m_modelParent;
	
	/// <summary>
	///RoleInfo
	/// </summary>
	
	public PosInfo rolePos;
	public PosInfo defaultRolePos;
	
	public PosInfo wingPos;
	public PosInfo defaultWingPos;
	public Image m_imageRoleSmallLogo;
	public GameObject m_objectRole;
	public DOTweenAnimation m_animationRole;
	
	/// <summary>
	/// EquipmentInfo
	/// </summary>
	public PosInfo equipmentPos;
	public PosInfo defaultEquipmentPos;
	
	/// <summary>
	/// PushInfo
	/// </summary>
	public PosInfo petPos;
	public PosInfo defaultPetPos;

	/// <summary>
	/// PackageInfo
	/// </summary>
	public PosInfo packagePos;

	/// <summary>
	/// TextureInfo
	/// </summary>
	public PosInfo texturePos;
	public Text m_labelDescription;
	public Text m_labelName;
	public Image m_spriteItem;
	public Image m_spriteGrade;
	public Image m_textureBackground;
	private bool m_isStandby = false;
	private bool m_isAnimation = true;

	public Sprite m_backgroundRole;
	public Vector3 m_vec3Role;
	
	public Sprite m_backgroundEquipment;
	public Vector3 m_vec3Equipment;
	
	public Sprite m_backgroundPet;
	public Vector3 m_vec3Pet;
	
	private bool m_isTouch = false;
	private int m_rebornCount = 0;
	private bool m_isRefreshParticle = false;
	
	private bool m_isRefresh = false;
	private int m_itemId;
	private string m_modelType;
	private int m_itemIdOld;
	public GameObject roleUpgradeEffect;
	public PosInfo roleUpgradePosInfo;

	public void Init(int itemId, string type,bool isAnimtion = true)
	{
		// The previous id is saved before it is overwritten, so two Inits before one Update
		// compare against the middle one. Starting at 3, Init(4) then Init(3) leaves old 4 and new
		// 3, which triggers a rebuild.
		m_itemIdOld = m_itemId;
		m_isRefresh = true;
		m_modelType = type;
		m_itemId = itemId;
		
		m_isAnimation = isAnimtion;
	}

	// Update is called once per frame
	public void Update()
	{
		if (m_isRefresh)
		{
			// Cleared before Refresh runs, so one Update handles one pending request.
			m_isRefresh = false;
			Refresh();
		}

		if (m_isRefreshParticle && m_model != null)
		{
			RefreshParticle();
			m_isRefreshParticle = false;
		}
	}

	public void Refresh()
	{
		if (m_itemId < 0){
			DestroyModel();
		} else if (m_model == null || m_itemId != m_itemIdOld) {
			RefeshModel();
		}
	}

	private void RefeshModel()
	{
		if (m_modelParent == null) {
			m_modelParent = this.transform;
		}
		
			// The three known types return early and keep the current model; any other type
			// destroys it.
			switch (m_modelType) {
			case "role":
				return;
			case "pet":
				return;
			case "equipment":
				return;
			}
		DestroyModel ();
	}

	private void RefeshRole()
	{
		UDataRole data = DataManagerRole.getDataByID(m_itemId);
		GameObject tempModel = null;
	}

	private void DestroyModel()
	{
		if (m_model != null)
		{	
			Destroy(m_model);
			m_model = null;
		}
	}

	//刷新粒子
	public void RefreshParticle()
	{
	}	
}
