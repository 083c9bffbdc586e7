/*
 * Moves a Child transform along a spline through the mTransforms nodes, using a
 * SplineObstacleInterpolator on the Self object. Init or Reset load the nodes into the
 * interpolator with evenly spaced key times. Each Update then samples position and rotation at
 * updateTime, advances it by speed, and either wraps or ends at Duration; UpdateLocalPos steps the
 * same clock but returns the point instead. The Deserialize overloads replace the node objects
 * from saved info. KeyFrameAnimLogic computes the path position for a keyframe relative to a
 * transform, and context-menu helpers rename, sort and reverse the nodes.
 */
using System;
using UnityEngine;
[System.Serializable]
public class SplineObstacleAttribute
{
    /// <summary>
    /// Init finds or adds this on Self, and every sampling method reads it; Reset only looks it up.
    /// </summary>
    private SplineObstacleInterpolator mSplineInterp;
    public Transform[] mTransforms;
    public KeyframeAnimAttribute keyframeAttribute;

    public Transform Self;
    public Transform Child;
    public float speed = 1f;
    public float Duration = 10f;
    //移动结尾状态
    public ObstacleWrapMode WrapMode = ObstacleWrapMode.ONCE;
    //是否循环
    public bool isLoop = false;
    //是否自动闭合
    public bool AutoClose = true;

    //是否激活距离模式
    public bool openDistanceMode = false;
    //绘制路径线
    [HideInInspector]
    public bool HideOnExecute = true;
    [HideInInspector]
    public bool drawGizmos = true;
    
    public Transform triggerTarget = null;
    public ActiveType activeType = ActiveType.距离激活;
    public float ActiveDistance = 50;

    /// <summary>
    /// In keyframe mode, this counts seconds until keyframeAttribute.time, when the keyframe
    /// animation plays once.
    /// </summary>
    private float time = 0;
    private bool keyframeAnimPlayed = false;

    public int pathId = 1;
    /// <summary>
    /// When set, nodes are fed to the interpolator by localPosition, and DrawGizmos adds the first
    /// node's world position back.
    /// </summary>
    public bool isLocal = false;


    /// <summary>
    /// This is the ObstacleComponent on Self, if any. Update ends its auto move through it and may
    /// drive the player through it.
    /// </summary>
    private ObstacleComponent targetObs = null;

    public void Init(Transform tr, Transform child)
    {
        
        Self = tr;
        Child = child;
        mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
        if (mSplineInterp == null)
            mSplineInterp = Self.gameObject.AddComponent<SplineObstacleInterpolator>();

        SetupSplineInterpolator(mSplineInterp, mTransforms);
        mSplineInterp.StartInterpolation(true, WrapMode);
        drawGizmos = true;

        updateTime = 0f;
        targetObs = tr.GetComponent<ObstacleComponent>();
    }

    public void Reset()
    {
        // This rewinds both clocks and, when Self is set, rebuilds the interpolator from the
        // current nodes, so node changes made after Init take effect.
        if (Self != null)
        {
            updateTime = 0f;
            if (mSplineInterp == null)
                mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
            SetupSplineInterpolator(mSplineInterp, mTransforms);
            mSplineInterp.StartInterpolation(true, WrapMode);
        }
        time = 0f;
        keyframeAnimPlayed = false;
    }

    /// <summary>
    /// Path time advances by Time.deltaTime * speed; with speed 2, a Duration of 10 is covered in 5
    /// seconds.
    /// </summary>
    public float updateTime = 0f;
    public void Update()
    {
        


        //路径的运动也加入了关键帧动效功能，本质是从路径的某个点开始
        if( activeType == ActiveType.关键帧激活 && keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
        {
            
            // The keyframe animation plays once when time reaches keyframeAttribute.time, with the
            // run animation queued behind it. While it plays, the path stops advancing.
            if (!keyframeAnimPlayed)
            {
                
                time += Time.deltaTime;
                if (time >= keyframeAttribute.time) {
                    targetObs.anim.Play(keyframeAttribute.keyframeAnimName);
                    targetObs.anim.PlayQueued(keyframeAttribute.runAnimName);
                    keyframeAnimPlayed = true;
                }
            }

            //如果存在先执行关键帧的情况，这里需要等一等
            if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName) && targetObs.anim.IsPlaying(keyframeAttribute.keyframeAnimName))
                return;
        }

        Child.position = getPointAtTime(updateTime);
        Child.rotation = GetQuaternionAtTime(updateTime);
        updateTime += Time.deltaTime * speed;
        if (isLoop)
        {
            // Subtracting keeps the overshoot, so Duration 10 and updateTime 10.3 wrap to 0.3.
            if (updateTime >= Duration)
                updateTime -= Duration;
        }
        else
        {
            // Without looping, updateTime keeps growing, and every Update from Duration on calls
            // EndAutoMove when targetObs exists.
            if (updateTime >= Duration)
            {
                if (targetObs)
                    targetObs.EndAutoMove();

                
            }
        }

        if (targetObs != null && targetObs.isPointActive && targetObs.triggerResult == TriggerResult.角色被代理移动)
        {
            //直接让运动体的数据同步到角色身上
            PlayerControl.Instance.trans.position = Child.position;
            PlayerControl.Instance.trans.rotation = Child.rotation;
        }
            
    }

    public void SetupSplineController(Transform[] transforms)
    {//设置初始化
        mTransforms = transforms;
    }

    public void Clear()
    {
        mTransforms = null;
    }

    public void DrawGizmos(Transform tr)
    {
        // Drawing needs two or more nodes, no null node, and an existing interpolator on tr. It
        // reconfigures that interpolator, then samples it every 0.01 s up to Duration.
        if (drawGizmos == false || mTransforms == null || mTransforms.Length < 2)
            return;

        for (int i = 0; i < mTransforms.Length; i++)
        {
            if (mTransforms[i] == null)
            {
                return;
            }
        }

        SplineObstacleInterpolator splineInterp = tr.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
        if (splineInterp == null)
            return;

        SetupSplineInterpolator(splineInterp, mTransforms);
        splineInterp.StartInterpolation(false, WrapMode);

        Vector3 start = mTransforms[0].position;

        float timer = 0;
        while (timer < Duration)
        {
            timer += 0.01f;
            Vector3 next = splineInterp.GetHermiteAtTime(timer);
            // When tr is not the first node's parent, samples are turned by that node's rotation.
            if (tr != mTransforms[0].parent)
            {
                next = mTransforms[0].rotation * next;
            }

            if (isLocal)
            {
                next = next + mTransforms[0].position;
            }

            Gizmos.color = Color.green;
            Gizmos.DrawLine(start, next);

            start = next;
        }
    }

    void SetupSplineInterpolator(SplineObstacleInterpolator interp, Transform[] trans)
    {
        interp.Reset();

        // Key times are evenly spaced. For example, with 4 nodes and Duration 12, AutoClose gives
        // averageTime 3, nodes at 0, 3, 6 and 9, and a closing segment ending at 12; without
        // AutoClose, averageTime is 4 and nodes sit at 0, 4, 8 and 12.
        float averageTime = AutoClose ? (Duration / trans.Length) : (Duration / (trans.Length - 1));
        int i = 0;
        Quaternion quat = Quaternion.identity;
        for (; i < trans.Length; i++)
        {
            if (i != trans.Length - 1)
            {
                // Each node faces the next one, using its own up. The last node faces the first
                // under AutoClose, and otherwise reuses the previous node's rotation.
                quat = Quaternion.LookRotation(trans[i + 1].position - trans[i].position, trans[i].up);
            }
            else if (AutoClose)
            {
                quat = Quaternion.LookRotation(trans[0].position - trans[i].position, trans[i].up);
            }

            interp.AddPoint(isLocal ? trans[i].localPosition : trans[i].position, quat, averageTime * i, new Vector2(0, 1));
        }

        // After the loop, i equals the node count, so the closing time is averageTime * Length,
        // which is Duration.
        if (AutoClose)
            interp.SetAutoCloseMode(averageTime * i);
    }

    public Vector3 getPoint(float percent)//调用获得的接口
    {
        return mSplineInterp.GetHermiteAtTime(percent * Duration);
    }

	public Vector3 getPointAtTime(float time)
	{
		return mSplineInterp.GetHermiteAtTime( time );
	}

    public Quaternion getQuaternion(float percent)//调用获得的接口
    {
        return mSplineInterp.GetQuaternionAtTime(percent * Duration);
    }

    public Quaternion GetQuaternionAtTime(float time)
    {
        return mSplineInterp.GetQuaternionAtTime(time);
    }


    #region Unity Menu
    [ContextMenu("rename children")]
    void RenameChildren()
    {
        for (int i = 0; i < mTransforms.Length; i++)
        {
            // Names become pivot01, pivot02 and so on; D2 pads the number to two digits, and Sort
            // parses it back.
            mTransforms[i].name = "pivot" + string.Format("{0:D2}", i + 1);
        }
    }

    [ContextMenu("Sort children")]
    void Sort()
    {
        string[] names = new string[mTransforms.Length];
        int[] ids = new int[mTransforms.Length];
        // Each node's rank is the count of nodes with a smaller pivot number. Names pivot03,
        // pivot01 and pivot02 give ids 2, 0 and 1, which orders them pivot01 to pivot03. Names
        // must be pivot followed by a unique integer.
        for (int i = 0; i < mTransforms.Length; i++)
        {
            string name = mTransforms[i].name;
            int id = 0;
            for (int j = 0; j < mTransforms.Length; j++)
            {
                if (CompareString(name, mTransforms[j].name) > 0)
                {
                    id++;
                }
            }
            ids[i] = id;

            DortanorLog.Log("id:" + id);
        }

        Transform[] sorted = new Transform[mTransforms.Length];
        for (int j = 0; j < mTransforms.Length; j++)
            sorted[ids[j]] = mTransforms[j];

        mTransforms = null;
        mTransforms = sorted;

    }

    int CompareString(string strA, string strB)
    {
        if (int.Parse(strA.Substring("pivot".Length)) > int.Parse(strB.Substring("pivot".Length)))
            return 1;
        else
            return -1;
    }



    [ContextMenu("Inverse")]
    void Inverse()
    {
        // Reverses the node order, so the path runs the other way once it is rebuilt.
        Transform[] reversed = new Transform[mTransforms.Length];
        for (int i = 0; i < mTransforms.Length; ++i)
        {
            reversed[mTransforms.Length - i - 1] = mTransforms[i];
        }
        mTransforms = null;
        mTransforms = reversed;
    }
    #endregion

    public void Deserialize(ObstacleComponentFieldInfo obsInfo, Transform trans)
    {
        // Copies the settings and destroys the old node objects at once. It then builds fresh
        // children of trans named pivotNN from the saved local positions and rotations, so
        // splineNodeRot needs an entry for each position.
        isLoop = obsInfo.isLoop;
        AutoClose = obsInfo.AutoClose;
        speed = obsInfo.moveSpeed;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        this.keyframeAttribute = obsInfo.keyframeAttribute;

        //清空路径节点
        for (int i = 0; i < mTransforms.Length; ++i )
        {
            UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
        }

        mTransforms = new Transform[obsInfo.splineNodePos.Length];
        for (int j = 0; j < mTransforms.Length; j++ )
        {
            mTransforms[j] = new GameObject().transform;
            mTransforms[j].parent = trans;
            mTransforms[j].localPosition = obsInfo.splineNodePos[j];
            mTransforms[j].localRotation = obsInfo.splineNodeRot[j];

            mTransforms[j].name = "pivot" + string.Format("{0:D2}", j + 1);

        }


        activeType = obsInfo.activeType;
        // Trigger activation needs a Trigger_Box child, reused if present and created otherwise.
        // It is posed from triggerTargetInfo and given a trigger BoxCollider on the Obstacle layer
        // and an ActiveTrigger.
        if (activeType == ActiveType.触发器激活)
        {
            if (triggerTarget == null)
            {
                triggerTarget = new GameObject("Trigger_Box").transform;
            }
            triggerTarget.parent = trans;
            triggerTarget.localPosition = obsInfo.triggerTargetInfo.localPosition;
            triggerTarget.localRotation = obsInfo.triggerTargetInfo.localRotation;
            triggerTarget.localScale = obsInfo.triggerTargetInfo.localScale;

            // A reused trigger object keeps its one collider and its one ActiveTrigger.
            BoxCollider coll = triggerTarget.GetComponent<BoxCollider>();
            if (coll == null) coll = triggerTarget.gameObject.AddComponent<BoxCollider>();
            coll.center = obsInfo.triggerTargetInfo.center;
            coll.size = obsInfo.triggerTargetInfo.size;
            coll.isTrigger = true;
            coll.gameObject.layer = LayerMask.NameToLayer("Obstacle");

            if (coll.GetComponent<ActiveTrigger>() == null) coll.gameObject.AddComponent<ActiveTrigger>();
        }
    }

    public void Deserialize(ObstacleContainerFieldInfo obsInfo, Transform trans)
    {
        // Does the same rebuild for container info, without keyframe or trigger data, and adds a
        // SplineObstacleInterpolator to trans if one is missing.
        isLoop = obsInfo.isLoop;
        AutoClose = obsInfo.AutoClose;
        speed = obsInfo.moveSpeed;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;

        //清空路径节点
        if (mTransforms != null)
        {
            for (int i = 0; i < mTransforms.Length; ++i)
            {
                UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
            }
        }
        if( !trans.GetComponent<SplineObstacleInterpolator>() )
        {
            trans.gameObject.AddComponent<SplineObstacleInterpolator>();
        }

        mTransforms = new Transform[obsInfo.splineNodePos.Length];
        for (int j = 0; j < mTransforms.Length; j++)
        {
            mTransforms[j] = new GameObject().transform;
            mTransforms[j].parent = trans;
            mTransforms[j].localPosition = obsInfo.splineNodePos[j];
            mTransforms[j].localRotation = obsInfo.splineNodeRot[j];

            mTransforms[j].name = "pivot" + string.Format("{0:D2}", j + 1);

        }


        activeType = obsInfo.activeType;
    }

    /// <summary>
    /// 应用关键帧逻辑，提前规划好相平面的需要的时间和起始状态
    /// </summary>
    public void KeyFrameAnimLogic(Transform trans, Animation anim)
    {
        SplineObstacleInterpolator splineInterp = trans.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;

        SetupSplineInterpolator(splineInterp, mTransforms);
        splineInterp.StartInterpolation(false, WrapMode);

        // length converts path time to real seconds, so Duration 10 at speed 2 gives 5. Speed 0
        // gives 0, which clamps the keyframe time to 0.
        float length = speed != 0 ? Duration / speed : 0;
        if ( keyframeAttribute.time < 0)
            keyframeAttribute.time = 0;
        else if (keyframeAttribute.time > length)
            keyframeAttribute.time = length;

        if (keyframeAttribute.playerSpeed < 0)
            keyframeAttribute.playerSpeed = 0;

        float currTime;
        float lateTime = 0f;
        if (keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
        {
            if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName))
            {
                // Subtracts how far into the keyframe clip its key frame falls: respondTime 0.5, a
                // 1.2 s clip and keyframe 10 of 30 give 0.5 - 0.4 = 0.1.
                lateTime = PlayerControl.Instance.respondTime - anim[keyframeAttribute.keyframeAnimName].length * keyframeAttribute.keyframe / keyframeAttribute.totalFrame;
            }
            else
            {
                lateTime = PlayerControl.Instance.respondTime; //加速距离除以人物当前速度（必须是加速的阶段，不然会触发行走）
            }
            
            if (lateTime < 0)
                lateTime = 0;
        } else {
            lateTime = PlayerControl.Instance.respondTime; //加速距离除以人物当前速度
        }    
        // The start time is the keyframe time plus lateTime, capped at length, so a time of 3 plus
        // 0.1 gives 3.1.
        if (keyframeAttribute.time + lateTime > length) {
            currTime = length;
        } else {
            currTime = keyframeAttribute.time + lateTime;
        }

        // Multiplying by speed turns real seconds back into path time, so 3.1 s at speed 2 is 6.2.
        // The point is then stored relative to trans, undoing its position and rotation.
        keyframeAttribute.position = splineInterp.GetHermiteAtTime(currTime * speed);
        keyframeAttribute.position = Quaternion.Inverse(trans.rotation) * (keyframeAttribute.position - trans.position);
        keyframeAttribute.KeyFrameAnimLogic(trans, anim,pathId - 1);
    }
    
    /// <summary>
    /// 返回坐标的差异值, 返回是否结束
    /// </summary>
    public bool UpdateLocalPos(ref Vector3 localOffsetPos)
    {
        // Steps the same way as Update but returns the sample, turned by the first node's rotation
        // when Self is not that node's parent. A return of true means a non-looping path has
        // reached Duration.
        localOffsetPos = getPointAtTime(updateTime);
        if (Self != mTransforms[0].parent) {
            localOffsetPos = mTransforms[0].rotation * localOffsetPos;
        }

        updateTime += Time.deltaTime * speed;
        if (isLoop) {
            if (updateTime >= Duration)
                updateTime -= Duration;
        } else {
            if (updateTime >= Duration)
            {
                return true;
            }
        }
        return false;
    }
}
