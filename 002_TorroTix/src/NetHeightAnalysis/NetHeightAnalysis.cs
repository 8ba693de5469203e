/*
 * An external command checks licensing and the add-in's prerequisites, then loops. In each pass
 * the user picks floors or levels (or link instances when the document reports IsLinked), and a
 * modal analysis form opens on those picks. The two ExternalEvents the form raises are created
 * here, in the command's API context, and are handed to the form before it is shown. Double-clicks
 * on result-grid rows go through RowSelectEventElement and category-tree checks go through
 * TreeNodeSelect; both write mode flags into DataClass. The remaining classes are selection
 * filters, an external event handler that shows one element, and a window-handle wrapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Newtonsoft.Json;
using CalreRen;
using System.Windows.Forms;
using System.Diagnostics;
using NorviRen;
namespace NetHeightAnalysis
{
    /// <summary>
    /// Grid row controller. Double-clicking a result row isolates the element whose id is in column
    /// 3 (where BLLPaintGrid writes it and GetSelectRows reads it) in the active 3D view, then zooms to it.
    /// </summary>
    internal class RowSelectEventElement : SourceGrid.Cells.Controllers.RowSelector
    {
        /// <summary>
        /// Host document. Its active graphical view must be a 3D view for a double-click to do
        /// anything.
        /// </summary>
        Autodesk.Revit.UI.UIDocument uidoc;
        /// <summary>
        /// Link instances searched for the clicked id. Null means only the host document is
        /// searched.
        /// </summary>
        List<RevitLinkInstance> rvtInsList;

        public RowSelectEventElement(Autodesk.Revit.UI.UIDocument UiDoc, List<RevitLinkInstance> rvtInsList)
        {
            uidoc = UiDoc;
            this.rvtInsList = rvtInsList;
        }
        /// <summary>
        /// Looks the id up in the host first. The first link instance whose document also holds
        /// that id takes over. The handler then isolates the element and zooms to it.
        /// </summary>
        public override void OnDoubleClick(SourceGrid.CellContext sender, EventArgs e)
        {
            int rowindex = sender.Position.Row;
            var cell = ((SourceGrid.Grid)sender.Grid)[rowindex, 3];
            int idValue;
            // Rows whose id cell is empty or not an integer are ignored.
            if (cell == null || !int.TryParse(Convert.ToString(cell.Value), out idValue))
                return;
            var vElementId = new ElementId(idValue);
            // selectmode stays Center only while this handler runs. Each early return below, and
            // the normal end, put it back to Normal.
            DataClass.selectmode = Selectmode.Center;
            View3D view3D = uidoc.ActiveGraphicalView as View3D;
            if (view3D == null)
            {
                DataClass.selectmode = Selectmode.Normal;
                return;
            }
            // A link match below replaces this host lookup. For example, an id of 500 present in
            // both the host and a link shows the linked element.
            Element ele = uidoc.Document.GetElement(vElementId);
            Transform trasform = Transform.Identity;
            List<ElementId> Ids = new List<ElementId>() { vElementId };
            if (rvtInsList != null)
            {
                foreach (RevitLinkInstance ins in rvtInsList)
                {
                    Document linkDoc = ins.GetLinkDocument();
                    if (linkDoc == null || linkDoc.GetElement(vElementId) == null)
                        continue;
                    ele = linkDoc.GetElement(vElementId);
                    trasform = ins.GetTotalTransform();
                    // Only the link instance is isolated, because the id belongs to the link
                    // document and not to the host view. Its transform is kept to move the box
                    // into host coordinates.
                    Ids = new List<ElementId>() { ins.Id };
                    break;
                }
            }
            if (ele == null)
            {
                DataClass.selectmode = Selectmode.Normal;
                return;
            }
            // A null view gives the model bounding box. Elements without a box are skipped.
            BoundingBoxXYZ box = ele.get_BoundingBox(null);
            if (box == null)
            {
                DataClass.selectmode = Selectmode.Normal;
                return;
            }
            XYZ p1 = trasform.OfPoint(box.Min);
            XYZ p2 = trasform.OfPoint(box.Max);
            // The corners are re-sorted per axis because a transform can swap them. Rotating 180°
            // about Z maps Min (0,0,0) and Max (2,1,3) to (0,0,0) and (-2,-1,3), which gives min
            // (-2,-1,0) and max (0,0,3).
            XYZ min = new XYZ(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Min(p1.Z, p2.Z));
            XYZ max = new XYZ(Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y), Math.Max(p1.Z, p2.Z));
            Outline outline = new Outline(min, max);
            try
            {
                // Temporary isolation changes the view, so it runs in its own short transaction.
                using (Transaction tx = new Transaction(uidoc.Document, "temp"))
                {
                    tx.Start();
                    view3D.IsolateElementsTemporary(Ids);
                    tx.Commit();
                }
                // Zooming needs the UIView of the active view, which bib finds. When none matches,
                // the view is isolated but not zoomed.
                UIView uiView = uidoc.GetOpenUIViews().FirstOrDefault(bib);
                if (uiView != null)
                    uiView.ZoomAndCenterRectangle(outline.MinimumPoint, outline.MaximumPoint);
                uidoc.RefreshActiveView();
            }
            catch (Exception ex)
            {
                // A failure while isolating or zooming is shown in a message box, and the mode
                // flag is still reset below.
                MessageBox.Show(ex.Message, "提示");
            }
            DataClass.selectmode = Selectmode.Normal;
        }

        /// <summary>
        /// Matches an open UIView to the active graphical view by integer id.
        /// </summary>
        private bool bib(UIView ee)
        {
            return ee.ViewId.IntegerValue.Equals(uidoc.ActiveGraphicalView.Id.IntegerValue);
        }
    }

    /// <summary>
    /// Handles a check-box change the user makes in the category tree. It pushes the node's state
    /// down to its direct children and sets its siblings the opposite way.
    /// </summary>
    public class TreeNodeSelect
    {
        public TreeNodeSelect(object sender, TreeViewEventArgs e)
        {
            // Programmatic changes report TreeViewAction.Unknown. The Checked assignments below
            // raise AfterCheck again but stop at this test, which keeps the cascade to one level
            // and prevents recursion.
            if (e.Action != TreeViewAction.Unknown)
            {
                foreach (TreeNode node in e.Node.Nodes)
                    node.Checked = e.Node.Checked;
                // Checking a child unchecks every sibling with different text, and unchecking it
                // checks them all. With children A, B and C, checking B leaves only B checked, and
                // unchecking B leaves A and C checked.
                if (e.Node.Parent != null && e.Node.Checked)
                {
                    foreach (TreeNode node in e.Node.Parent.Nodes)
                    {
                        if (node.Text != e.Node.Text)
                            node.Checked = false;
                    }
                }
                if (e.Node.Parent != null && !e.Node.Checked)
                {
                    foreach (TreeNode node in e.Node.Parent.Nodes)
                    {
                        if (node.Text != e.Node.Text)
                            node.Checked = true;
                    }
                }
                // Any user check sets selectlink to Both, whichever node changed.
                DataClass.selectlink = SelectLink.Both;
            }
        }

    }

    [Transaction(TransactionMode.Manual)]
    public class NetHeightAnalysis : IExternalCommand
    {
        private Autodesk.Revit.DB.Document doc;
        private Autodesk.Revit.ApplicationServices.Application app;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                UIApplication app = commandData.Application;
                UIDocument uidoc = app.ActiveUIDocument;
                doc = uidoc.Document;
                var process = Process.GetCurrentProcess();
                IntPtr mainWindowHandle = process.MainWindowHandle;
                var options = new UIOptions()
                {
                    Message = "Revit",
                    ShowMessage = true,
                };
                // Both external events are created first because ExternalEvent.Create must be
                // called in an API context such as this command. The form only raises them.
                var control = MarkExternalEvent.CreateNew();
                var extenalEvent = ExternalEvent.Create(control);
                var screeShoot = new BLLHeightScreenShoot();
                var outExEvent = ExternalEvent.Create(screeShoot);
                // The license file is looked for in the host process's startup folder. Without it
                // the command stops before any other check.
                if (File.Exists(Application.StartupPath + @"\License.Brivetia") == false)
                {
                    string info = "无效验证文件,请联系管理员。";
                    MessageBox.Show(info, "提示");
                    return Result.Cancelled;
                }
                License lic = new License();
                lic.UseLicenseFile = true;
                // Validate's code is only consulted when Valid() fails. Code 5 lets the command
                // continue, and any other code shows its message and cancels.
                if (lic.Valid() == false)
                {
                    var mj = lic.Validate();
                    if (mj != 5)
                    {
                        //授权文件不存在：  0
                        //授权文件无效：    1
                        //授权文件过期：    2
                        //授权设备无效：    3
                        //授权文件使用数量过多：4
                        //授权文件有效： 5
                        string info = "";
                        if (mj == 0)
                            info = "授权文件不存在!如有疑问请联系管理员.\n";
                        if (mj == 1)
                            info = "授权文件无效!如有疑问请联系管理员.\n";
                        if (mj == 2)
                            info = "授权文件已过期!如有疑问请联系管理员.\n";
                        if (mj == 3)
                            info = "授权设备无效!如有疑问请联系管理员.\n";
                        if (mj == 4)
                            info = "授权文件使用数量过多!如有疑问请联系管理员.\n";
                        MessageBox.Show(info, "提示");
                        return Result.Cancelled;
                    }
                }
                try
                {
                    // DllTool is initialised with the main window handle. An exception here
                    // becomes the command's failure message.
                    DllTool dllTool = new DllTool();
                    dllTool.UseWindow = mainWindowHandle;
                    dllTool.InitDll();
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                    return Result.Failed;
                }

                // The folder named by GlobalStrings.DBFADDPINT must exist; otherwise the command
                // fails with a message.
                bool isExist_DB = Directory.Exists(GlobalStrings.DBFADDPINT);
                if (isExist_DB == false)
                {
                    message = "DB文件不存在";
                    return Result.Failed;
                }

                bool exportToWord = false;
                bool IsButtonok = false;

                // An IsLinked document picks through the link filter, any other document through
                // the host filter. Both branches hand the form the same two events and their
                // handler.
                if (doc.IsLinked == true)
                {
                    // Both flags are set together on DialogResult.Retry. The pick-then-form cycle
                    // therefore repeats until the form returns Retry or something throws, for
                    // example when the user cancels the pick.
                    while (exportToWord == false && IsButtonok == false)
                    {
                        try
                        {
                            // The link filter only admits RevitLinkInstance elements, so the
                            // references passed to the form are link instances.
                            var uplist = uidoc.Selection.PickObjects(ObjectType.Element, new FloorFilterDocLink());
                            NetHeightAnalysisFloorForm nafWpf = new NetHeightAnalysisFloorForm(app, uplist);
                            nafWpf.mainWindowHandle = mainWindowHandle;
                            nafWpf.screeShootEvent = outExEvent;
                            nafWpf.screeShoot = screeShoot;
                            nafWpf.exevent = extenalEvent;
                            DialogResult result = nafWpf.ShowDialog();
                            if (result == DialogResult.Retry)
                            {
                                exportToWord = true;
                                // The selection is cleared before the loop ends.
                                uidoc.Selection.SetElementIds(new List<ElementId>());
                                IsButtonok = true;
                                break;
                            }
                        }
                        catch
                        {
                            // In this branch a failed pick or form ends the loop and still reaches
                            // the view refresh below.
                            break;
                        }
                    }

                }
                else
                {
                    while (exportToWord == false && IsButtonok == false)
                    {
                        try
                        {
                            var nPickedRef = uidoc.Selection.PickObjects(ObjectType.Element, new FloorFilterDocIn());

                            NetHeightAnalysisFloorForm nafWpf = new NetHeightAnalysisFloorForm(app, nPickedRef);
                            nafWpf.mainWindowHandle = mainWindowHandle;
                            nafWpf.screeShootEvent = outExEvent;
                            nafWpf.screeShoot = screeShoot;
                            nafWpf.exevent = extenalEvent;
                            DialogResult result = nafWpf.ShowDialog();
                            if (result == DialogResult.Retry)
                            {
                                exportToWord = true;
                                uidoc.Selection.SetElementIds(new List<ElementId>());
                                IsButtonok = true;
                                break;
                            }
                        }
                        catch
                        {
                            // In the host branch a failed pick or form returns at once, without
                            // refreshing the view.
                            return Result.Cancelled;
                        }
                    }
                }
                uidoc.RefreshActiveView();
                return Result.Cancelled;
            }
            catch (Exception e)
            {
                // Any other exception gives Failed without filling message.
                return Result.Failed;
            }
        }
    }

    //在Doc文档内选择房间
    public class RoomFilterDocIn : ISelectionFilter
    {
        /// <summary>
        /// Admits rooms only. Because AllowReference refuses every reference, the pick is limited
        /// to whole elements.
        /// </summary>
        public bool AllowElement(Element elem)
        {
            Room level = elem as Room;
            if (null != level)
            {
                return true;
            }
            return false;
        }
        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
    //在Doc文档内选择地面
    public class FloorFilterDocIn : ISelectionFilter
    {
        /// 只对楼板和标高图元起作用
        public bool AllowElement(Element elem)
        {
            Floor level = elem as Floor;
            Level lv = elem as Level;
            if (null != level || null != lv)
            {
                return true;
            }
            return false;
        }

        /// 总是返回false，不允许选择具体参考对象
        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
    //在Link文档内选择地面
    class FloorFilterDocLink : ISelectionFilter
    {
        private RevitLinkInstance m_currentInstance;
        /// <summary>
        /// Only link instances can be picked as whole elements.
        /// </summary>
        public bool AllowElement(Element e)
        {
            return e is RevitLinkInstance;
        }

        /// <summary>
        /// Looks up the element that a linked reference points to in m_currentInstance's document,
        /// and accepts floors and levels.
        /// </summary>
        public bool AllowReference(Reference refer, XYZ point)
        {
            RevitLinkInstance ins = this.m_currentInstance;
            Document linkDoc = ins.GetLinkDocument();
            Element elem = linkDoc.GetElement(refer.LinkedElementId);
            bool q_if = elem is Floor;
            q_if = q_if || elem is Level;
            return q_if;
        }
    }
    //在Link文档内选择房间
    class RoomFilterDocLink : ISelectionFilter
    {
        private RevitLinkInstance m_currentInstance;
        /// <summary>
        /// Link instances and family instances can be picked as whole elements. AllowReference
        /// tests the linked element for a Room.
        /// </summary>
        public bool AllowElement(Element e)
        {
            return e is RevitLinkInstance || e is FamilyInstance;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            RevitLinkInstance ins = this.m_currentInstance;
            Document linkDoc = ins.GetLinkDocument();

            Element elem = linkDoc.GetElement(refer.LinkedElementId);

            Room level = elem as Room;
            return null != level;
        }
    }

    /// <summary>
    /// External event handler that selects one element and asks the UI to show it. The id is fixed
    /// at construction, so each target needs its own handler.
    /// </summary>
    public class TurnToElement : IExternalEventHandler
    {
        private ElementId EId;

        public TurnToElement(ElementId Eid)
        {
            EId = Eid;
        }

        public void Execute(UIApplication app)
        {
            UIDocument uidoc = app.ActiveUIDocument;
            uidoc.Selection.SetElementIds(new List<ElementId>() { EId });
            uidoc.ShowElements(EId);
        }

        public string GetName()
        {
            return "TurnToElement";
        }
    }

    /// <summary>
    /// Wraps a raw window handle as an IWin32Window, the type that WinForms accepts as a dialog
    /// owner.
    /// </summary>
    public class OTWindowHandle : IWin32Window
    {
        private IntPtr _hwnd;

        public OTWindowHandle(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
