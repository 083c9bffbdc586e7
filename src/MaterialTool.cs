using UnityEngine;
using System;
using System.Collections.Generic;
//查看材质使用的shader情况
[Serializable]
public class ShaderVO
{
	public string shaderName;
	public Shader sh;
	public List<Material> list = new List<Material>();
}
public class MaterialTool : MonoBehaviour 
{
	[HowinInspectorButton("检测","CheckHandler")]
	public bool t;

	public List<Renderer> reList = new List<Renderer>();
	public List<Material> maList = new List<Material>();

	public List<ShaderVO> shList = new List<ShaderVO>();
	/// <summary>
	/// Lists are cleared first so repeated checks do not pile up results from earlier runs.
	/// </summary>
	void CheckHandler()
	{
		reList.Clear();
		maList.Clear();
		shList.Clear();

		CheckChild(transform);

		CheckList();
	}

	/// <summary>
	/// Walks this transform and all descendants depth-first, collecting each renderer's shared
	/// materials including duplicates and nulls.
	/// </summary>
	void CheckChild(Transform tr)
	{
		Renderer reTemp = tr.GetComponent<Renderer>();
		if(reTemp != null)
		{
			reList.Add(reTemp);
			maList.AddRange(reTemp.sharedMaterials);
		}

		for (int i = 0; i < tr.childCount; i++) 
		{
			CheckChild(tr.GetChild(i));
		}
	}

	void CheckList()
	{
		// Walks backward so RemoveAt on null slots keeps the remaining indices valid.
		for (int i = maList.Count - 1; i >= 0; --i) 
		{
			Material maTemp = maList [i];
			if (maTemp == null) 
			{
				maList.RemoveAt (i);
				continue;
			}
			ShaderVO vo = null;
			for (int j = 0; j < shList.Count; j++) {
				if (shList [j].sh == maTemp.shader) 
				{
					vo = shList [j];
					break;
				}
			}
			if (vo == null) 
			{
				vo = new ShaderVO ();
				vo.sh = maTemp.shader;
				vo.shaderName = maTemp.shader.name;
				shList.Add (vo);
			}
			// A material shared by several renderers is listed only once per shader.
			if (vo.list.IndexOf (maTemp) >= 0) 
			{
				continue;
			}
			vo.list.Add (maTemp);
		}
	}
}
