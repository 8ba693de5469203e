namespace CommonWay
{
    /// <summary>
    /// 洞口宿主类型：墙、楼板、构件（结构柱）
    /// </summary>
    public enum HostType
    {
        Wall,
        Floor,
        Component
    }
}
