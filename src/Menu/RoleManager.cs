// The game's role state for a run: the role chosen for the game and the skin it wears.
public class RoleManager
{
    public static RoleManager instance = new RoleManager();

    public int curRoleID { get { return UGameDataManager.getVali(GameData.Role_Id); } }

    // The skin saved for the current role (0 = its first skin).
    public int getNewSkinID() { return UPlayerUtils.GetInt("RoleSkin" + curRoleID, 0); }
}
