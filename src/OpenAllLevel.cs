/*
 * Exposes an m_levelData integer in the Inspector; its OnEnable body is empty.
 */
using UnityEngine;


/// <summary>
/// 开启所有关卡累加
/// </summary>
public class OpenAllLevel : MonoBehaviour
{

    public int m_levelData;


    public void OnEnable()
    {
    }

}
