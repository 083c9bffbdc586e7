/*
 * MonoBehaviour whose only content is an integer id, with no behaviour.
 */
using UnityEngine;

public class CameraAdjustTool : MonoBehaviour
{
	public int id;
}
