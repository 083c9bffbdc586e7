/*
 * Each Space press creates a sphere, passes it to HowinMonoUtil.ResetLocal with this transform,
 * moves it to the player's position and names it S_1, S_2 and onward.
 */
using UnityEngine;

public class SoundInputControl : MonoBehaviour {

	public Transform player;

	private int count = 1;

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			HowinMonoUtil.ResetLocal(sphere.transform,this.transform);
			sphere.transform.position = player.position;
			sphere.name = "S_"+count;
			++count;
		}
	}
}
