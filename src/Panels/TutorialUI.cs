// The tutorial overlay of the first run. Opened by name; its prefab holds the page.
public class TutorialUI : UPanelBase<TutorialUI>
{
    public static void Show()
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
    }
}
