// One entry of a push recommendation config, as the editor test tool writes default config files of them.
public class PushMessage
{
}
