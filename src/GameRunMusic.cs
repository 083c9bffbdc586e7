/*
 * Drives the music section of a run: it maps world-space note spans along the z axis onto pooled
 * UI markers on a horizontal track, counts consecutive hits into combos with growing bonus points,
 * and then flies cups into the score display to pay the bonus out. Callers register notes through
 * AddBlock and combo slots through AddComboPickup or AddComboTape, and pass the returned ids back
 * to HitCoboPoint or HitCoboTape. Update then moves the markers against the player's z and hides
 * the combo popups once their time runs out. Show must run before any hit or payout, because it
 * caches the score widget, and Ready resets the combo state for a new section. ShowAddScoreAnim
 * starts the payout chain ShowCup, CupAnim and PunchScoreScale, which share the seq tween and
 * totalScore.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Game.UI;

public class GameRunMusic :MonoBehaviour
{
    /// <summary>
    /// When set, enabling the object starts the cup animation directly after a one-second wait,
    /// with no hit and no ShowAddScoreAnim call.
    /// </summary>
    [HowinInspectorLabel("测试开关")] public bool isTest;

    [Header("音乐点对象")]
    public GameObject[] prefabPointItem;
    /// <summary>
    /// Free lists of recycled markers, one per template index; GetPointUI takes from the end of a
    /// list and clones the template when the list is empty.
    /// </summary>
    List<RectTransform>[] pointPool;
    Transform pointParent;

    public Transform gameNormalScore;
    public GameObject musicBar;
    public Transform gradeParticle;

    [HowinInspectorLabel("轨道 UI 长度")] [HowinInspectorTag("轨道")] [HowinInspectorBoxStart(false)]
        public float uiW = 500;
    [HowinInspectorLabel("轨道 游戏 距离")] [HowinInspectorBoxEnd]
        public float posW = 100;
    /// <summary>
    /// UI units per world unit, uiW / posW; the defaults 500 / 100 give 5, and posW is also how far
    /// ahead of the player notes become visible.
    /// </summary>
    float uiToPosW;

    bool isReady = false;
    Transform player;

    /// <summary>
    /// Notes currently tracked; each is moved to blockPool once the player passes its endZ.
    /// </summary>
    List<MusicBlockVO> blockList = new List<MusicBlockVO> ();
    Queue<MusicBlockVO> blockPool = new Queue<MusicBlockVO>();

    Transform gradeTrans;
    HowinImageNum scoreNum;
    /// <summary>
    /// Run score taken when the score panel first moves away; ShowAddScoreAnim writes it back to
    /// the display.
    /// </summary>
    int originScore;
    Tweener scoreMoveTweener;
    /// <summary>
    /// Makes HideNormalScore move the panel only once per section; ResetCombo clears it.
    /// </summary>
    bool isHide;

    [HowinInspectorLabel("Combo对象")][HowinInspectorTag("Combo")][HowinInspectorBoxStart(false)][HowinInspectorBoxStart(false)]
        public Transform comboObj;
    [HowinInspectorLabel("Combo对象显示时长")]
        public float comboDuration = 1.0f;
    List<DOTweenAnimation> comboTweenList = new List<DOTweenAnimation>();
    [HowinInspectorBoxEnd] [HowinInspectorLabel("Combo文本")]
        public HowinImageNum comboText;
    [HowinInspectorLabel("提示对象")][HowinInspectorBoxStart(false)]
        public Transform comboTipObj;
    [HowinInspectorLabel("提示对象显示时长")]
        public float comboTipDuration = 1.0f;
    List<DOTweenAnimation> comboTipTweenList = new List<DOTweenAnimation>();
    [Header("提示图片数据")]
    public MusicComboTipVO[] comboTipList;
    [HowinInspectorBoxEnd] [HowinInspectorLabel("提示图片")]
        public Image comboTipImage;
    [HowinInspectorLabel("背景动画")] [HowinInspectorBoxEnd] [HowinInspectorBoxStart(false)]
        public DOTweenAnimation bgTween;
    [HowinInspectorLabel("Hit特效骨骼")] [HowinInspectorBoxStart(false)]
        public Transform comboBone;
    List<DOTweenAnimation> exScoreTweenList = new List<DOTweenAnimation>();
    [HowinInspectorLabel("Hit特效名字")] [HowinInspectorBoxEnd]
        public string comboEffectName;
    /// <summary>
    /// -1 means no chain is running; the first hit raises it to 0, which shows nothing, so a
    /// visible count starts at the second consecutive hit.
    /// </summary>
    private int comboCount = -1;
    /// <summary>
    /// Source of combo ids; it only grows, so ids keep rising across sections and stay in queue
    /// order.
    /// </summary>
    private int comboTotalCount = 0;
    [HowinInspectorBoxEnd] [HowinInspectorLabel("Tape特效")]
        public GameObject tapeEffectObj;
    /// <summary>
    /// Registered combo slots in id order, waiting for hits; HitCombo dequeues up to the hit id.
    /// </summary>
    Queue<MusicComboVO> comboList = new Queue<MusicComboVO>();
    Queue<MusicComboVO> comboPoolList = new Queue<MusicComboVO> ();
    public HowinImageNum extraScore;
    public Transform extraScoreObj;
    /// <summary>
    /// Bonus for the current chain length, recomputed on every counted hit by ShowExtraScore.
    /// </summary>
    int scoreCount;
    public Transform cupParPos;
    public GameObject cupParticle;
    /// <summary>
    /// Bonus banked from broken chains, added to scoreCount once the next chain reaches its second
    /// hit.
    /// </summary>
    int score;
    /// <summary>
    /// (scoreCount + score) times the game multiplier; PunchScoreScale pays out this value divided
    /// by revertMultiply.
    /// </summary>
    int totalScore;
    /// <summary>
    /// Seconds since the combo text and the tip were last shown; UpdateCombo hides each one when
    /// its timer reaches its duration.
    /// </summary>
    float comboTime;
    float comboTipTime;
    [HowinInspectorLabel("3d奖杯飞行时间")]
    public float cup3dFlyTime=0.5f;
    [HowinInspectorLabel("奖杯下落时间")]
    public float fallTime = 0.8f;
    [HowinInspectorLabel("奖杯回收时间")]
    public float revertTime = 0.5f;

    public GameObject flashImg;
    public GameObject cupPrefab;
    public Transform cupPos;
    public GameObject cup3dPrefab;
    public Transform Cup3DPos;

    public int forceMultiplymin;
    public int forceMultiplymax;
    /// <summary>
    /// Scales the random integer forces given to each small cup in CupAnim.
    /// </summary>
    public int forceMultiply;


    [HowinInspectorLabel("奖杯y轴推力")]
    public int yAxisForce;
    [HowinInspectorLabel("奖杯x轴推力")]
    public int xAxisForce;
    public int smallCupNum;

    [HowinInspectorLabel("奖杯结算系数")]
    public int revertMultiply;
    public GameObject fullScreenParticle;
    /// <summary>
    /// Created at the first payout, then restarted on later payouts by switching it off and on.
    /// </summary>
    GameObject UIflashPar;
    public Transform UIflashPos;

    /// <summary>
    /// Moves the grade panel down during payout; kept alive and paused so PunchScoreScale can play
    /// it backwards to return the panel.
    /// </summary>
    Sequence seq;


    /// <summary>
    /// Tweens under gradeParticle, cached at payout so ResetCombo can rewind them; null until the
    /// first payout.
    /// </summary>
    DOTweenAnimation[] scoreTweens;

    void Awake()
    {
        pointPool = new List<RectTransform>[prefabPointItem.Length];
        for( int i = 0; i < prefabPointItem.Length; i++ )
        {
            GameObject go = prefabPointItem[i];
            // Every clone is parented under the first template's parent, so all templates are
            // expected to share that parent.
            if( i == 0 )
                pointParent = go.transform.parent;
            go.gameObject.SetActive( false );
            pointPool[i] = new List<RectTransform>();
        }

        uiToPosW = uiW / posW;

        InitCombo();
    }

    public void Ready()
    {
        isReady = true;
        ResetCombo();
    }

    public bool IsReady()
	{
        return isReady;
    }

    public void Show( bool isShow )
    {
        HowinLog.Log( "音乐关", isShow);
        gameObject.SetActive( isShow );
        // Hiding also clears readiness, so Ready must be called again before the next section.
        if(!isShow) isReady = false;
        // The score widget is fetched here, so Show must run before a hit or the payout reads
        // scoreNum or gradeTrans.
        scoreNum = GameRunUI.Instance.m_normalUI.scoreNum;
        gradeTrans = scoreNum.transform.parent.transform;
    }

    void HideNormalScore()
    {
        if( isHide )
            return;
        isHide = true;
        // The tween is kept alive and paused so ShowNormalScore can play the same move backwards
        // to restore the panel; the one an earlier section kept is killed first.
        scoreMoveTweener.Kill();
        scoreMoveTweener = gameNormalScore.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-645f,-118f),1.5f).SetEase(Ease.InOutBack);
        scoreMoveTweener.SetAutoKill(false);
        scoreMoveTweener.Pause();
        scoreMoveTweener.PlayForward();

        // Taken once per section at the first hit, before any bonus is paid.
        originScore = (int)DynamicData.RunScore;
    }

    void ShowNormalScore()
    {
        // Until a combo has moved the score panel away there is no move to play back.
        if( scoreMoveTweener != null )
            scoreMoveTweener.PlayBackwards();
        // The note track bar is hidden once the payout begins; ResetCombo shows it again.
        musicBar.SetActive( false );
    }

    void SetPointUI( int ind, RectTransform item )
    {
        item.gameObject.SetActive( false );
        pointPool[ind].Add( item );
    }

    /// <summary>
    /// Reuses the most recently pooled marker or clones the template at the template's local
    /// position; either way the marker comes back hidden.
    /// </summary>
    RectTransform GetPointUI( int ind )
    {
        List<RectTransform> pool = pointPool[ind];
        RectTransform item;
        if( pool.Count == 0 )
        {
            item = Instantiate( prefabPointItem[ind] ).GetComponent<RectTransform>();
            item.SetParent( pointParent );
            item.localScale = Vector3.one;
            item.localPosition = prefabPointItem[ind].transform.localPosition;
        }
        else
        {
            item = pool[pool.Count - 1];
            pool.RemoveAt( pool.Count - 1 );
        }
        item.gameObject.SetActive( false );
        // Sibling index 0 is drawn first in a UI hierarchy, so newer markers render behind older
        // ones.
        item.SetSiblingIndex( 0 ); // 层级处理
        return item;
    }

    /// <summary>
    /// Only start.x picks the lane: below -1 is LEFT, above 1 is RIGHT, and -1 to 1 inclusive is
    /// CENTER; only the z values of start and end are kept as the note's span.
    /// </summary>
    public void AddBlock( bool isTape, Vector3 start, Vector3 end )
    {
        MusicSite site = MusicSite.CENTER;
        if( start.x < -1 )
            site = MusicSite.LEFT;
        else if( start.x > 1 )
            site = MusicSite.RIGHT;
        AddBlock( site, isTape, start.z, end.z );
    }

    void AddBlock( MusicSite site, bool isTape, float startZ, float endZ )
    {
        MusicBlockVO block = null;
        if (blockPool.Count > 0)
        {
            block = blockPool.Dequeue();
        }
        else
        {
            block = new MusicBlockVO();
        }
        blockList.Add(block);
        block.isActive = true;
        block.isShow = false;
        block.site = site;
        block.isTape = isTape;
        // The site's integer value selects both the pool and the template, so each site in use
        // needs a template at that index.
        block.block = GetPointUI((int)site );
        // The template's height is stored as the marker width; UpdateBlock adds the tape length to
        // it.
        block.width = block.block.sizeDelta.y;
        block.startZ = startZ;
        block.endZ = endZ;
        // Tape and piano notes both show the Face child; only NONE hides it.
        SetFace( block.block, isTape ? MusicFace.TAPE : MusicFace.PIANO );
    }


    void Update()
    {
        UpdateBlock();
        UpdateCombo();
    }

    void UpdateBlock()
    {
        // Found by name once and cached; the lookup throws if no object named Player exists.
        if( player == null )
            player = GameObject.Find( "Player" ).transform;

        Vector3 playerPos = player.position;
        BlockState blockState;
        float playerZ = playerPos.z;
        for( int i = 0; i < blockList.Count; i++ )
        {
            MusicBlockVO blockVO = blockList[i];
            // With posW 100 and playerZ 10, a note starting at 150 is FAR (110 < 150), one
            // spanning 60 to 80 is CENTER, and once playerZ exceeds 80 it is NEAR.
            if( playerZ+posW < blockVO.startZ )
                blockState = BlockState.FAR;
            else if(playerZ > blockVO.endZ)
                blockState = BlockState.NEAR;
            else
                blockState = BlockState.CENTER;
            if( !blockVO.isActive )
                continue;
            // A passed note returns its marker to the site pool and itself to blockPool.
            if( blockState == BlockState.NEAR )
            {
                blockVO.block.gameObject.SetActive( false );
                pointPool[(int)blockVO.site].Add( blockVO.block );
                blockVO.block = null;
                blockVO.isShow = false;
                blockVO.isActive = false;
                blockList.RemoveAt(i);
                blockPool.Enqueue(blockVO);
                continue;
            }

            // The first time a note comes into view, its marker is shown and reset to a square of
            // its stored width.
            if( !blockVO.isShow && blockState == BlockState.CENTER )
            {
                blockVO.block.gameObject.SetActive( true );
                blockVO.isShow = true;
                blockVO.block.sizeDelta = Vector2.one*blockVO.width;
            }

            if( blockVO.isShow )
            {
                Vector2 blockPos = blockVO.block.anchoredPosition;
                // x is the distance ahead times uiToPosW, clamped at 0: a start of 60 with the
                // player at 10 gives 250, and once the player passes 60 the marker stays at 0.
                blockPos.x = Mathf.Max( (blockVO.startZ - playerZ) * uiToPosW,0 );
                blockVO.block.anchoredPosition = blockPos;
                if( blockVO.isTape )
                {
                    Vector2 size = blockVO.block.sizeDelta;
                    // The length covers the part of the span inside the visible window plus the
                    // cap width: a span of 60 to 80 with the player at 10 gives (80 − 60) × 5 +
                    // width = 100 + width, which shrinks to 50 + width at playerZ 70.
                    size.x = (Mathf.Min( blockVO.endZ, playerZ + posW ) - Mathf.Max( blockVO.startZ, playerZ )) * uiToPosW + blockVO.width;
                    blockVO.block.sizeDelta = size;
                }
            }
        }
    }

    /// <summary>
    /// A duration of zero or less turns off auto-hide; otherwise each show resets its timer to 0,
    /// and the widget hides once the summed frame time reaches the duration.
    /// </summary>
    void UpdateCombo()
    {
        if( comboDuration > 0 && comboTime < comboDuration)
        {
            comboTime += Time.deltaTime;
            if( comboTime >= comboDuration )
                comboObj.gameObject.SetActive( false );
        }
        if (comboTipDuration > 0 && comboTipTime < comboTipDuration)
        {
            comboTipTime += Time.deltaTime;
            if (comboTipTime >= comboTipDuration)
                comboTipObj.gameObject.SetActive(false);
        }
    }

    void PlayBgTween()
    {
        if( bgTween )
            bgTween.DORestart();
    }

    /// <summary>
    /// Expects a child named Face; Transform.Find returns null when there is none, and this line
    /// then throws.
    /// </summary>
    void SetFace( Transform tr, MusicFace faceType )
    {
        GameObject faceObj = tr.Find( "Face" ).gameObject;
        faceObj.SetActive( faceType != MusicFace.NONE );
    }

    /// <summary>
    /// 初始化 显示常驻的组件 combo 和 extraScore
    /// </summary>
    void InitCombo()
    {
        // Tweens are collected once so every hit can restart them together.
        comboTweenList.AddRange( comboObj.GetComponents<DOTweenAnimation>() );
        comboTipTweenList.AddRange(comboTipObj.GetComponents<DOTweenAnimation>() );
        comboTweenList.AddRange( comboObj.GetComponentsInChildren<DOTweenAnimation>() );
        comboTipTweenList.AddRange(comboTipObj.GetComponentsInChildren<DOTweenAnimation>() );
        exScoreTweenList.AddRange( extraScoreObj.GetComponents<DOTweenAnimation>() );
        exScoreTweenList.AddRange( extraScoreObj.GetComponentsInChildren<DOTweenAnimation>() );

        ResetCombo();
    }

    /// <summary>
    /// Restores combo and payout state for a new section; comboList and comboTotalCount are left
    /// unchanged.
    /// </summary>
    void ResetCombo()
    {
        isHide = false;
        comboCount = -1;
        score = 0;
        scoreCount = 0;
        totalScore = 0;
        comboObj.gameObject.SetActive( false );
        comboTipObj.gameObject.SetActive( false );
        extraScoreObj.gameObject.SetActive( false );
        // Starting scale of the bonus text; CupAnim grows it to 1.4 and then shrinks it to 0, so
        // it has to be set back here.
        extraScoreObj.transform.localScale = Vector3.one * 0.7f;
        tapeEffectObj.SetActive( false );
        if( UIflashPar )
        {
            UIflashPar.SetActive( false );
        }
        flashImg.SetActive( false );
        musicBar.SetActive( true );

        // Rewinds the score shine tweens left over from an earlier payout.
        if( scoreTweens != null )
        {
            for( int i = 0; i < scoreTweens.Length; i++ )
            {
                scoreTweens[i].DORewind();
            }
        }


    }
	
    void HitCombo( int id )
    {
        MusicComboVO combo;
		int count = 0;
        // 清掉没 combo 的
        if( comboList.Count == 0 )
            return;
        combo = comboList.Peek();
        if( combo.id > id )
            return;
        // Each slot before the hit id counts as missed and breaks the chain by setting comboCount
        // to -1; if the id is never found, the whole queue is drained.
        while( comboList.Count > 0 )
        {
            combo = comboList.Dequeue();
            if( combo.id == id )
            {
                break;
            }
            else
			{
                count++;
                comboCount = -1;
            }
        }

        // At 0 a new chain is on its second hit, so the last bonus of the old chain is banked: a
        // chain that reached 3 leaves scoreCount 150, and after a miss and two hits, score is 150
        // and the bonus shown is 50 + 150.
        if( comboCount == 0 )
        {
            score += scoreCount;
        }

        comboCount++;
        // HideNormalScore acts only on the first counted hit of a section.
        HideNormalScore();
        ShowFlashAnim();

        // Combo文字
        ShowComboTween();
        ShowComboTipTween();
		// Extar文字
        ShowExtraScore();

        // 播放背景动画
        PlayBgTween();
    }
		
	/// <summary>
	/// Point hits also play the hit effect at comboBone's position; tape hits skip it.
	/// </summary>
	public void HitCoboPoint(int id)
	{
        HitCombo( id );
        ShowComboEffect();
    }

	public void HitCoboTape(int id)
	{
        HitCombo( id );
    }

    void ShowComboEffect()
    {
        LTUIInterface.instance.mInf.PlayEffect( comboEffectName, comboBone.position );
    }

    void ShowComboTween()
    {
        // The first hit of a chain shows no combo count.
        if( comboCount == 0 )
            return;

        comboText.SetValue( comboCount.ToString() );
        if( !comboObj.gameObject.activeSelf )
            comboObj.gameObject.SetActive( true );

        // Resetting the timer keeps the text up for comboDuration after the latest hit.
        comboTime = 0;
        for (int i = 0; i < comboTweenList.Count; i++)
        {
            comboTweenList[i].DORestart();
        }
    }

    void ShowExtraScore()
    {

        if( comboCount == 0 )
            return;
        // The bonus per combo steps up every 50: 49 gives 49 × 50 = 2450, 50 gives 5000, 120 gives
        // 18000, and 200 or more pays 250 each.
        if( comboCount < 50 )
        {
            scoreCount = comboCount * 50;
        }
        else if( comboCount < 100 )
        {
            scoreCount = comboCount * 100;
        }
        else if( comboCount < 150 )
        {
            scoreCount = comboCount * 150;
        }
        else if( comboCount < 200 )
        {
            scoreCount = comboCount * 200;
        }
        else
        {
            scoreCount = comboCount * 250;
        }

        // This scaled value is both the number shown and what PunchScoreScale later divides by
        // revertMultiply.
        totalScore = (scoreCount + score) * GameData.scoreMultiply;
        extraScore.SetValue( totalScore.ToString() );
        if( !extraScoreObj.gameObject.activeSelf )
            extraScoreObj.gameObject.SetActive( true );

        for( int i = 0; i < exScoreTweenList.Count; i++ )
        {
            exScoreTweenList[i].DORestart();
        }
    }

    void ShowFlashAnim()
    {
        flashImg.SetActive( true );
        // Invoke calls the method by name, so renaming SetDisable would leave the flash showing.
        Invoke( "SetDisable",0.25f );
    }

    void SetDisable()
	{
        flashImg.SetActive( false );
    }

    /// <summary>
    /// The panel move is reversed and the displayed score is set back to originScore; the bonus
    /// itself is added later, in PunchScoreScale.
    /// </summary>
    public void ShowAddScoreAnim()
    {
        ShowNormalScore();
        ShowCup(cup3dPrefab);
        scoreNum.SetValue(originScore);
    }

    void ShowCup( GameObject prefab )
    {
        Sequence cupSeq = DOTween.Sequence();
        Vector3 scale = prefab.transform.localScale;
        GameObject go = Instantiate( prefab, Cup3DPos.position, prefab.transform.rotation, Cup3DPos );
        // The flight takes cup3dFlyTime, while the shrink to 30% starts at 0.5s and lasts 0.4s, so
        // with the default 0.5 flight the sequence runs to 0.9s before the cup is destroyed and
        // CupAnim starts.
        cupSeq.Append(go.transform.DOMove( cupPos.transform.position, cup3dFlyTime ).SetEase( Ease.InSine ))
            .Insert(0.5f,go.transform.DOScale(scale*0.3f,0.4f))
            .OnComplete( () =>
            {
                Destroy( go );
                StartCoroutine( "CupAnim" );
            } );
    }

    void OnEnable()
    {
        // In test mode the cup animation runs on every enable.
        if( isTest )
        {
            StartCoroutine( "CupAnim" );
        }

    }

    //奖杯动画
    IEnumerator CupAnim()
    {
        if( isTest )
            yield return new WaitForSeconds( 1f );

        int j = 0 ;

        // The bonus text swells to 1.4 over 0.4s, then the particle fires and the text shrinks to
        // 0.
        Tweener growTween = extraScoreObj.DOScale(1.4f, 0.4f).OnComplete(() =>
        {


            if (UIflashPar)
            {
                UIflashPar.SetActive(false);
                UIflashPar.SetActive(true);
            }
            else
            {
                UIflashPar = Instantiate(fullScreenParticle, UIflashPos, false);
            }

            extraScoreObj.DOScale(0, 1f).SetEase(Ease.InOutBack);

        });

        yield return growTween.WaitForCompletion();


        List<GameObject> smallcups = new List<GameObject>();
        for (int i = 0; i < smallCupNum; i++)
        {
            GameObject go = Instantiate(cupPrefab);
            smallcups.Add(go);
            // Parenting without keeping the world position puts each cup at cupPos's origin.
            go.transform.SetParent(cupPos, false);
            Vector2 force = new Vector2();
            // Random.Range with int arguments excludes the maximum, so with xAxisForce 3 and
            // forceMultiply 10, x is one of -30 to 20 in steps of 10, and y is yAxisForce − 2 to
            // yAxisForce + 1 times forceMultiply.
            force.x = UnityEngine.Random.Range(-xAxisForce, xAxisForce) * forceMultiply;
            force.y = UnityEngine.Random.Range(yAxisForce - 2, yAxisForce + 2) * forceMultiply;
            go.transform.GetComponent<Rigidbody2D>().AddForce(force);
        }




        // The cups fall under physics for fallTime before they fly to the score.
        yield return new WaitForSeconds(fallTime);


        // An earlier panel sequence is killed before this one replaces it.
        seq.Kill();
        seq = DOTween.Sequence();
        seq.Append(gradeTrans.GetComponent<RectTransform>().DOAnchorPos3D(new Vector3(0, -180, 0), 0.5f, false));
        seq.SetAutoKill(false);
        seq.Pause();
        seq.PlayForward();

        // The cups converge on the score's height and depth at world x 0.
        Vector3 scoreNumPos = new Vector3( 0, scoreNum.transform.position.y, scoreNum.transform.position.z );
        j = 0;
        // j lets only the first cup to arrive start the score punch, play the sound and clear the
        // children of cupPos.
        TweenCallback flyEcallback = () =>
        {
            //每个奖杯的响应
            if (j == 0)
            {
                j++;

                PunchScoreScale();
                HowinAudioPlayer.PlayEffect( "bonus_burst" );
                //清除奖杯
                GameHelper.DeleteAllChild( cupPos );
            }
        };
        //小杯子飞回比分区
        for ( int i = 0; i < smallcups.Count; i++ )
        {
            Tweener t = smallcups[i].transform.DOMove( scoreNumPos, revertTime )
                .SetEase( Ease.InCubic )
                .OnComplete( flyEcallback );

        }
    }

    /// <summary>
    /// Integer division applies to the payout: totalScore 1000 with revertMultiply 3 adds 333, and
    /// revertMultiply must not be 0.
    /// </summary>
    void PunchScoreScale()
    {
        int score = GameRunUI.Instance.m_normalUI.score;
        GameObject tempParticle = null;
        GameRunUI.Instance.m_normalUI.ShowScoreShine();

        gradeParticle.GetComponent<HowinImageNum>().SetValue( score );
        gradeParticle.gameObject.SetActive( true );
        scoreNum.transform.gameObject.SetActive( false );
        gradeParticle.GetComponent<UITextAdd>().originNum = score;
        gradeParticle.GetComponent<UITextAdd>().init( score + totalScore / revertMultiply );
        USoundManager.Play( "分数结算" );

        // After the 1s scale up, the pick score drops by the same payout and the shine tweens
        // restart; after the 0.5s scale down, the panel slides back and the normal score
        // reappears.
        gradeTrans.DOScale( 1.3f, 1f )
            .OnComplete( () =>
            {
                GameData.curGamePickScore -= totalScore / revertMultiply;

                scoreTweens = gradeParticle.GetComponentsInChildren<DOTweenAnimation>( true );
                tempParticle = Instantiate( gradeParticle.gameObject );
                tempParticle.transform.SetParent( gradeParticle.parent, false );
                for( int i = 0; i < scoreTweens.Length; i++ )
                {
                    scoreTweens[i].DORestart();
                }

                gradeTrans.DOScale( 1f, 0.5f )
                    .OnComplete( () =>
                    {
                        // Reverses seq from CupAnim so the grade panel returns to where it
                        // started.
                        seq.PlayBackwards();
                        gradeParticle.gameObject.SetActive( false );
                        Destroy( tempParticle );
                        scoreNum.transform.gameObject.SetActive( true );
                    } );
            } );
    }

    /// <summary>
    /// Only the first comboTipList entry whose count equals comboCount shows a tip, with its effect
    /// played at the player's z; with no match nothing changes.
    /// </summary>
    void ShowComboTipTween()
    {
        Sprite sp = null;
        for( int i = 0; i < comboTipList.Length; i++ )
        {
            if( comboTipList[i].count == comboCount )
            {
                sp = comboTipList[i].sprite;

                Vector3 pos = Vector3.zero;
                // player is set in UpdateBlock, so a hit before the first Update throws here.
                pos.z = player.position.z;
                LTUIInterface.instance.mInf.PlayEffect(comboTipList[i].effect,pos);
                break;
            }
        }
        if( sp == null )
            return;

        if( !comboTipObj.gameObject.activeSelf )
            comboTipObj.gameObject.SetActive( true );

        comboTipTime = 0;
        comboTipImage.sprite = sp;
		for( int i = 0; i < comboTipTweenList.Count; i++ )
		{
			comboTipTweenList[i].DORestart();
		}

    }

    public int AddComboPickup()
    {
        return AddCombo( false, false );
    }

    public int AddComboTape(bool isFirst)
    {
        return AddCombo( true ,isFirst);
    }

	/// <summary>
	/// Ids start at 1 and rise by one per call; a later hit must pass the same id back.
	/// </summary>
	int AddCombo( bool isTape, bool isFirst )
    {
        MusicComboVO combo;
        if( comboPoolList.Count > 0 )
        {
            combo = comboPoolList.Dequeue();
        }
        else
        {
            combo = new MusicComboVO();
        }
        combo.id = ++comboTotalCount;
        combo.isTape = isTape;
        comboList.Enqueue( combo );
		return combo.id;
    }

    /// <summary>
    /// 显示长按光效
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowTapeEffect( bool isShow )
	{
		// The effect object is optional here.
		if( tapeEffectObj )
			tapeEffectObj.SetActive( isShow );
	}
}
