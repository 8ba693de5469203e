/*
 * Extends View with queries on its dimensions and its axes. The dimensions in a view are collected
 * and their view bounding boxes are merged into one box. The corner and the size of that box are
 * then read from it, and CreateTransform builds a transform from the view's origin and directions.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace BRIRODORRevit
{
    /// <summary>
    /// 视图的尺寸标注、图幅（尺寸标注所占范围）与视图坐标系
    /// </summary>
    public static class ViewSheetExtend
    {
        /// <summary>
        /// 获取视图中的所有尺寸标注
        /// </summary>
        public static IEnumerable<Dimension> GetDimensions(this View view)
        {
            // Passing the view id limits the collector to elements visible in that view rather
            // than the whole document.
            return new FilteredElementCollector(view.Document, view.Id).OfClass(typeof(Dimension)).Cast<Dimension>();
        }

        /// <summary>
        /// 图幅范围：视图中所有尺寸标注的外接框
        /// </summary>
        public static BoundingBoxXYZ GetSheetFlyBox(this View view)
        {
            // Stays null when the view has no dimensions or none has a box here; GetSheetFlyMinPt
            // and GetSheetSize need a non-null box.
            BoundingBoxXYZ result = null;
            foreach (Dimension dim in view.GetDimensions())
            {
                BoundingBoxXYZ box = dim.get_BoundingBox(view);
                if (box == null)
                    continue;
                if (result == null)
                {
                    result = new BoundingBoxXYZ() { Min = box.Min, Max = box.Max };
                    continue;
                }
                // Each later box widens the result per axis: (0,0)-(2,1) and (1,-1)-(3,2) merge to
                // (0,-1)-(3,2).
                result.Min = new XYZ(System.Math.Min(result.Min.X, box.Min.X), System.Math.Min(result.Min.Y, box.Min.Y), System.Math.Min(result.Min.Z, box.Min.Z));
                result.Max = new XYZ(System.Math.Max(result.Max.X, box.Max.X), System.Math.Max(result.Max.Y, box.Max.Y), System.Math.Max(result.Max.Z, box.Max.Z));
            }
            return result;
        }

        /// <summary>
        /// 图幅左下角点
        /// </summary>
        public static XYZ GetSheetFlyMinPt(this View view)
        {
            return view.GetSheetFlyBox().Min;
        }

        /// <summary>
        /// 图幅大小：X为宽，Y为高
        /// </summary>
        public static XYZ GetSheetSize(this View view)
        {
            // For the merged box above this gives width 3 and height 3.
            BoundingBoxXYZ box = view.GetSheetFlyBox();
            return box.Max - box.Min;
        }

        /// <summary>
        /// 视图坐标系：原点为视图原点，X向右，Y向上，Z为视线方向
        /// </summary>
        public static Transform CreateTransform(this View view)
        {
            Transform transform = Transform.Identity;
            transform.Origin = view.Origin;
            transform.BasisX = view.RightDirection;
            transform.BasisY = view.UpDirection;
            transform.BasisZ = view.ViewDirection;
            return transform;
        }
    }
}
