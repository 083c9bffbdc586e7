/*
 * Declares an empty class with only a parameterless constructor.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConfimPay {
    public ConfimPay(){}
}
