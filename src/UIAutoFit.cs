/*
 * On wake, stretches a transform's x scale in proportion to the screen's aspect ratio, keeping y
 * and z.
 */
using UnityEngine;

public class UIAutoFit : MonoBehaviour
{
    [Header( "x轴scale=Ax+b" )]
    public float constantA = 1.8f;
    public float constantB = -0.0125f;

    public Transform trans;
    void Awake()
    {
        if( !trans )
        {
            trans = transform;
        }
        // Casting makes the ratio fractional; 1920x1080 gives 1.778 × 1.8 − 0.0125 ≈ 3.19.
        float xScale = (float)Screen.width / Screen.height * constantA + constantB;
        trans.localScale = new Vector3(xScale, trans.localScale.y, trans.localScale.z);
    }
}
