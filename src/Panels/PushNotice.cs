// One entry of a push notice config, as the editor test tool writes default config files of them.
public class PushNotice
{
}
