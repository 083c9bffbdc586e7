// The failed-run page; the game hides it when the player is revived or goes back to the menu.
public class GameOverUI : UPanelBase<GameOverUI>
{
    public static void Hide()
    {
        USingletonMono<UPanelManager>.Instance.HidePanel(c_name);
    }
}
