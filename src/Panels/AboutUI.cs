// The about page of the settings menu. Opened by name; its prefab holds the page.
public class AboutUI : UPanelBase<AboutUI>
{
    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }
}
