using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace NetHeightAnalysis
{
    /// <summary>
    /// Room form of the analysis: the elements above the picked rooms that leave less than the
    /// required clear height, one grid row each (name, category, height, id, grid), driven by the
    /// row controllers.
    /// </summary>
    public class NetHeightAnalysisRoomFrom : Form
    {
        public Dictionary<ElementId, List<EleInfo>> mapToRoomElement = new Dictionary<ElementId, List<EleInfo>>();
        public SourceGrid.Grid Grid2 = new SourceGrid.Grid();
        public ICollection<ElementId> EleIds;
        public Level level;
        public double height = 2.5;
        public Label label1 = new Label();
        public UIDocument uidoc;
        public List<RevitLinkInstance> rvtInsList;

        public NetHeightAnalysisRoomFrom(UIDocument uidoc, IList<Reference> refs)
        {
            this.uidoc = uidoc;
            EleIds = refs.Select(a => a.ElementId).ToList();
            Room room = EleIds.Select(a => uidoc.Document.GetElement(a)).OfType<Room>().FirstOrDefault();
            level = room == null ? null : room.Level;
            // As in the floor form, link instances are used only when the document reports IsLinked;
            // then the grid gets the linked row controller.
            rvtInsList = uidoc.Document.IsLinked ? new FilteredElementCollector(uidoc.Document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().ToList() : null;
            Text = "房间净高分析";
            Grid2.Dock = DockStyle.Fill;
            label1.Dock = DockStyle.Bottom;
            Controls.Add(Grid2);
            Controls.Add(label1);
            Load += (s, e) => Analysis();
        }

        /// <summary>
        /// Each room starts its group; every floor, roof, stair and ceiling of the document is
        /// analysed against the room's level, and the groups are painted into the grid.
        /// </summary>
        public void Analysis()
        {
            Document doc = uidoc.Document;
            mapToRoomElement.Clear();
            foreach (ElementId id in EleIds)
            {
                Element room = doc.GetElement(id);
                mapToRoomElement[id] = new List<EleInfo>() { new EleInfo(room, Transform.Identity, 0, 0, "") { Id = id, Name = room.Name, CateId = room.Category.Id.IntegerValue } };
            }
            var ctgf = new LogicalOrFilter(new List<ElementFilter>() {
                new ElementCategoryFilter(BuiltInCategory.OST_Floors), new ElementCategoryFilter(BuiltInCategory.OST_Roofs),
                new ElementCategoryFilter(BuiltInCategory.OST_Stairs), new ElementCategoryFilter(BuiltInCategory.OST_Ceilings) });
            foreach (Element ele in new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(ctgf).ToList())
                ele.SingleWorkBounsAnalysisData(mapToRoomElement, level, uidoc.ActiveGraphicalView as View3D, new List<Element>(), height);

            Graphic.Graphic.dickeleid = mapToRoomElement;
            Grid2.AllowUserToAddRows = false;
            Grid2.Rows.Clear();
            Grid2.ColumnCount = 5;
            Grid2.Rows.Add();
            string[] head = { "全选", "类别", "净高", "ID", "轴网" };
            for (int c = 0; c < head.Length; c++)
                Grid2[0, c] = new SourceGrid.Cells.Cell(head[c]);
            BLLPaintGrid.paintRoomGrid(EleIds.ToList(), doc, Grid2, level);
            if (rvtInsList == null)
                Grid2.Controller.AddController(new RowSelctedEventMainEle(this));
            else
                Grid2.Controller.AddController(new RowSelctedEventMainEleLinked(this));
            label1.Text = "找到" + (Grid2.RowsCount - 1) + "个图元";
        }
    }

    /// <summary>
    /// The room form's start: the licence check of the analysis, then a pick of rooms and the form.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class NetHeightAnalysisRoom : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            License lic = new License();
            lic.UseLicenseFile = true;
            if (lic.Valid() == false && lic.Validate() != 5)
            {
                TaskDialog.Show("提示", "授权文件无效!如有疑问请联系管理员.");
                return Result.Cancelled;
            }
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            try
            {
                var refs = uidoc.Selection.PickObjects(ObjectType.Element, new RoomFilterDocIn());
                new NetHeightAnalysisRoomFrom(uidoc, refs).ShowDialog();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            return Result.Succeeded;
        }
    }
}
