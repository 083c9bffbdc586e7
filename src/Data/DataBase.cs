// One entry of a package's item list: "id" or "id_level" -> the row and the level it needs.
public class DataBase
{
    public UDataBase data;
    public int level;

    public DataBase(string entry)
    {
        string[] p = entry.Split('_');
        data = UDataManager.GetValueById(int.Parse(p[0]));
        level = p.Length > 1 ? int.Parse(p[1]) : 1;
    }
}
