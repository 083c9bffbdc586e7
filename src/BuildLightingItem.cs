/*
 * Saves and restores per-renderer lightmap assignments for an object hierarchy, in edit mode as
 * well as play mode, through three inspector buttons. GetRenderer walks the transform tree
 * depth-first into rendererArr. GetLightmap records each lightmapped renderer's array position,
 * lightmap index and scale-offset into infoArr. SetLightmap writes those values back and marks the
 * objects static. Saved entries point at renderers by array position, so rendererArr must keep the
 * same order between saving and restoring.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 烘图数据
/// </summary>
public class BuildLightmapInfo
{
    /// <summary>
    /// 对象Renderer队列下标
    /// </summary>
    public int renderInd;
    /// <summary>
    /// 烘图下标
    /// </summary>
    public int lightmapIndex;
    /// <summary>
    /// 烘图偏移与缩放
    /// </summary>
    public Vector4 lightmapScaleOffset;
}

/// <summary>
/// 建筑烘图装饰
/// </summary>
[ExecuteInEditMode]
public class BuildLightingItem : MonoBehaviour
{
	[Header("建筑装饰烘图对象列表")]
	public Renderer[] rendererArr;
	[Header("烘图数据")]
	public BuildLightmapInfo[] infoArr;

	[DortanorInspectorButton("更新对象列表", "GetRenderer", order = 1)]
	[DortanorInspectorButton("保存烘图", "GetLightmap", order = 2)]
	[DortanorInspectorButton("开启烘图", "SetLightmap", order = 3)]
	public bool btn;

	//点击按钮
	public void GetRenderer()
	{
		List<Renderer> rendererList = new List<Renderer>();

		FindRenderer(ref rendererList, transform);

		rendererArr = rendererList.ToArray();
	}
	//循环查找
	private void FindRenderer(ref List<Renderer> rendererList, Transform tr)
	{
		MeshRenderer mr = tr.GetComponent<MeshRenderer>();
		if (mr != null)
		{
			rendererList.Add(mr);
		}
		// A node carrying both renderer types contributes both, with the mesh renderer first;
		// children follow in sibling order.
		SkinnedMeshRenderer smr = tr.GetComponent<SkinnedMeshRenderer>();
		if (smr != null)
		{
			rendererList.Add(smr);
		}
		//遍历
		if (tr.childCount > 0)
		{
			for (int i = 0; i < tr.childCount; i++)
			{
				FindRenderer(ref rendererList, tr.GetChild(i));
			}
		}
	}

	//开启烘图
	public void SetLightmap()
	{
		// A missing array is treated as empty, so nothing is applied.
		if (infoArr == null) infoArr = new BuildLightmapInfo[0];
		for (int i = 0; i < infoArr.Length; i++)
		{
			// Entries that are null or whose renderInd falls outside rendererArr are skipped, e.g.
			// renderInd 5 when only 3 renderers are listed.
			var info = infoArr[i];
			//数据判空
			if (info == null || info.renderInd < 0 || info.renderInd >= rendererArr.Length) continue;
			Renderer r = rendererArr[info.renderInd];
			if (r == null) continue;
			//赋值
			r.lightmapIndex = info.lightmapIndex;
			r.lightmapScaleOffset = info.lightmapScaleOffset;
			//静态物体
			r.gameObject.isStatic = true;
		}
	}
	//保存烘图
	public void GetLightmap()
	{
		List<BuildLightmapInfo> infoList = new List<BuildLightmapInfo>();

		if (rendererArr != null && rendererArr.Length > 0)
		{
			for (int i = 0; i < rendererArr.Length; i++)
			{
				Renderer r = rendererArr[i];
				// A negative lightmapIndex means no lightmap, so the renderer is left out. Saved
				// positions can therefore have gaps, e.g. 0 and 2 when renderer 1 has no lightmap.
				if (r == null || r.lightmapIndex < 0) continue;
				BuildLightmapInfo info = new BuildLightmapInfo();
				info.renderInd = i;
				info.lightmapIndex = r.lightmapIndex;
				info.lightmapScaleOffset = r.lightmapScaleOffset;
				infoList.Add(info);
			}
		}

		infoArr = infoList.ToArray();
	}
}
