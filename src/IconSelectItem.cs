/*
 * A plain data holder for one selectable icon: its UI parts, its name and its selected flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconSelectItem : MonoBehaviour
{
    //UI
    public Image Icon;
    public GameObject bac;//置灰
    public GameObject arrow;//箭头
    public string iconName;

    public bool isSelect = false;
}
