using UnityEngine;

public class SoundInputControl : MonoBehaviour {

	public Transform player;

	private int count = 1;

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			GameObject g = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			HowinMonoUtil.ResetLocal(g.transform,this.transform);
			// Parented first, then moved to the player's world position, so the sphere marks where
			// the player was on Space.
			g.transform.position = player.position;
			g.name = "S_"+count;
			++count;
		}
	}
}
