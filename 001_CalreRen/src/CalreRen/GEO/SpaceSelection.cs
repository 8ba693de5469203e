/*
 * Collects document elements lying inside a square prism built around a point. GetElementsByCuboid
 * extrudes a square of half-width range along a direction, then chains optional exclusion, class
 * and category filters, an axis-aligned bounding-box filter and an exact solid-intersection filter
 * on one collector. The class holds no state, and its constructor does nothing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreRen.GEO
{
	public class SpaceSelection
    {
        /// <summary>
        /// 按长方体区域选择元素
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="ptCenter"></param>
        /// <param name="range"></param>
        /// <param name="height"></param>
        /// <param name="extruDir"></param>
        /// <param name="catList"></param>
        /// <param name="excludeId"></param>
        /// <returns></returns>
        public static IList<Element> GetElementsByCuboid(Document doc, XYZ ptCenter, double range, double height, XYZ extruDir, List<BuiltInCategory> catList, System.Type type = null, ElementId excludeId = null)
        {
            //根据中心点、RANGE、HEIGHT拉伸出一个长方体，对其中的构件做检查
            double ratio = 0.2;

            // The prism starts 0.2·height behind ptCenter along extruDir and runs 1.4·height, so
            // with height 10 it covers from 2 units behind the center to 12 units ahead.
            XYZ dir = extruDir.Normalize();
            Plane plane = Plane.CreateByNormalAndOrigin(dir, ptCenter - dir * height * ratio);
            XYZ origin = plane.Origin;
            double length = height * (1 + 2 * ratio);

            // Corners sit at ±range along the plane's X and Y axes, giving a square of side
            // 2·range centred on the origin; range 5 gives 10 by 10.
            XYZ t1 = origin + (plane.XVec + plane.YVec) * range;
            XYZ t2 = origin + (plane.XVec - plane.YVec) * range;
            XYZ t3 = origin - (plane.XVec + plane.YVec) * range;
            XYZ t4 = origin - (plane.XVec - plane.YVec) * range;

            Line l1 = Line.CreateBound(t1, t2);
            Line l2 = Line.CreateBound(t2, t3);
            Line l3 = Line.CreateBound(t3, t4);
            Line l4 = Line.CreateBound(t4, t1);

            CurveArray ca = new CurveArray();
            ca.Append(l1);
            ca.Append(l2);
            ca.Append(l3);
            ca.Append(l4);
            CurveLoop cl = new CurveLoop();
            cl.Append(l1);
            cl.Append(l2);
            cl.Append(l3);
            cl.Append(l4);
            List<CurveLoop> clList = new List<CurveLoop>();
            clList.Add(cl);
            Solid gridsCv = GeometryCreationUtilities.CreateExtrusionGeometry(clList, plane.Normal, length);

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ElementIntersectsSolidFilter intersectsSolidFilter = new ElementIntersectsSolidFilter(gridsCv);

            XYZ extrusion = plane.Normal * length;
            // The axis-aligned outline encloses all eight prism corners, so the bounding-box
            // filter passes everything the rotated prism can touch, and the solid filter then
            // decides exactly.
            Outline outline = new Outline(t1, t1);
            outline.AddPoint(t2);
            outline.AddPoint(t3);
            outline.AddPoint(t4);
            outline.AddPoint(t1 + extrusion);
            outline.AddPoint(t2 + extrusion);
            outline.AddPoint(t3 + extrusion);
            outline.AddPoint(t4 + extrusion);

            // Each WherePasses narrows the same collector, so all filters combine with AND; only
            // the category list combines with OR.
            if (excludeId != null)
            {
                List<ElementId> excludeIds = new List<ElementId>();
                excludeIds.Add(excludeId);
                collector.Excluding(excludeIds);
            }

            if (type != null)
            {
                ElementFilter classFilter = new ElementClassFilter(type);
                collector.WherePasses(classFilter);
            }

            IList<ElementFilter> filterList = new List<ElementFilter>();
            // A null or empty category list applies no category restriction.
            if (catList != null && catList.Count > 0)
            {
                foreach (var cat in catList)
                {
                    ElementFilter filterTmp = new ElementCategoryFilter(cat);
                    filterList.Add(filterTmp);
                }
                LogicalOrFilter filterType = new LogicalOrFilter(filterList);
                collector.WherePasses(filterType);
            }

            BoundingBoxIntersectsFilter boundingBoxIntersectsFilter = new BoundingBoxIntersectsFilter(outline);
            collector.WherePasses(boundingBoxIntersectsFilter);
            collector.WherePasses(intersectsSolidFilter);

            return collector.ToElements();
        }

        /// <summary>
        /// 空类型
        /// </summary>
		public SpaceSelection() { }
    }
}
