// The role choosing page the partner and flyer panels go back to. Opened by name; its prefab holds the page.
public class ChooseUI : UPanelBase<ChooseUI>
{
    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }
}
