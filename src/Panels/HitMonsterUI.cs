using UnityEngine;
using UnityEngine.UI;

// The monster-hitting page: each coin a thrown item knocks out shows a "+N" tip where it flew from,
// which lives one second.
public class HitMonsterUI : MonoBehaviour
{
    public static HitMonsterUI instance;
    public Text coinTip;

    void Awake()
    {
        instance = this;
    }

    public void ShowCoinNumTips(int coinNum, Vector3 localPos)
    {
        Text tip = Instantiate(coinTip, coinTip.transform.parent, false);
        tip.text = "+" + coinNum;
        tip.transform.localPosition = localPos;
        tip.gameObject.SetActive(true);
        Destroy(tip.gameObject, 1f);
    }
}
