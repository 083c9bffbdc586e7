using UnityEngine;

/// <summary>
/// Toggles the scythe child, presumably from animation events.
/// </summary>
public class DeathAniListener : MonoBehaviour
{
    private GameObject liandao;

    private void Awake()
    {
        // Throws in Awake if the child is missing, so the null checks below never help then.
        liandao = transform.Find("Mod_sishentuziliandao").gameObject;
    }

    public void HideSycthe()
    {
        if (liandao) liandao.SetActive(false);
    }

    public void ShowSycthe()
    {
        if (liandao) liandao.SetActive(true);
    }
}
