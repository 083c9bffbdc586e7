/*
 * Spawns a short-lived coin or diamond particle effect under a UI transform. PlayParticle sends an
 * item id to one of two spawners, and any other id plays nothing. Each spawner loads its prefab
 * from Resources, instantiates it under the parent and destroys it after a fixed 2 seconds.
 */
using UnityEngine;

public class ParticlePlayer : MonoBehaviour
{
    public static void PlayParticle(int id, Transform parent)
    {
        if (id == (int)ItemIDCustom.Coin)
            PlayCoinParticle(parent);
        if (id == (int)ItemIDCustom.Diamond)
            PlayDiamParticle(parent);
    }

    public static void PlayCoinParticle(Transform parent)
    {
        GameObject particlePrefab = Resources.Load("UI/coinParticle") as GameObject;
        GameObject ps = GameObject.Instantiate(particlePrefab, parent);
        ParticleSystem.MainModule mainModule = ps.GetComponent<ParticleSystem>().main;
        float dtime = mainModule.startLifetime.constantMax + mainModule.startDelay.constantMax;
        // Draws the particles one sorting step above the parent's Canvas so they appear over its
        // UI. The parent must have a Canvas component.
        ps.GetComponent<Renderer>().sortingOrder = parent.GetComponent<Canvas>().sortingOrder + 1;
        Object.Destroy(ps, 2);
    }

    public static void PlayDiamParticle(Transform parent)
    {
        GameObject particlePrefab = Resources.Load("UI/diamondParticle") as GameObject;
        GameObject ps = GameObject.Instantiate(particlePrefab, parent);
        ParticleSystem.MainModule mainModule = ps.GetComponent<ParticleSystem>().main;
        float dtime = mainModule.startLifetime.constantMax + mainModule.startDelay.constantMax;
        ps.GetComponent<Renderer>().sortingOrder = parent.GetComponent<Canvas>().sortingOrder + 1;
        Object.Destroy(ps, 2);
    }
}
