namespace CopyViewFilterStyle
{
    /// <summary>
    /// 界面文字
    /// </summary>
    public class Lan
    {
        public static Lan Instance { get; } = new Lan();

        /// <summary>
        /// 树节点路径分隔符
        /// </summary>
        public string GetPath => "\\";

        /// <summary>
        /// 过滤器名称后的分类
        /// </summary>
        public string GetClassification => "[过滤器]";
    }
}
