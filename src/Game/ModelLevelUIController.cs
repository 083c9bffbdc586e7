// Game core: the level mode the menu has chosen (set before entering a level).
public static class ModelLevelUIController
{
    public static LevelModelInterface ModelLevelImpl = new LevelModelInterface();
}
