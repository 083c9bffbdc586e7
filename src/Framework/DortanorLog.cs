// The game's second log family: HowinLog under another name.
public class DortanorLog : HowinLog
{
    protected DortanorLog() { }
}
