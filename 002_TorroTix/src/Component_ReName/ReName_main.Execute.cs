/*
 * Runs the naming command. Execute shows FormReName and, on OK, passes the filled FormDatas to
 * ReName, which opens one transaction and writes a name into the Mark of each element of each
 * checked kind. GetName builds that name from the level, the axis number and the type name, as the
 * kind's rule says. GetAxisNumber finds the axis number from the straight grids, which are
 * gathered once per run. processIsStart is set for the run and cleared in finally, so a second
 * call during a run returns Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

namespace Component_ReName
{
    /// <summary>
    /// 构件命名: the form chooses the kinds, their prefixes and suffixes and the naming rule; each
    /// element of a chosen kind gets prefix + the rule's parts joined by "_" + suffix in its "Mark".
    /// The axis number is the nearest cross-axis grid, then the nearest along-axis grid ("3-B").
    /// </summary>
    public partial class ReName_main
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (processIsStart)
            {
                return Result.Cancelled;
            }
            Document doc = commandData.Application.ActiveUIDocument.Document;
            FormDatas datas = new FormDatas();
            using (FormReName form = new FormReName(datas))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return Result.Cancelled;
                }
            }
            processIsStart = true;
            try
            {
                int count = ReName(doc, datas);
                TaskDialog.Show("构件命名", "已命名 " + count + " 个构件");
            }
            finally
            {
                processIsStart = false;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 按规则命名; returns how many elements were named.
        /// </summary>
        public static int ReName(Document doc, FormDatas datas)
        {
            // Each tuple is one kind: Item1 says whether it was checked, Item2 tests its elements,
            // Item3 and Item4 are its prefix and suffix, and Item5 is its rule. Walls, columns,
            // beams and floors use NameTypeArch; the four MEP kinds use NameTypeMep.
            var kinds = new List<Tuple<bool, Func<Element, bool>, string, string, NameRule>>
            {
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsWall, e => e is Wall, datas.WallPrefix, datas.WallSuffix, datas.NameTypeArch),
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsColumn, e => e is FamilyInstance && IsCategory(e, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_Columns), datas.ColumnPrefix, datas.ColumnSuffix, datas.NameTypeArch),
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsBeam, e => e is FamilyInstance && IsCategory(e, BuiltInCategory.OST_StructuralFraming), datas.BeamPrefix, datas.BeamSuffix, datas.NameTypeArch),
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsFloor, e => e is Floor, datas.FloorPrefix, datas.FloorSuffix, datas.NameTypeArch),
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsDuct, e => e is Duct, datas.DuctPrefix, datas.DuctSuffix, datas.NameTypeMep),
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsPipe, e => e is Pipe, datas.PipePrefix, datas.PipeSuffix, datas.NameTypeMep),
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsCableTray, e => e is CableTray, datas.CableTrayPrefix, datas.CableTraySuffix, datas.NameTypeMep),
                Tuple.Create<bool, Func<Element, bool>, string, string, NameRule>(datas.IsConduit, e => e is Conduit, datas.ConduitPrefix, datas.ConduitSuffix, datas.NameTypeMep),
            };
            // Only grids whose curve is a Line are kept, so arc grids never give an axis number
            // and GetAxisNumber can cast each Curve to Line.
            List<Grid> grids = new FilteredElementCollector(doc).OfClass(typeof(Grid)).Cast<Grid>().Where(g => g.Curve is Line).ToList();
            // All non-type elements are collected once, and each checked kind filters this same
            // list.
            List<Element> all = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements().ToList();
            int count = 0;
            // One transaction covers every Mark write; if an exception leaves it uncommitted,
            // disposing it rolls back all writes of the run.
            using (Transaction transaction = new Transaction(doc, "构件命名"))
            {
                transaction.Start();
                foreach (var kind in kinds.Where(k => k.Item1))
                {
                    foreach (Element element in all.Where(kind.Item2))
                    {
                        Parameter mark = element.LookupParameter("Mark");
                        // Elements without a writable Mark parameter are skipped and not counted.
                        if (mark == null || mark.IsReadOnly)
                        {
                            continue;
                        }
                        mark.Set(GetName(doc, element, grids, kind.Item3, kind.Item4, kind.Item5));
                        count++;
                    }
                }
                transaction.Commit();
            }
            return count;
        }

        private static bool IsCategory(Element element, params BuiltInCategory[] categories)
        {
            return element.Category != null && categories.Any(c => element.Category.Id.IntegerValue == (int)c);
        }

        /// <summary>
        /// Example: prefix "KZ", level "1F", axis "3-B", type "C500" and
        /// LevelName_AxisNumber_TypeName give "KZ1F_3-B_C500"; no "_" is placed after the prefix or
        /// before the suffix.
        /// </summary>
        private static string GetName(Document doc, Element element, List<Grid> grids, string prefix, string suffix, NameRule rule)
        {
            // An element whose LevelId names no Level gets an empty level part; a missing type
            // likewise gives an empty type part.
            string level = (doc.GetElement(element.LevelId) as Level)?.Name ?? string.Empty;
            string axis = GetAxisNumber(element, grids);
            string type = doc.GetElement(element.GetTypeId())?.Name ?? string.Empty;
            string[] parts;
            switch (rule)
            {
                case NameRule.LevelName_AxisNumber: parts = new[] { level, axis }; break;
                case NameRule.AxisNumber_TypeName: parts = new[] { axis, type }; break;
                case NameRule.LevelName_AxisNumber_TypeName: parts = new[] { level, axis, type }; break;
                default: parts = new[] { axis }; break;
            }
            // Empty parts are dropped before joining, so a missing level gives "KZ3-B_C500" with
            // no leading "_", and if every part is empty only the prefix and suffix remain.
            return (prefix ?? string.Empty) + string.Join("_", parts.Where(p => p.Length > 0)) + (suffix ?? string.Empty);
        }

        /// <summary>
        /// 轴号: of the grids running along Y and along X, the nearest of each to the element's point.
        /// </summary>
        private static string GetAxisNumber(Element element, List<Grid> grids)
        {
            // A point-located element uses its point and a curve-located one uses the midpoint of
            // its two end points; any other Location gives an empty axis number.
            XYZ point = element.Location is LocationPoint lp ? lp.Point
                : element.Location is LocationCurve lc ? (lc.Curve.GetEndPoint(0) + lc.Curve.GetEndPoint(1)) / 2.0
                : null;
            if (point == null)
            {
                return string.Empty;
            }
            // Z is dropped from the point here and from the grid origin below, so distances are
            // measured in plan.
            point = new XYZ(point.X, point.Y, 0);
            Func<Grid, double> distance = g =>
            {
                Line line = (Line)g.Curve;
                XYZ origin = new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y, 0);
                XYZ v = point - origin;
                // Perpendicular distance to the grid's infinite line: for origin (6,0), direction
                // (0,1) and point (5,12), v is (-1,12), its part along the line is (0,12), and the
                // remainder (-1,0) has length 1.
                return (v - line.Direction * v.DotProduct(line.Direction)).GetLength();
            };
            // Grids steeper than 45° count as running along Y and the rest, ties included, as
            // running along X; each group yields its nearest grid, or null when the group is
            // empty.
            Grid alongY = grids.Where(g => Math.Abs(((Line)g.Curve).Direction.Y) > Math.Abs(((Line)g.Curve).Direction.X)).OrderBy(distance).FirstOrDefault();
            Grid alongX = grids.Where(g => Math.Abs(((Line)g.Curve).Direction.Y) <= Math.Abs(((Line)g.Curve).Direction.X)).OrderBy(distance).FirstOrDefault();
            // The along-Y name comes first, as in "3-B". An empty group is left out, so a single
            // group gives one name and no grids give an empty string.
            return string.Join("-", new[] { alongY?.Name, alongX?.Name }.Where(n => n != null));
        }
    }
}
