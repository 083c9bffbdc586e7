/*
 * Holds inspector-assigned labels for four toy card counts, an exchange label and button text, and
 * three coupon amounts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToyExchangeUI : MonoBehaviour
{
    public Text toyCard1Num;
    public Text toyCard2Num;
    public Text toyCard3Num;
    public Text toyCard4Num;
    public Text exchangeLabel;
    public Text exchageButton;
    public Text Coupon5;
    public Text Coupon15;
    public Text Coupon30;

    void OnEnable()
    {

    }

    public void OnExchange()
    {

    }

    public void OnClose()
    {
    }
}
