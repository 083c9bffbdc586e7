/*
 * Shows an alert tip by writing the given string into its tipText label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipBox : UAlertTipItem
{

    public Text tipText;

    public override void SetText(string tip)
    {
        tipText.text = tip;
    }

}
