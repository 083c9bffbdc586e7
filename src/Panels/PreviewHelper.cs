using UnityEngine;
using UnityEngine.UI;

// The "how to get it" box beside a partner, weapon or flyer page: names the item and its reborn stage.
// skillId and priority pick a skill to point at, as PreviewPanel.Show takes them (-1: none).
public class PreviewHelper : MonoBehaviour
{
    public Text itemText;

    public void init(int skillId, int priority, int itemId, int rebornCount)
    {
        UDataItem row = DataManagerItem.getDataByID(itemId);
        itemText.text = (row != null ? row.name : itemId.ToString()) + (rebornCount > 0 ? " +" + rebornCount : "");
        gameObject.SetActive(true);
    }
}
