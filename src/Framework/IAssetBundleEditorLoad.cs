// Loads an asset of a bundle by its path, as the editor tools do without building bundles.
public interface IAssetBundleEditorLoad
{
    T LoadAsset<T>(string path) where T : UnityEngine.Object;
}
