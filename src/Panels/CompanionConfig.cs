// One companion (a pet riding along) as CompanionManager hands it out by item id: its head icon sprite.
public class CompanionConfig
{
    public int itemID;
    public string headIcon = "";
}
