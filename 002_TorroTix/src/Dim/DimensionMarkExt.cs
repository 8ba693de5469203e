/*
 * Tells whether a dimension shows in its own view; a dimension with no owning view counts as not
 * visible.
 */
using Autodesk.Revit.DB;

namespace Dim
{
    public static class DimensionMarkExt
    {
        /// <summary>
        ///     标注是否在其视图中可见
        /// </summary>
        public static bool IsDimMarkVisible(this Dimension dim)
        {
            var view = dim.View;
            return view != null && !dim.IsHidden(view);
        }
    }
}
