namespace TorroTix
{
    /// <summary>
    /// 基础类型（独立基础、承台、桩）。
    /// </summary>
    public class FCBaseType
    {
    }

    /// <summary>
    /// 一个基础实例。
    /// </summary>
    public class FCBase
    {
    }
}
