namespace TorroTix
{
    /// <summary>
    /// 导出图纸时的路径映射：Local 为本机上的文件路径。
    /// </summary>
    public enum FilePathMapType
    {
        Local
    }
}
