/*
 * Fires a one-shot event on a pleb. While enabled, each frame it measures how far this obstacle is
 * from the pleb named by plebData.plebId and, with isHitPlayer set, from the player. Once one of
 * them is within hitDistance, it shows or fetches the pleb, plays sound and animation, and applies
 * the speed, drop, spawn and shake settings. It then either starts the pleb on this obstacle's
 * spline or hides or restarts it. Path points live in this object's local space; editor buttons
 * edit them and rebuild a SplineInterpolator, which OnDrawGizmos samples to draw the curve.
 */
using UnityEngine;

public class PlebObstacle : MonoBehaviour {

	public PlebData plebData = new PlebData();

	[DortanorInspectorButton("添加新的点", "PathPointAdd", order = 1)]
	[DortanorInspectorButton("删除最后一个点", "PathPointRemove", order = 2)]
    [DortanorInspectorTag("曲线编辑")]
    [DortanorInspectorBoxStart(true)]
    public bool pathBtnBln = false;
    [DortanorInspectorButton("查看", "ShowTemp", order = 1)]
    [DortanorInspectorButton("隐藏", "HideTemp", order = 2)]
    [DortanorInspectorTag("查看NPC")]
    public bool blnBtn = false;

    [DortanorInspectorTag("绘制")]
    [DortanorInspectorLabel("绘制颜色")]
    [DortanorInspectorBoxEnd]
	public Color color = Color.red;

    public void SetData(PlebData dataVal)
	{
		// plebData is overwritten through its own SetData, and then the transform is moved to the
		// stored local pose.
		plebData.SetData(dataVal);
		transform.localPosition = plebData.localPosition;
		transform.localRotation = plebData.localRotation;
		transform.localScale = plebData.localScale;
	}

	public PlebData GetData()
	{
		// The live transform is written back into plebData first, so the saved pose follows any
		// move made in the scene. The caller gets a separate PlebData filled by SetData, not
		// plebData itself.
		plebData.localPosition = transform.localPosition;
		plebData.localRotation = transform.localRotation;
		plebData.localScale = transform.localScale;

		PlebData ret = new PlebData();
		ret.SetData(plebData);
		return ret;
    }

    public virtual void OnShowObstacles()
    {
        // This re-arms the per-frame check after a hit disabled it. An isIn pleb is preloaded now,
        // ahead of the ShowPleb call made at the hit.
        enabled = true;
        if (plebData.isIn)
        {
            PlebManager.Instance.PreloadPleb( plebData.plebId );
        }
    }

	void Update()
	{
		CheckHit();
    }

	void CheckHit()
	{
		if( plebData.isHitNpc )
		{
			// The pleb is only tested while it exists, is active and is not dead. Both branches
			// can run in one frame, and each calls the hit test.
			if( PlebManager.Instance.HasPleb(plebData.plebId) )
			{
				PlebControl plebCtrl = PlebManager.Instance.GetPleb(plebData.plebId);
                if (plebCtrl.gameObject.activeSelf && !plebCtrl.IsDeath)
                {
                    CheckHit(plebCtrl.transform.position);
                }
			}
		}

		if( enabled && plebData.isHitPlayer )
		{
            CheckHit(PlayerControl.Instance.trans.position);
        }
    }

	private void CheckHit(Vector3 targetVec)
	{
		Vector3 selfPos = transform.position;

		// A negative dot product means the obstacle lies behind the way the player faces. The
		// player has passed it, so the trigger switches off without firing. This test uses the
		// player even when the target is the pleb.
		if (Vector3.Dot(PlayerControl.Instance.trans.forward, (transform.position - PlayerControl.Instance.trans.position)) < 0)
		{
			enabled = false;
		}
        else if (Vector3.Distance(targetVec, selfPos) < plebData.hitDistance)
		{
			PlebControl plebCtrl;

			// With isIn, the pleb is spawned now and placed at the path start. Otherwise a pleb
			// already present is reused, and if there is none the trigger is dropped.
			if( plebData.isIn )
			{
                plebCtrl = PlebManager.Instance.ShowPleb( plebData.plebId );
				// No prefab for the id: nothing can be driven and the trigger is dropped.
				if( plebCtrl == null )
				{
					enabled = false;
					return;
				}
				InitPlebControlSite( plebCtrl.transform );
                plebCtrl.OnShow();
            }
			else
			{
				if( PlebManager.Instance.HasPleb(plebData.plebId) )
				{
					plebCtrl = PlebManager.Instance.GetPleb(plebData.plebId);
				}
				else
				{
					enabled = false;
					return;
				}
			}
            USoundManager.Play( plebData.soundName );
            plebCtrl.SetPlebRunState(plebData.runState);

			if( plebData.isChangeSpeed )
			{
				plebCtrl.SetSpeed(plebData.speedScale);
			}

			if( !string.IsNullOrEmpty(plebData.animName) )
			{
				plebCtrl.PlayPlebAnim(plebData.animName);
			}
			
            if( plebData.isDropProp )
            {
                plebCtrl.SetDropProp(plebData);
            }

			if( plebData.isSelfProp )
            {
                plebCtrl.SetSelfSpawn(plebData);
			}

			if( plebData.isHitSpawn )
			{
                plebCtrl.SetHitSpawn(plebData);
			}

			if( plebData.isShake )
			{
                plebCtrl.SetShake(plebData);
			}

			// A spline pleb receives this obstacle through ResetPathRun. Otherwise, isOut hides
			// the pleb and anything else resets its running.
			if( plebData.isSpline )
			{
                plebCtrl.ResetPathRun(this);
			}
			else
			{
                if (plebData.isOut)
                {
                    PlebManager.Instance.HidePleb(plebData.plebId);
                }
                else
                {
                    plebCtrl.ResetRunning();
                }
			}
			enabled = false;
		}
    }

	void InitPlebControlSite( Transform tr )
	{
		if( plebData.points.Length > 0 )
		{
			// Path points are in this obstacle's local space (as StartSpline reads them), so the
			// character starts at the first point in world space.
			tr.position = transform.TransformPoint(plebData.points[0]);
		}
		else
		{
			tr.position = transform.position;
		}
    }

	public void InitSpline(SplineInterpolator interp)
	{
		StartSpline( interp, plebData.points, plebData.splineTime );
	}

	public void InitSplineSelf(SplineInterpolator interp)
	{
		// This prepends the local origin so the curve begins at the obstacle. For example, points
		// {(0,0,4)} become {(0,0,0),(0,0,4)}, which also meets StartSpline's two-point minimum.
		System.Collections.Generic.List<Vector3> vecLst = new System.Collections.Generic.List<Vector3>();
		vecLst.Add( Vector3.zero );
		vecLst.AddRange( plebData.points );
		StartSpline( interp, vecLst.ToArray(), plebData.splineTime );
    }
	
	private void StartSpline(SplineInterpolator interp, Vector3[] pointList, float totalTime)
	{
        if (pointList.Length < 2)
            return;

		interp.Reset();

		// dis holds cumulative path length, with dis[0] staying 0, and averageTime is seconds per
		// unit of length, so key times grow evenly with distance. For example, points
		// (0,0,0),(0,0,4),(0,0,10) with totalTime 2 give dis 0,4,10, averageTime 0.2 and key times
		// 0, 0.8 and 2.
		float[] dis = new float[pointList.Length];
		int i = 1;
		for (; i < pointList.Length; i++)
		{
			dis[i] = dis[i-1] + Vector3.Distance(pointList[i-1], pointList[i]);
		}
		float averageTime = totalTime / dis[dis.Length - 1];

		for (int j = 0; j < pointList.Length; j++)
		{
            // Points become world positions at setup, so moving the obstacle later needs another
            // setup to move the curve.
            interp.AddPoint(transform.TransformPoint(pointList[j]), Quaternion.identity, averageTime * dis[j], new Vector2(0, 1));
		}
        interp.StartInterpolation(false, eWrapMode.ONCE);
    }

	void PathPointStart()
	{
        SplineInterpolator splineInterp = DortanorMonoUtil.GetComponentOrAdd<SplineInterpolator>(gameObject);
		InitSpline( splineInterp );
    }
	
	void PathPointRemove()
	{
		if( plebData.points.Length == 0 )
			return;

		System.Array.Resize(ref plebData.points, plebData.points.Length-1);

        if (plebData.points.Length < 2)
            return;

        PathPointStart();
    }
	
	void PathPointAdd()
	{
		System.Array.Resize(ref plebData.points, plebData.points.Length+1);

		if( plebData.points.Length > 1 )
		{
			// A new point goes 4 units along local +Z from the previous one, so (0,0,4) gives
			// (0,0,8). The first point lands at (0,0,4).
			plebData.points[plebData.points.Length-1] = plebData.points[plebData.points.Length-2] + Vector3.forward * 4;
		}
		else
		{
			plebData.points[plebData.points.Length-1] = Vector3.forward * 4;
		}

        if (plebData.points.Length < 2)
            return;

        PathPointStart();
    }

	void ShowTemp()
	{
		PlebControl plebCtrl = PlebManager.Instance.ShowPleb( plebData.plebId );
		if( plebCtrl == null ) return;
		InitPlebControlSite( plebCtrl.transform );
	}

	void HideTemp()
	{
        PlebManager.Instance.HidePleb(plebData.plebId);
    }

	void OnDrawGizmos()
	{
        Gizmos.color = color;
        // A unit cube half a unit up marks the obstacle. The curve is drawn only with more than
        // two points, and every draw rebuilds the interpolator.
        Gizmos.DrawCube(transform.position + Vector3.up * 0.5f, Vector3.one);

        if ( plebData.points.Length > 2 )
		{
            SplineInterpolator splineInterp = DortanorMonoUtil.GetComponentOrAdd<SplineInterpolator>(gameObject);
			InitSpline(splineInterp);

			Vector3 start = splineInterp.GetHermiteAtTime(0);
			
			float timer = 0;
			while (timer < plebData.splineTime)
			{
				timer += 0.02f;
				Vector3 next = splineInterp.GetHermiteAtTime(timer);
				
				float per = (next - start).magnitude * 2;
				
				// Red follows the step length, doubled, per 0.02 s of spline time, so faster
				// stretches draw brighter; a 0.25-unit step gives 0.5.
				Gizmos.color = new Color( per, 0, 0, 1 );
                Gizmos.DrawLine(start, next);
				
				start = next;
			}
		}
	}

}
