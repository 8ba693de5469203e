namespace BatchThinBody
{
    /// <summary>
    /// 外部事件要执行的操作。ThinbodyData 保存一个值；现有代码未用到任何取值。
    /// </summary>
    public enum ExecuteTransaction
    {
    }
}
