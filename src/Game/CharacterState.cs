// Game core: one way a character moves each frame (running on the road, following a path).
public class CharacterState
{
    protected readonly CharacterControl owner;

    public CharacterState(CharacterControl owner) { this.owner = owner; }

    public virtual void Move() { }
    public virtual void UpdateLate() { }
}
