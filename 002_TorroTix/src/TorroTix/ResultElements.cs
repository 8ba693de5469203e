namespace TorroTix
{
    /// <summary>
    /// 模型检查的结果（检查结果窗体显示的元素）。
    /// </summary>
    public class ResultElements
    {
    }
}
