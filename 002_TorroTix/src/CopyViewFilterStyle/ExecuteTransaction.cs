namespace CopyViewFilterStyle
{
    /// <summary>
    /// 外部事件要执行的操作
    /// </summary>
    public enum ExecuteTransaction
    {
        /// <summary>
        /// 复制或粘贴视图过滤器样式
        /// </summary>
        CopyViewFilterSet
    }
}
