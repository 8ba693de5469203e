namespace TorroTix
{
    /// <summary>
    /// 链接图纸中的一个块参照（放置族实例的来源）。
    /// </summary>
    public class CADBlockEntity
    {
    }
}
