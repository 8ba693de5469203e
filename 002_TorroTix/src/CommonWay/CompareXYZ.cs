namespace CommonWay
{
    /// <summary>
    /// 点比较：与 NorviRen.XYZEqcompare 相同（0.001 内视为同一点）
    /// </summary>
    public class CompareXYZ : NorviRen.XYZEqcompare
    {
    }
}
