/*
 * While isNeedTest is set, each frame raises the material's _Alpha by 0.02 until it reaches 1,
 * then resets it to 0.
 */
using UnityEngine;

public class TestScripts : MonoBehaviour
{

    public Material material;
    public bool isNeedTest = false;

    void Update()
    {
        if(isNeedTest){
            if(material.GetFloat("_Alpha") < 1f){
				material.SetFloat("_Alpha", material.GetFloat("_Alpha") + 0.02f);
        }else{
                material.SetFloat("_Alpha", 0);
        }
        }
    	

    }






}
