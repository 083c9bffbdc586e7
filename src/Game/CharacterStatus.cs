// Game core: a character's run flags (lane, health, power-ups, movement states).
public class CharacterStatus
{
    public int trackId;
    public Healthy healthy;
    public bool isDoubleCoin, isInvicinble, isRide, isRoll, isBounce, isFall, isClimp, isJump, isCanEndRide = true;

    public void Reset()
    {
        trackId = 0;
        isDoubleCoin = isInvicinble = isRide = isRoll = isBounce = isFall = isClimp = isJump = false;
        isCanEndRide = true;
    }
}
