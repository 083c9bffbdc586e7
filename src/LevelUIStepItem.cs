/*
 * Shows a level step image as locked or unlocked, taking both sprite names from the sprite the
 * Image holds at start.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelUIStepItem : MonoBehaviour
{
    private string lockImgName = "LevelBuilderUI_10";
    private string unLockImgName = "LevelBuilderUI_01";
    private Image levelStepImg;

    private void Awake()
    {
        levelStepImg = transform.GetComponent<Image>();

        lockImgName = levelStepImg.sprite.name;
        // For example, a starting sprite named "A" makes "A_1" the unlocked sprite.
        unLockImgName = lockImgName + "_1";
    }

    public void Init(bool isUnLock)
    {
        if (isUnLock)
            ImageUtil.SetSprite(levelStepImg, unLockImgName);
        else
            ImageUtil.SetSprite(levelStepImg, lockImgName);
    }
}
