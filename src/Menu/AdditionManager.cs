// The game's score bonus: a run's score raised by the current role's bonus buff (19101, in percent).
public class AdditionManager
{
    public static AdditionManager instance = new AdditionManager();

    public float CalcScoreResult(float score)
    {
        UDataRole role = DataManagerRole.getDataByID(UGameDataManager.getVali(GameData.Role_Id));
        return role == null ? score : score * (1f + DataManagerRole.GetBuffByRole(role, 19101) * 0.01f);
    }
}
