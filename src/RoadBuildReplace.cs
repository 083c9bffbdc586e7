/*
 * Holds road decoration replacement data for the Inspector and a button action that installs
 * lightTextureList as the scene's lightmaps. Each RoadBuildReplaceVO pairs a decoration's
 * position, rotation and scale with its art object name, a list of roads and a list of
 * decorations.
 */
using UnityEngine;
using System;

[Serializable]
public class RoadBuildReplaceVO
{
	[HowinInspectorLabel("装饰方案中位置")]
	public Vector3 pos;
	[HowinInspectorLabel("装饰方案中旋转")]
	public Vector3 rot;
	[HowinInspectorLabel("装饰方案中缩放")]
	public Vector3 scale;

	[HowinInspectorLabel("美术装饰物")]
	public string build;

	[Header("需要替换的道路")]
	public string[] roadList;
	[Header("无需替换的装饰对象")]
	public string[] bakBuildList;
}

/// <summary>
/// 道路替换.
/// </summary>
public class RoadBuildReplace : MonoBehaviour 
{

	[Header("道路装饰替换数据")]
	public RoadBuildReplaceVO[] roadList;

	[HowinInspectorBoxStart(true)]
	public bool testLightTextureListStart;
	[Header("灯光贴图")]
	public Texture2D[] lightTextureList;
	[HowinInspectorButton("设置场景灯光","SetSceneLight")]
	[HowinInspectorBoxEnd]
	public bool testLightTextureListEnd;

	void SetSceneLight()
	{
		if (lightTextureList == null || lightTextureList.Length == 0) 
		{
			return;
		}
		//修改灯光贴图
		LightmapData[] lightmaps = new LightmapData[lightTextureList.Length];
		// One LightmapData per texture, in the same order, so texture i becomes lightmap index i.
		for (int i = 0; i < lightmaps.Length; i++) 
		{
			lightmaps [i] = new LightmapData ();
			lightmaps [i].lightmapColor = lightTextureList [i];
		}
		LightmapSettings.lightmaps = lightmaps;

		// Cleared after applying, so pressing the button again does nothing until textures are
		// reassigned.
		lightTextureList = new Texture2D[0];
		HowinLog.Log("设置完毕");
	}

}
