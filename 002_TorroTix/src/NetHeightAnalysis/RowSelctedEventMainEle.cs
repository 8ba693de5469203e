/*
 * Grid controller for the main results grid of the floor and room forms. Each constructor copies
 * the form's map, result grid, ids, level, height, label and UIDocument, and resets the shared
 * Graphic.Graphic.collection. A click counts the selected data rows and, except on the "全选" cell,
 * raises a marking event for all rows or for the selected ids, choosing the event type by the form
 * the grid sits in. A double-click records the chosen ids in Graphic.Graphic.culuseleids and jumps
 * the view to the first one.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SourceGrid;

namespace NetHeightAnalysis
{
    public class RowSelctedEventMainEle : SourceGrid.Cells.Controllers.RowSelector
    {
        SourceGrid.Grid grid2;
        Dictionary<ElementId, List<EleInfo>> mapFloorToElementId;
        ICollection<ElementId> EleIds;
        Level l;
        double height;
        System.Windows.Forms.Label label;
        UIDocument uidoc;

        NetHeightAnalysisFloorForm floorForm;
        NetHeightAnalysisRoomFrom roomForm;

        public RowSelctedEventMainEle(NetHeightAnalysisFloorForm form)
        {
            // A new controller empties the shared collection, dropping rows recorded by earlier
            // calls to paintElementsGrid.
            Graphic.Graphic.collection = new List<List<string>>();
            floorForm = form;
            mapFloorToElementId = form.mapToFloorElement;
            grid2 = form.Grid2;
            EleIds = form.EleIds;
            l = form.level;
            height = form.height;
            label = form.label1;
            uidoc = form.uidoc;
        }

        public RowSelctedEventMainEle(NetHeightAnalysisRoomFrom form)
        {
            Graphic.Graphic.collection = new List<List<string>>();
            roomForm = form;
            mapFloorToElementId = form.mapToRoomElement;
            grid2 = form.Grid2;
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
                List<ElementId> selectids = new List<ElementId>();
                bool selectisAll = true;
                int j = 0;

                //1.判断此时全选的真假
                for (int i = 1; i < sender.Grid.Rows.Count; i++)
                {
                    if (sender.Grid.Selection.IsSelectedRow(i))
                    {
                        ++j;
                        // Column 3 holds the element id; int.Parse throws when it is not a number.
                        selectids.Add(new ElementId(int.Parse(((SourceGrid.Grid)sender.Grid)[i, 3].Value.ToString())));
                    }
                    else
                    {
                        selectisAll = false;
                    }
                }

                // A click on the "全选" cell only updates the count; it raises no event.
                if (sender.Value.ToString().Equals("全选"))
                {
                    label.Text = "已选择  " + selectids.Count + "行";
                }
                else
                {
                    //2.发送消息
                    ICollection<ElementId> allfloorid = floorForm != null ? floorForm.SetEleIds(1) : EleIds;
                    // With every row selected the event gets all ids; otherwise it gets only the
                    // selected ones.
                    if (selectisAll)
                    {
                        MarkTreeId id = new MarkTreeId(grid2, mapFloorToElementId, allfloorid, l, height, uidoc);
                        id.GetExternalEvent().Raise();
                    }
                    else
                    {
                        // A grid hosted in any other form raises no event, although the label is
                        // still updated.
                        if (sender.Grid.FindForm() is NetHeightAnalysisFloorForm)
                        {
                            MarkTreeIdLinked id = new MarkTreeIdLinked(grid2, mapFloorToElementId, selectids, l, height, uidoc);
                            id.GetExternalEvent().Raise();
                        }
                        else if (sender.Grid.FindForm() is NetHeightAnalysisRoomFrom)
                        {
                            MarkTreeId id = new MarkTreeId(grid2, mapFloorToElementId, selectids, l, height, uidoc);
                            id.GetExternalEvent().Raise();
                        }
                    }


                    label.Text = "已选择  " + j + "行";
                }
            }
        }

        public override void OnDoubleClick(SourceGrid.CellContext sender, EventArgs e)
        {
            //double mouse click event
            System.Collections.Generic.List<ElementId> selectids = new System.Collections.Generic.List<ElementId>();
            if (sender.Value != null)
            {
                if (sender.Value.ToString().Equals("全选"))
                {
                    // Double-clicking the "全选" cell collects every data row's id.
                    for (int i = 1; i < sender.Grid.Rows.Count; i++)
                    {
                        selectids.Add(new ElementId(int.Parse(((SourceGrid.Grid)sender.Grid)[i, 3].Value.ToString())));
                    }
                }
                else
                {
                    selectids.Add(new ElementId(int.Parse(((SourceGrid.Grid)sender.Grid)[sender.Position.Row, 3].Value.ToString())));
                }
            }
            // A null cell value leaves the list empty and nothing happens.
            if (selectids.Count == 0)
            {
                return;
            }
            // The shared list grows with every double-click and is not cleared here.
            Graphic.Graphic.culuseleids.AddRange(selectids);
            if (sender.Grid.FindForm() is NetHeightAnalysisFloorForm)
            {
                MarkTreeIdLinked markid = new MarkTreeIdLinked(grid2, mapFloorToElementId, selectids, l, height, uidoc);
                // Only the first id is used for the jump; the room path passes an extra argument
                // of 1.
                markid.jumpViews(selectids[0]);
            }
            else if (sender.Grid.FindForm() is NetHeightAnalysisRoomFrom)
            {
                MarkTreeId markid = new MarkTreeId(grid2, mapFloorToElementId, selectids, l, height, uidoc);
                markid.jumpViews(selectids[0], 1);
            }

        }
    }
}
