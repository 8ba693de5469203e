using Autodesk.Revit.DB;

namespace MepLineTag
{
    /// <summary>
    /// 标记扩展方法
    /// </summary>
    public static class IndependentTagMethods
    {
        /// <summary>Switches the tag's leader on when it has none, off when it has one.</summary>
        public static void TogglLeader(this IndependentTag tag)
        {
            tag.HasLeader = !tag.HasLeader;
        }
    }
}
