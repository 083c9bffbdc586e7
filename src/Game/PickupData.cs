// Game core: one item a pickup (or an NPC) carries: its type and amount.
[System.Serializable]
public class PickupData
{
    public PickUpType type;
    public int num;

    public PickupData() { }
    public PickupData(PickupData src)
    {
        type = src.type;
        num = src.num;
    }

    public PickupData(PickUpType type, int num)
    {
        this.type = type;
        this.num = num;
    }
}
