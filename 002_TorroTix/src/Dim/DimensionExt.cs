/*
 * Extension methods that read, filter and rebuild Revit dimensions. NodePts turns a dimension's
 * segments into ordered points along its line, and LocationLine, MergeCollinearDims and IsParent
 * build on those points. References are filtered in two ways: by index lists, as RemoveRepeatRefs
 * feeds RemoveDimension, or by geometry checks in GetReferencesExt and GetRefersExt.
 * CleanRepeatRefs and MergeCollinearDims call Document.Create.NewDimension. They add new
 * dimensions and leave the source ones in place, so the caller must hold an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using DocGarvotia;
using BRIRODORRevit;
using NorviRen;
namespace Dim
{
    /// <summary>
    /// 创建标注的时候会偶尔报错
    /// https://forums.autodesk.com/t5/revit-api-forum/doc-create-newdimension-randomly-throws-exception-quot-one-new/m-p/5616722
    /// </summary>
    public static class DimensionExt
    {
        /// <summary>
        /// 清理 创建新标注时过滤重复Reference获取新的标注
        /// </summary>
        public static ReferenceArray RemoveRepeatRefs(this Dimension dim)
        {
            //标记
            int count = 1;
            //重复的Refer序列
            List<int> removeIndex = new List<int>();
            // Segment i lies between references i and i+1, so count is i+1, and a segment shorter
            // than UnitExt.ToFeet(1) marks its far-end reference for removal. For example, if only
            // the first and third of three segments are below the threshold, removeIndex is [1, 3]
            // and references 0 and 2 remain. A null segment Value compares false and is kept.
            for (int i = 0; i < dim.Segments.Size; i++)
            {
                var segment = dim.Segments.get_Item(i);
                if (segment.Value < UnitExt.ToFeet(1))
                {
                    removeIndex.Add(count);
                }
                count++;
            }
            return dim.RemoveDimension(removeIndex);
        }

        /// <summary>
        /// 获取标注中位置不重合的 Reference
        /// </summary>
        public static ReferenceArray GetEndRefers(this Dimension dim)
        {
            ReferenceArray newRefers = new ReferenceArray();
            var originRefers = new ReferenceArray();

            List<XYZ> pts = new List<XYZ>();
            List<XYZ> addedPts = new List<XYZ>();
            // Only every second reference (indices 0, 2, 4, ...) is read, so with five references
            // the candidates are 0, 2 and 4.
            for (int i = 0; i < dim.References.Size; i += 2)
            {
                originRefers.Append(dim.References.get_Item(i));
                pts.Add(dim.References.get_Item(i).GlobalPoint);
            }

            for (var i = 0; i < pts.Count; i++)
            {
                // A candidate whose GlobalPoint lies within UnitExt.ToFeet(1) of a point already
                // kept is skipped. The first reference at each position wins, and the original
                // order is preserved.
                if (addedPts.Any(x => x.DistanceTo(pts[i]) < UnitExt.ToFeet(1)))
                {
                    continue;
                }
                addedPts.Add(pts[i]);
                newRefers.Append(originRefers.get_Item(i));
            }

            return newRefers;
        }

        /// <summary>
        /// 清理隐藏了的全局点位 标注
        /// </summary>
        public static Dimension CleanRepeatRefs(this Dimension dim)
        {
            // The filtered references go onto the old dimension's line in the old view. The old
            // dimension is not deleted here.
            var list = dim.RemoveRepeatRefs();
            var line = (dim.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;

            if (line.IsBound)
            {
                var note = dim.Document.Create.NewDimension(dim.View, line, list);
                return note;
            }

            else
            {
                var note = dim.Document.Create.NewDimension(dim.View, line, list);
                return note;
            }
        }

        /// <summary>
        /// Copies references in their original order, except those whose index appears in
        /// removeIndex. An index that is out of range or listed twice has no further effect.
        /// </summary>
        public static ReferenceArray RemoveDimension(this Dimension dim, List<int> removeIndex)
        {
            ReferenceArray oldRefes = dim.References;
            ReferenceArray res = new ReferenceArray();
            //筛选
            for (int i = 0; i < oldRefes.Size; i++)
            {
                var refer = dim.References.get_Item(i);
                if (!removeIndex.Contains(i))
                {
                    res.Append(refer);
                }
            }
            return res;
        }

        /// <summary>
        /// Scans singleRoomDims for the first dimension collinear with dim within dis_mm. Entries
        /// whose location is not a Line are skipped.
        /// </summary>
        public static bool IsExist(List<Dimension> singleRoomDims, Dimension dim, double dis_mm = 1500)
        {
            var location = (dim.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;
            for (var i = 0; i < singleRoomDims.Count; i++)
            {
                var cur = singleRoomDims[i];
                Autodesk.Revit.DB.Line curline = (cur.Location as LocationCurve).Curve as Autodesk.Revit.DB.Line;
                if (curline == null)
                {
                    continue;
                }
                if (location.IsAlmostCollinear(curline, dis_mm))
                {
                    // If dim has fewer non-point references than the match, it replaces the match
                    // in the caller's list and the method returns false, so the list changes in
                    // place. Otherwise true means an equal or richer dimension already exists.
                    if (dim.GetReferencesExt().Size < cur.GetReferencesExt().Size)
                    {
                        singleRoomDims[i] = dim;
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取dim的RefernceExt 屏蔽重复的值
        /// </summary>
        public static ReferenceArray GetReferencesExt(this Dimension dim)
        {
            ReferenceArray res = new ReferenceArray();
            for (var i = 0; i < dim.References.Size; i++)
            {
                var iRefer = dim.References.get_Item(i);
                var iElement = dim.Document.GetElement(iRefer);
                var iGeoObject = iElement.GetGeometryObjectFromReference(iRefer);
                // References that resolve to a Point geometry object are left out. All others keep
                // their order.
                if (iGeoObject is Autodesk.Revit.DB.Point)
                {
                    continue;
                }
                res.Append(iRefer);
            }

            return res;
        }

        /// <summary>
        ///  获取Dim的节点坐标
        /// </summary>
        public static List<XYZ> NodePts(this Dimension dim)
        {
            var ptLst = new List<XYZ>();
            // A curve that is not a Line yields an empty list. Otherwise the points come out in
            // order along the line.
            var line = dim.Curve as Autodesk.Revit.DB.Line;
            if (line == null)
            {
                return ptLst;
            }
            var dir = line.Direction;

            // A single-value dimension has no segments, so its two ends are Origin plus and minus
            // half its Value along the line direction. A null Value gives two equal points at
            // Origin.
            if (dim.Segments.Size == 0)
            {
                var half = dim.Value.GetValueOrDefault() / 2.0;
                ptLst.Add(dim.Origin - dir * half);
                ptLst.Add(dim.Origin + dir * half);
            }

            // Each segment adds its start point, and the last segment also adds its end. For
            // example, origins at 1 and 3 along the direction, each with value 2, give points 0, 2
            // and 4.
            for (var i = 0; i < dim.Segments.Size; i++)
            {
                var seg = dim.Segments.get_Item(i);
                var half = seg.Value.GetValueOrDefault() / 2.0;
                ptLst.Add(seg.Origin - dir * half);
                if (i == dim.Segments.Size - 1)
                {
                    ptLst.Add(seg.Origin + dir * half);
                }
            }
            //有的标注不对，末端两个点重复，去掉
           ptLst = ptLst.Last().DistanceTo(ptLst[ptLst.Count - 2]) == 0 ? ptLst.Take(ptLst.Count - 1).ToList() : ptLst;
          // The trailing-duplicate check runs a second time, guarded by Count > 1, so up to two
          // exactly coincident end points are dropped. A zero-length single-value dimension ends
          // up as one point.
          ptLst=  ptLst.Count > 1 && ptLst.Last().DistanceTo(ptLst[ptLst.Count - 2]) == 0 ? ptLst.Take(ptLst.Count - 1).ToList() : ptLst;
            return ptLst;
        }
        public static void RemoveInvalid(this List<Dimension> dims)
        {
            // Walking from the end keeps RemoveAt from shifting the items still to be checked.
            for (var i = dims.Count - 1; i >= 0; i--)
                if (dims[i].IsInvalidDim())
                    dims.RemoveAt(i);
          

        }
        public static Autodesk.Revit.DB.Line LocationLine(this Dimension dim)
        {
            var pts = dim.NodePts();
            // Any failure returns null, including pts.First() on an empty list or ends too close
            // together for CreateBound, so callers must check the result.
            try
            {
                return Autodesk.Revit.DB.Line.CreateBound(pts.First(), pts.Last());
            }
            catch (Exception ex)
            {

            }
            return null;
        }

        /// <summary>
        /// 合并标注
        /// </summary>
        public static List<Dimension> Merge(List<Dimension> source)
        {
            List<Dimension> newDims = new List<Dimension>();
            return newDims;
        }
        public static List<Dimension> MergeCollinearDims(List<Dimension> dims, IEqualityComparer<Dimension> equalityComparer = null)
        {
            List<Dimension> result = new List<Dimension>();
            // Null entries are dropped. With a null comparer, GroupBy uses default equality and
            // each dimension forms its own group. With a constant-hash comparer such as
            // CollinearEqualityComparer, each dimension is tested by Equals against the first
            // member of each group formed so far.
            var groups = dims.Where(x => x != null).GroupBy(x => x, equalityComparer);
            // Empty or all-null input returns an empty list.
            if (!groups.Any())
            {
                return result;
            }
            foreach (var group in groups)
            {
                var refs = new ReferenceArray();
                var source = new List<XYZ>();
                var first = group.FirstOrDefault();
                // A bound line is used only when the first dimension has segments and a visible
                // mark. A single-value first dimension always gets an unbound line.
                bool bound = first.Segments.Size == 0 ? false : first.IsDimMarkVisible();
                foreach (var dim in group)
                {
                    // The group's references are concatenated in group order, and null entries are
                    // skipped.
                    foreach (var refer in dim.References.Cast<Reference>().Where(x => x != null))
                    {
                        refs.Append(refer);
                    }
                    var xyzs = dim.NodePts();
                    for (var i = 0; i < xyzs.Count; i++)
                    {
                        // Node points are flattened to Z = 0, and a point within UnitExt.ToFeet(3)
                        // of one already collected is merged into it. The source list therefore
                        // keeps insertion order rather than order along the line.
                        if (!source.Any(x => x.DistanceTo(BrirodorXYZExtend.NewZ(xyzs[i], 0)) < UnitExt.ToFeet(3)))
                        {
                            source.Add(BrirodorXYZExtend.NewZ(xyzs[i], 0));
                        }
                    }
                }

                Autodesk.Revit.DB.Line line = null;
                // The bound line runs from the first collected point to the last. The unbound line
                // passes through the first point with direction last minus first.
                if (bound)
                {
                    line = Autodesk.Revit.DB.Line.CreateBound(source.FirstOrDefault(), source.LastOrDefault());
                }

                else
                {
                    line = Autodesk.Revit.DB.Line.CreateUnbound(source.FirstOrDefault(), source.LastOrDefault() - source.FirstOrDefault());
                }
                try
                {
                    result.Add(first.Document.Create.NewDimension(first.View, line, refs));
                }
                catch (Exception e)
                {
                    // If the merged dimension fails, each member's own references are re-created
                    // on the first member's LocationLine. Each failure at this stage is logged and
                    // skipped, so result may hold fewer dimensions than the group.
                    foreach (var d in group)
                    {
                        try { result.Add(group.First().Document.Create.NewDimension(group.First().View, group.First().LocationLine(), d.References)); }
                        catch (Exception f) { LogWriter.AppendToLog("MergeDim" + f.Message + f.StackTrace); };
                    }
                }
            }
            return result;


        }


        public static ReferenceArray GetRefersExt(this Dimension dim)
        {
            ReferenceArray res = new ReferenceArray();
            for (var i = 0; i < dim.References.Size; i++)
            {
                var iRefer = dim.References.get_Item(i);
                var iElement = dim.Document.GetElement(iRefer);
                var iGeoObject = iElement.GetGeometryObjectFromReference(iRefer);
                // Unlike GetReferencesExt, this method also leaves out references whose element is
                // a DetailLine.
                if (iElement is DetailLine || iGeoObject is Autodesk.Revit.DB.Point) continue;
                res.Append(iRefer);
            }

            return res;
        }

        /// <summary>
        ///     判断是否是 单段 距离标注
        /// </summary>
        public static bool IsInvalidDim(this Dimension dim)
        {
            var isMarkVisible = dim.IsDimMarkVisible();
            // Returns true only for a single-value dimension with a visible mark and a Value under
            // 3 in internal length units. A null Value makes the comparison false.
            return dim.Segments.Size == 0 && isMarkVisible && dim.Value < 3;
        }

        
          public static bool IsParent(this Dimension parent, Dimension child)
            {
                var parentLine = parent.LocationLine();
                try
                {
                    var referList = parent.NodePts();
                    var childLine = child.LocationLine();
                    if (childLine == null)
                    {
                        return false;
                    }

                // Both ends of the child's line are projected onto the parent's line with
                // XYZExt.ProjectTounboundLine. The child counts as contained when any projection
                // lies within UnitExt.ToFeet(5) of a parent node point.
                var referPts = childLine.Pts().Select(x => XYZExt.ProjectTounboundLine(x,parentLine)).ToList();

                return referPts.Any(x => referList.Any(y => BrirodorDoubleExtend.IsEqual(x.DistanceTo(y), 0, UnitExt.ToFeet(5))));

            }
            catch (Exception)
                {

                    // Any exception thrown inside the check is treated as not a parent.
                    return false;
            }
        }
    }
}
