/// <summary>
/// Distinguishes level mode from endless mode.
/// </summary>
public enum LevelModelType
{
    LEVEL,
    ENDLESS
}
