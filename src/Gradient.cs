/*
 * Recolors a UI graphic's mesh with a vertical gradient, blending each vertex from bottomColor at
 * the lowest point to topColor at the highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UTools;

/// <summary>
/// 挂在Text上即可将Text描边改为渐变色 <br />需要配合Outline组件使用
/// </summary>
public class Gradient : BaseMeshEffect
{
    /// <summary> 顶部颜色  </summary>
    public Color32 topColor = Color.white;
    /// <summary> 底部颜色  </summary>
    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper helper)
    {
        if (IsActive() == false || helper.currentVertCount == 0)
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        helper.GetUIVertexStream(vertexList);

        // The vertex stream is scanned only to find the vertical extent; the colors are then
        // written to the helper's own vertices.
        float topY = vertexList[0].position.y;
        float bottomY = vertexList[0].position.y;

        for (int i = 1; i < vertexList.Count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        float uiElementHeight = topY - bottomY;

        UIVertex v = new UIVertex();
        for (int i = 0; i < helper.currentVertCount; i++)
        {
            helper.PopulateUIVertex(ref v, i);
            // The height fraction sets the blend: with bottom 0 and top 20, a vertex at 5 gets 25%
            // of the way to topColor.
            v.color = Color32.Lerp(bottomColor, topColor, (v.position.y - bottomY) / uiElementHeight);


            helper.SetUIVertex(v, i);
        }
    }
}
