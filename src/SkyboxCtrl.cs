using UnityEngine;

public class SkyboxCtrl : MonoBehaviour {

	public Transform tr;
	// Use this for initialization
	void Start () {
		tr = transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Runs in LateUpdate so it uses the player's position after this frame's movement.
		tr.position = PlayerControl.Instance.trans.position;
	}
}
