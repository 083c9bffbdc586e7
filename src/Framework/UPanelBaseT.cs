// A panel of type T: the static Instance is the last panel of that type awakened or shown.
public class UPanelBase<T> : UPanelBase where T : UPanelBase<T>
{
    public static T Instance { get; private set; }
    public static string c_name = typeof(T).Name;

    protected override void SetInstance() { Instance = (T)this; }
}
