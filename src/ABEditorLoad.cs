/*
 * Implements IAssetBundleEditorLoad, but LoadAsset returns null for every path.
 */
using UnityEngine;

public class ABEditorLoad : MonoBehaviour,IAssetBundleEditorLoad {

	 //载入序列化资源
	public T LoadAsset<T> (string path) where T : Object {
		return null;
	}
}
