using Autodesk.Revit.DB;
using Dim;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
#if RVT2020 || RVT2021 || RVT2022 || RVT2023 || RVT2024
using Autodesk.Revit.DB.Structure;
#endif

namespace Dim
{
    public static partial class DocExt
    {
        /// <summary>
        ///     获得图元 filter和实体交集的图元数组（包含链接文档）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> GetAllElesBySolid<T>(this Document curDoc, ElementFilter filter, Solid solid = null) where T : Element
        {
            var eles = GetElesFromLinkedDocBySolid<T>(curDoc, filter, solid);
            eles.AddRange(curDoc.GetEleBySolidInCurDoc(filter, solid).OfType<T>());
            return eles;
        }

        /// <summary>
        ///     获取CurDoc 与other Doc 图元与实体相交的元素
        /// </summary>
        /// <remarks>会产生的性能损耗 不要使用不带Solid 且不带filter过滤的 ##收集链接图元并获得相交图元</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> GetElesFromLinkedDocBySolid<T>(this Document curDoc, ElementFilter filter = null, Solid solid = null) where T : Element
        {
            var eles = new List<T>();
            var linkedInstances = new FilteredElementCollector(curDoc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().ToList();
            foreach (var linkedIns in linkedInstances)
            {
                try
                {
                    var linkedDoc = linkedIns.GetLinkDocument();
                    if (linkedDoc == null)
                    {
                        continue;
                    }
                    var collector = new FilteredElementCollector(linkedDoc).WhereElementIsNotElementType().WherePasses(filter);
                    if (solid != null)
                    {
                        //求逆矩阵
                        Transform transform = linkedIns.GetTotalTransform().Inverse;
                        Solid solidInLinckedDoc = SolidUtils.CreateTransformed(solid, transform);
                        collector = collector.WherePasses(new ElementIntersectsSolidFilter(solidInLinckedDoc));
                    }

                    eles.AddRange(collector.OfType<T>());
                }
                catch (Exception e)
                {
                    BrirodorMessageShow.Show(e, "查询其他链接文档中的图元失败", true);
                }
            }
            return eles;
        }

        /// <summary>
        ///     获取当前文档中与实体相交的图元
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Element> GetEleBySolidInCurDoc(this Document doc, ElementFilter filter, Solid solid = null)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(filter);
            if (solid == null)
            {
                return collector.ToList();
            }

            //获取可以传入过滤器的BoundBox
            BoundingBoxXYZ box = solid.GetBoundingBox();
            Outline outLine = GetOutLineFromBoundingBox(box);
            BoundingBoxIntersectsFilter bbFilter = new BoundingBoxIntersectsFilter(outLine);
            BoundingBoxIsInsideFilter insider = new BoundingBoxIsInsideFilter(outLine);
            LogicalOrFilter boxFilter = new LogicalOrFilter(bbFilter, insider);
            ElementIntersectsSolidFilter solidFilter = new ElementIntersectsSolidFilter(solid);

            //对BoundBox进行相交过滤
            return collector.WherePasses(boxFilter).WherePasses(solidFilter).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Outline GetOutLineFromBoundingBox(BoundingBoxXYZ box)
        {
            XYZ curMax = box.Max;
            XYZ curMin = box.Min;

            XYZ cornerMaxXMinYMinZ = new XYZ(curMax.X, curMin.Y, curMin.Z);
            XYZ cornerMinXMaxYMinZ = new XYZ(curMin.X, curMax.Y, curMin.Z);
            XYZ cornerMinXMinYMaxZ = new XYZ(curMin.X, curMin.Y, curMax.Z);
            XYZ cornerMaxXMaxYMinZ = new XYZ(curMax.X, curMax.Y, curMin.Z);
            XYZ cornerMaxXMinYMaxZ = new XYZ(curMax.X, curMin.Y, curMax.Z);
            XYZ cornerMinXMaxYMaxZ = new XYZ(curMin.X, curMax.Y, curMax.Z);

            List<XYZ> ptList = new List<XYZ>();

            ptList.Add(curMax);
            ptList.Add(curMin);
            ptList.Add(cornerMaxXMinYMinZ);
            ptList.Add(cornerMinXMaxYMinZ);
            ptList.Add(cornerMinXMinYMaxZ);
            ptList.Add(cornerMaxXMaxYMinZ);
            ptList.Add(cornerMaxXMinYMaxZ);
            ptList.Add(cornerMinXMaxYMaxZ);


            var matrix = box.Transform;
            List<XYZ> newPtList = new List<XYZ>();
            ptList.ForEach(pt => newPtList.Add(matrix.OfPoint(pt)));
            List<double> xlist = newPtList.Select(x => x.X).ToList();
            List<double> ylist = newPtList.Select(x => x.Y).ToList();
            List<double> zlist = newPtList.Select(x => x.Z).ToList();

            XYZ max = new XYZ(xlist.Max(), ylist.Max(), zlist.Max());
            XYZ min = new XYZ(xlist.Min(), ylist.Min(), zlist.Min());

            bool setMinMax = box.Max != null && box.Min != null;
            Outline outLine = setMinMax ? new Outline(min, max) : new Outline(XYZ.Zero, 100 * XYZ.BasisZ);
            return outLine;
        }
    }
}
