// The page where the player types a gift code. Opened by name; its prefab holds the page.
public class UIInputCode : UPanelBase<UIInputCode>
{
    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }
}
