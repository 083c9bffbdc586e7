using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The page dots under a paged list: `count` dots cloned from the first one, the one at `index` lit.
public class UIPositionPoint : MonoBehaviour
{
    public Image point;
    readonly List<Image> m_points = new List<Image>();

    public void init(int index, int count)
    {
        if (m_points.Count == 0) m_points.Add(point);
        while (m_points.Count < count) m_points.Add(Instantiate(point, point.transform.parent, false));
        for (int i = 0; i < m_points.Count; i++)
        {
            m_points[i].gameObject.SetActive(i < count);
            Color c = m_points[i].color;
            c.a = i == index ? 1f : 0.4f;
            m_points[i].color = c;
        }
    }
}
