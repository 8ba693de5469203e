/*
 * Places structural beams on straight walls. Walls are either picked or collected by type and
 * level, then one transaction puts a beam on each wall's top and, when enabled, a lintel above
 * each qualifying door, window or opening. Public static settings drive the run and keep their
 * values between runs, so they can be set before Execute. With no structural framing type the
 * command fails with a message, and an aborted pick returns Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Level = Autodesk.Revit.DB.Level;

namespace BRABETRA
{
    /// <summary>
    /// Manual mode is needed because Execute opens and commits its own Transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class AddBeamInWall : IExternalCommand
    {
        /// <summary>
        /// Defaults are picking off and top beams and lintels on. The lengths default to 0, so a
        /// beam ends flush with the wall and a lintel sits right on its insert.
        /// </summary>
        public static bool m_isPick;
        public static bool m_isBeam = true;
        public static bool m_isYD = true;
        public static bool m_isDoBeam;

        public static double m_length_out;
        public static double m_height_beam;
        public static double m_width_beam;

        public static IList<Element> m_levels;
        /// <summary>
        /// When walls are collected rather than picked, a wall is kept only if its LevelId matches
        /// one of these; null or empty keeps every level.
        /// </summary>
        public static List<Level> m_levelNums;

        public static List<int> m_lLimit;
        public static List<int> m_uLimit;
        public static List<BeamSize> m_sizes;

        public static List<string> m_wallTypeNames;
        public static List<string> m_wallTypeNeeded;

        public static bool m_isDoor = true;
        public static bool m_isWindow = true;
        public static bool m_isOpening = true;
        public static double m_height_yd;
        public static double m_length_out_yd;
        public static double m_width_yd;

        public static bool m_isEqualWall;
        public static double m_width_wall;
        
        private Level m_level;
        private double m_width_core;//芯的宽度 如果是复合墙只按照第一个整更芯的宽度
        private CompoundStructure m_cs; //复合墙面数组
        private double m_len_beam;

        /// <summary>
        /// 标高数量
        /// </summary>
        public static int LevelSize { get; set; }
        
        private string familyDir1;
        private string familyDir2;
        private bool m_isDoYD;
        private bool m_changeBeamLineToCenter = true;
        
        private bool m_isCannotCreateBeam;
        private string m_strCannotCreateBeam = "";
        private List<BeamHostClass> beamHostList;
        public bool beamHostInWall;

        /// <summary>
        /// Puts a beam along the top of each wall (m_isBeam) and a lintel over each door, window or opening in it
        /// (m_isYD with m_isDoor, m_isWindow, m_isOpening). The walls are picked (m_isPick) or are all walls of the
        /// needed types (m_wallTypeNeeded, else the "P02" types that FloorsManager offers; none: every type) on the
        /// chosen levels (m_levelNums). Beams reach m_length_out, lintels m_length_out_yd past each end (feet). The
        /// first structural framing type is used.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            List<Wall> walls;
            // Type names are refreshed on every run. They are used only when m_wallTypeNeeded is
            // null, and an empty list turns the type filter off.
            m_wallTypeNames = new FloorsManager(ref commandData).WallTypeNames;
            List<string> needed = m_wallTypeNeeded ?? m_wallTypeNames;
            try
            {
                // Picked walls skip both the type and level filters. Pressing Esc raises
                // OperationCanceledException, which becomes Cancelled.
                walls = m_isPick
                    ? uiDoc.Selection.PickObjects(ObjectType.Element, new SelectWalls(), "选择墙").Select(r => doc.GetElement(r) as Wall).Where(w => w != null).ToList()
                    : new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>()
                        .Where(w => needed.Count == 0 || needed.Contains(w.WallType.Name))
                        .Where(w => m_levelNums == null || m_levelNums.Count == 0 || m_levelNums.Any(l => l.Id == w.LevelId)).ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            // Whichever framing symbol the collector yields first serves for every beam and
            // lintel.
            FamilySymbol beamType = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_StructuralFraming).Cast<FamilySymbol>().FirstOrDefault();
            m_isCannotCreateBeam = beamType == null;
            if (m_isCannotCreateBeam)
            {
                m_strCannotCreateBeam = "项目中没有结构框架族, 无法创建梁";
                message = m_strCannotCreateBeam;
                return Result.Failed;
            }
            beamHostList = new List<BeamHostClass>();
            using (Transaction trans = new Transaction(doc, "墙内加梁"))
            {
                trans.Start();
                foreach (Wall wall in walls)
                {
                    Curve wallLine = (wall.Location as LocationCurve)?.Curve;
                    // A missing LocationCurve or a curved wall fails this test, so only straight
                    // walls get beams.
                    if (!(wallLine is Line))
                    {
                        continue;
                    }
                    m_level = doc.GetElement(wall.LevelId) as Level;
                    XYZ dir = (wallLine as Line).Direction;
                    if (m_isBeam)
                    {
                        // Top comes from the wall's bounding box, so the beam line lies at the
                        // wall's highest point while still referenced to its base level. Example:
                        // a wall from (0,0) to (10,0) with m_length_out 1 gives a beam from (-1,0)
                        // to (11,0) and m_len_beam 12.
                        double top = wall.get_BoundingBox(null).Max.Z;
                        XYZ start = wallLine.GetEndPoint(0) - dir * m_length_out;
                        XYZ end = wallLine.GetEndPoint(1) + dir * m_length_out;
                        m_len_beam = start.DistanceTo(end);
                        doc.Create.NewFamilyInstance(Line.CreateBound(new XYZ(start.X, start.Y, top), new XYZ(end.X, end.Y, top)), beamType, m_level, StructuralType.Beam);
                        // Only top beams add entries; lintels add none, so beamHostInWall stays
                        // false if only lintels were made.
                        beamHostList.Add(new BeamHostClass());
                    }
                    m_isDoYD = m_isYD;
                    if (!m_isDoYD)
                    {
                        continue;
                    }
                    foreach (ElementId id in wall.FindInserts(true, false, false, false))
                    {
                        Element insert = doc.GetElement(id);
                        // An insert with no category gets 0, which matches neither doors nor
                        // windows, so it can qualify only as an Opening.
                        int category = insert.Category?.Id.IntegerValue ?? 0;
                        bool wanted = (m_isDoor && category == (int)BuiltInCategory.OST_Doors) || (m_isWindow && category == (int)BuiltInCategory.OST_Windows) || (m_isOpening && insert is Opening);
                        BoundingBoxXYZ box = insert.get_BoundingBox(null);
                        if (!wanted || box == null)
                        {
                            continue;
                        }
                        // The insert's extent along the wall, measured from the wall's start.
                        XYZ origin = wallLine.GetEndPoint(0);
                        // Both box corners are projected onto the wall direction, and Min and Max
                        // reorder them when the projection runs backwards. Example: origin x 0,
                        // direction +X, box x 3 to 5 and m_length_out_yd 0.5 give a lintel from x
                        // 2.5 to 5.5.
                        double a = (box.Min - origin).DotProduct(dir), b = (box.Max - origin).DotProduct(dir);
                        XYZ from = origin + dir * (Math.Min(a, b) - m_length_out_yd);
                        XYZ to = origin + dir * (Math.Max(a, b) + m_length_out_yd);
                        double z = box.Max.Z + m_height_yd;
                        doc.Create.NewFamilyInstance(Line.CreateBound(new XYZ(from.X, from.Y, z), new XYZ(to.X, to.Y, z)), beamType, m_level, StructuralType.Beam);
                    }
                }
                // All beams commit together; if an exception is thrown first, disposing the
                // uncommitted transaction rolls every beam back.
                trans.Commit();
            }
            beamHostInWall = beamHostList.Count > 0;
            return Result.Succeeded;
        }
    }
}
