using UnityEngine;
using UnityEngine.UI;

// The dimming backdrop Popup puts behind a dialog (prefab Resources "UIPrefabs/PopupBG"): an Image.
[RequireComponent(typeof(Image))]
public class PopupBG : MonoBehaviour
{
}
