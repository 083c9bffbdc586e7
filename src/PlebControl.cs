/*
 * Drives a running NPC that moves through the inherited character states at a speed tied to the
 * player's, carries and collects pickups, can shake the camera and drop props on a timer, and is
 * knocked back or hidden when it touches the player. Awake wires the components and sets isStart
 * last, and Update does nothing until then. Each frame Update resyncs speed and the drop timer,
 * then either moves the knock-back arc or runs shake, state movement and the road check.
 * PlebManager creates and reuses instances by plebId, calls HitPlayer on contact and routes
 * pickups through CheckHitSpawn and AddPickupData. pickList is the running tally that the manager
 * pays out to the player.
 */
using UnityEngine;


/// <summary>
/// Unity adds PlebRoadChecker automatically when this component is added, which Awake relies on
/// when it fetches and initialises it.
/// </summary>
[RequireComponent(typeof(PlebRoadChecker))] //必须挂上的组件
public class PlebControl : CharacterControl
{

    [HideInInspector]
    public int npcModelId = 0;

    /// <summary>
    /// Set at the end of Awake and cleared by destroyThis; Update returns at once while it is
    /// false.
    /// </summary>
    private bool isStart = false;

    PlayerControl playerCtl;

    [DortanorInspectorLabel("NPC ID")]
    public int plebId = 0;   

    [DortanorInspectorLabel("自身道具ID")]
    [DortanorInspectorTag("自身道具")]
    [DortanorInspectorBoxStart(true)] //标记自定义变量开始位置
    public int selfSpawnId = 1;
    [DortanorInspectorBoxEnd]         //标记自定义变量结束位置
    public bool selfSpawnIdBtnTest2 = false;


    [DortanorInspectorBoxStart(true)] //标记自定义变量开始位置
    [DortanorInspectorTag("可收集道具")]
    public bool hitSpawnIdBtnTest = false;
    /// <summary>
    /// InitPickList seeds pickList from this array, so each PickUpType may appear only once here,
    /// because Dictionary.Add throws on a repeated key.
    /// </summary>
    public PickupData[] selfSpawnDataList = null;  //clone自身的道具列表
    [DortanorInspectorLabel("可收集道具类型")]
    public int[] hitSpawnIdList;
    
    [DortanorInspectorBoxEnd]                             //标记自定义变量结束位置
    [DortanorInspectorButton("查看已经收集到的物品", "PrintHitSpawn")]
    public bool hitSpawnBtnBln = false;

    public GameObject npcModel;
    public GameObject word;

    public float activitySpeed = 3;

    Animator curAnim = null;

    PlebRoadChecker roadChecker = null;
    /// <summary>
    /// Records of spawn ids and copied pickup data accepted through CheckHitSpawn; PrintHitSpawn
    /// reads it and HitPlayer clears it.
    /// </summary>
    private System.Collections.Generic.List<PlebHitPickupVO> hitPickupList = new System.Collections.Generic.List<PlebHitPickupVO>();

    /// <summary>
    /// Per-type tally: seeded from selfSpawnDataList, raised by AddPickupData, then copied and
    /// reset by PlebManager when the NPC touches the player.
    /// </summary>
    public System.Collections.Generic.Dictionary<PickUpType, int> pickList = new System.Collections.Generic.Dictionary<PickUpType, int>();

     /// <summary>
     /// Multiplier on the player's current speed, set by SetSpeed and reapplied every frame by
     /// UpdateSpeed.
     /// </summary>
     float playerSpeedMul = 1;

// 抖动----------------------------
    bool isShake = false ;
    /// <summary>
    /// Copied from PlebData by SetShake: shakeTime counts down to the next camera shake,
    /// shakeTimeGap is the interval and shakeCount the shakes left.
    /// </summary>
    float shakeIntensity = 0.75f ;
    float shakeLength = 0.75f ;
    float shakeTime = 0 ;
    float shakeTimeGap = 0 ;
    float shakeCount = 0;

    //是否已经被抓过了
    bool isCatch = false;

    //-------------------------------------NPC被击飞----------------------------------
    [DortanorInspectorLabel("允许击飞")]
    [DortanorInspectorBoxStart(true)] //标记自定义变量开始位置
    [DortanorInspectorTag("NPC被击飞")]
    public bool allowHitFly = true;
    [DortanorInspectorHide]
    public bool isHitFly = false;
    [DortanorInspectorLabel("击飞速度比例Z")]
    public float hitFlyMulZ = 1.2f;
    [DortanorInspectorLabel("击飞速度比例Y")]
    public float hitFlyMulY = 1.2f;
    [DortanorInspectorLabel("击飞时重力")]
    public float hitFlyGravity = -8;
    [DortanorInspectorLabel("击飞飞行时间")]
    [DortanorInspectorBoxEnd] 
    public float hitFlyTime = 4;
    /// <summary>
    /// Knock-back velocity in units per second; MoveHitFly lowers its y part by hitFlyGravity each
    /// frame.
    /// </summary>
    Vector3 hitFlySpeed;
    /// <summary>
    /// Seconds flown so far, compared with hitFlyTime.
    /// </summary>
    float hitFlyTimeCurr = 0;

    //------------------------------------下落物品--------------------------------
    bool isDropProp = false;
    [Header("掉落物位置调整")]
    public PlebDropSiteVO[] dropSiteVO;
    /// <summary>
    /// Copied by SetDropProp: dropPropTimeCurr counts down to the next drop and dropPropCountTotal
    /// holds the drops left.
    /// </summary>
    string dropPropType;
    int[] dropPropId;
    float dropPropGapTime;
    float dropPropCountTotal;
    float dropPropTimeCurr;

    //--------------------------------------动作列表------------------------------
    [DortanorInspectorTag("动画列表")]
    [DortanorInspectorBoxStart(true)] //标记自定义变量开始位置
    public string preAnimName;
    /// <summary>
    /// Each array is a pool of animation names; PlayAnim picks one at random, and a null or empty
    /// array plays nothing.
    /// </summary>
    public string[] runAnimList;
    public string[] jumpAnimList;
    public string[] rollAnimList;
    public string[] turnLeftAnimList;
    public string[] turnRightAnimList;
    public string[] bounceJumpAnimList;
    public string[] toGroundAnimList;
    public string[] hitPlayerAnimList;
    [DortanorInspectorBoxEnd]                             //标记自定义变量结束位置
    public string currAnimName;

    /// <summary>
    /// characterModelCtrl is taken from npcModel before it is initialised with this NPC, the
    /// running state is prepared and made current, and isStart is set last so Update cannot run on
    /// a half-built NPC.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        skillControl = gameObject.GetComponent<SkillControl>();
        if (shipsContrl != null) shipsContrl.setCharacterContrl(this);
        if (npcModel != null) characterModelCtrl = npcModel.GetComponent<PlayerModelController>();
        playerCtl = PlayerControl.Instance;
        roadChecker = GetComponent<PlebRoadChecker>();
        isCatch = false;
        running.Init();
        pathRun.Init();
        characterState = running ;
        InitPickList();
        characterData.init(this);
        if(characterModelCtrl != null)characterModelCtrl.init(this,true) ;

        roadChecker.Init(this);
        isStart = true;
    }
    public override void Init()
    {
       //不做事
    }

    /// <summary>
    /// Clears and refills pickList from selfSpawnDataList, so after each pay-out the NPC again
    /// holds just its own items; own items of 3 of one type leave pickList holding that type at 3.
    /// </summary>
    public void InitPickList()
    {
        pickList.Clear();
        for (int i = 0; i < selfSpawnDataList.Length; i++)
        {
            pickList.Add(selfSpawnDataList[i].type, selfSpawnDataList[i].num);        
        }
    }

    /// <summary>
    /// Only the knock-back flag counts here; OnDead stores deathType but leaves this false.
    /// </summary>
    public bool IsDeath
    {
        get
        {
            return isHitFly;
        }
    }

    //显示的时候调用
    public void OnShow()
    {
        isDropProp = false;
        isShake = false;
        isHitFly = false;
        isShake = false;
        StartPlayAnim();
        ResetRunning();
        character.Reset();
        roadChecker.Reset();
    }

    void HidePleb()
    {
        // The manager only deactivates the GameObject, so the instance stays cached under plebId
        // for the next ShowPleb.
        PlebManager.Instance.HidePleb(plebId);
    }

    //设置自身携带的道具数据
    public void SetSelfSpawn(PlebData plebData)
    {
        selfSpawnId = plebData.selfSpawnId;
        if (plebData.selfSpawnDataList == null || plebData.selfSpawnDataList.Length == 0)
        {
            selfSpawnDataList = new PickupData[0];
        }
        else
        {
            selfSpawnDataList = new PickupData[plebData.selfSpawnDataList.Length];
        }
        
        for (int i=0; i < selfSpawnDataList.Length; i++)
        {
            selfSpawnDataList[i] = new PickupData(plebData.selfSpawnDataList[i]);
        }
    }

    /// <summary>
    /// Copies the ids element by element; a null or empty source gives an empty array, after which
    /// CheckHitSpawn always returns false.
    /// </summary>
    public void SetHitSpawn(PlebData plebData)
    {
        if (plebData.hitSpawnIdList == null || plebData.hitSpawnIdList.Length == 0)
        {
            hitSpawnIdList = new int[0];
        }
        else
        {
            hitSpawnIdList = new int[plebData.hitSpawnIdList.Length];
        }
        
        for (int i=0; i < hitSpawnIdList.Length; i++)
        {
            hitSpawnIdList[i] = plebData.hitSpawnIdList[i];
        }
    }

    //是否抖动
    public void SetShake(PlebData plebData)
    {
        isShake = true;
        shakeIntensity = plebData.shakeIntensity;
        shakeLength = plebData.shakeLength;
        shakeTime = plebData.shakeTimeDelay;
        shakeTimeGap = plebData.shakeTimeGap;
        shakeCount   = plebData.shakeCount;

        if (shakeTime <= 0)
        {
            CameraFollow.Instance.ShakeCameraEnemy(shakeIntensity, shakeLength);
            shakeTime = shakeTimeGap;
            --shakeCount;
        }

        if (shakeCount <= 0)
        {
            isShake = false;
        }
    }

    //是否抖动
    void UpdateShake()
    {
        if (!isShake)return;
        shakeTime -= Time.deltaTime;
        if (shakeTime <= 0)
        {
            CameraFollow.Instance.ShakeCameraEnemy(shakeIntensity, shakeLength);
            shakeTime += shakeTimeGap;
            --shakeCount;
        }

        if (shakeCount <= 0)
        {
            isShake = false;
        }
    }

    //npc自己撞到了玩家, 增加玩家自身携带的道具, 隐藏自身
    public void HitPlayer()
    {
        //自身的道具, 增加数值
        if (selfSpawnDataList != null && selfSpawnDataList.Length > 0)
        {
            AddHitSpawn(selfSpawnId, selfSpawnDataList);
        }

        hitPickupList.Clear();

        if (FlowerControl.IsOpen)
        {
            FlowerControl.Instance.EatPlebFood();
        }

        // allowHitFly chooses between a knock-back arc that hides the NPC after hitFlyTime and
        // hiding it at once.
        if (allowHitFly)
        {
            HitFly();
        }
        else
        {
            HidePleb();
        }
    }

    private void AddHitSpawn(int idVal, PickupData[] pickupDataListVal)
    {
        if (pickupDataListVal != null && pickupDataListVal.Length > 0)
        {
            hitPickupList.Add(new PlebHitPickupVO(idVal, pickupDataListVal));
        }
    }

    /// <summary>
    /// Adds each entry to pickList by type, creating the key when absent. PickUpType.金币 amounts are
    /// doubled while the player's isDoubleCoin is set, so 5 becomes 10; other types add their num
    /// unchanged.
    /// </summary>
    public void AddPickupData(int spawnID, PickupData[] pickupDatas)
    {
        for (int i = 0; i < pickupDatas.Length; i++)
        {
            int num;
            if (pickupDatas[i].type == PickUpType.金币)
            {
                num = pickupDatas[i].num * (PlayerControl.Instance.character.isDoubleCoin ? 2 : 1);
            }
            else
                num = pickupDatas[i].num;
            if (!pickList.ContainsKey(pickupDatas[i].type))
            {
                pickList.Add(pickupDatas[i].type, num);
            }
            else
            {
                pickList[pickupDatas[i].type] += num;
            }
        }
    }

    //是否可以吃到东西了
    public bool CheckHitSpawn(int idVal)
    {
        if (IsDeath) return false;
        if (this.hitSpawnIdList == null || this.hitSpawnIdList.Length == 0) return false;
        return System.Array.IndexOf(hitSpawnIdList, idVal) >= 0;
    }

    /// <summary>
    /// Same test, but a match is also recorded in hitPickupList; PlebManager.HitItem then adds the
    /// amounts through AddPickupData.
    /// </summary>
    public bool CheckHitSpawn(int idVal, PickupData[] pickupDataListVal)
    {
        if (CheckHitSpawn(idVal))
        {
            AddHitSpawn(idVal, pickupDataListVal);
            return true;
        }
        return false;
    }


    [ContextMenu("PrintHitSpawn")]
    public void PrintHitSpawn()
    {
        int[] pickIds = new int[hitPickupList.Count];
        for (int i = 0; i < hitPickupList.Count; i++)
        {
            pickIds[i] = hitPickupList[i].pickId;
        }
        DortanorLog.Log("已经收集：", hitPickupList.Count, pickIds);
    }

    //设置速度
    public void SetSpeed(float playerSpeedMul)
    {
        this.playerSpeedMul = playerSpeedMul;
        UpdateSpeed();
    }

    private void UpdateSpeed()
    {
        currentSpeed = playerSpeedMul * playerCtl.currentSpeed;
        speed = currentSpeed;

    }

    public void SetPlebRunState(PlebRunState runState)
    {
        if (running != null)
        {
            running.SetRunState(runState);
        }
    }

    
    public override bool IsPleb()
    {
        return true;
    }

    /// <summary>
    /// Runs only while the game is Running, not during LevelComplete as Update does.
    /// </summary>
    public override void UpdateLate()
    {
        if (Master.GameState == GameState.Running)
        {
            if (characterState != null)
            {
                characterState.UpdateLate();
            }
        }
    }

    //销毁自身
    public void destroyThis()
    {
        roadChecker.destroyThis();
        roadChecker = null;

        playerCtl = null;
        characterModelCtrl = null;
        npcModel = null;
        isStart = false;
        StopSpeedParticle();
        GameObject.Destroy(gameObject);
    }

    //--------------------------------------------NPC被击飞--------------------------------
    //首先是击起相反的速度
    //接着再进行重力下落
    //落到地面替换场景销毁

    void HitFly()
    {
        hitFlySpeed = playerCtl.transform.forward;
        hitFlySpeed.y = 0;
        hitFlySpeed *= playerCtl.currentSpeed * hitFlyMulZ;
        hitFlySpeed.y = playerCtl.currentSpeed * hitFlyMulY;
        hitFlyTimeCurr = 0;
        isHitFly = true;
    }

    /// <summary>
    /// Gravity changes the y speed before the position moves, bypassing the character state; with
    /// gravity -8 and a starting y speed of 12 the NPC rises for 1.5 seconds. HidePleb is called
    /// once hitFlyTime is reached, whatever the height.
    /// </summary>
    void MoveHitFly()
    {
        hitFlyTimeCurr += Time.deltaTime;
        if (hitFlyGravity != 0)
        {
            hitFlySpeed.y += hitFlyGravity * Time.deltaTime;
        }
        transform.position += hitFlySpeed * Time.deltaTime;

        //过了一段时间就销毁自身
        if (hitFlyTimeCurr >= hitFlyTime)
        {
            HidePleb();
        }
    }

    //------------------------------npc有一定概率设置掉落物品-------------------------
    public void SetDropProp(PlebData plebDataVal)
    {
        isDropProp = plebDataVal.isDropProp;
        if (!isDropProp) return;
        dropPropType = plebDataVal.dropPropType;
        if (dropPropType != PrefabGroupNameConfig.PickupName &&
            dropPropType != PrefabGroupNameConfig.ObstacleName)
        {
            DortanorLog.Error("NPC 不支持掉落类型 " + dropPropType);
            isDropProp = false;
            return;
        }
        dropPropId = new int[plebDataVal.dropPropId.Length];
        for (int i = 0; i < dropPropId.Length; i++)
        {
            dropPropId[i] = plebDataVal.dropPropId[i];
        }
        dropPropGapTime = plebDataVal.dropPropGapTime;
        dropPropCountTotal = plebDataVal.dropPropCountTotal;
        dropPropTimeCurr = plebDataVal.dropPropDelayTime + dropPropGapTime;
    }

    //运行的时候下落
    void UpdateDropProp()
    {
        if (!isDropProp) return;
        if (IsDeath)
        {
            isDropProp = false;
            return;
        }
        dropPropTimeCurr -= Time.deltaTime;
        if (dropPropTimeCurr <= 0)
        {
            //必须在正常跑动的时候并且需要再地面上才能开始落下物品
            if (IsRuning() && running.selfGround != null)
            {
                dropPropCountTotal--;
                dropPropTimeCurr = dropPropGapTime;
                DropProp();
                if (dropPropCountTotal <= 0)
                {
                    isDropProp = false;
                    return;
                }
            }
            else
            {
                dropPropTimeCurr = 0;
            }
        }
    }

    //设置生成物品的位置
    void SetDropSite(int itemId, Transform itemTrans)
    {
        if (dropSiteVO == null || dropSiteVO.Length == 0) return;
        for (int i = 0; i < dropSiteVO.Length; i++)
        {
            PlebDropSiteVO vo = dropSiteVO[i];
            if (vo.propID == itemId)
            {
                itemTrans.rotation = trans.rotation * vo.rot;
                itemTrans.position = trans.position + trans.rotation * vo.pos;
                itemTrans.localScale = vo.scale;
                return;
            }
        }
    }

    //下落物品
    void DropProp()
    {
        int id = dropPropId[Random.Range(0, dropPropId.Length)];
        GameObject propObj = UResourceManager.Spawn(dropPropType, id.ToString());
        if (propObj == null)
        {
            DortanorLog.Log("NPC 找不到物品", dropPropType, id);
            return;
        }
        SetDropGround(propObj);
        SetDropSite(id, propObj.transform);
        propObj.SetActive(true);
    }

    //设置掉落失落地点
    void SetDropGround(GameObject obj)
    {
        obj.transform.position = trans.position;
        if (dropPropType == PrefabGroupNameConfig.PickupName)
        {
            PickupSpawn pick = obj.GetComponent<PickupSpawn>();
            pick.isNpcDrop = true;
            running.selfGround.CurrObstacles.AddDropItem(pick);
        }
        else if (dropPropType == PrefabGroupNameConfig.ObstacleName)
        {
            ObstacleComponent oc = obj.GetComponent<ObstacleComponent>();
            running.selfGround.CurrObstacles.AddObstacles(oc);
        }
    }

    //-------------------------------------------动作部分---------------------------------
    public void PlayAnim(string[] animNames)
    {
        if (animNames == null) return;
        if (animNames.Length == 0) return;
        string name = "";
        if (animNames.Length == 1)
        {
            name = animNames[0];
        }
        else
        {
            name = animNames[UnityEngine.Random.Range(0, animNames.Length)];
        }
        if (name == null || name.Length==0)return ;
        PlayAnim(name);
    }

    /// <summary>
    /// Records the previous and new names, then plays through characterModelCtrl.aniControl, so it
    /// needs the model controller found in Awake.
    /// </summary>
    public void PlayPlebAnim(string animName)
    {
        preAnimName = currAnimName;
        currAnimName = animName;
        characterModelCtrl.aniControl.Play(animName);
    }

    void StartPlayAnim()
    {
        PlayAnim(runAnimList);       
    }

    public void HitPlayerAnim()
    {
        PlayAnim(hitPlayerAnimList);
    }

    public override void OnJump()
    {
        DortanorLog.Warning("OnJump," + gameObject.name);
        PlayAnim(jumpAnimList);
    }

    public override void OnRoll()
    {
        PlayAnim(rollAnimList);
    }

    /// <summary>
    /// The same list plays whether or not isTurnBack is set, here and in OnTurnRight.
    /// </summary>
    public override void OnTurnLeft(bool isTurnBack)
    {
        PlayAnim(turnLeftAnimList);
    }

    public override void OnTurnRight(bool isTurnBack)
    {
        PlayAnim(turnRightAnimList);
    }

    public override void OnBounceJump(int id)
    {
        PlayAnim(bounceJumpAnimList);
    }

    public override void OnGround()
    {
        PlayAnim(toGroundAnimList);
    }
    public override void OnHurt()
    {

    }
    
    /// <summary>
    /// Only records the death type; isHitFly is untouched, so IsDeath stays false.
    /// </summary>
    public override void OnDead(DeathType _deathType= DeathType.普通陆地死亡)
    {
        deathType = _deathType;
    }


    /// <summary>
    /// Runs during Running and LevelComplete. Speed and drops update even while dead; a
    /// knocked-back NPC only follows its arc, while a live one shakes, refreshes data, moves
    /// through its current state and, unless on a path run, checks the road for obstacles.
    /// </summary>
    public void Update()
    {
        if (!isStart  )return;
        if(Master.GameState == GameState.Running|| Master.GameState == GameState.LevelComplete)
        {
            UpdateSpeed();
            UpdateDropProp();

            if (IsDeath)
            {
                if (isHitFly)
                {
                    MoveHitFly();
                }
            }
            else
            {
                UpdateShake();
                if(characterData != null )characterData.updateInfo();
                if (characterState != null)
                {
                    characterState.Move();
                }
                if (IsPathRun()) return;
                roadChecker.checkRoadObstacle();
            }
        }
    }    
}
