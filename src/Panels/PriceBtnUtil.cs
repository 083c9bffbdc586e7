using UnityEngine;

// A pay button's price display (coin, diamond, cash labels as children); hideAll hides every one of them,
// as when the item is at its top level.
public class PriceBtnUtil : MonoBehaviour
{
    public void hideAll()
    {
        foreach (Transform child in transform) child.gameObject.SetActive(false);
    }
}
