///提示手势的方向
public enum MoveType
{
    /// <summary>
    /// The members have no explicit values, so they run from left = 0 to RightUpToLeftDown = 8.
    /// </summary>
    left,
    right,
    up,
    down,
    rotateLeft,
    rotateRight,
    press,
    LeftUpToRightDown,
    RightUpToLeftDown
}
