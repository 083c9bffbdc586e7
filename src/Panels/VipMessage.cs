// One entry of the VIP config, as the editor test tool writes default config files of them.
public class VipMessage
{
}
