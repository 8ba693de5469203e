/*
 * Revit command that fills a ViewNameCAT parameter from the name of a matching image view, and it
 * works only on sheets whose number contains CAT. The user first picks a viewport. Each image view
 * whose name matches that viewport's view is then written into the viewport's parameter, and the
 * transaction commits. If that block throws, the same open transaction runs a fallback that
 * matches image views against the active sheet's name. That fallback sets their own parameter and,
 * when any was set, renames the sheet from the first sheet whose number matches.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using RevitAddInUtility;

namespace ZaldaRex
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class Command : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Document doc = uiDoc.Document;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            Selection selection = uiDoc.Selection;

            View activeView = uiDoc.ActiveGraphicalView;
            // Browser and schedule views have no sheet to work on, so the command stops here.
            bool isBrowserView = new[] { ViewType.ProjectBrowser, ViewType.SystemBrowser, ViewType.Schedule }.Contains(activeView.ViewType);
            if (isBrowserView)
            {
                TaskDialog.Show("系统提示", "本操作只适用于有图纸的视图。");
                Result cancelled = Result.Cancelled;
                return cancelled;
            }

            bool isSheet = activeView.ViewType == ViewType.DrawingSheet;
            // The cast is reached only for sheets because && short-circuits, and the CAT test
            // looks at the sheet number, not the view name.
            bool isCatSheet = isSheet && ((ViewSheet)activeView).SheetNumber.Contains("CAT");
            if (isSheet && isCatSheet)
            {
                Transaction transaction = new Transaction(doc, "CAT视图命名");
                // Started before the pick and shared by both the pick path and the fallback below.
                transaction.Start();
                try
                {
                    // Cancelling the pick throws, which sends control past the empty catch into
                    // the fallback.
                    Reference reference = selection.PickObject(ObjectType.Element, new ViewPortSelectionFilter(), "请框选视图标题");
                    Viewport viewport = (Viewport)doc.GetElement(reference.ElementId);
                    string viewName = doc.GetElement(viewport.ViewId).Name;
                    Parameter viewNameParameter = viewport.LookupParameter("ViewNameCAT");
                    bool canSetViewName = viewNameParameter != null && !viewNameParameter.IsReadOnly;

                    IList<Element> imageViews = new FilteredElementCollector(doc).OfClass(typeof(ImageView)).ToElements();
                    foreach (Element imageView in imageViews)
                    {
                        // Each matching image view overwrites the parameter, so with several
                        // matches the last one in collector order wins.
                        bool isMatch = SearchStringMode.SearchString(viewName, imageView.Name);
                        if (isMatch)
                        {
                            if (canSetViewName == true)
                            {
                                viewNameParameter.Set(imageView.Name);
                            }
                        }
                    }
                    Result picked = Result.Succeeded;
                    transaction.Commit();
                    return picked;
                }
                catch { }
                // Fallback path, reached only when the pick block threw before its commit.
                bool isRenamed = false;

                IList<Element> sheetImageViews = new FilteredElementCollector(doc).OfClass(typeof(ImageView)).ToElements();
                foreach (Element sheetImageView in sheetImageViews)
                {
                    // Here image views are matched against the active sheet's name, and each match
                    // writes its name into its own ViewNameCAT parameter.
                    bool isSheetMatch = SearchStringMode.SearchString(activeView.Name, sheetImageView.Name);
                    if (isSheetMatch)
                    {
                        View view = sheetImageView as View;
                        bool isView = view != null;
                        bool canRename = isView;
                        if (canRename)
                        {
                            Parameter catParameter = view.LookupParameter("ViewNameCAT");
                            bool canSetCat = catParameter != null && !catParameter.IsReadOnly;
                            if (canSetCat)
                            {
                                catParameter.Set(sheetImageView.Name);
                                isRenamed = true;
                            }
                        }
                    }
                }
                // The sheet is renamed only if at least one image view parameter was written.
                bool renameSheet = isRenamed;
                if (renameSheet)
                {
                    FilteredElementCollector sheetCollector = new FilteredElementCollector(doc).OfClass(typeof(ViewSheet));
                    IList<Element> sheets = sheetCollector.ToElements();
                    foreach (Element element in sheets)
                    {
                        ViewSheet sheet = (ViewSheet)element;
                        // Stops at the first sheet whose number matches the active sheet's name.
                        bool isNumberMatch = SearchStringMode.SearchString(activeView.Name, sheet.SheetNumber);
                        if (isNumberMatch)
                        {
                            bool cspbm = DllTool.Instance().GetCSPBM();
                            // The new name is built by DllTool from the current name, the CAT
                            // suffix text, the matched sheet number and the flag from GetCSPBM.
                            activeView.Name = DllTool.Instance().GetCSPJC(activeView.Name, "（CAT）", sheet.SheetNumber, cspbm);
                            break;
                        }
                    }
                }
                Result succeeded = Result.Succeeded;
                transaction.Commit();
                return succeeded;
            }
            else
            {
                TaskDialog.Show("系统提示", "请在项目浏览器或已装载的施工图中打开CAT轴侧图类图纸图框视图再操作。");
                Result notCatSheet = Result.Cancelled;
                return notCatSheet;
            }
        }
    }
    /// <summary>
    /// Limits the pick to viewports, while AllowReference accepts every reference, so filtering
    /// happens on elements alone.
    /// </summary>
    public class ViewPortSelectionFilter : ISelectionFilter
    {
        bool ISelectionFilter.AllowElement(Element elem)
        {
            Viewport viewport = elem as Viewport;
            bool isNotViewport = viewport == null;
            bool rejected = isNotViewport;
            bool allowed = !rejected;
            return allowed;
        }

        bool ISelectionFilter.AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
