/*
 * Builds a text label from one image per character, in edit mode as well as in play mode.
 * CreateLabel rebuilds all children from mText; ShowContent, the context menu entry and
 * OnWizardUpdate all go through it. Each glyph sprite is looked up by spriteName plus the
 * character.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class UI_SpriteLabel : MonoBehaviour {

    public enum AlignmentType
    {
        left,
        center,
        right
    }

    public string spriteName;
    public AlignmentType alignment = AlignmentType.left;
    public string mText = "";
    public GameObject imagePrefab;
    public int xSpace;

    [ExecuteInEditMode]
    public void CreateLabel()
    {
        if (mText == null)
        {
            return;
        }
        // Old glyphs are removed first, so each call rebuilds the label rather than adding to it.
        GameHelper.DeleteAllChild(transform);
        char[] chars = mText.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            string str = chars[i].ToString();
            // Spaces create no image, but i still advances, so a space leaves a gap of one glyph
            // slot.
            if (str == " ")
            {
                continue;
            }
            GameObject g = transform.AddChild(imagePrefab);
            Image image = g.GetComponent<Image>();
            // Sprite names join prefix and character; for example, prefix "num_" and text "12"
            // give "num_1" and "num_2".
            ImageUtil.SetSprite(image, spriteName + str);
            g.name = i + "";
            if (alignment == AlignmentType.left)
            {
                // Each step is the gap plus this image's own width, so glyphs of different widths
                // are not packed tightly.
                image.transform.localPosition = new Vector3(i * (xSpace + image.rectTransform.rect.width), 0, 0);
            }
            else if (alignment == AlignmentType.center)
            {
                // Centre offset uses (length - 1) / 2; for 4 characters the first sits at -1.5
                // widths and the last at 1.5.
                image.transform.localPosition = new Vector3((i - (chars.Length - 1) / 2f) * (xSpace + image.rectTransform.rect.width), 0, 0);
            }
            else if (alignment == AlignmentType.right)
            {
                // Right alignment puts the last character at x = 0; with 3 characters, the first
                // sits two steps to the left.
                image.transform.localPosition = new Vector3((i - (chars.Length - 1)) * (xSpace + image.rectTransform.rect.width), 0, 0);
            }
        }
    }

    void OnWizardUpdate()
    {
        CreateLabel();
    }

    [ContextMenu("显示文字")]
    public void ShowLabel()
    {
        CreateLabel();
    }

    public void ShowContent(string content)
    {
        mText = content;
        CreateLabel();
    }
}
