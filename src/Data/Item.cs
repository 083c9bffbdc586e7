// The game's item held by an IItemData: which item, how many, which level.
public class Item
{
    public int itemId;
    public int Count;
    public int Level;
}
