/*
 * Gives an AI runner steering choices from what lies ahead in its own lane and the two beside it.
 * Init caches the layers and builds three lane records. The owner then calls checkRoadObstacle
 * each frame, and at most every 0.1 s it casts one ray per lane and records any obstacle or pickup
 * hit. Those hits become candidate swipe directions, and one of them is passed to
 * PlebControl.HandleControl. After destroyThis, checks stop until Init runs again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one lane's hit result. Reset clears the hit but keeps trackId.
/// </summary>
public class PlebRoadCheckerVO {
	public int trackId;
	public SwipeDir dir = SwipeDir.None;//根据碰撞物 给出行动建议
	public ObstacleComponent obs;
	public PickupSpawn pickup;

	public void Reset () {
		dir = SwipeDir.None;
		obs = null;
		pickup = null;
	}

	public bool IsObs {
		get { return obs != null; }
	}

	public bool IsPickup {
		get { return pickup != null; }
	}
}

/// <summary>
/// plebian road checker.检测自己的赛道内 前方有没有碰撞对象
/// </summary>
public class PlebRoadChecker : MonoBehaviour {

	private PlebControl plebCtrl=null;

	public float aiCheckTime = 0.7f;

	public bool showRayLine=false;

	private bool isStart = false;
	private float rayTime = 0f;

	private PlebRoadCheckerVO[] checkerList;
	private Transform mTrans;
	int obstacleLayerMask;//射线碰撞的层
	int itemLayerInd;
	int obsLayerInd;

	List<SwipeDir> obsSwipe = new List<SwipeDir>();

	void initRoadInfos (){
		checkerList =new PlebRoadCheckerVO[3];
		for(int i = 0; i < 3; i++){
			PlebRoadCheckerVO vo = new PlebRoadCheckerVO();
			// Index 0, 1 and 2 get trackId -1, 0 and 1, matching the ray offsets in UpdateRay.
			vo.trackId = i - 1;
			checkerList[i] = vo;
		}
	}

	public void Reset () {
		for (int i = 0; i < checkerList.Length; i++) {
			checkerList[i].Reset();
		}
	}

	public void destroyThis () {
		isStart = false;
		plebCtrl = null;
		mTrans = null;
		checkerList = null;
	}

	public void Init (PlebControl plebControl) {
		plebCtrl=plebControl;
		mTrans = transform;
		itemLayerInd = LayerMask.NameToLayer("Item");
		obsLayerInd = LayerMask.NameToLayer("Obstacle");
		// Both layers go into one mask, so a single raycast reports either kind.
		obstacleLayerMask=(1 << obsLayerInd) | (1 << itemLayerInd);
		initRoadInfos();
		isStart = true;
	}

	public void checkRoadObstacle () {
		if (!isStart) return;
		if (plebCtrl.IsDeath) return;
		rayTime -= Time.deltaTime;
		// rayTime counts down and is refilled to 0.1, which limits raycasts to at most one per 0.1
		// s.
		if (rayTime > 0) return;
		rayTime = 0.1f;
		if (plebCtrl.currentSpeed <= 0.01f)
			return;
		UpdateRay ();
		UpdateCheck();
	}

	private void UpdateRay () {
		Vector3 centerPos = plebCtrl.running.GetMoveSite();
		centerPos.y = mTrans.position.y + 1f;
		
		for (int i = 0; i < checkerList.Length; i++) {
			Vector3 startPos = centerPos + (i - 1) * plebCtrl.roadWidth * mTrans.right;
			Ray ray = new Ray(startPos, mTrans.forward);

			RaycastHit hit;
			// The ray covers what the runner reaches in aiCheckTime: at speed 20 that is 14 units,
			// and never less than 1.
			float dis = Mathf.Max(1, plebCtrl.currentSpeed * aiCheckTime);
			if (showRayLine) {
				Debug.DrawRay(startPos, mTrans.forward * dis, Color.yellow);
			}

			PlebRoadCheckerVO checkerVO = checkerList[i];
			checkerVO.Reset();
			// 射线检测
			if (Physics.Raycast(ray, out hit, dis, obstacleLayerMask)) {
				int layer = hit.collider.gameObject.layer;
				if (layer == obsLayerInd) {
					checkerVO.obs = GetObs(hit.collider.transform, 4);
				} else if (layer == itemLayerInd) {
					checkerVO.pickup = GetPickup(hit.collider.transform, 4);
				}
			} 
		}

	}

	/// <summary>
	/// The collider may sit on a child, so this walks up at most five transforms (dep 4 down to 0).
	/// </summary>
	ObstacleComponent GetObs (Transform t, int dep){
		if (t == null || dep < 0) return null;
		ObstacleComponent obs = null;
		obs = t.GetComponent<ObstacleComponent>();
		if (obs != null) return obs;
		return GetObs(t.parent, dep - 1);
	}

	PickupSpawn GetPickup (Transform t, int dep){
		if (t == null || dep < 0) return null;
		PickupSpawn pickup = null;
		pickup = t.GetComponent<PickupSpawn>();
		if (pickup != null) return pickup;
		return GetPickup(t.parent, dep - 1);
	}
	
	private void UpdateCheck () {
		obsSwipe.Clear();
		// Adding 1 maps a trackId of -1..1 onto checkerList indices 0..2.
		int myTrackId = plebCtrl.character.trackId + 1;
		for (int i = 0; i < checkerList.Length; i++) {
			PlebRoadCheckerVO vo = checkerList[i];
			if (vo.IsPickup) {
				// A pickup counts only if CheckHitSpawn accepts it. A pickup in a side lane steers
				// toward that lane, and one in its own lane adds None, meaning stay.
				if (plebCtrl.CheckHitSpawn(vo.pickup.spawnID)) {
					if (i < myTrackId) obsSwipe.Add(SwipeDir.Left);
					else if (i == myTrackId) obsSwipe.Add(SwipeDir.None);
					else if (i > myTrackId) obsSwipe.Add(SwipeDir.Right);
				}
			} else if (vo.IsObs) {
				ObstacleComponent obs = vo.obs;
				if (obs.aiType == AIType.普通) {
					// 普通 obstacles matter only in the runner's own lane, and each flag adds an
					// allowed escape direction.
					if (i == myTrackId) {
						if (obs.up) obsSwipe.Add(SwipeDir.Up);
						if (obs.down) obsSwipe.Add(SwipeDir.Down);
						if (obs.left) obsSwipe.Add(SwipeDir.Left);
						if (obs.right) obsSwipe.Add(SwipeDir.Right);
					} 
				} else if (obs.aiType == AIType.道具) {
					if (i < myTrackId) obsSwipe.Add(SwipeDir.Left);
					else if (i == myTrackId) obsSwipe.Add(SwipeDir.None);
					else if (i > myTrackId) obsSwipe.Add(SwipeDir.Right);
				}
			}
		}
		// The pick is random, so repeated directions weigh more. An empty list leaves control
		// unchanged.
		if (obsSwipe.Count > 0) HandleControl(obsSwipe[UnityEngine.Random.Range(0, obsSwipe.Count)]);
	}

	//处理Ai逻辑
	private void HandleControl (SwipeDir dir) {
		plebCtrl.HandleControl(dir);
	}
}
