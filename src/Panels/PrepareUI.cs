// The page before a run where the role's outfit is prepared; the partner and flyer panels go back to it.
public class PrepareUI : UPanelBase<PrepareUI>
{
    public int curRoleId;

    public static void Show(int roleId)
    {
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.curRoleId = roleId;
    }
}
