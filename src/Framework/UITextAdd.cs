using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Counts a shown number up (or down) from originNum to the target over duration seconds, on the object's
// Text (which it requires) or HowinImageNum.
[RequireComponent(typeof(Text))]
public class UITextAdd : MonoBehaviour
{
    public int originNum;
    public float duration = 1f;

    public void init(int target)
    {
        StopAllCoroutines();
        if (isActiveAndEnabled) StartCoroutine(Count(originNum, target));
        else Show(target);
        originNum = target;
    }

    IEnumerator Count(int from, int to)
    {
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            Show(Mathf.RoundToInt(Mathf.Lerp(from, to, t / duration)));
            yield return null;
        }
        Show(to);
    }

    void Show(int number)
    {
        Text text = GetComponent<Text>();
        if (text != null) text.text = number.ToString();
        HowinImageNum num = GetComponent<HowinImageNum>();
        if (num != null) num.SetValue(number);
    }
}
