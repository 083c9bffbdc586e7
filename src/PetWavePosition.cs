using UnityEngine;

public class PetWavePosition : MonoBehaviour
{
    public float timeScale = 1;
    public float positionScale = 1;
    private Transform self;
    // Use this for initialization
    void Start()
    {
        self = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // The sine offset is added to the current height every frame, so the step size depends on
        // frame rate; timeScale must not be zero.
        self.localPosition = new Vector3(self.localPosition.x, self.localPosition.y + Mathf.Sin(Time.time / timeScale) * positionScale, self.localPosition.z);
     }
}
