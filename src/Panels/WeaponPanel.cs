// The weapon page the skill preview goes back to; it remembers which page opened it.
public class WeaponPanel : UPanelBase<WeaponPanel>
{
    public OpenUIFrom openUIFrom;

    public static void Show(OpenUIFrom from = OpenUIFrom.None)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.openUIFrom = from;
    }
}
