/*
 * On-screen buttons that set Time.timeScale, one per entry in speedData. Start computes each
 * button's rectangle once from the screen size, and OnGUI draws them and applies the speed that is
 * clicked. Start must run before OnGUI uses data.
 */
using UnityEngine;

public class TimeScaleToolVO
{
    public Rect rect;
    public float speed;
}

public class TimeScaleTool : MonoBehaviour {
    public float buttonW = 0.2f;
    public float buttonH = 0.06f;
    [Header("速度测试")]
    public float[] speedData = new float[] { 0.5f, 1.0f, 2.0f };
    private TimeScaleToolVO[] data;

    // Use this for initialization
    void Start () {
        data = new TimeScaleToolVO[speedData.Length];
        float buttonWidth = Screen.width * buttonW;
        float buttonHeight = Screen.height * buttonH;
        // Integer division. For example, at 1920 pixels wide with three speeds, startX = 1920 / 5
        // = 384 and each button is 384 wide. The buttons then sit at x 384, 768 and 1152.
        float startX = Screen.width / (data.Length + 2);
        for (int i = 0; i < data.Length; i++)
        {
            TimeScaleToolVO vo = new TimeScaleToolVO();
            vo.speed = speedData[i];
            vo.rect = new Rect(startX + buttonWidth * i, 0, buttonWidth, buttonHeight);
            data[i] = vo;
        }
    }

    void OnGUI()
    {
        for (int i = 0; i < data.Length; i++)
        {
            TimeScaleToolVO vo = data[i];
            // The label is the speed followed by X, for example "0.5X".
            if (GUI.Button(vo.rect, vo.speed + "X"))
            {
                Time.timeScale = vo.speed;
            }
        }
    }
}
