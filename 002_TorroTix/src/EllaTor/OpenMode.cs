namespace EllaTor
{
    /// <summary>
    /// 开启方式
    /// </summary>
    public enum OpenMode
    {
    }
}
