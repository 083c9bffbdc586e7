// Game core: a computer-run rival character (a boss) with its own equipment.
public class NPCControl : CharacterControl
{
    public int equipId;
}
