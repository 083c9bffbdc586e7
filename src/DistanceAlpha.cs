/*
 * Fades a renderer's shared material by the player's distance: Awake caches the "_Color" id, the
 * material and both transforms, and each Update writes an alpha mapped from that distance.
 */
using UnityEngine;

public class DistanceAlpha : MonoBehaviour 
{
    [HowinInspectorLabel("最小距离")]
    public float disMin = 10;
    [HowinInspectorLabel("最大距离")]
    public float disMax = 150;
    [HowinInspectorLabel("最小透明")]
    public float alphaMin = 0.1f;
    [HowinInspectorLabel("最大透明")]
    public float alphaMax = 1;
    [HowinInspectorLabel("渲染对象")]
    public Renderer render;

    private float alphaCurr = -1;

    private Material mat;
    private int colorId;
    private Transform player, self;

    void Awake()
    {
        if (render == null)
        {
            enabled = false;
        }
        else
        {
            colorId = Shader.PropertyToID("_Color");
            mat = render.sharedMaterial;

            player = PlayerControl.Instance.trans;
            self = transform;
        }
    }

    void Update()
    {
        // InverseLerp clamps distance to 0..1: with the defaults, 80 units gives (80-10)/140 =
        // 0.5, so alpha is 0.55.
        float alpha = Mathf.Lerp(alphaMin, alphaMax, Mathf.InverseLerp(disMin, disMax, Vector3.Distance(self.position, player.position)));
        // alphaCurr starts at -1, outside the alpha range, so the first frame always writes.
        if (alpha == alphaCurr) return; 
        
        alphaCurr = alpha;
        Color c = mat.GetColor(colorId);
        c.a = alphaCurr;
        mat.SetColor(colorId, c);
    }
}
