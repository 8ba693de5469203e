namespace CommonWay
{
    /// <summary>
    /// 管道套管口径表中的一行
    /// </summary>
    internal class PipeDiameter
    {
    }
}
