/*
 * Builds the player's character model, pet and mount under fixed container objects, using IDs read
 * from saved game data. Init stores a one-shot callback and runs initShips, which turns the saved
 * IDs into local indexes, builds the player, pet and mount in that order, adjusts the camera and
 * skills, then fires the callback. Riding works by moving PlayerContainer onto the mount's rider
 * bone and later back under this transform with its saved position and scale. isHaveDriver is the
 * shared flag that every ride and dismount method checks. Awake must run first, because every
 * dismount path restores the scale it records.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipsControl : MonoBehaviour
{
	/// <summary>
	/// If left unassigned, Init looks this up on the same GameObject; createPlayer refreshes its
	/// renders list after each model swap.
	/// </summary>
	public Healthy healthy;
	/// <summary>
	/// 人物模型
	/// </summary>
	[HideInInspector] public GameObject Boat = null;
	/// <summary>
	/// 人物父类
	/// </summary>
	public GameObject PlayerContainer = null;
	/// <summary>
	/// 宠物
	/// </summary>
	[HideInInspector] public GameObject Pet = null;
	/// <summary>
	/// 宠物家
	/// </summary>
	public GameObject PetContainer = null;
	/// <summary>
	/// 坐骑
	/// </summary>
	[HideInInspector] public PetModelController petModelCtrl;
	/// <summary>
	/// The mount instance. createDriver and startRide destroy and rebuild it; endRide only detaches
	/// it and ForceHideDrive only deactivates it.
	/// </summary>
	[HideInInspector] public GameObject Driver = null;
	public GameObject DriverContainer = null;
	/// <summary>
	/// Set in startRide only when the mount carries a DriverModelController, and cleared by endRide
	/// and ForceHideDrive. ResetRideTemp and the Openning methods use it whenever isHaveDriver is
	/// true.
	/// </summary>
	[HideInInspector] public DriverModelController driverModelCtrl;
	/// <summary>
	/// Indexed by driverId, clamped to the last entry: driverId 5 with 3 entries uses index 2. An
	/// empty list skips the container and show-transform setup.
	/// </summary>
	public List<DataDriver> listDriver;
	/// <summary>
	/// Its first transform is captured once into dataCameraDefault. startRide then overwrites its
	/// local transform with the DataDriver shadow fields.
	/// </summary>
	public Transform m_transformShow;
	/// <summary>
	/// / 摄像机初始化值
	/// </summary>
	private DataTransform dataCameraDefault = new DataTransform();

	/// <summary>
	/// / 是否是第一次打开商店选择，只是用来设置摄像机初始位置
	/// </summary>
	private bool isInitShow = true;
	/// <summary>
	/// 宠物大小
	/// </summary>
	public float petScale = 20f;
	/// <summary>
	/// 是否生成宠物
	/// </summary>
	public bool isHavePet = false;
	/// <summary>
	/// 是否生成坐骑
	/// </summary>
	public bool isHaveDriver = false;
	/// <summary>
	/// 人物ID
	/// </summary>
	public int playerId = -1;
	/// <summary>
	/// 宠物ID
	/// </summary>
	public int petId = -1;
	/// <summary>
	/// 坐骑ID
	/// </summary>
	public int driverId = -1;
	/// <summary>
	/// initShips sets this from RoleManager. npcInitShips sets it to a random 0 or 1, and
	/// createPlayer resets it to 0 when a model fails to load.
	/// </summary>
	public int skinId = -1;
	/// <summary>
	/// 武器Id
	/// </summary>
	public int bagId = -1;

	/// <summary>
	/// 人物的原父类物体
	/// </summary>
	private Transform tempPlayerParent = null;
	/// <summary>
	/// Recorded only when the mount has a rider bone. Every dismount path writes it back, so with
	/// no bone it stays at its previous value, zero at first.
	/// </summary>
	private Vector3 tempDriverConPos = Vector3.zero;//坐骑下降记录Container的高度
	//游戏人物脚下影子
	[DortanorInspectorLabel("影子对象")]
	public GameObject shadowObj;

	/// <summary>
	/// The three buttons call EditorSetShip, EditorUseShip and EditorRemoveShip by name.
	/// </summary>
	[DortanorInspectorBoxStart(true)]
	[DortanorInspectorButton("设置坐骑", "EditorSetShip", order = 0)]
	[DortanorInspectorButton("使用坐骑", "EditorUseShip", order = 1)]
	[DortanorInspectorButton("卸载坐骑", "EditorRemoveShip", order = 2)]
	[DortanorInspectorBoxEnd]
	[DortanorInspectorLabel("坐骑ID")]
	[DortanorInspectorTag("设置坐骑")]
	public int editorShipId = 0;
	//设置坐骑
	private void EditorSetShip()
	{
		// Only changes the field and rebuilds nothing. initShips reloads driverId from saved data,
		// which replaces this value.
		driverId = editorShipId;
	}
	//使用坐骑
	private void EditorUseShip()
	{
	}
	//卸载坐骑
	private void EditorRemoveShip()
	{
		// HideDriver may return without dismounting if the character's current movement state
		// blocks it.
		HideDriver();
	}

	/// <summary>
	/// initShips invokes this once and then clears it.
	/// </summary>
	OnPlayerInitCallback onPlayerInitCallback;			// 游戏角色创建时候的回调

	/// <summary>
	/// 坐骑数据
	/// </summary>
	[System.Serializable]
	public struct DataDriver
	{
		/// <summary>
		/// The first three fields are applied to DriverContainer and the three shadow fields to
		/// m_transformShow; rotations are Euler angles in degrees.
		/// </summary>
		public Vector3 localPosition;
		public Vector3 localRotation;
		public Vector3 localScale;
		public Vector3 localPositionShowdow;
		public Vector3 localRotatinoShowdow;
		public Vector3 localScaleShowdow;
	}
	public delegate void OnPlayerInitCallback();

	[HideInInspector]
	public CharacterControl characterContrl;
	/// <summary>
	/// npcInitShips needs this to be set; initShips falls back to PlayerControl.Instance when it is
	/// null.
	/// </summary>
	public void setCharacterContrl(CharacterControl _characterContrl)
	{
		characterContrl = _characterContrl;
	}

	/// <summary>
	/// The callback is stored before initShips so that it fires at the end of that call. Healthy is
	/// looked up and initialized only after the models are built.
	/// </summary>
	public void Init( OnPlayerInitCallback _callback )
	{
		onPlayerInitCallback = _callback;
		initShips();
		if(healthy == null) healthy = GetComponent<Healthy>();
		if(healthy != null) healthy.Init();
	}

	//隐藏影子
	public void hideShadow()
	{
		if (shadowObj != null)
			shadowObj.SetActive(false);
	}
	public void showShadow()
	{
		if (shadowObj != null)
			shadowObj.SetActive(true);
	}
	
	void Awake()
	{
		// Stores the container's authored scale, which endRide, EndRideTemp, OpenningHideDriver
		// and ForceHideDrive restore. PlayerContainer must be assigned here.
		playerModelScale = PlayerContainer.transform.localScale;
	}

	/// <summary>
	/// 如果是boss那么随机生成一些装备
	/// </summary>
	public void npcInitShips()
	{
		// Only non-player characters get a random skin and equipment.
		if (characterContrl.IsPlayer() == false)
		{
			skinId = UnityEngine.Random.Range(0, 2);
			//generate random equip for boss 
			if (characterContrl.characterModelCtrl != null)
			{
				characterContrl.characterModelCtrl.init(characterContrl, false);
				// Random.Range with ints excludes the upper bound, so each branch has an even
				// chance. The result is either 0 or a single bit: if the first in-game equip's id
				// is 3, equipId becomes 8.
				int equipId = UnityEngine.Random.Range(0, 2) == 0 ? 0 : 1 << characterContrl.characterModelCtrl.equipModeInfo.equip_Game[0].equipId;
				(characterContrl as NPCControl).equipId = equipId;
				characterContrl.characterModelCtrl.PutOnEquipInGame(equipId, true);
			}
		}
	}


	/// <summary>
	/// 初始化人物
	/// </summary>
	public void initShips()
	{
		if(characterContrl == null) characterContrl = PlayerControl.Instance;
		//初始化基础数据，仅仅只在游戏开始时调用一次
		playerId = UGameDataManager.getVali(GameData.Role_Id);
		if(playerId >= (int)ItemIDCustom.Role1) playerId -= (int)ItemIDCustom.Role1;//伙伴只用人物模型
		skinId = RoleManager.instance.getNewSkinID();
		petId = UGameDataManager.getVali(GameData.Pet_Id);
		if(petId >= (int)ItemIDCustom.Pet) petId -= (int)ItemIDCustom.Pet;
		driverId = UGameDataManager.getVali(GameData.Driver_Id);
		if(driverId >= (int)ItemIDCustom.Mount) driverId -= (int)ItemIDCustom.Mount;
		// GetWeaponId clamps a negative saved weapon ID to 0.
		PlayerControl.Instance.equipId = GetWeaponId();
		// Only the first call captures the camera default, before createDriver can move
		// m_transformShow.
		if (isInitShow)
		{
			isInitShow = false;
			dataCameraDefault.initData(m_transformShow);
		}
		// The player must exist first: createDriver moves PlayerContainer onto the mount, and the
		// line after the camera adjustment reads characterModelCtrl set by createPlayer.
		createPlayer();
		createPet();
		createDriver();

		//通播调整摄像机
		LevelModelManager.Instance.AdjustCameraAuto();
		PlayerControl.Instance.curPlayerModelHelper = PlayerControl.Instance.characterModelCtrl.GetComponentInChildren<PlayerModelHelper>();
		// The pet is passed as PetId (species index), while the player and mount pass their local
		// indexes directly.
		GameControl.instance.skillInf.InitSkillPrefab(playerId, PetId, driverId, LevelModelManager.Instance.isMount());
		Resources.UnloadUnusedAssets();
		//村子游戏角色初始化完成回调
		if(onPlayerInitCallback != null) onPlayerInitCallback();
		// Cleared so later calls such as UpgradeRoleInGame do not fire it again.
		onPlayerInitCallback = null;
	}

	/// <summary>
	/// In game mode petId packs species and level: petId 7 gives PetId 2, and createPet uses 7 % 3
	/// = 1 as the level. Negative values, or values outside game mode, are returned unchanged.
	/// </summary>
	public int PetId
	{
		get{
			if(petId < 0 || !GameHelper.isGame)return petId;
			else return petId / 3;
		}
	}

	/// <summary>
	/// 主ui界面修改人物
	/// </summary>
	public void initPlayerAnimation()
	{
		// The Driver animator event gets 0 while mounted and 1 when on foot.
		if (isHaveDriver) {
			PlayerControl.Instance.OnAnimatorPlay (PlayerControl.Instance, AnimatorEventType.Driver, 0);
		} else {
			PlayerControl.Instance.OnAnimatorPlay (PlayerControl.Instance, AnimatorEventType.Driver, 1);
		}
	}

	public int GetWeaponId()
	{
		return Mathf.Max(0, UGameDataManager.getVali(GameData.Weapon_Id));
	}
	/// <summary>
	/// 游戏过程中重生
	/// </summary>
	/// <param name="id"></param>
	public void Relay(int id)
	{
		// The id argument is unused. Everything is rebuilt without a callback, then the UI gets
		// the current health value.
		Init( null );
		if(LTUIInterface.instance != null) LTUIInterface.instance.OnPlayerHurt(Healthy.instance.HealthyValue);
	}

	/// <summary>
	/// 店铺中使用，初始化数据，但不加载Prefab
	/// </summary>
	public void UpgradeRoleInGame()
	{
		initShips();
	}

	/// <summary>
	/// 创建人物
	/// </summary>
	private  void createPlayer()
	{
		// NPCs keep their existing model.
		if(!characterContrl.IsPlayer()) return;
		DortanorLog.Log("createPlayer:" + playerId);
		if (Boat != null)
		{
			Destroy(Boat);
			Boat = null;
		}
		GameModelHelper modelHelper = null;
		// The model helper is used only in game mode. Otherwise, or when no helper exists, the
		// model comes from Resources, numbered from 1, so playerId 0 loads Player_1.
		if(GameHelper.isGame){
			modelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role1);
		}
		if(modelHelper == null)
		{
			Boat = Instantiate(Resources.Load("Players/Prefab/PlayerPrefab", typeof(GameObject))) as GameObject;
			GameObject playerObj = Instantiate(Resources.Load("Players/Model/Player_" + (playerId + 1), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			playerObj.transform.parent = Boat.transform;
		}else{
			ModelInfoItem modelInfo = modelHelper.loadModle(playerId + (int)ItemIDCustom.Role1);
			// On a failed load, playerId and skinId are reset to 0 and the build is retried.
			if(modelInfo.modelObj == null) {
				DortanorLog.Error("人物模型加载失败！！！");
				playerId = 0;
				skinId = 0;
				createPlayer();
				return;
			}
			Boat = modelInfo.modelObj;
		}
		// Clears the offset and turn that UpdateRunAfterTransform applies, and hides the run-after
		// platform.
		transform.parent.localPosition = Vector3.zero;
		transform.parent.localRotation = Quaternion.identity;
		if (runAfterMachine != null) runAfterMachine.SetActive(false);
		Boat.transform.parent = PlayerContainer.transform;
		Boat.transform.localPosition = Vector3.zero;
		Boat.transform.localRotation = Quaternion.identity;
		// The model is reset to unit scale; the scale is carried by PlayerContainer.
		Boat.transform.localScale = Vector3.one;
		PlayerModelController player = Boat.GetComponent<PlayerModelController>();
		if (player != null)
		{
			characterContrl.characterModelCtrl = player;
			player.init(characterContrl, false);
			RuntimeAnimatorController curAniCtrl = player.aniControl.animator.runtimeAnimatorController;
			string aniName = "PlayerGame";
			// The controller is replaced only when it is missing or has a different name.
			if(curAniCtrl == null || curAniCtrl.name != aniName)
				player.aniControl.animator.runtimeAnimatorController = Resources.Load(string.Concat("AnimatorController/Game/", aniName)) as RuntimeAnimatorController;
			player.aniControl.InitAnimatorTrigger();
			//游戏中翅膀背在背上
			player.ShowWing(DataController.s_isShowWing);
			player.ShowWingNormalEffect();
		}
		// Gathers every SkinnedMeshRenderer under this object at this moment.
		if (healthy) healthy.renders = GetComponentsInChildren<SkinnedMeshRenderer>();
		//换装备
		characterContrl.characterModelCtrl.PutOnEquipInGame(PlayerControl.Instance.equipId, true);
	}
	/// <summary>
	/// 是否方向跑场景，角色位置设置为0
	/// </summary>
	public void UpdateRunAfterTransform()
	{
		if (LevelModelManager.Instance && LevelModelManager.Instance.IsRunAfterLevel())
		{
			// Raises the character and turns it to face backwards, then shows the platform;
			// createPlayer undoes all three.
			transform.parent.localPosition = new Vector3(0, 0.7f, 0);
			transform.parent.localRotation = Quaternion.Euler(0, 180, 0);
			if (runAfterMachine != null) runAfterMachine.SetActive(true);
		}
	}
	/// <summary>
	/// 创建宠物
	/// </summary>
	public void createPet()
	{
		DortanorLog.Log("createPet:" + PetId);
		// Cleared first so every early return leaves it false.
		isHavePet = false;
		if (Pet != null)//销毁宠物
		{
			Destroy(Pet);
			Pet = null;
		}
		// A negative PetId means no pet; this path leaves PetContainer as it was.
		if(PetId < 0)//默认开始无宠物
			return;
		// Outside game mode, prefabs are named from PetId+1. In game mode, the helper loads the
		// raw petId plus the base, so the level variant is included.
		if(!GameHelper.isGame){
			Pet = Instantiate(Resources.Load("Pets/Prefab/PetPrefab", typeof(GameObject))) as GameObject;
			GameObject petObj = Instantiate(Resources.Load("Pets/Model/Pet_" + (PetId + 1), typeof(GameObject))) as GameObject;
			petObj.transform.parent = Pet.transform;
			petObj.transform.localPosition = Vector3.zero;
			petObj.transform.localRotation = Quaternion.identity;
			petObj.SetActive(true);
		}else{
			GameModelHelper modelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Pet);
			if(modelHelper == null) return;
			ModelInfoItem modelInfo = modelHelper.loadModle(petId + (int)ItemIDCustom.Pet, false, "pet");
			if(modelInfo.modelObj == null) return;
			Pet = modelInfo.modelObj;
		}
		if(Pet)
		{
            PetContainer.SetActive(true);
            Pet.transform.parent = PetContainer.transform;
            Pet.transform.localPosition = Vector3.zero;
            Pet.transform.localRotation = Quaternion.identity;
            // Pets are scaled uniformly by petScale, 20 by default.
            Pet.transform.localScale = Vector3.one * petScale;
            petModelCtrl = Pet.GetComponent<PetModelController>();
            if (petModelCtrl != null)
            {
            	// The pet level applies only in game mode; elsewhere it is 0.
            	petModelCtrl.petLevel = GameHelper.isGame ? (petId % 3) : 0;
            	petModelCtrl.init(PetId, characterContrl);
            	petModelCtrl.SetModelScale();
		// Loads the controller named Pet, then PetId+1, then Game; for example PetId 0 uses
		// Pet1Game.
		petModelCtrl.aniControl.animator.runtimeAnimatorController = Resources.Load("AnimatorController/Game/Pet" + (PetId + 1) + "Game") as RuntimeAnimatorController;
            }
            isHavePet = true;
            Pet.SetActive(true);
		}
		else
		{
			// Clears the saved pet ID and hides the container.
			UGameDataManager.setVal(GameData.Pet_Id, -1);
			PetContainer.SetActive(false);
		}
	}

	/// <summary>
	/// 骑乘
	/// </summary>
	private void startRide()
	{
		// Returns before destroying any existing mount; createDriver has already destroyed it.
		isHaveDriver = false;
		if (driverId < 0) return;
		if (Driver != null)//销毁坐骑
		{
			Destroy(Driver);
			Driver = null;
		}
		// Without a mount helper, the mount model is built from Resources and placed under a
		// DriverPrefab instance initialized with driverId.
		GameModelHelper modelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Mount);
		if(modelHelper == null)
		{
			GameObject driverObj = UnityEngine.Object.Instantiate(Resources.Load<GameObject> ("Driver/Driver_" + (driverId + 1)));
			DriverModelController driverModel = UnityEngine.Object.Instantiate(Resources.Load<DriverModelController>("Driver/DriverPrefab"));
			driverObj.transform.parent = driverModel.transform;
			driverObj.transform.localPosition = Vector3.zero;
			driverObj.transform.localRotation = Quaternion.identity;
			driverModel.InitFromUI(driverId);
			Driver = driverModel.gameObject;
		}else{
			ModelInfoItem modelInfo = modelHelper.loadModle(driverId + (int)ItemIDCustom.Mount);
			Driver = modelInfo.modelObj;
		}
		// Clears the saved mount ID so later saved-data reads find no mount.
		if(Driver == null) {
			UGameDataManager.setVal(GameData.Driver_Id, -1);//在此处设置了在createDriver方法中判断是否存在骑乘的数据
			return;
		}
		if (listDriver.Count > 0)
		{
			DataDriver dataDriver = listDriver[Mathf.Min(driverId, listDriver.Count - 1)];
			DriverContainer.transform.localPosition = dataDriver.localPosition;
			DriverContainer.transform.localScale = dataDriver.localScale;
			DriverContainer.transform.localRotation = Quaternion.Euler(dataDriver.localRotation);
			m_transformShow.localPosition = dataDriver.localPositionShowdow;
			m_transformShow.localScale = dataDriver.localScaleShowdow;
			m_transformShow.localRotation = Quaternion.Euler(dataDriver.localRotatinoShowdow);
		}
		Driver.transform.parent = DriverContainer.transform;
		Driver.transform.localPosition = Vector3.zero;
		Driver.transform.localRotation = Quaternion.identity;
		driverModelCtrl = Driver.GetComponent<DriverModelController>();
		if (driverModelCtrl != null)
		{
			driverModelCtrl.init(characterContrl);
			// Recorded only the first time and kept across rides.
			if (tempPlayerParent == null)
			tempPlayerParent = PlayerContainer.transform.parent;
			// With no rider bone the player stays where it is, yet isHaveDriver still becomes
			// true.
			if (driverModelCtrl.playerDriverBoneTrans != null)
			{
				tempDriverConPos = PlayerContainer.transform.localPosition;
				PlayerContainer.transform.parent = driverModelCtrl.playerDriverBoneTrans;
				PlayerContainer.transform.localPosition = Vector3.zero;
				PlayerContainer.transform.localRotation = Quaternion.identity;
			}
			driverModelCtrl.SetDriverScale(driverId);
			driverModelCtrl.startDriver();
			isHaveDriver = true;
			//进入坐骑的护盾保护
			characterContrl.character.isRide = true;
		}
	}

	/// <summary>
	/// 结束骑乘
	/// </summary>
	private void endRide()
	{
		// A second call returns immediately.
		if(!isHaveDriver) return;
		isHaveDriver = false;
		//结束坐骑的护盾保护
		characterContrl.character.isRide = false;
		// Goes back under this transform, not under tempPlayerParent.
		PlayerContainer.transform.parent = transform;
		PlayerContainer.transform.localPosition = tempDriverConPos;
		PlayerContainer.transform.localRotation = Quaternion.identity;
		PlayerContainer.transform.localScale = playerModelScale;
		characterContrl.character.healthy.HasHit(1);
		if (Driver != null)
		{
			// Detached rather than destroyed; the next createDriver destroys it.
			Driver.transform.parent = null;
		}
		driverModelCtrl = null;
	}
	Vector3 playerModelScale;
	Vector3 playerScaleTemp;//坐骑下飞记录变换时人物的缩放
	/// <summary>
	/// Leaves the rider state in place while the player is temporarily unparented. The current
	/// scale is saved so that ResetRideTemp can put it back; the two must be used as a pair.
	/// </summary>
	public void EndRideTemp()
	{
		if (isHaveDriver)//如果是坐骑状态
		{
			playerScaleTemp = PlayerContainer.transform.localScale;
			PlayerContainer.transform.parent = transform;
			PlayerContainer.transform.localPosition = tempDriverConPos;
			PlayerContainer.transform.localRotation = Quaternion.identity;
			PlayerContainer.transform.localScale = playerModelScale;
		}
	}
	public void ResetRideTemp()
	{
		if (isHaveDriver)
		{
			// Reattaches to the rider bone and restores the scale that EndRideTemp saved.
			PlayerContainer.transform.parent = driverModelCtrl.playerDriverBoneTrans; ;
			PlayerContainer.transform.localPosition = Vector3.zero;
			PlayerContainer.transform.localRotation = Quaternion.identity;
			PlayerContainer.transform.localScale = playerScaleTemp;
			PlayerControl.Instance.OnAnimatorPlay(PlayerControl.Instance, AnimatorEventType.Driver , 0);
		}
	}
	/// <summary>
	/// Like EndRideTemp, but it does not save the scale and it hides the mount. OpenningShowDriver
	/// later reattaches the player without changing its scale.
	/// </summary>
	public void OpenningHideDriver()
	{
		if (isHaveDriver) {
			PlayerContainer.transform.parent = transform;
			PlayerContainer.transform.localPosition = tempDriverConPos;
			PlayerContainer.transform.localRotation = Quaternion.identity;
			PlayerContainer.transform.localScale = playerModelScale;
			driverModelCtrl.gameObject.SetActive(false);
		}
	}
	public void OpenningShowDriver()
	{
		if (isHaveDriver) {
			driverModelCtrl.gameObject.SetActive(true);
			PlayerContainer.transform.parent = driverModelCtrl.playerDriverBoneTrans; ;
			PlayerContainer.transform.localPosition = Vector3.zero;
			PlayerContainer.transform.localRotation = Quaternion.identity;
			// Restarts the mount and replays the mounted animation after it was hidden.
			driverModelCtrl.startDriver();
			initPlayerAnimation();
		}
	}

	public void OpenningHidePet()
	{
		//显示宠物
		if (Pet) Pet.SetActive(false);
	}
	public void OpenningShowPet()
	{
		//显示宠物
		if (Pet) Pet.SetActive(true);
	}
	/// <summary>
	///  创建坐骑
	/// </summary>
	public void createDriver()
	{
		// Any old mount is destroyed before checking whether the level allows mounts.
		isHaveDriver = false;
		if (Driver != null)//销毁坐骑
		{
			Destroy(Driver);
			Driver = null;
		}
		// When there is no LevelModelManager, mounts are allowed.
		if(LevelModelManager.Instance != null && !LevelModelManager.Instance.isMount()) return;
		if (driverId < 0)
		{
			return;
		}
		startRide();
		initPlayerAnimation();
		//骑乘的初始生命，先初始化骑乘的生命，因为骑乘的升级和普通生命的升级是一个ID所以要先初始化骑乘的生命

		initDriverCamera ();
	}
		
	
	private void initDriverCamera()
	{
		// The config ID is the local index plus the mount ID base. The gasoline for its current
		// level becomes the riding health.
		UDataMountConfig data = DataManagerMount.getDataByID(driverId + DataManagerMount.getIDStart());
		PlayerControl.Instance.initHealthDriver(DataManagerMount.getGasolineByLevel(data, DataManager.getLevel(data)));
	}
	/// <summary>
	/// 强行下坐骑
	/// </summary>
	public void HideDriver()
	{
		// While rolling, bouncing, falling, climbing or jumping, or when isCanEndRide is false,
		// the method returns and nothing changes.
		if(characterContrl.character.isRoll
			|| characterContrl.character.isBounce
			|| characterContrl.character.isFall
			|| characterContrl.character.isClimp
			|| characterContrl.character.isJump
			|| !characterContrl.character.isCanEndRide)
			return;
		endRide();
		initPlayerAnimation();
        LevelModelManager.Instance.AdjustCameraAuto();
	}

	/// <summary>
	/// 强行下坐骑，不播过渡动画
	/// </summary>
	public void ForceHideDrive()
	{
		// Unlike HideDriver, there is no movement-state check. It hides the mount instead of
		// detaching it, calls ResetFlash instead of HasHit, and clears all animator triggers.
		if (isHaveDriver)
		{
			isHaveDriver = false;
			characterContrl.character.isRide = false;
			PlayerContainer.transform.parent = transform;
			PlayerContainer.transform.localPosition = tempDriverConPos;
			PlayerContainer.transform.localRotation = Quaternion.identity;
			PlayerContainer.transform.localScale = playerModelScale;
			characterContrl.character.healthy.ResetFlash();
			if (Driver != null)
			{
				Driver.SetActive(false);
			}
			driverModelCtrl = null;
			initPlayerAnimation();
			characterContrl.characterModelCtrl.aniControl.ResetAllTriggers();

	        LevelModelManager.Instance.AdjustCameraAuto();
		}
	}

	[DortanorInspectorLabel("方向跑时人物脚下平台")]
	public GameObject runAfterMachine;//方向跑时人物脚下平台


	/// <summary>
	/// 编辑器调节飞机模型位置
	/// </summary>
	/// <param name="vec"></param>
	public void SetModelPos(Vector3 vec)
	{
		// Writes the parent's position directly; the next createPlayer resets it to zero.
		transform.parent.localPosition = vec;
	}
}
