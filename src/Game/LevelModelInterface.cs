// Game core: the menu's way into and out of a level: enter the saved level, leave to a menu page.
public class LevelModelInterface
{
    // The highest level the player has opened (levels up to it can be played).
    public static int GetGameLevelId()
    {
        return UnityEngine.Mathf.Max(1, DataManagerLevel.getLevel());
    }

    public void EnterModelLevel()
    {
        ModelLevelManager.instance.EnterLevel(UGameDataManager.getVali(GameData.GameLevel_Id));
    }

    // Leaves the level for a menu page (LTUIInterface.GotoMenuScene's page number and role index);
    // the menu's UIInterface takes over again from the game scene's.
    public void OnGameOver(int menuPage, int index)
    {
        Master.GameState = GameState.None;
        LTUIInterface.instance.SetUIInterface(new TestUIInterface());
        LTUIInterface.instance.GotoMenuScene(menuPage, index);
    }
}
