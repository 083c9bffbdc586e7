/*
 * Sets a shader float property named _Alpha on every listed material and turns the GameObjects of
 * the listed particle systems on or off, so one model's transparency and effects can be driven
 * together.
 */
using UnityEngine;
using System.Collections.Generic;
public class ModelAnim : MonoBehaviour {

    public ParticleSystem[] particle;

    public List<Material> materialLst = new List<Material>();

    public void InitMaterialAlpha()
    {
        for (int i = 0; i < materialLst.Count; i++)
        {
            // Gives the same result as RefeshMaterialAlpha(1.0f).
            materialLst[i].SetFloat("_Alpha", 1.0f);
        }
    }

    public void RefeshMaterialAlpha(float alphaVlaue)
    {
        for (int i = 0; i < materialLst.Count; i++)
        {
            materialLst[i].SetFloat("_Alpha", alphaVlaue);
        }
    }
	
	
	public void HideEffect()
    {
        for (int i = 0; i < particle.Length; i++)
        {
            // Deactivating the GameObject hides the particle system along with any child objects
            // under it.
            particle[i].gameObject.SetActive(false);
        }
    }

    public void ShowEffect()
    {
        for (int i = 0; i < particle.Length; i++)
        {
            particle[i].gameObject.SetActive(true);
        }
    }
    
}
