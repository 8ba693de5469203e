/*
 * Revit command that checks the active view before opening the FormSet window, clearing leftover
 * views and filters whose names contain the marker from ViewModelInfo. In a 3D view with such
 * views present, the user must confirm first. On OK, marked views other than the active one are
 * deleted and marked filters on the active view are enabled, all in one transaction. Elevations,
 * sections and sheets get the filter step without a prompt. Any other view type, a refused prompt
 * or a failed 3D transaction stops the command.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Linq;

namespace TelnoTra
{
    [Transaction(TransactionMode.Manual)]
    public class vvCommand : CalreRen.RevitCommandBase
    {
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;

            // Returns Cancelled whenever the view check fails, so no window is opened.
            if (ChackView(uiDoc))
            {
                FormSet formSet = new FormSet(commandData.Application, this);
                formSet.Show();
                return Result.Succeeded;
            }

            return Result.Cancelled;
        }

        private bool ChackView(UIDocument uiDoc)
        {
            View view = uiDoc.ActiveGraphicalView;
            string viewName = ViewModelInfo.ViewModeParameter;
            // Counts non-type views whose name contains the marker, and any count above zero
            // triggers the cleanup below.
            int vvCount = new FilteredElementCollector(view.Document).OfClass(typeof(View)).WhereElementIsNotElementType().Count(v => v.Name.Contains(viewName));
            bool hasVV = vvCount > 0;

            if (view.ViewType == ViewType.ThreeD)
            {
                if (hasVV)
                {
                    TaskDialog dialog = new TaskDialog("提示")
                    {
                        MainIcon = TaskDialogIcon.TaskDialogIconWarning,
                        MainInstruction = "模型视图中检查到不良的视图状态。",
                        MainContent = "模型视图中检查到不良的视图状态：" + Environment.NewLine
                        + "检测到不良的视图状态，检测时可能使用了在链接文件中创建的全局参数并处于开启状态。请先检查并解决以上问题，再进行视图切换。",
                        CommonButtons = TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel,
                        DefaultButton = TaskDialogResult.Cancel
                    };
                    // Any answer but OK, including the default Cancel, returns false with no
                    // changes.
                    TaskDialogResult selectResult = dialog.Show();

                    if (selectResult == TaskDialogResult.Ok)
                    {
                        Transaction trans = new Transaction(view.Document, "delete Viewpoint");
                        try
                        {
                            trans.Start();
                            foreach (ElementId viewpointId in new FilteredElementCollector(view.Document).OfClass(typeof(View))
                                .Where(v => v.Name.Contains(viewName)).Select(v => v.Id).ToList())
                            {
                                View viewpoint = view.Document.GetElement(viewpointId) as View;
                                // The active view itself is kept even if its name contains the
                                // marker.
                                if (viewpoint != null && viewpoint.Id != view.Id)
                                {
                                    view.Document.Delete(viewpointId);
                                }
                            }

                            // Only filters already applied to the active view are touched, and
                            // each one whose name holds the marker is switched on.
                            foreach (ElementId filterId in view.GetFilters())
                            {
                                if (view.Document.GetElement(filterId).Name.Contains(viewName))
                                {
                                    view.SetIsFilterEnabled(filterId, true);
                                }
                            }

                            trans.Commit();
                            return true;
                        }
                        catch { trans.RollBack(); }
                    }
                    // Reached when the user refuses, or after an exception has rolled back every
                    // deletion and filter change together.
                    return false;
                }
                return true;
            }
            else if (view.ViewType == ViewType.Elevation || view.ViewType == ViewType.Section || view.ViewType == ViewType.DrawingSheet)
            {
                if (hasVV)
                {
                    Transaction trans = new Transaction(view.Document, "delete Viewpoint");
                    try
                    {
                        trans.Start();
                        foreach (ElementId filterId in view.GetFilters())
                        {
                            if (view.Document.GetElement(filterId).Name.Contains(viewName))
                            {
                                view.SetIsFilterEnabled(filterId, true);
                            }
                        }
                        trans.Commit();
                    }
                    catch { trans.RollBack(); }
                }
                // Returned even when the filter transaction failed and was rolled back, so the
                // form still opens.
                return true;
            }
            else
            {
                TaskDialog.Show("提示", "请先切换到模型三维视图、立面/剖面视图或者图框视图，然后再进行操作。");
                return false;
            }
        }
    }
}
