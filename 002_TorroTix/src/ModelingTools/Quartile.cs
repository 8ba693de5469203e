namespace ModelingTools
{
    /// <summary>
    /// 象限: the quadrant a face normal lies in, relative to a right and an up direction; NULL when
    /// the directions do not form a frame with the normal.
    /// </summary>
    public enum Quartile
    {
        Q1,
        Q2,
        Q3,
        Q4,
        NULL
    }
}
