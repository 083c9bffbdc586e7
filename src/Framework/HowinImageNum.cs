using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A number drawn with digit sprites: one Image child per character, sprite named spritePrefix + character.
public class HowinImageNum : MonoBehaviour
{
    public string spritePrefix = "";
    public float space = 30f;
    public string value = "";
    readonly List<Image> m_digits = new List<Image>();

    public void SetValue(int number)
    {
        SetValue(number.ToString());
    }

    public void SetValue(string text)
    {
        value = text ?? "";
        for (int i = 0; i < value.Length; i++)
        {
            if (i == m_digits.Count)
            {
                Image image = new GameObject("num" + i).AddComponent<Image>();
                image.transform.SetParent(transform, false);
                m_digits.Add(image);
            }
            m_digits[i].gameObject.SetActive(true);
            m_digits[i].sprite = ImageUtil.GetSprite(spritePrefix + value[i]);
            m_digits[i].transform.localPosition = new Vector3(i * space, 0, 0);
        }
        for (int i = value.Length; i < m_digits.Count; i++) m_digits[i].gameObject.SetActive(false);
    }
}
