/*
 * The first ten values are the dialog layout types and the last three are the anchor moves. Align
 * uses the Y axis for Up, Down, Middle and the vertical distribute and untangle types.
 */
namespace ValraVo
{
    /// <summary>
    /// 对齐方式：窗体按钮的十种对齐、分布与打散，以及锚点对齐的水平、垂直与距离
    /// </summary>
    public enum AlignType
    {
        Up,
        Down,
        Middle,
        Center,
        Left,
        Right,
        Horizontally,
        Vertically,
        UntangleHorizontally,
        UntangleVertically,
        Horizontal,
        Vertical,
        Distance
    }
}
