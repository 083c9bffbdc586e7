// The framework's number drawn with digit sprites: the game's UI_SpriteLabel (one Image a character, sprite
// spriteName + character), redrawn when the number changes.
public class HowinImageNum : UI_SpriteLabel
{
    public void SetValue(int number)
    {
        SetValue(number.ToString());
    }

    public void SetValue(string text)
    {
        if (text != mText) ShowContent(text);
    }
}
