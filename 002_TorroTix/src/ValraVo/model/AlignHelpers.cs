/*
 * Supporting types for the alignment. They fetch a door or window's first sub-component, find the
 * nearest plan bounding-box edge to a text note, and record whether the user picks the moving
 * element or the whole selection moves. Small list and error-message helpers round them out.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ValraVo
{
    /// <summary>
    /// 门窗：取门窗内嵌的族（中线优先时移动的是它）
    /// </summary>
    public class DoorWindowClass
    {
        public static Element GetChildElement(ElementId id, Document document)
        {
            Element element = document.GetElement(id);
            // A family instance with sub-components yields its first one. Anything else, including
            // an instance with none, comes back as the element itself, and an id missing from the
            // document gives null.
            if (element is FamilyInstance familyInstance)
            {
                ElementId childId = familyInstance.GetSubComponentIds().FirstOrDefault();
                if (childId != null)
                {
                    return document.GetElement(childId);
                }
            }
            return element;
        }
    }

    /// <summary>
    /// 点与距离
    /// </summary>
    public class XYZDisCom
    {
        public XYZ XYZ { get; set; }

        public double Distance { get; set; }
    }

    /// <summary>
    /// 天花板（楼板）文字：文字到最近的天花板或楼板边界的投影
    /// </summary>
    public class FloorCeilingClass
    {
        /// <summary>
        /// 天花板文字的id
        /// </summary>
        public static ElementId TextId { get; set; }

        /// <summary>
        /// 文字点到各元件平面范围边界的最近投影：XYZ为文字点到投影点的向量
        /// </summary>
        public static XYZDisCom GetProjResult(TextNote textNote, List<ElementId> elementIds, Document document)
        {
            // Each element's box gives four candidate points, and the nearest over all of them
            // wins. The result is null when the list is empty or no element has a bounding box.
            XYZ point = textNote.Coord;
            XYZDisCom result = null;
            foreach (ElementId id in elementIds)
            {
                BoundingBoxXYZ box = document.GetElement(id).get_BoundingBox(null);
                if (box == null)
                {
                    continue;
                }
                foreach (XYZ projection in EdgeProjections(point, box))
                {
                    double distance = point.DistanceTo(projection);
                    // Strict less-than keeps the first of equally near candidates.
                    if (result == null || distance < result.Distance)
                    {
                        // XYZ holds the offset from the text to the edge, not the edge point
                        // itself; adding it to the text point gives the edge point.
                        result = new XYZDisCom { XYZ = projection - point, Distance = distance };
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Clamps the point into the box in plan, then places it on each side. Example: box X
        /// 0..10, Y 0..4, point (3,9) give candidates (0,4), (10,4), (3,0) and (3,4). The last, 5
        /// away, is nearest. Z stays at the point's Z, so distances are measured in plan.
        /// </summary>
        private static IEnumerable<XYZ> EdgeProjections(XYZ point, BoundingBoxXYZ box)
        {
            double x = System.Math.Min(System.Math.Max(point.X, box.Min.X), box.Max.X);
            double y = System.Math.Min(System.Math.Max(point.Y, box.Min.Y), box.Max.Y);
            yield return new XYZ(box.Min.X, y, point.Z);
            yield return new XYZ(box.Max.X, y, point.Z);
            yield return new XYZ(x, box.Min.Y, point.Z);
            yield return new XYZ(x, box.Max.Y, point.Z);
        }
    }

    /// <summary>
    /// 选择移动的元件：选中多个元件时由用户点选移动的一个（模式1），只有一个时整体移动（模式2）
    /// </summary>
    public class SelectMoveElement
    {
        private UIApplication app;
        private AlignType alignType;
        private bool isDoorWindow;
        private Align align;

        public SelectMoveElement(UIApplication app, AlignType alignType, bool isDoorWindow, Align align)
        {
            this.app = app;
            this.alignType = alignType;
            this.isDoorWindow = isDoorWindow;
            this.align = align;
        }

        public int SelectMode { get; private set; }

        public void MakshiftSelect()
        {
            // More than one element in the shared state gives mode 1, where the user picks which
            // element moves; one element or none gives mode 2.
            SelectMode = AlignClass.GetStatus().elementids.Count > 1 ? 1 : 2;
        }
    }

    /// <summary>
    /// 列表操作
    /// </summary>
    public class ArrayOperation<T>
    {
        public static void RemoveAt(ref List<T> list, int index)
        {
            list.RemoveAt(index);
        }
    }

    /// <summary>
    /// 输入错误的提示
    /// </summary>
    public class ErrorUtils
    {
        public static void ErrorMessage()
        {
            TaskDialog.Show("错误", "输入的数值有误，请重新输入");
        }
    }
}
