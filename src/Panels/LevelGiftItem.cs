// One entry of a level gift config, as the editor test tool writes default config files of them.
public class LevelGiftItem
{
}
