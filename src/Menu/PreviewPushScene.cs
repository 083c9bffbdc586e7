// The game's offer preview: the chosen role with its pet and mount shown on a screen object, for the offered kind.
using UnityEngine;

public static class PreviewPushScene
{
    public static GameObject screen;
    public static int playerItemID = -1, petItemID = -1, driverItemID = -1;
    public static UDataType type = UDataType.PLACE_HOLDER;

    public static void Show(GameObject objVideo, int player, int pet, int driver, UDataType kind)
    {
        screen = objVideo;
        playerItemID = player;
        petItemID = pet;
        driverItemID = driver;
        type = kind;
        if (screen) screen.SetActive(true);
    }
}
