/*
 * Caches the child Mod_sishentuziliandao in Awake; HideSycthe and ShowSycthe deactivate or
 * activate it, and do nothing once it has been destroyed.
 */
using UnityEngine;

public class DeathAniListener : MonoBehaviour
{
    private GameObject scythe;

    private void Awake()
    {
        scythe = transform.Find("Mod_sishentuziliandao").gameObject;
    }

    public void HideSycthe()
    {
        if (scythe) scythe.SetActive(false);
    }

    public void ShowSycthe()
    {
        if (scythe) scythe.SetActive(true);
    }
}
