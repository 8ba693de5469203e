using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace NetHeightAnalysis
{
    /// <summary>
    /// The clear-height analysis of one element, and the box and geometry helpers the floor form
    /// uses. Heights in the result are metres; Revit's internal unit is the foot.
    /// </summary>
    public static class NetHeightExtensions
    {
        /// <summary>
        /// Analyses one element against the level: its clear height is the gap from the level up to
        /// its underside. A floor keeps its own group and records its height there. Any other
        /// element whose clear height is below the required height (metres) joins the group of the
        /// first floor whose plan overlaps it, with the height it would have to move up.
        /// </summary>
        public static void SingleWorkBounsAnalysisData(this Element ele, Dictionary<ElementId, List<EleInfo>> map, Level level, View3D view, List<Element> families, double useHeight)
        {
            BoundingBoxXYZ box = ele.get_BoundingBox(view);
            if (box == null || level == null)
                return;
            double clearHeight = Math.Round((box.Min.Z - level.ProjectElevation) * 0.3048, 3);
            double moveHeight = Math.Max(0, Math.Round(useHeight - clearHeight, 3));
            string gridName = NearestGridName(ele.Document, box);
            if (ele is Floor)
            {
                List<EleInfo> group;
                if (!map.TryGetValue(ele.Id, out group))
                {
                    group = new List<EleInfo>();
                    map[ele.Id] = group;
                }
                EleInfo self = group.FirstOrDefault(i => i.Id == ele.Id);
                if (self == null)
                {
                    self = new EleInfo() { Id = ele.Id, Name = ele.Name, CateId = ele.Category.Id.IntegerValue };
                    group.Insert(0, self);
                }
                self.Ele = ele;
                self.EleTransform = Transform.Identity;
                self.EleHeight = clearHeight;
                self.MoveHeight = moveHeight;
                self.EleGrid = gridName;
                return;
            }
            if (clearHeight >= useHeight)
                return;
            Outline plan = box.GetUpOutline();
            foreach (KeyValuePair<ElementId, List<EleInfo>> kv in map)
            {
                Element floor = ele.Document.GetElement(kv.Key);
                BoundingBoxXYZ floorBox = floor == null ? null : floor.get_BoundingBox(view);
                if (floorBox == null || !Overlaps(floorBox.GetUpOutline(), plan))
                    continue;
                if (kv.Value.Any(i => i.Id == ele.Id))
                    return;
                kv.Value.Add(new EleInfo(ele, Transform.Identity, clearHeight, moveHeight, gridName) { Id = ele.Id, Name = ele.Name, CateId = ele.Category.Id.IntegerValue });
                return;
            }
        }

        /// <summary>
        /// The top face of the box as an outline: the plan rectangle at the box's top.
        /// </summary>
        public static Outline GetUpOutline(this BoundingBoxXYZ box)
        {
            return new Outline(new XYZ(box.Min.X, box.Min.Y, box.Max.Z), box.Max);
        }

        /// <summary>
        /// The height of the element's top in project coordinates.
        /// </summary>
        public static double ProjectTopZPosition(this Element ele)
        {
            BoundingBoxXYZ box = ele.get_BoundingBox(null);
            return box == null ? 0 : box.Max.Z;
        }

        /// <summary>
        /// The geometry moved by the transform (a linked element's geometry into host coordinates).
        /// </summary>
        public static GeometryElement CryTrans(this GeometryElement geometry, Transform transform)
        {
            return geometry.GetTransformed(transform);
        }

        private static bool Overlaps(Outline a, Outline b)
        {
            return a.MinimumPoint.X <= b.MaximumPoint.X && b.MinimumPoint.X <= a.MaximumPoint.X
                && a.MinimumPoint.Y <= b.MaximumPoint.Y && b.MinimumPoint.Y <= a.MaximumPoint.Y;
        }

        /// <summary>
        /// The name of the grid line nearest the box's centre in plan, or "" when there is none.
        /// </summary>
        private static string NearestGridName(Document doc, BoundingBoxXYZ box)
        {
            XYZ centre = new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, 0);
            Autodesk.Revit.DB.Grid nearest = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Grid))
                .Cast<Autodesk.Revit.DB.Grid>().Where(g => g.Curve != null)
                .OrderBy(g =>
                {
                    XYZ p = g.Curve.Project(new XYZ(centre.X, centre.Y, g.Curve.GetEndPoint(0).Z)).XYZPoint;
                    return new XYZ(p.X - centre.X, p.Y - centre.Y, 0).GetLength();
                })
                .FirstOrDefault();
            return nearest == null ? "" : nearest.Name;
        }
    }
}
