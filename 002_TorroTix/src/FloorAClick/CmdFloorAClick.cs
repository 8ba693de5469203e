/*
 * Lets the user pick points in the model while the settings form stays open. For each pick, it
 * derives a rectangular outline from the bounding boxes of the nearest walls, and of structural
 * columns when that option is on, on the four sides of the point, then creates one floor in its
 * own transaction. The loop ends when the form is disposed or flagged closed, or when Esc cancels
 * PickPoint and raises OperationCanceledException. After the loop, the form is closed if it is
 * still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace FloorAClick
{
    /// <summary>
    /// 墙柱找板：窗口开着时，每在墙（或柱）围成的区域里点一下，就按窗口里的设置生成一块楼板；按Esc或关闭窗口结束。
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdFloorAClick : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            FormFloorAClick form = new FormFloorAClick();
            form.doc = doc;
            form.wallTypeList = new FilteredElementCollector(doc).OfClass(typeof(WallType)).ToList();
            form.FloorTypeList = new FilteredElementCollector(doc).OfClass(typeof(FloorType)).ToList();
            form.fillRegionTypeList = new FilteredElementCollector(doc).OfClass(typeof(FilledRegionType)).ToList();
            // Show returns at once, so the pick loop below runs while the form stays open above
            // the Revit main window.
            form.Show(new WindowHandle(commandData.Application.MainWindowHandle));
            try
            {
                // Checked only between picks, so closing the form takes effect after the current
                // pick is finished or cancelled.
                while (!form.IsDisposed && !form.isclose)
                {
                    XYZ point = uidoc.Selection.PickPoint("点击墙柱围成的区域");
                    CurveArray outline = FindOutline(doc, point, form);
                    // A failed outline only shows a message, and the loop goes on to the next
                    // pick.
                    if (outline == null)
                    {
                        TaskDialog.Show("提示", "点击处没有找到封闭的墙柱轮廓");
                        continue;
                    }
                    // Each floor commits on its own, so pressing Esc later keeps the floors
                    // already created.
                    CreateFloor(doc, outline, form);
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            // After Esc the form is still open, so it is closed here.
            if (!form.IsDisposed)
            {
                form.Close();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 点四周最近的墙（勾选柱时也算结构柱）围成的矩形：左右取跨过点所在水平线的竖向构件，上下取跨过点所在竖直线的横向构件。
        /// 轮廓位置按窗口选择取构件的外侧线（1）、中线（2）或内侧线（3），再向外偏移轮廓线偏移距离（毫米）。找不全四边时为null。
        /// </summary>
        public static CurveArray FindOutline(Document doc, XYZ point, FormFloorAClick form)
        {
            List<BoundingBoxXYZ> boxes = new List<BoundingBoxXYZ>();
            foreach (Wall wall in new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>())
            {
                // A null wall-type selection takes every wall; otherwise a wall is taken only when
                // its type id is among the selected types.
                if (form.selectWallType == null || form.selectWallType.Any(t => t.Id == wall.GetTypeId()))
                {
                    boxes.Add(wall.get_BoundingBox(null));
                }
            }
            if (form.isColumnBoundary)
            {
                // Column instances only, of every type, with their boxes added to the same pool as
                // the walls.
                boxes.AddRange(new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_StructuralColumns).WhereElementIsNotElementType()
                    .Select(e => e.get_BoundingBox(null)));
            }
            // Elements with no geometry give a null box, which is dropped before the side
            // searches.
            boxes.RemoveAll(b => b == null);
            // A setting of 0 is treated as 1, the outer line.
            int line = form.selecetWallBeamLine == 0 ? 1 : form.selecetWallBeamLine;
            // Converts millimetres to feet, Revit's internal length unit, at 304.8 mm per foot;
            // for example, 100 mm gives about 0.328 ft.
            double offset = form.BoundaryOffset / 304.8;
            // 每一侧：离点最近的构件，以及它朝向点的面、中线、背向点的面
            BoundingBoxXYZ left = boxes.Where(b => b.Max.X <= point.X && b.Min.Y <= point.Y && b.Max.Y >= point.Y).OrderByDescending(b => b.Max.X).FirstOrDefault();
            BoundingBoxXYZ right = boxes.Where(b => b.Min.X >= point.X && b.Min.Y <= point.Y && b.Max.Y >= point.Y).OrderBy(b => b.Min.X).FirstOrDefault();
            BoundingBoxXYZ bottom = boxes.Where(b => b.Max.Y <= point.Y && b.Min.X <= point.X && b.Max.X >= point.X).OrderByDescending(b => b.Max.Y).FirstOrDefault();
            BoundingBoxXYZ top = boxes.Where(b => b.Min.Y >= point.Y && b.Min.X <= point.X && b.Max.X >= point.X).OrderBy(b => b.Min.Y).FirstOrDefault();
            // If any side has no member, there is no enclosure, so null is returned and the caller
            // shows a message.
            if (left == null || right == null || bottom == null || top == null)
            {
                return null;
            }
            // On the left, far is Min.X and near is Max.X, and subtracting the offset pushes this
            // edge outward; a positive offset therefore enlarges the outline on every side.
            double x0 = Pick(left.Min.X, left.Max.X, line) - offset;
            // On the right the roles swap: far is Max.X, and the offset is added.
            double x1 = Pick(right.Max.X, right.Min.X, line) + offset;
            double y0 = Pick(bottom.Min.Y, bottom.Max.Y, line) - offset;
            double y1 = Pick(top.Max.Y, top.Min.Y, line) + offset;
            // The outline lies at the elevation of the picked point.
            double z = point.Z;
            // The corners run bottom-left, bottom-right, top-right, top-left.
            XYZ[] corners = { new XYZ(x0, y0, z), new XYZ(x1, y0, z), new XYZ(x1, y1, z), new XYZ(x0, y1, z) };
            CurveArray outline = new CurveArray();
            for (int i = 0; i < 4; i++)
            {
                // (i + 1) % 4 joins the last corner back to the first, closing the loop with four
                // lines.
                outline.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
            }
            return outline;
        }

        /// <summary>
        /// 外侧线、中线或内侧线：far是背向点的面，near是朝向点的面
        /// </summary>
        private static double Pick(double far, double near, int line)
        {
            return line == 1 ? far : line == 2 ? (far + near) / 2 : near;
        }

        /// <summary>
        /// 按窗口设置生成楼板：类型（或按名称复制出的新类型）、标高（手动选择的、点击处所在的或上一层的）、结构或建筑、偏移（毫米）。
        /// </summary>
        public static Floor CreateFloor(Document doc, CurveArray outline, FormFloorAClick form)
        {
            // The manual level is used only when the flag is set and a level is chosen; otherwise
            // the active view's level is used, which is null for views not tied to a level.
            Level level = form.isSelcetLevel && form.selecetLevel != null ? form.selecetLevel : doc.ActiveView.GenLevel;
            // When neither a manual level nor the current level is wanted, the nearest higher
            // level by elevation is taken; if no level is higher, the current one stays.
            if (!form.isSelcetLevel && !form.isCreatInNowLevel && level != null)
            {
                level = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>()
                    .Where(l => l.Elevation > level.Elevation).OrderBy(l => l.Elevation).FirstOrDefault() ?? level;
            }
            using (Transaction trans = new Transaction(doc, "墙柱找板"))
            {
                trans.Start();
                FailureHandlingOptions options = trans.GetFailureHandlingOptions();
                // Failures raised during this transaction go to MyPreProcessor3 before Revit
                // handles them.
                options.SetFailuresPreprocessor(new MyPreProcessor3());
                trans.SetFailureHandlingOptions(options);
                FloorType floorType = form.selectFloorType;
                // A new type is made only when there is a base type and a non-empty name; because
                // it is duplicated inside this transaction, a rollback removes it along with the
                // floor.
                if (form.isCreateNewFloorType && floorType != null && !string.IsNullOrEmpty(form.FloorTypeName))
                {
                    floorType = floorType.Duplicate(form.FloorTypeName) as FloorType;
                }
                // ArcStructFloor 1 makes a structural floor; any other value makes a
                // non-structural one.
                Floor floor = doc.Create.NewFloor(outline, floorType, level, form.ArcStructFloor == 1);
                // The offset is converted from millimetres to feet; for example, 3000 mm gives
                // about 9.84 ft above the level.
                floor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).Set(form.FloorOffset / 304.8);
                trans.Commit();
                return floor;
            }
        }
    }
}
