/*
 * Finds holes and casings that sit too close to one another and reports them. Execute splits the
 * model's family instances by name and runs GetHoleDisInfo for each hole against the other holes
 * and GetCasingDisInfo for each casing against the other casings. It then selects and counts those
 * with a too-close neighbour. GetCasingDisInfo reuses the hole measurement and adds centre
 * distances, and both rely on Side to decide whether a neighbouring box lies on a given side.
 * Holes are never compared with casings.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PartialCut;

namespace MiviRel
{
    /// <summary>
    /// 孔洞/套管检查: every hole (a family instance whose name holds "洞") and casing ("套管") of
    /// the model is measured against its neighbours on the left and right (along X) and above and
    /// below (along Z); a side conforms when the clear distance is at least MinDistance. The
    /// elements with a side too close are selected and counted.
    /// </summary>
    public partial class CommandHoleCheck
    {
        /// <summary>
        /// 最小净距: 300 mm, in feet.
        /// </summary>
        internal const double MinDistance = 300 / 304.8;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            // Every family instance is a candidate, and one whose name holds both words lands in
            // both lists.
            List<Element> instances = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).ToElements().ToList();
            List<Element> holes = instances.Where(e => e.Name.Contains("洞")).ToList();
            List<Element> casings = instances.Where(e => e.Name.Contains("套管")).ToList();
            // With nothing to check, the command tells the user and returns Cancelled rather than
            // Succeeded.
            if (holes.Count == 0 && casings.Count == 0)
            {
                TaskDialog.Show("孔洞检查", "模型中没有孔洞或套管。");
                return Result.Cancelled;
            }
            // The results line up index for index with holes and casings, which the two loops
            // below rely on.
            List<HoleDisInfo> holeDisInfos = holes.Select(h => GetHoleDisInfo(h, holes)).ToList();
            List<CasingDisInfo> casingDisInfos = casings.Select(c => GetCasingDisInfo(c, casings)).ToList();

            List<ElementId> wrongIds = new List<ElementId>();
            for (int i = 0; i < holes.Count; i++)
            {
                if (holeDisInfos[i].NearHoleList.Count > 0) wrongIds.Add(holes[i].Id);
            }
            for (int i = 0; i < casings.Count; i++)
            {
                if (casingDisInfos[i].HasNearCasing) wrongIds.Add(casings[i].Id);
            }
            int wrongHoles = holeDisInfos.Count(h => h.NearHoleList.Count > 0);
            int wrongCasings = casingDisInfos.Count(c => c.HasNearCasing);
            TaskDialog.Show("孔洞检查", string.Format("孔洞{0}个，间距不足{1}个；套管{2}个，间距不足{3}个。",
                holes.Count, wrongHoles, casings.Count, wrongCasings));
            // This replaces the current selection, so when all elements conform the selection is
            // cleared.
            uidoc.Selection.SetElementIds(wrongIds);
            return Result.Succeeded;
        }

        /// <summary>
        /// Keeps the nearest neighbour on each side, using bounding boxes in model coordinates,
        /// with its gap and whether that gap reaches MinDistance (about 0.984 ft). Example: a box
        /// spanning X 0 to 1 and a neighbour with Max.X -0.5 that overlaps it in Z give a left gap
        /// of 0.5 ft, so IsConformLeft is false and the neighbour is listed.
        /// </summary>
        public static HoleDisInfo GetHoleDisInfo(Element hole, List<Element> holes)
        {
            HoleDisInfo info = new HoleDisInfo { NearHoleList = new List<Element>() };
            BoundingBoxXYZ box = hole.get_BoundingBox(null);
            // HoleInfo receives the box centre and the box's Z, X and Y extents.
            info.HoleInfo = new HoleInfo(null, (box.Min + box.Max) / 2, box.Max.Z - box.Min.Z, box.Max.X - box.Min.X, box.Max.Y - box.Min.Y, 0, null);
            foreach (Element other in holes)
            {
                if (other.Id == hole.Id) continue;
                BoundingBoxXYZ otherBox = other.get_BoundingBox(null);
                double dis;
                bool near = false;
                // A later neighbour replaces the recorded one only when it is strictly nearer. A
                // neighbour is listed only if it becomes the nearest on some side and is too
                // close, so a close one checked after a closer one on the same side is not listed
                // for that side.
                if (Side(box.Min.X - otherBox.Max.X, box, otherBox, true, out dis) && (!info.HasFoundLeft || dis < info.DisToLeft))
                {
                    info.HasFoundLeft = true; info.DisToLeft = dis; info.IsConformLeft = dis >= MinDistance; near |= !info.IsConformLeft;
                }
                if (Side(otherBox.Min.X - box.Max.X, box, otherBox, true, out dis) && (!info.HasFoundRight || dis < info.DisToRight))
                {
                    info.HasFoundRight = true; info.DisToRight = dis; info.IsConformRight = dis >= MinDistance; near |= !info.IsConformRight;
                }
                if (Side(box.Min.Z - otherBox.Max.Z, box, otherBox, false, out dis) && (!info.HasFoundBottom || dis < info.DisToBottom))
                {
                    info.HasFoundBottom = true; info.DisToBottom = dis; info.IsConformBottom = dis >= MinDistance; near |= !info.IsConformBottom;
                }
                if (Side(otherBox.Min.Z - box.Max.Z, box, otherBox, false, out dis) && (!info.HasFoundTop || dis < info.DisToTop))
                {
                    info.HasFoundTop = true; info.DisToTop = dis; info.IsConformTop = dis >= MinDistance; near |= !info.IsConformTop;
                }
                if (near) info.NearHoleList.Add(other);
            }
            return info;
        }

        /// <summary>
        /// Measures the casing against the other casings with GetHoleDisInfo and copies the side
        /// results. Each too-close casing is then keyed to the distance between the two box
        /// centres, and HasNearCasing is true when any such casing exists.
        /// </summary>
        public static CasingDisInfo GetCasingDisInfo(Element casing, List<Element> casings)
        {
            HoleDisInfo sides = GetHoleDisInfo(casing, casings);
            CasingDisInfo info = new CasingDisInfo
            {
                CasingInfo = new CasingInfo(),
                NearCasingList = new Dictionary<Element, double>(),
                HasFoundLeft = sides.HasFoundLeft, HasFoundRight = sides.HasFoundRight, HasFoundBottom = sides.HasFoundBottom, HasFoundTop = sides.HasFoundTop,
                IsConformLeft = sides.IsConformLeft, IsConformRight = sides.IsConformRight, IsConformBottom = sides.IsConformBottom, IsConformTop = sides.IsConformTop,
                DisToLeft = sides.DisToLeft, DisToRight = sides.DisToRight, DisToBottom = sides.DisToBottom, DisToTop = sides.DisToTop
            };
            BoundingBoxXYZ box = casing.get_BoundingBox(null);
            foreach (Element near in sides.NearHoleList)
            {
                // 中心距
                BoundingBoxXYZ nearBox = near.get_BoundingBox(null);
                info.NearCasingList[near] = ((nearBox.Min + nearBox.Max) / 2).DistanceTo((box.Min + box.Max) / 2);
            }
            info.HasNearCasing = info.NearCasingList.Count > 0;
            return info;
        }

        /// <summary>
        /// A neighbour lies on a side when the gap is not negative and the two boxes overlap across
        /// it: in Z for left and right, in X for top and bottom.
        /// </summary>
        private static bool Side(double gap, BoundingBoxXYZ box, BoundingBoxXYZ other, bool horizontal, out double dis)
        {
            // A gap of zero, where the boxes touch, counts as a side at distance zero. The overlap
            // test is strict, so boxes that only meet at an edge across the side do not count, and
            // Y is never checked.
            dis = gap;
            if (gap < 0) return false;
            return horizontal
                ? other.Min.Z < box.Max.Z && other.Max.Z > box.Min.Z
                : other.Min.X < box.Max.X && other.Max.X > box.Min.X;
        }
    }
}
