/*
 * Grid controller for results taken from linked models. A click only shows how many data rows are
 * selected. A double-click works only while the active graphical view is 3D: it looks up the row's
 * element id in each linked document in turn, maps its bounding box corners with that link's total
 * transform, and zooms the active window to the result.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SourceGrid;

namespace NetHeightAnalysis
{
    public class RowSelctedEventMainEleLinked : SourceGrid.Cells.Controllers.RowSelector
    {
        SourceGrid.Grid grid2;
        Dictionary<ElementId, List<EleInfo>> mapFloorToElementId;
        ICollection<ElementId> EleIds;
        Level l;
        double height;
        System.Windows.Forms.Label label;
        UIDocument uidoc;
        List<RevitLinkInstance> rvtInsList;

        public RowSelctedEventMainEleLinked(NetHeightAnalysisFloorForm form)
        {
            // A new controller empties the shared Graphic.Graphic.collection, like the non-linked
            // controller.
            Graphic.Graphic.collection = new List<List<string>>();
            mapFloorToElementId = form.mapToFloorElement;
            grid2 = form.Grid2;
            rvtInsList = form.rvtInsList;
            EleIds = form.EleIds;
            l = form.level;
            height = form.height;
            label = form.label1;
            uidoc = form.uidoc;
        }

        public RowSelctedEventMainEleLinked(NetHeightAnalysisRoomFrom form)
        {
            Graphic.Graphic.collection = new List<List<string>>();
            mapFloorToElementId = form.mapToRoomElement;
            grid2 = form.Grid2;
            rvtInsList = form.rvtInsList;
            EleIds = form.EleIds;
            l = form.level;
            height = form.height;
            label = form.label1;
            uidoc = form.uidoc;
        }

        public override void OnClick(SourceGrid.CellContext sender, EventArgs e)
        {
            //鼠标左键单击事件
            if (!sender.Grid.Selection.IsEmpty() && sender.Value != null)
            {
                bool selectisAll = true;
                int j = 0;

                //1.判断此时全选的真假
                for (int i = 1; i < sender.Grid.Rows.Count; i++)
                {
                    if (sender.Grid.Selection.IsSelectedRow(i))
                    {
                        ++j;
                    }
                    else
                    {
                        selectisAll = false;
                    }
                }

                //2.发送消息
                label.Text = "已选择  " + j + "行";
            }
        }

        public override void OnDoubleClick(SourceGrid.CellContext sender, EventArgs e)
        {
            //鼠标左键双击事件
            if (sender.Value != null)
            {
                // In any other kind of active view the double-click does nothing.
                if (uidoc.ActiveGraphicalView is View3D)
                {
                    ElementId id = new ElementId(int.Parse(((SourceGrid.Grid)sender.Grid)[sender.Position.Row, 3].Value.ToString()));
                    Element ele = null;
                    Transform transform = null;
                    // The zoom needs the open window of the active view; without one the method
                    // returns.
                    UIView uiView = uidoc.GetOpenUIViews().Where(ee => ee.ViewId.IntegerValue.Equals(uidoc.ActiveGraphicalView.Id.IntegerValue)).FirstOrDefault();
                    if (uiView == null)
                    {
                        return;
                    }

                    foreach (RevitLinkInstance rvtIns in rvtInsList)
                    {
                        // A link without a loaded document stops the whole search with an error,
                        // even when a later link would hold the element.
                        if (rvtIns.GetLinkDocument() == null)
                        {
                            TaskDialog.Show("错误", "当前没有可执行操作的Revit链接模型");
                            return;
                        }

                        // The same integer id can exist in several links; the first link whose
                        // element has a bounding box is used.
                        ele = rvtIns.GetLinkDocument().GetElement(id);
                        if (ele == null || ele.get_BoundingBox(null) == null)
                        {
                            continue;
                        }

                        transform = rvtIns.GetTotalTransform();
                        // The corners are mapped into host coordinates so the zoom matches where
                        // the linked element appears in the host model.
                        Outline o = new Outline(transform.OfPoint(ele.get_BoundingBox(null).Min), transform.OfPoint(ele.get_BoundingBox(null).Max));
                        try
                        {
                            // A failed zoom is reported but still ends the search.
                            uiView.ZoomAndCenterRectangle(o.MinimumPoint, o.MaximumPoint);
                        }
                        catch (Exception ex)
                        {
                            TaskDialog.Show("错误", ex.Message);
                        }
                        // Stops after the first link that holds the element.
                        break;
                    }
                }
            }
        }
    }
}
