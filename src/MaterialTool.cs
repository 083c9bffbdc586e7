/*
 * Inspector tool that walks this object's hierarchy, collecting every Renderer and its shared
 * materials, then groups the distinct non-null materials by shader into ShaderVO entries.
 * CheckHandler clears the three lists before each run, so the results reflect only the latest
 * scan.
 */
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
	void CheckHandler()
	{
		reList.Clear();
		maList.Clear();
		shList.Clear();

		CheckChild(transform);

		CheckList();
	}

	void CheckChild(Transform tr)
	{
		Renderer nodeRenderer = tr.GetComponent<Renderer>();
		if(nodeRenderer != null)
		{
			reList.Add(nodeRenderer);
			// Shared materials are read, so no per-renderer copies are created; a material used by
			// two renderers appears twice in maList.
			maList.AddRange(nodeRenderer.sharedMaterials);
		}

		for (int i = 0; i < tr.childCount; i++) 
		{
			CheckChild(tr.GetChild(i));
		}
	}

	void CheckList()
	{
		// Walks backwards so that RemoveAt on a null slot does not skip the next entry.
		for (int i = maList.Count - 1; i >= 0; --i) 
		{
			Material material = maList [i];
			if (material == null) 
			{
				maList.RemoveAt (i);
				continue;
			}
			ShaderVO vo = null;
			for (int j = 0; j < shList.Count; j++) {
				if (shList [j].sh == material.shader) 
				{
					vo = shList [j];
					break;
				}
			}
			if (vo == null) 
			{
				vo = new ShaderVO ();
				vo.sh = material.shader;
				vo.shaderName = material.shader.name;
				shList.Add (vo);
			}
			// A material reached through several renderers is kept only once per shader.
			if (vo.list.IndexOf (material) >= 0) 
			{
				continue;
			}
			vo.list.Add (material);
		}
	}
}
