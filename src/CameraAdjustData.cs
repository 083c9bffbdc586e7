/*
 * Copies a camera setup out of a CameraFollow and back into one. Serialize reads every tuning
 * value from the follower, and Deserialize writes them back in the same order. The two Vector3
 * settings are held as three-element float arrays instead of vectors. The id field is never
 * touched by either method, so callers must set and match it themselves.
 */
using UnityEngine;

public class CameraAdjustData
{
	public int id;

	public bool isFollowTarget = true;
	
	public bool isAutoRotate = true;
	
	public float distance = 10;

	public float distanceDamping = 10f;

	public float height = 5;

	public float heightDamping = 2;
	
	public float shiftAngle = 0;

	public float shiftDamping = 3;

	/// <summary>
	/// Holds x, y, z in that order. It stays null until Serialize runs, which Deserialize
	/// tolerates.
	/// </summary>
	public float[] targetPos;

	public float targetPosDamping = 3;

	public float[] targetRot;

	public float targetRotDamping = 3;

	public float fieldOfView = 0;
	
	public float fieldOfViewDamping = 3f;

	public float farClipPlane = 0;

	public float farDamping = 3f;

	/// <summary>
	/// Overwrites every field except id with the follower's current values. Both arrays are freshly
	/// allocated, so later edits to the follower do not change this snapshot.
	/// </summary>
	public void Serialize(CameraFollow cameraFollow)
	{
		isFollowTarget = cameraFollow.isFollowTarget;
		isAutoRotate = cameraFollow.isAutoRotate;
		distance = cameraFollow.distance;
		distanceDamping = cameraFollow.distanceDamping;
		height = cameraFollow.height;
		heightDamping = cameraFollow.heightDamping;
		shiftAngle = cameraFollow.shiftAngle;
		shiftDamping = cameraFollow.shiftDamping;
		targetPos = new float[3]{cameraFollow.targetPos.x,cameraFollow.targetPos.y,cameraFollow.targetPos.z};
		targetPosDamping = cameraFollow.targetPosDamping;
		targetRot = new float[3]{cameraFollow.targetRot.x,cameraFollow.targetRot.y,cameraFollow.targetRot.z};
		targetRotDamping = cameraFollow.targetRotDamping;
		fieldOfView = cameraFollow.fieldOfView;
		fieldOfViewDamping = cameraFollow.fieldOfViewDamping;
		farClipPlane = cameraFollow.farClipPlane;
		farDamping = cameraFollow.farDamping;
	}

	/// <summary>
	/// Pushes the stored values onto the follower. If Serialize was never called, the field
	/// initialisers apply instead, for example distance 10 and height 5.
	/// </summary>
	public void Deserialize(CameraFollow cameraFollow)
	{
		cameraFollow.isFollowTarget = isFollowTarget;
		cameraFollow.isAutoRotate = isAutoRotate;
		cameraFollow.distance = distance;
		cameraFollow.distanceDamping = distanceDamping;
		cameraFollow.height = height;
		cameraFollow.heightDamping = heightDamping;
		cameraFollow.shiftAngle = shiftAngle;
		cameraFollow.shiftDamping = shiftDamping;
		// A null or wrongly sized array is skipped, so the follower keeps its current targetPos
		// rather than throwing. A two-element array also leaves it unchanged.
		if(targetPos != null && targetPos.Length == 3)
		{
			cameraFollow.targetPos = new Vector3(targetPos[0], targetPos[1], targetPos[2]);
		}

		cameraFollow.targetPosDamping = targetPosDamping;
		if(targetRot != null && targetRot.Length == 3)
		{
			cameraFollow.targetRot = new Vector3(targetRot[0], targetRot[1], targetRot[2]);
		}

		cameraFollow.targetRotDamping = targetRotDamping;
		cameraFollow.fieldOfView = fieldOfView;
		cameraFollow.fieldOfViewDamping = fieldOfViewDamping;
		cameraFollow.farClipPlane = farClipPlane;
		cameraFollow.farDamping = farDamping;
	}
}
