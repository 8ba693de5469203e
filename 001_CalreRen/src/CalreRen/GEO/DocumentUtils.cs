using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
    /// <summary>
    /// 当前文档
    /// </summary>
    public static class DocumentUtils
    {
        /// <summary>
        /// 当前正在操作的文档，由命令开始时设置
        /// </summary>
        public static Document CurrenntDocument { get; set; }
    }
}
