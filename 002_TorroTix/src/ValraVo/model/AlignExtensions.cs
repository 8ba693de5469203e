/*
 * Provides single-element versions of Align's horizontal, vertical and distance moves, each moved
 * through Align.Move in its own transaction. It also selects an element from its id text and maps
 * a model point to a pixel in a view window.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ValraVo
{
    /// <summary>
    /// 单个元件的锚点对齐、选中移动的元件、模型点到屏幕点
    /// </summary>
    public static class AlignExtensions
    {
        public static void MoveElementHorizontal(this Element element, XYZ anchor, XYZ target, Align align)
        {
            Align.Move(element.Document, new List<ElementId> { element.Id }, new XYZ(0, target.Y - anchor.Y, 0));
        }

        public static void MoveElementVertical(this Element element, XYZ anchor, XYZ target, Align align)
        {
            Align.Move(element.Document, new List<ElementId> { element.Id }, new XYZ(target.X - anchor.X, 0, 0));
        }

        public static void MoveElementDistance(this Element element, double distance, Align align)
        {
            // The vector comes from the given Align's anchor pair, so that Align's movePoints has
            // to hold two points.
            Align.Move(element.Document, new List<ElementId> { element.Id }, align.DistanceVector(distance));
        }

        /// <summary>
        /// 选中要移动的元件（按id）
        /// </summary>
        public static void FocusMoveElements(this Location location, string id)
        {
            // int.Parse throws on text that is not an integer. The current selection is replaced
            // by that one element.
            UIData.App.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { new ElementId(int.Parse(id)) });
        }

        /// <summary>
        /// 模型点在视图窗口中的屏幕坐标（像素）
        /// </summary>
        public static XYZ ConvertFromProjectPointsToScreenPoints(this UIView uiView, XYZ point)
        {
            Rectangle rect = uiView.GetWindowRectangle();
            IList<XYZ> corners = uiView.GetZoomCorners();
            double minX = corners.Min(p => p.X), maxX = corners.Max(p => p.X);
            double minY = corners.Min(p => p.Y), maxY = corners.Max(p => p.Y);
            // A linear map from the zoomed model rectangle to the window rectangle. Example: zoom
            // X 0..100, window Left 200 and Right 600, point X 25 → 200 + 0.25·400 = 300.
            double x = rect.Left + (point.X - minX) / (maxX - minX) * (rect.Right - rect.Left);
            // Y is flipped because screen rows grow downward: a point at maxY maps to rect.Top,
            // and a point at minY maps to rect.Bottom.
            double y = rect.Top + (maxY - point.Y) / (maxY - minY) * (rect.Bottom - rect.Top);
            return new XYZ(x, y, 0);
        }
    }
}
