namespace Common
{
    // Base of the game's events: a tag names the event.
    public class UGameEvent
    {
        public readonly string tag;
        public UGameEvent(string tag) { this.tag = tag; }
    }
}
