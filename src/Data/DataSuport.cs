// The game's SDK glue data: the second-confirm dialog callback SDKSupport keeps.
public class DataSuport
{
    public delegate void callback_confirm(bool isOk);
    public callback_confirm callback;
}
