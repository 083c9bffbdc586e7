// The game's skill preview: the clip of an item's skill shown on a screen object (here: which item it shows).
using UnityEngine;

public static class PreviewSkillScene
{
    public static GameObject screen;
    public static int itemId = -1;

    public static void Show(GameObject vedioRenderer, int id)
    {
        screen = vedioRenderer;
        itemId = id;
        if (screen) screen.SetActive(true);
    }
}
