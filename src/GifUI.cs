/*
 * Provides OnClose and OnBuyGif handlers; both have empty bodies.
 */
using UnityEngine;

public class GifUI : MonoBehaviour
{
    public void OnClose()
    {
    }

    public void OnBuyGif()
    {
    }
}
