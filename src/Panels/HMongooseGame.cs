// The game's endless-mode kinds, as the result page's reward helper reads them.
public static class HMongooseGame
{
    public enum EndlessType { EndlessT0 = 0, EndlessT3 = 3 }
}
