using Autodesk.Revit.DB;

namespace KMAPPMaster
{
    /// <summary>
    /// 图元扩展
    /// </summary>
    public static class ElementExtension
    {
        /// <summary>
        /// 图元可标注：有模型类别，且在项目中（不在链接或族中）
        /// </summary>
        public static bool CanAnnotation(this Element elem)
        {
            return elem.Category != null && elem.Category.CategoryType == CategoryType.Model && !elem.Document.IsFamilyDocument && !elem.Document.IsLinked;
        }
    }
}
