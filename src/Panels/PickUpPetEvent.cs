using Common;

// Sent when a pet is picked up in a run: the pet's item id.
public class PickUpPetEvent : UGameEvent
{
    public const string EVT_TAG = "PickUpPetEvent";
    public readonly int itemId;

    public PickUpPetEvent(int itemId) : base(EVT_TAG)
    {
        this.itemId = itemId;
    }
}
