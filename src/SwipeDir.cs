/// <summary>
/// 角色滑动方向
/// </summary>
public enum SwipeDir
{
    /// <summary>
    /// None is last, so default(SwipeDir) is Up, not None.
    /// </summary>
    Up,
    Down,
    Left,
    Right,
    Middle,
    None
}
