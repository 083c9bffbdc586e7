/// <summary>
/// Parameterless, void callback type that passes no data to the listener.
/// </summary>
public delegate void OnAssetLoaded();
