// The game's figures of the run in progress: score, distance and time.
public static class DynamicData
{
    public static float RunScore, RunDistance, RunTime;
}
