/*
 * Fifteen orders with no explicit numbers, so X is 0 and OppositeXY is 14, and inserting a value
 * shifts every later one.
 */
namespace BRIRODORRevit
{
    /// <summary>
    /// 点的比较顺序：按哪几个坐标轴、以什么先后比较（Opposite 为反向）
    /// </summary>
    public enum DirectionEnum
    {
        X,
        Y,
        Z,
        XY,
        YX,
        YZ,
        ZY,
        XYZ,
        XZY,
        YXZ,
        YZX,
        ZYX,
        ZXY,
        OppositeXYZ,
        OppositeXY,
    }
}
