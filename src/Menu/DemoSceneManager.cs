// The game's 3D preview stage of the partner and wing screens: shows the model of one item, -1 clears it.
using UnityEngine;

public class DemoSceneManager : USingletonMono<DemoSceneManager>
{
    public static DemoSceneManager instance { get { return Instance; } }
    public int curItemId = -1;
    public GameObject curModel;

    public void ShowModel(int itemId)
    {
        if (curModel) Destroy(curModel);
        curModel = null;
        curItemId = itemId;
        if (itemId >= 0) curModel = Instantiate(Resources.Load<GameObject>("DemoScene/Model_" + itemId), transform);
    }
}
