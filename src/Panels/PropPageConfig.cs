// One entry of the prop page's recommendation config, as the editor test tool writes default config files of them.
public class PropPageConfig
{
}
