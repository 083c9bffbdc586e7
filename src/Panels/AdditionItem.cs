// One entry of a bonus (addition) config, as the editor test tool writes default config files of them.
public class AdditionItem
{
}
