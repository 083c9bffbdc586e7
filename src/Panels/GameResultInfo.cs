// How a run ended, as the result page reports it.
public static class GameResultInfo
{
    public enum GameResultType { Failed, Victory_Training, Victory_Emerald }
}
