/*
 * Scans the open Revit model for elements whose geometry runs into another element of the same
 * group and shows the clashing id pairs in a form. Execute first collects elements by category.
 * Then, for each enabled group, it hands one list to CheckElementInside2 (beams, columns) or to
 * CheckElementInside (walls, floors, pipes, ducts, cable trays and conduits), while a progress
 * window counts the elements. Both methods test each element against every other element in its
 * list and append id pairs to the shared DeletList field. Execute turns DeletList into strings
 * only after every group has run. IsIntersect and GetSoild supply solid tests, and
 * CreateModelCurve draws optional marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;
using System.IO;
using BIM.IFC.Utility;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;
using System.Management;
using System.Web;
using BIM.Net.Win32API;
using System.Windows.Controls;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Events;
using RemoveOverLap;
using System.Xml.Linq;

namespace BRABETRA
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for Execute; the circle marks drawn
    /// by the check methods go through TEMP transactions that those methods open and commit
    /// themselves.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CheckOverlapElement : IExternalCommand
    {
        private List<Level> m_allLevels;//所有的楼层数
        private List<Level> m_neededLevels;
        /// <summary>
        /// Each element list below starts empty and is replaced in Execute by a collector query
        /// before any check reads it.
        /// </summary>
        List<Element> lst_wall= new List<Element>();

        List<Element> lst_curtainWall = new List<Element>();

        List<Element> lst_beam = new List<Element>();

        List<Element> lst_column = new List<Element>();

        List<Element> lst_floor = new List<Element>();

        List<Element> lst_all = new List<Element>();

        List<Element> lst_pipe = new List<Element>();

        List<Element> flex_pipe = new List<Element>();

        List<Element> pipe_fam1 = new List<Element>();

        List<Element> pipe_fam2 = new List<Element>();

        List<Element> pipe_fam3 = new List<Element>();

        List<Element> pipe_fam4 = new List<Element>();

        List<Element> lst_duct = new List<Element>();

        List<Element> flex_duct = new List<Element>();

        List<Element> duct_fam1 = new List<Element>();

        List<Element> duct_fam2 = new List<Element>();

        List<Element> duct_fam3 = new List<Element>();
        List<Element> list_carbletray = new List<Element>();
        List<Element> conduit = new List<Element>();

        List<Element> car_fam1 = new List<Element>();

        List<Element> car_fam2 = new List<Element>();

        List<Element> car_fam3 = new List<Element>();

        List<Element> car_fam4 = new List<Element>();

        /// <summary>
        /// Shared result of every check: each entry holds two ids, first the element from the inner
        /// loop, then the one from the outer loop that was found meeting it. Entries accumulate
        /// across all groups run in one Execute, and the same pair can appear more than once.
        /// </summary>
        List<List<ElementId>> DeletList = new List<List<ElementId>>();
        List<List<ElementId>> PartList = new List<List<ElementId>>();

        public bool complete = false;
        public bool part = false;

        /// <summary>
        /// Filled from DeletList at the end of Execute with strings that join the two ids with an
        /// underscore; this is what the result form receives.
        /// </summary>
        List<string> dupelist = new List<string>();

        public List<Level> AllLevels
        {
            get { return m_allLevels; }
            set { m_allLevels = value; }
        }

        public List<Level> NeededLevels
        {
            get { return m_neededLevels; }
            set { m_neededLevels = value; }
        }
        /// <summary>
        /// Each category flag that is set adds a check in Execute; no window chooses them here, so
        /// they default to true and every category is checked.
        /// </summary>
        public bool IsBeam { get; set; } = true;
        public bool IsColumn { get; set; } = true;
        public bool IsWall { get; set; } = true;
        public bool IsFloor { get; set; } = true;
        public bool IsAutomaticallydeleted { get; set; }
        /// <summary>
        /// Off by default; when set, both check methods show each element's bounding box in a
        /// dialog and draw a circle under it, once for every element in the list.
        /// </summary>
        public bool IsCirclehint { get; set; }
        public bool IsDelete { get; set; }
        public bool IsJoined { get; set; }

        public bool IsPipe { get; set; } = true;
        public bool IsDuct { get; set; } = true;

        public bool IsCarbleTray { get; set; } = true;

        /// <summary>
        /// Every collector runs first, so the lists are complete before any check. Each enabled
        /// group then resets z to 0, sets the progress maximum to the group's size, shows the
        /// window, runs its check and closes the window, so the groups run strictly one after
        /// another. The category flags default to true, so all seven groups run unless a caller
        /// clears some. The result form opens only when some pair was found, and Succeeded is
        /// returned either way.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //获取revit软件对象
            UIApplication uiApp = commandData.Application;
            Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.DB.Document doc = uiDoc.Document;
            DateTime start = DateTime.Now;

            //视图组
            List<View3D> lstview = new FilteredElementCollector(doc).OfClass(typeof(View3D)).Where(e => !((View)e).IsTemplate).Where(ee => ((View)ee).ViewType == ViewType.ThreeD).Cast<View3D>().ToList();
            // Levels are sorted highest first by project elevation; elevations 0, 3.5 and 7 give
            // the order 7, 3.5, 0.
            m_allLevels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderByDescending(lv => lv.ProjectElevation).ToList();


            // Walls are split by wall kind into ordinary and curtain walls; the wall check joins
            // them back into one list, with ordinary walls first.
            lst_wall = new FilteredElementCollector(doc).OfClass(typeof(Wall)).Where(w => ((Wall)w).WallType.Kind != WallKind.Curtain).ToList();
            lst_curtainWall = new FilteredElementCollector(doc).OfClass(typeof(Wall)).Where(w => ((Wall)w).WallType.Kind == WallKind.Curtain).ToList();

            // Beams and columns are the family instances of the structural framing and structural
            // column categories; only these two lists go to CheckElementInside2.
            lst_beam = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_StructuralFraming).OfClass(typeof(FamilyInstance)).ToList();
            lst_column = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_StructuralColumns).OfClass(typeof(FamilyInstance)).ToList();

            lst_floor = new FilteredElementCollector(doc).OfClass(typeof(Floor)).ToList();

            //管件组
            lst_pipe = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_PipeCurves).OfClass(typeof(Pipe)).ToList();
            flex_pipe = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_FlexPipeCurves).OfClass(typeof(FlexPipe)).ToList();
            // Fittings, accessories and the other pipe-related categories are collected as
            // FamilyInstance only, so an element of these categories that has another class is
            // left out.
            pipe_fam1 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_PipeFitting).OfClass(typeof(FamilyInstance)).ToList();
            pipe_fam2 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_PipeAccessory).OfClass(typeof(FamilyInstance)).ToList();
            pipe_fam3 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_PipeFabricationPart).OfClass(typeof(FamilyInstance)).ToList();
            pipe_fam4 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_FabricationHangers).OfClass(typeof(FamilyInstance)).ToList();

            //风管组
            lst_duct = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_DuctCurves).OfClass(typeof(Duct)).ToList();
            flex_duct = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_FlexDuctCurves).OfClass(typeof(FlexDuct)).ToList();
            duct_fam1 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_DuctFitting).OfClass(typeof(FamilyInstance)).ToList();
            duct_fam2 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_DuctAccessory).OfClass(typeof(FamilyInstance)).ToList();
            duct_fam3 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_DuctTerminal).OfClass(typeof(FamilyInstance)).ToList();


            //电气组
            list_carbletray = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_CableTray).OfClass(typeof(CableTray)).ToList();
            conduit = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Conduit).OfClass(typeof(Conduit)).ToList();
            car_fam1 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_ConduitFitting).OfClass(typeof(FamilyInstance)).ToList();
            car_fam2 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_CableTrayFitting).OfClass(typeof(FamilyInstance)).ToList();
            car_fam3 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_ElectricalCircuit).OfClass(typeof(FamilyInstance)).ToList();
            car_fam4 = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_ElectricalCircuitWire).OfClass(typeof(FamilyInstance)).ToList();

            //杂项组
            List<string> strlist = new List<string>();
            // One progress window object is created and reused by every group; z counts the
            // elements done in the current group and is passed by reference so the check method
            // can advance it.
            frmProgressBar frmprogressbar;
            List<Element> list;
            frmprogressbar = new frmProgressBar();
            int z = 0;
            int x;
            int y;
            if (IsBeam)
            {
                z = 0;
                frmProgressBar.InitialiseMaxValue(lst_beam.Count);
                // A progress window that a person closed is disposed; a new one takes its place
                // for the next check.
                if (frmprogressbar.IsDisposed) frmprogressbar = new frmProgressBar();
                frmprogressbar.Show();
                // isbeam true selects the branch that compares against wall, mullion, column and
                // framing category names; the column call below passes false and is compared
                // against floor names instead.
                CheckElementInside2(uiDoc, lst_beam, true, frmprogressbar,ref z);
                frmprogressbar.Close();
            }
            if (IsColumn)
            {
                z = 0;
                frmProgressBar.InitialiseMaxValue(lst_column.Count);
                if (frmprogressbar.IsDisposed) frmprogressbar = new frmProgressBar();
                frmprogressbar.Show();
                CheckElementInside2(uiDoc, lst_column, false, frmprogressbar, ref z);
                frmprogressbar.Close();
            }
            if (IsWall)
            {
                z = 0;
                x = lst_wall.Count;
                y = lst_curtainWall.Count;
                // x + y equals list.Count, so the progress maximum matches the number of elements
                // the check steps through; 40 walls and 5 curtain walls make the bar run to 45.
                list = lst_wall.Concat(lst_curtainWall).ToList();
                frmProgressBar.InitialiseMaxValue(x+y);
                if (frmprogressbar.IsDisposed) frmprogressbar = new frmProgressBar();
                frmprogressbar.Show();
                CheckElementInside(uiDoc, list,frmprogressbar,ref z);
                frmprogressbar.Close();
            }
            if (IsFloor)
            {
                z = 0;
                frmProgressBar.InitialiseMaxValue(lst_floor.Count);
                if (frmprogressbar.IsDisposed) frmprogressbar = new frmProgressBar();
                frmprogressbar.Show();
                CheckElementInside(uiDoc, lst_floor, frmprogressbar, ref z);
                frmprogressbar.Close();
            }
            if (IsPipe)
            {
                z = 0;
                // All six pipe lists are checked as one list, so a fitting can be paired with a
                // pipe as well as with another fitting; the order of concatenation sets only the
                // order of progress, not the result.
                list = pipe_fam1.Concat(pipe_fam2).Concat(pipe_fam3).Concat(pipe_fam4).Concat(lst_pipe).Concat(flex_pipe).ToList();
                frmProgressBar.InitialiseMaxValue(list.Count);
                if (frmprogressbar.IsDisposed) frmprogressbar = new frmProgressBar();
                frmprogressbar.Show();
                CheckElementInside(uiDoc, list,frmprogressbar, ref z);
                frmprogressbar.Close();
            }
            if (IsDuct)
            {
                z = 0;
                list = duct_fam1.Concat(duct_fam2).Concat(duct_fam3).Concat(lst_duct).Concat(flex_duct).ToList();
                frmProgressBar.InitialiseMaxValue(list.Count);
                if (frmprogressbar.IsDisposed) frmprogressbar = new frmProgressBar();
                frmprogressbar.Show();
                CheckElementInside(uiDoc, list,frmprogressbar, ref z);
                frmprogressbar.Close();
            }
            if (IsCarbleTray)
            {
                z = 0;
                list = list_carbletray.Concat(conduit).Concat(car_fam1).Concat(car_fam2).Concat(car_fam3).Concat(car_fam4).ToList();
                frmProgressBar.InitialiseMaxValue(list.Count);
                if (frmprogressbar.IsDisposed) frmprogressbar = new frmProgressBar();
                frmprogressbar.Show();
                CheckElementInside(uiDoc, list,frmprogressbar, ref z);
                frmprogressbar.Close();
            }
            // Each recorded pair becomes one string of the two ids joined by an underscore, so ids
            // 1234 and 5678 give "1234_5678"; repeated pairs stay repeated.
            dupelist.AddRange(DeletList.Select(pair => pair[0] + "_" + pair[1]));
            if (dupelist.Count > 0)
            {
                CheckOverlapElementsForm f = new CheckOverlapElementsForm(dupelist, doc);
                long? hWnd = uiApp.MainWindowHandle.ToInt64();
                f.Location = new System.Drawing.Point(400, 50);
                // The Revit main window handle, wrapped in Helper, becomes the owner; Show with an
                // owner does not block, so Execute returns Succeeded while the form stays open.
                f.Show(new Helper(hWnd.GetValueOrDefault()));
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Returns a graphics style named lineStyleName whose line color matches color, or null. It
        /// searches existing styles first. When a style with that name has a different color, it
        /// makes a Lines subcategory whose name adds the color, and if creation fails it looks that
        /// name up instead. Creating or recoloring a category changes the document, so those paths
        /// need an open transaction.
        /// </summary>
        private static GraphicsStyle SetLineStyle(Autodesk.Revit.DB.Document doc, string lineStyleName, Color color)
        {
            GraphicsStyle graphicsStyle;

            ICollection<Element> lineStyle = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfClass(typeof(GraphicsStyle)).ToElements();

            foreach (Element ges in lineStyle)
            {
                // Only the first style whose name equals lineStyleName is considered: every path
                // inside this block returns, so later styles with the same name are never looked
                // at.
                if (ges != null && ges is GraphicsStyle && ges.Name == lineStyleName)
                {
                    GraphicsStyle ds = ges as GraphicsStyle;
                    // Colors are compared channel by channel on red, green and blue; an exact
                    // match returns the existing style unchanged.
                    if (ds.GraphicsStyleCategory.LineColor.Red == color.Red && ds.GraphicsStyleCategory.LineColor.Green == color.Green && ds.GraphicsStyleCategory.LineColor.Blue == color.Blue)
                    {
                        graphicsStyle = ds;
                        return graphicsStyle;
                    }
                    Category lineCat;
                    var lineCats = doc.Settings.Categories;
                    try
                    {
                        // The subcategory name appends red, blue and green in that order: the name
                        // "s" with color (255, 255, 0) gives "s_255_0_255".
                        lineCat = lineCats.NewSubcategory(lineCats.get_Item(BuiltInCategory.OST_Lines), lineStyleName + "_" + color.Red + "_" + color.Blue + "_" + color.Green);
                    }
                    catch (Exception e)
                    {
                        // NewSubcategory throws when the name is already in use, so the catch
                        // looks for an existing Lines subcategory style under the same
                        // color-suffixed name and returns null if there is none.
                        Category lineCat_1 = lineCats.get_Item(BuiltInCategory.OST_Lines);
                        ICollection<Element> collection = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfClass(typeof(GraphicsStyle)).ToElements();

                        foreach (Element ges1 in collection)
                        {
                            GraphicsStyle ds1 = ges1 as GraphicsStyle;

                            if (ds1 != null && ds1.GraphicsStyleCategory.Parent.Id == lineCat_1.Id && ges1.Name == lineStyleName + "_" + color.Red + "_" + color.Blue + "_" + color.Green)
                            {
                                graphicsStyle = ds1;
                                return graphicsStyle;
                            }
                        }
                        return graphicsStyle = null;
                    }
                    try
                    {
                        // Setting LineColor colors the new subcategory's lines, and that
                        // subcategory's projection style is what is returned.
                        lineCat.LineColor = color;
                        graphicsStyle = lineCat.GetGraphicsStyle(GraphicsStyleType.Projection);
                        return graphicsStyle;
                    }
                    catch (Exception e)
                    {
                        return graphicsStyle = null;
                    }

                }
            }

            // Reached only when no style is named lineStyleName, because every path inside the
            // first loop's name match returns.
            ICollection<Element> it = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfClass(typeof(GraphicsStyle)).ToElements();

            foreach (Element ge in it)
            {
                GraphicsStyle ds2 = ge as GraphicsStyle;

                if (ds2 != null && ds2.Id != null)
                {
                    Category lineCat = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
                    // The color is written to each visited style's category before the test below,
                    // so by then the three color comparisons in that test hold for every style
                    // reached.
                    ds2.GraphicsStyleCategory.LineColor = color;
                    if (ds2.GraphicsStyleCategory.Parent.Id == lineCat.Id && ge.Name == lineStyleName && ds2.GraphicsStyleCategory.LineColor.Red == color.Red && ds2.GraphicsStyleCategory.LineColor.Green == color.Green && ds2.GraphicsStyleCategory.LineColor.Blue == color.Blue)
                    {
                        ds2.GraphicsStyleCategory.LineColor = color;
                        // The style returned here is the projection style of the Lines category
                        // itself, not ds2.
                        graphicsStyle = lineCat.GetGraphicsStyle(GraphicsStyleType.Projection);
                        return graphicsStyle;
                    }
                }
            }

            return graphicsStyle = null;
        }



        /// <summary>
        /// Replaces sb, discarding what the caller passed, with "id_id" strings for ordered pairs
        /// of distinct elements that IsSameDirection accepts and whose bounding boxes start at
        /// exactly the same height. Both orders of a pair are added, so two matching elements a and
        /// b give "a_b" and "b_a". With n elements this makes n×(n−1) comparisons.
        /// </summary>
        private void CheckTwoBoundEqual(UIDocument uiDoc, Document doc, List<Element> list, bool delete, ref List<string> sb)
        {
            sb = new List<string>();
            // The style name carries the current time to the second, so two runs ask SetLineStyle
            // for the same name only when they start within the same second.
            string gsName = $"checkOverlapEle_{DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")}";
            Color color = new Color(255, 255, 0);
            GraphicsStyle gs = SetLineStyle(doc, gsName, color);

            foreach (Element ele in list)
            {
                foreach (Element elem in list)
                {
                    // Ids are compared by integer value, so an element is never paired with
                    // itself.
                    if (ele.Id.IntegerValue.Equals(elem.Id.IntegerValue)) continue;
                    // Pairs that fail IsSameDirection are skipped before any bounding box is read.
                    if (!IsSameDirection(ele, elem)) continue;
                    BoundingBoxXYZ x_box = ele.get_BoundingBox(null);
                    BoundingBoxXYZ y_box = elem.get_BoundingBox(null);
                    XYZ x_minPt = x_box.Min;
                    XYZ y_minPt = y_box.Min;
                    // Heights are compared with exact floating-point equality: box bottoms of 3.0
                    // and 3.0000001 do not match.
                    if (!x_minPt.Z.Equals(y_minPt.Z)) continue;
                    sb.Add(ele.Id + "_" + elem.Id);
                }
            }
        }


        /// <summary>
        /// For each element ele in list, compares it with every other element elem and records
        /// (elem, ele) in DeletList when ele survives a chain of Revit filters and its category
        /// name is in a fixed set. isbeam picks that set: walls, mullions, columns and framing for
        /// beams, and floors for columns. Each ordered pair runs at least one document-wide
        /// collector query, so n elements cost n×(n−1) queries; 100 beams make 9,900. z rises by
        /// one per outer element.
        /// </summary>
        private void CheckElementInside2(UIDocument uiDoc, List<Element> list, bool isbeam,frmProgressBar frmProgressBar, ref int z)
        {

            Document doc = uiDoc.Document;
            // Reset for every outer element; during that pass it gathers the ids of the inner
            // elements that produced a pair with ele.
            List<ElementId> difElementIds = null;


            Autodesk.Revit.DB.Options opt = new Autodesk.Revit.DB.Options();
            // One transaction object serves every mark; it is started and committed once per
            // element, so nothing is left open between elements.
            Transaction trans = new Transaction(doc, "TEMP");
            FailureHandlingOptions failOpt;
            FailureHandler failureHandler;
            failOpt = trans.GetFailureHandlingOptions();
            failureHandler = new FailureHandler();
            // With clear-after-rollback set, failures are cleared if the transaction rolls back,
            // and FailureHandler is given any failure raised at commit to preprocess.
            failOpt.SetClearAfterRollback(true);
            failOpt.SetFailuresPreprocessor(failureHandler);
            trans.SetFailureHandlingOptions(failOpt);

            // z is raised before any work on ele, so the bar shows the element being checked;
            // after the last element it equals list.Count.
            foreach (Element ele in list)
            {
                z++;
                frmProgressBar.SetValue(z);
                // With IsCirclehint set, every element in list is marked whether or not it
                // overlaps anything, each mark in its own run of the TEMP transaction.
                if (IsCirclehint)
                {
                    trans.Start();
                    CreateModelCurve(doc, ele, null);
                    trans.Commit();
                }
                difElementIds = new List<ElementId>();
                // The inner loop walks the same list, so each element is compared only with the
                // others in its own group, never with elements of other groups.
                foreach (Element elem in list)
                {
                    if (isbeam == true)
                    {
                        Element ele1 = elem;
                        if (!ele.Id.IntegerValue.Equals(ele1.Id.IntegerValue))
                        {
                            // The box belongs to the outer element ele and is read again on every
                            // inner pass; both the outline and IsIntersect use it.
                            BoundingBoxXYZ box = ele.get_BoundingBox(null);
                            XYZ minPt = box.Min;
                            // A box whose bottom lies below Z 0 is trimmed at the bottom, and any
                            // other box at the top; Z is in Revit's internal feet.
                            if (minPt.Z < 0)
                            {
                                // The bottom is raised by 0.1 ft, so a box from Z -5 to Z 2
                                // becomes -4.9 to 2, and an element whose box reaches only into
                                // the lowest 0.1 ft no longer passes the outline filter.
                                Outline outline = new Outline(new XYZ(box.Min.X, box.Min.Y, box.Min.Z + 0.1), box.Max);
                                BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline);
                                List<ElementId> excludedIds = new List<ElementId>();
                                FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().Excluding(excludedIds);
                                ElementIntersectsElementFilter ifilter = new ElementIntersectsElementFilter(ele1);

                                // WherePasses narrows this collector in place and returns it, so
                                // intersectArray1 and the collector both hold only elements whose
                                // geometry meets ele1, and the next WherePasses narrows that same
                                // set further.
                                IList<Element> intersectArray1 = collector.WherePasses(ifilter).ToElements();

                                // When nothing meets ele1, the pair is skipped without any further
                                // query.
                                if (intersectArray1.Count > 0)
                                {

                                    List<Element> intersectingItems = new List<Element>();
                                    // elementss keeps those elements of the earlier set whose
                                    // boxes also meet the trimmed outline.
                                    IList<Element> elementss = collector.WherePasses(filter).ToElements();

                                    intersectingItems.Clear();
                                    // Each remaining item of a framing or column category goes
                                    // through IsIntersect, which builds solids and can show an
                                    // error dialog; items that pass are gathered in
                                    // intersectingItems.
                                    foreach (Element itm in elementss)
                                    {

                                        if (itm.Id != ele1.Id)
                                        {
                                            if (ele is Wall)
                                            {
                                                // Category names are matched with Contains, and each
                                                // test also needs its group flag, so with IsColumn
                                                // cleared, columns are not tested here even inside
                                                // the beam check.
                                                if (IsBeam && itm.Category.Name.Contains("结构框架"))
                                                {
                                                    if (IsIntersect(ele, itm, box) == ElementRelation.内含)
                                                        intersectingItems.Add(itm);
                                                }

                                                if (IsColumn && itm.Category.Name.Contains("结构柱"))
                                                {
                                                    if (IsIntersect(ele, itm, box) == ElementRelation.内含)
                                                        intersectingItems.Add(itm);
                                                }
                                            }

                                            else
                                            {

                                                if (IsBeam && itm.Category.Name.Contains("结构框架"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                                if (IsColumn && itm.Category.Name.Contains("结构柱"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                            }
                                        }

                                    }
                                    // The collector now holds what meets elem in the outline; ele is
                                    // among them when the two overlap (the intersection filter leaves
                                    // out its own element, so it cannot be asked for ele itself).
                                    IList<Element> intersectArray = collector.Where(item => item.Id == ele.Id).ToList();

                                    // array receives ele's id when ele passed both filters; since
                                    // the collector holds each element once, array ends with one
                                    // entry or none.
                                    IList<ElementId> array = new List<ElementId>();
                                    for (int i = 0; i < intersectArray.Count; i++)
                                    {
                                        array.Add(intersectArray[i].Id);
                                    }
                                    array = array.Distinct().ToList();
                                    if (array.Count > 0)
                                    {
                                        // Both branches apply the same category test and record
                                        // the same pair, whatever the class of ele.
                                        if (ele is FamilyInstance)
                                        {
                                            foreach (Element inleg in intersectArray)
                                            {
                                                // inleg is ele itself. Only the display names 墙
                                                // (walls), 幕墙竖挺 (curtain wall mullions), 结构柱
                                                // (structural columns) and 结构框架 (structural framing)
                                                // record a pair, and the empty branch leaves all
                                                // other categories out. Category.Name is the display
                                                // name in Revit's current language, so these tests
                                                // match only where the names appear in Chinese.
                                                if (inleg.Category.Name != "墙" && inleg.Category.Name != "幕墙竖挺" && inleg.Category.Name != "结构柱" && inleg.Category.Name != "结构框架")
                                                {
                                                }
                                                else
                                                {
                                                    // The pair is stored inner element first: for ele
                                                    // 200 and elem 300 the entry is (300, 200), shown
                                                    // later as "300_200".
                                                    difElementIds.Add(elem.Id);
                                                    List<ElementId> idPair = new List<ElementId>();
                                                    idPair.Add(elem.Id);
                                                    idPair.Add(inleg.Id);
                                                    DeletList.Add(idPair);
                                                }
                                            }
                                        }


                                        else
                                        {
                                            foreach (Element inleg in intersectArray)
                                            {
                                                //不删除其他的构建
                                                if (inleg.Category.Name != "墙" && inleg.Category.Name != "幕墙竖挺" && inleg.Category.Name != "结构柱" && inleg.Category.Name != "结构框架")
                                                {
                                                }
                                                else
                                                {
                                                    difElementIds.Add(elem.Id);
                                                    List<ElementId> idPair = new List<ElementId>();
                                                    idPair.Add(elem.Id);
                                                    idPair.Add(inleg.Id);
                                                    DeletList.Add(idPair);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            else
                            {
                                // The top is lowered by 0.1 ft (30.48 mm); a box from Z 3 to Z 15
                                // becomes Z 3 to Z 14.9.
                                Outline outline = new Outline(box.Min, box.Max.Subtract(new XYZ(0, 0, 0.1)));
                                BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline);
                                List<ElementId> excludedIds = new List<ElementId>();
                                FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().Excluding(excludedIds);
                                // Here the intersection filter is built on ele, the element whose
                                // box was trimmed, rather than on elem.
                                ElementIntersectsElementFilter ifilter = new ElementIntersectsElementFilter(ele);

                                IList<Element> intersectArray1 = collector.WherePasses(ifilter).ToElements();

                                if (intersectArray1.Count > 0)
                                {

                                    List<Element> intersectingItems = new List<Element>();
                                    IList<Element> elementss = collector.WherePasses(filter).ToElements();

                                    intersectingItems.Clear();
                                    foreach (Element itm in elementss)
                                    {

                                        if (itm.Id != ele.Id)
                                        {
                                            if (ele is Wall)
                                            {
                                                if (IsBeam && itm.Category.Name.Contains("结构框架"))
                                                {
                                                    if (IsIntersect(ele, itm, box) == ElementRelation.内含)
                                                        intersectingItems.Add(itm);
                                                }

                                                if (IsColumn && itm.Category.Name.Contains("结构柱"))
                                                {
                                                    if (IsIntersect(ele, itm, box) == ElementRelation.内含)
                                                        intersectingItems.Add(itm);
                                                }
                                            }

                                            else
                                            {

                                                if (IsBeam && itm.Category.Name.Contains("结构框架"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                                if (IsColumn && itm.Category.Name.Contains("结构柱"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                            }
                                        }

                                    }
                                    IList<Element> intersectArray = collector.Where(item => item.Id == ele.Id).ToList();

                                    IList<ElementId> array = new List<ElementId>();
                                    for (int i = 0; i < intersectArray.Count; i++)
                                    {
                                        array.Add(intersectArray[i].Id);
                                    }
                                    array = array.Distinct().ToList();
                                    if (array.Count > 0)
                                    {
                                        if (ele is FamilyInstance)
                                        {
                                            foreach (Element inleg in intersectArray)
                                            {
                                                //不删除其他的
                                                if (inleg.Category.Name != "墙" && inleg.Category.Name != "幕墙竖挺" && inleg.Category.Name != "结构柱" && inleg.Category.Name != "结构框架")
                                                {
                                                }
                                                else
                                                {
                                                    difElementIds.Add(elem.Id);
                                                    List<ElementId> idPair = new List<ElementId>();
                                                    idPair.Add(elem.Id);
                                                    idPair.Add(inleg.Id);
                                                    DeletList.Add(idPair);
                                                }
                                            }
                                        }


                                        else
                                        {
                                            foreach (Element inleg in intersectArray)
                                            {
                                                //不删除
                                                if (inleg.Category.Name != "墙" && inleg.Category.Name != "幕墙竖挺" && inleg.Category.Name != "结构柱" && inleg.Category.Name != "结构框架")
                                                {
                                                }
                                                else
                                                {
                                                    difElementIds.Add(elem.Id);
                                                    List<ElementId> idPair = new List<ElementId>();
                                                    idPair.Add(elem.Id);
                                                    idPair.Add(inleg.Id);
                                                    DeletList.Add(idPair);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // Columns take this branch; its checks mirror the ones above but look for
                        // floor category names instead of framing and column names.
                        Element ele1 = elem;
                        if (!ele.Id.IntegerValue.Equals(ele1.Id.IntegerValue))
                        {
                            BoundingBoxXYZ box1 = ele.get_BoundingBox(null);
                            XYZ minPt1 = box1.Min;
                            if (minPt1.Z < 0)
                            {
                                // Same bottom trim as in the beam branch: a column box from Z -10
                                // to Z 0 is tested from -9.9 upward.
                                Outline outline = new Outline(new XYZ(box1.Min.X, box1.Min.Y, box1.Min.Z + 0.1), box1.Max);
                                BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline);
                                List<ElementId> excludedIds = new List<ElementId>();
                                FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().Excluding(excludedIds);
                                ElementIntersectsElementFilter ifilter = new ElementIntersectsElementFilter(ele1);

                                IList<Element> intersectArray1 = collector.WherePasses(ifilter).ToElements();

                                if (intersectArray1.Count > 0)
                                {

                                    List<Element> intersectingItems = new List<Element>();
                                    IList<Element> elementss = collector.WherePasses(filter).ToElements();

                                    intersectingItems.Clear();
                                    foreach (Element itm in elementss)
                                    {

                                        if (itm.Id != ele1.Id)
                                        {
                                            // A ceiling counts only with the 内含 result, and any
                                            // other element counts with any result other than
                                            // None; both are tested only against items whose
                                            // category name contains 楼板 (floors).
                                            if (ele is Ceiling)
                                            {
                                                if (itm.Category.Name.Contains("楼板"))
                                                {
                                                    if (IsIntersect(ele, itm, box1) == ElementRelation.内含)
                                                        intersectingItems.Add(itm);
                                                }
                                            }

                                            else
                                            {

                                                if (itm.Category.Name.Contains("楼板"))
                                                {
                                                    if (IsIntersect(ele, itm, box1) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                            }
                                        }

                                    }
                                    IList<Element> intersectArray = collector.Where(item => item.Id == ele.Id).ToList();

                                    IList<ElementId> array = new List<ElementId>();
                                    for (int i = 0; i < intersectArray.Count; i++)
                                    {
                                        array.Add(intersectArray[i].Id);
                                    }
                                    array = array.Distinct().ToList();
                                    if (array.Count > 0)
                                    {

                                        foreach (Element inleg in intersectArray)
                                        {
                                            // Only the exact name 楼板 records a pair here, while
                                            // the branch for boxes at or above Z 0 also accepts
                                            // 地板.
                                            if (inleg.Category.Name != "楼板")
                                            {

                                            }
                                            else
                                            {
                                                difElementIds.Add(elem.Id);
                                                List<ElementId> idPair = new List<ElementId>();
                                                idPair.Add(elem.Id);
                                                idPair.Add(inleg.Id);
                                                DeletList.Add(idPair);
                                            }
                                        }
                                    }
                                }
                            }

                            else
                            {
                                // The top loses 0.1 ft, so an element whose box begins exactly at
                                // the column's top face no longer meets the outline.
                                Outline outline = new Outline(box1.Min, box1.Max.Subtract(new XYZ(0, 0, 0.1)));
                                BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline);
                                List<ElementId> excludedIds = new List<ElementId>();
                                FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().Excluding(excludedIds);
                                ElementIntersectsElementFilter ifilter = new ElementIntersectsElementFilter(ele);
                                    
                                IList<Element> intersectArray1 = collector.WherePasses(ifilter).ToElements();

                                if (intersectArray1.Count > 0)
                                {

                                    List<Element> intersectingItems = new List<Element>();
                                    IList<Element> elementss = collector.WherePasses(filter).ToElements();

                                    intersectingItems.Clear();
                                    foreach (Element itm in elementss)
                                    {

                                        if (itm.Id != ele.Id)
                                        {
                                            if (ele is Floor)
                                            {
                                                if (itm.Category.Name.Contains("楼板"))
                                                {
                                                    if (IsIntersect(ele, itm, box1) == ElementRelation.内含)
                                                        intersectingItems.Add(itm);
                                                }
                                            }

                                            else
                                            {

                                                // A floor is tested only against 楼板 items and must
                                                // give 内含; any other element is tested against items
                                                // whose name contains 楼板 or 地板 and counts with any
                                                // result other than None.
                                                if (itm.Category.Name.Contains("楼板") || itm.Category.Name.Contains("地板"))
                                                {
                                                    if (IsIntersect(ele, itm, box1) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                            }
                                        }

                                    }
                                    IList<Element> intersectArray = collector.Where(item => item.Id == ele.Id).ToList();

                                    IList<ElementId> array = new List<ElementId>();
                                    for (int i = 0; i < intersectArray.Count; i++)
                                    {
                                        array.Add(intersectArray[i].Id);
                                    }
                                    array = array.Distinct().ToList();
                                    if (array.Count > 0)
                                    {

                                        foreach (Element inleg in intersectArray)
                                        {
                                            if (inleg.Category.Name != "楼板" && inleg.Category.Name != "地板" )
                                            {

                                            }
                                            else
                                            {
                                                difElementIds.Add(elem.Id);
                                                List<ElementId> idPair = new List<ElementId>();
                                                idPair.Add(elem.Id);
                                                idPair.Add(inleg.Id);
                                                DeletList.Add(idPair);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                }
            }
        }


        /// <summary>
        /// Uses the same pairing scheme as CheckElementInside2, with two differences. The
        /// intersection filter is always built on the inner element elem. The box test is also
        /// combined with a solid test on elem's geometry from GetSoild. A pair (elem, ele) is
        /// recorded only for an ele named 墙 (walls), 风管 (ducts), 管道 (pipes), 导管 (conduits) or 电缆桥架
        /// (cable trays). Cost grows with the square of the list length, as in CheckElementInside2.
        /// </summary>
        private void CheckElementInside(UIDocument uiDoc, List<Element> list,frmProgressBar frmProgressBar, ref int z)
        {
            Document doc = uiDoc.Document;

            List<ElementId> difElementIds = null;


            Autodesk.Revit.DB.Options opt = new Autodesk.Revit.DB.Options();
            Transaction trans = new Transaction(doc, "TEMP");
            FailureHandlingOptions failOpt;
            FailureHandler failureHandler;
            failOpt = trans.GetFailureHandlingOptions();
            failureHandler = new FailureHandler();
            failOpt.SetClearAfterRollback(true);
            failOpt.SetFailuresPreprocessor(failureHandler);
            trans.SetFailureHandlingOptions(failOpt);

            foreach (Element ele in list)
            {
                z++;
                frmProgressBar.SetValue(z);
                if (IsCirclehint)
                {
                    trans.Start();
                    CreateModelCurve(doc, ele, null);
                    trans.Commit();
                }
                // Fresh for each outer element; it gathers the ids of the inner elements paired
                // with ele during this pass.
                difElementIds = new List<ElementId>();
				foreach (Element elem in list)
				{
					Element ele1 = elem;
					if (!ele.Id.IntegerValue.Equals(ele1.Id.IntegerValue))
					{
						BoundingBoxXYZ box = ele.get_BoundingBox(null);
						XYZ minPt = box.Min;
                            if (minPt.Z < 0)
                            {
                                Outline outline = new Outline(new XYZ(box.Min.X, box.Min.Y, box.Min.Z + 0.1), box.Max);
                                BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline);
                                List<ElementId> excludedIds = new List<ElementId>();
                                FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().Excluding(excludedIds);
                                ElementIntersectsElementFilter ifilter = new ElementIntersectsElementFilter(ele1);
                                // GetSoild unions all of elem's solids into one, and the solid
                                // filter keeps only elements whose geometry meets that solid.
                                ElementIntersectsSolidFilter f = new ElementIntersectsSolidFilter(GetSoild(ele1));

                                // The box test and the solid test must both pass; this combined
                                // filter is applied after ifilter has already narrowed the
                                // collector.
                                LogicalAndFilter andFilter = new LogicalAndFilter(filter, f);

                                // This first narrowing uses elem's own geometry; the solid filter
                                // later repeats a geometry test against elem's unioned solid.
                                IList<Element> intersectArray1 = collector.WherePasses(ifilter).ToElements();

                                if (intersectArray1.Count > 0)
                                {

                                    List<Element> intersectingItems = new List<Element>();
                                    IList<Element> elementss = collector.WherePasses(andFilter).ToElements();

                                    intersectingItems.Clear();
                                    foreach (Element itm in elementss)
                                    {

								if (itm.Id != ele1.Id)
								{
									if (ele is Wall)
									{
										// The inner check repeats the outer Wall test and adds
										// IsWall, so wall-to-wall items are considered only while
										// the wall group flag is on.
										if ((ele is Wall) && this.IsWall)
										{
											if (itm.Category.Name.Contains("墙"))
											{
												if (IsIntersect(ele, itm, box) == ElementRelation.内含)
													intersectingItems.Add(itm);
											}
										}
									}

                                            else
                                            {

                                                // Tests use Contains, so any category whose name
                                                // includes 风管, 管道 or 电缆桥架 is tested, not only
                                                // categories with exactly that name.
                                                if (itm.Category.Name.Contains("风管"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                                if (itm.Category.Name.Contains("管道"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                                if (itm.Category.Name.Contains("电缆桥架"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }

                                            }
                                        }

                                    }
                                    // The collector, narrowed by both WherePasses calls, is
                                    // searched for ele; a match means ele met elem under the
                                    // intersection, box and solid tests.
                                    IList<Element> intersectArray = collector.Where(item => item.Id == ele.Id).ToList();

                                    IList<ElementId> array = new List<ElementId>();
                                    for (int i = 0; i < intersectArray.Count; i++)
                                    {
                                        array.Add(intersectArray[i].Id);
                                    }
                                    array = array.Distinct().ToList();
                                    if (array.Count > 0)
                                    {

                                        foreach (Element inleg in intersectArray)
                                        { 
                                        // The recording test uses exact names, unlike the Contains
                                        // tests above, and it includes 导管 (conduits), which those
                                        // tests do not look for.
                                        if (inleg.Category.Name != "墙" 
                                                && inleg.Category.Name != "风管" 
                                                && inleg.Category.Name != "管道" 
                                                && inleg.Category.Name != "导管" 
                                                && inleg.Category.Name != "电缆桥架")
                                            {
                                            }
                                            else
                                            {
                                                difElementIds.Add(elem.Id);
                                                List<ElementId> idPair = new List<ElementId>();
                                                idPair.Add(elem.Id);
                                                idPair.Add(inleg.Id);
                                                DeletList.Add(idPair);
                                            }
                                        }
                                    }
                                }
                            }

                            else
                            {
                                Outline outline = new Outline(box.Min, box.Max.Subtract(new XYZ(0, 0, 0.1)));
                                BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline);
                                List<ElementId> excludedIds = new List<ElementId>();
                                FilteredElementCollector collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().Excluding(excludedIds);
                                // Both branches of this method build the intersection and solid
                                // filters on elem; they differ only in which side of the outline
                                // is trimmed.
                                ElementIntersectsElementFilter ifilter = new ElementIntersectsElementFilter(ele1);
                                ElementIntersectsSolidFilter f = new ElementIntersectsSolidFilter(GetSoild(ele1));

                                LogicalAndFilter andFilter = new LogicalAndFilter(filter, f);

                                IList<Element> intersectArray1 = collector.WherePasses(ifilter).ToElements();

                                if (intersectArray1.Count > 0)
                                {

                                    List<Element> intersectingItems = new List<Element>();
                                    IList<Element> elementss = collector.WherePasses(andFilter).ToElements();

                                    intersectingItems.Clear();
                                    foreach (Element itm in elementss)
                                    {

										if (itm.Id != ele.Id)
										{
											if (ele is Wall)
											{
												if (IsWall)
												{
													if (itm.Category.Name.Contains("墙"))
													{
														if (IsIntersect(ele, itm, box) == ElementRelation.内含)
															intersectingItems.Add(itm);
													}
												}
											}

                                            else
                                            {

                                                if (itm.Category.Name.Contains("风管"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                                if (itm.Category.Name.Contains("管道"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                                if (itm.Category.Name.Contains("电缆桥架"))
                                                {
                                                    if (IsIntersect(ele, itm, box) != ElementRelation.None)
                                                        intersectingItems.Add(itm);
                                                }
                                            }
                                        }

                                    }
                                    IList<Element> intersectArray = collector.Where(item => item.Id == ele.Id).ToList();

                                    IList<ElementId> array = new List<ElementId>();
                                    for (int i = 0; i < intersectArray.Count; i++)
                                    {
                                        array.Add(intersectArray[i].Id);
                                    }
                                    array = array.Distinct().ToList();
                                    if (array.Count > 0)
                                    {

                                        foreach (Element inleg in intersectArray)
                                        {
                                            if (inleg.Category.Name != "墙" && inleg.Category.Name != "风管" && inleg.Category.Name != "管道" && inleg.Category.Name != "导管" && inleg.Category.Name != "电缆桥架")
                                            {
                                            }
                                            else
                                            {
                                                difElementIds.Add(elem.Id);
                                                List<ElementId> idPair = new List<ElementId>();
                                                idPair.Add(elem.Id);
                                                idPair.Add(inleg.Id);
                                                DeletList.Add(idPair);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                }
            }
        }

        /// <summary>
        /// Draws a horizontal model arc at the bottom of ele's bounding box after showing that box
        /// in a dialog; the caller must have a transaction open. The arc runs from pnt0 to pnt1
        /// through pnt2, and because the corner at pnt1 is square, the pnt0–pnt2 diagonal is the
        /// circle's diameter. A box from (0, 0, 0) to (10, 4, 3) gives the points (10, 0.1, 0), (0,
        /// 0.1, 0) and (0, 3.9, 0), a centre of (5, 2, 0) and a radius of about 5.35 ft. Errors are
        /// shown in a dialog, not thrown.
        /// </summary>
        public void CreateModelCurve(Document doc,Element ele,Element gs)
        {
            try
            {
                BoundingBoxXYZ boundingBoxXYZ = ele.get_BoundingBox(null);
                // The dialog is modal, so with IsCirclehint set the check stops on every element
                // until the dialog is dismissed.
                TaskDialog.Show("", boundingBoxXYZ.Min.ToString() + "\n" + boundingBoxXYZ.Max.ToString());
                // Both corners sit at the box's lowest Z and are pulled 0.1 ft inward in Y, so the
                // points keep off the box's two Y faces.
                XYZ globalPnt = new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Min.Y + 0.1, boundingBoxXYZ.Min.Z);
                XYZ globalPnt1 = new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Max.Y-0.1, boundingBoxXYZ.Min.Z);

                XYZ pnt0 = new XYZ(globalPnt1.X, globalPnt.Y, boundingBoxXYZ.Min.Z);
                XYZ pnt1 = new XYZ(globalPnt.X, globalPnt.Y, boundingBoxXYZ.Min.Z);
                XYZ pnt2 = new XYZ(globalPnt.X, globalPnt1.Y, boundingBoxXYZ.Min.Z);
                Arc line = Arc.Create(pnt0, pnt1, pnt2);
                // The plane passes through pnt0 and uses the arc's own normal, so the arc lies in
                // the sketch plane that NewModelCurve draws on.
                Plane plane = Plane.CreateByNormalAndOrigin(line.Normal, pnt0);
                SketchPlane skplane = SketchPlane.Create(doc, plane);
                ModelCurve modCurve = doc.Create.NewModelCurve(line, skplane);
                // Callers here pass null, so the curve keeps its default line style.
                if (gs != null)
                {
                    modCurve.LineStyle = gs;
                }
            }
            catch (Exception ex)
            {
                TaskDialog.Show("", ex.ToString());
            }
        }

        /// <summary>
        /// Returns true when elem1's line direction equals, component by component, either the
        /// absolute values of elem2's components or their negatives. Directions (1, 0, 0) and (-1,
        /// 0, 0) match through the first test, because the absolute values give (1, 0, 0).
        /// Components are compared with exact equality. When an element has no straight location
        /// curve, a cast gives null, the exception is swallowed and false is returned.
        /// </summary>
        public bool IsSameDirection(Element elem1, Element elem2)
        {
            bool isSameDir = false;
            try
            {
                LocationCurve lcElem1 = elem1.Location as LocationCurve;
                LocationCurve lcElem2 = elem2.Location as LocationCurve;
                Line lineElem1 = lcElem1.Curve as Line;
                XYZ xyzElem1 = lineElem1.Direction; //元素1的方向
                Line lineElem2 = lcElem2.Curve as Line;
                XYZ xyzElem2 = lineElem2.Direction; //元素2的方向
                if (xyzElem1.X.Equals(Math.Abs(xyzElem2.X)) && xyzElem1.Y.Equals(Math.Abs(xyzElem2.Y)) && xyzElem1.Z.Equals(Math.Abs(xyzElem2.Z)))
                    isSameDir = true;
                else
                {
                    if (xyzElem1.X.Equals(0 - Math.Abs(xyzElem2.X)) && xyzElem1.Y.Equals(0 - Math.Abs(xyzElem2.Y)) && xyzElem1.Z.Equals(0 - Math.Abs(xyzElem2.Z)))
                        isSameDir = true;
                }
            }
            catch (Exception ex)
            {
            }
            return isSameDir;
        }
        /// <summary>
        /// Classifies ele0 against ele1 as ElementRelation.None, Intersect or 内含. Framing and
        /// column items get a test on line lengths and endpoint spread; all other items with a
        /// solid get a test on boolean volumes. Errors in the boolean part are shown in a dialog
        /// and end in None; errors elsewhere, such as ele0 having no location curve, reach the
        /// caller.
        /// </summary>
        public ElementRelation IsIntersect(Element ele0, Element ele1, BoundingBoxXYZ box1)
        {
            Solid sd = null;
            Solid sd1 = null;
            BoundingBoxXYZ box0 = null;
            double[] volume = null;
            double volume_ins = 0.0;
            // Both branches take their solid from GetSoild, which returns null for an element with
            // no solid volume.
            if (ele0 is Wall)
            {   
                sd = GetSoild(ele0);
            }
            else
            {
                sd = GetSoild(ele0);
            }

            if (ele1 is Wall)
            {
                sd1 = GetSoild(ele1);
            }
            else
            {
                sd1 = GetSoild(ele1);
            }

            if (sd1 != null)
            {
                // Framing and column items take the endpoint test whether or not sd1 is null; only
                // the threshold differs between this branch and the one below.
                if (ele1.Category.Name.Contains("结构框架") || ele1.Category.Name.Contains("结构柱"))
                {
                    LocationCurve lcc = ele0.Location as LocationCurve;
                    XYZ pt0 = lcc.Curve.GetEndPoint(0);
                    XYZ pt1 = lcc.Curve.GetEndPoint(1);
                    // length is the straight distance between ele0's curve endpoints; dis, further
                    // down, is the largest of the four endpoint-to-endpoint distances between the
                    // two curves.
                    double length = pt1.DistanceTo(pt0);
                    box0 = ele0.get_BoundingBox(null);
                    // The endpoint test runs only when ele0's box starts lower than box1;
                    // otherwise the method falls through to None.
                    if (box0.Min.Z < box1.Min.Z)
                    {
                        LocationCurve lc0 = ele0.Location as LocationCurve;
                        LocationCurve lc1 = ele1.Location as LocationCurve;
                        XYZ p0 = lc0.Curve.GetEndPoint(0);
                        XYZ p1 = lc0.Curve.GetEndPoint(1);
                        XYZ p2 = lc1.Curve.GetEndPoint(0);
                        XYZ p3 = lc1.Curve.GetEndPoint(1);
                        // Endpoints (0,0,0)–(10,0,0) for ele0 and (0,5,0)–(0,-5,0) for ele1 give
                        // distances of 5, 5, about 11.18 and about 11.18, so dis is about 11.18.
                        double dis = Math.Max(Math.Max(Math.Max(p0.DistanceTo(p2), p0.DistanceTo(p3)), p1.DistanceTo(p2)), p1.DistanceTo(p3));
                        double angle = 0.523;
                        double l = (dis - length) / 2.0;
                        double alenge = angle * dis;
                        // Intersect needs (dis − length) / 2 to exceed 0.523 × dis; with length 10
                        // and dis 30, l is 10 against 15.69, so the method goes on to None.
                        if (l > alenge)
                            return ElementRelation.Intersect;
                    }
                }
                else
                {
                    try
                    {
                        if (sd == null)
                        {
                            sd = SolidUtils.CreateTransformed(SolidUtils.Clone(sd), Transform.Identity);
                        }

                        BooleanOperationsType type_1 = BooleanOperationsType.Union;

                        // ExecuteBooleanOperation leaves sd1 and sd as they are and returns the
                        // result. None is returned when a union's volume exactly equals either
                        // input's volume.
                        if (BooleanOperationsUtils.ExecuteBooleanOperation(sd1, sd, type_1).Volume.Equals(sd1.Volume) || BooleanOperationsUtils.ExecuteBooleanOperation(sd1, sd, type_1).Volume.Equals(sd.Volume))
                            return ElementRelation.None;

                        BooleanOperationsType type = BooleanOperationsType.Intersect;

                        Solid sd3 = BooleanOperationsUtils.ExecuteBooleanOperation(sd1, sd, type);
                        // Faces that only touch give an intersection volume of 0 and count as
                        // None, while any shared volume gives 内含. Two 8 ft³ boxes sharing 2 ft³
                        // give a union of 14, which equals neither input, then an intersection of
                        // 2, so the result is 内含. A 1 ft³ box inside a 27 ft³ box gives a union of
                        // 27 and has already stopped at None above.
                        if (sd3.Volume.Equals(0.0))
                        {
                            return ElementRelation.None;
                        }
                        else
                        {
                            return ElementRelation.内含;
                        }
                    }
                    catch (Exception ex)
                    {
                        TaskDialog.Show("error", ex.ToString());
                    }
                }
                   
            }

            else
            {
                // With no solid for ele1, only framing and column items can give a result; every
                // other item gives None.
                if (ele1.Category.Name.Contains("结构框架") || ele1.Category.Name.Contains("结构柱"))
                {
                    LocationCurve lcc = ele0.Location as LocationCurve;
                    XYZ pt0 = lcc.Curve.GetEndPoint(0);
                    XYZ pt1 = lcc.Curve.GetEndPoint(1);
                    double length = pt1.DistanceTo(pt0);
                    box0 = ele0.get_BoundingBox(null);
                    if (box0.Min.Z < box1.Min.Z)
                    {
                        LocationCurve lc0 = ele0.Location as LocationCurve;
                        LocationCurve lc1 = ele1.Location as LocationCurve;
                        XYZ p0 = lc0.Curve.GetEndPoint(0);
                        XYZ p1 = lc0.Curve.GetEndPoint(1);
                        XYZ p2 = lc1.Curve.GetEndPoint(0);
                        XYZ p3 = lc1.Curve.GetEndPoint(1);
                        double dis = Math.Max(Math.Max(Math.Max(p0.DistanceTo(p2), p0.DistanceTo(p3)), p1.DistanceTo(p2)), p1.DistanceTo(p3));
                        // angle is 21 degrees expressed in radians; its tangent is about 0.3839.
                        double angle = 21 / (double)180 * Math.PI;
                        double l = (dis - length) / 2.0;
                        // Intersect needs (dis − length) / 2 to exceed tan(21°) × dis / 2; length
                        // 10 and dis 40 give 15 against about 7.68, so Intersect is returned.
                        double alenge = Math.Tan(angle) * dis / 2;
                        if (l > alenge)
                            return ElementRelation.Intersect;
                    }
                }
            }
            return ElementRelation.None;
        }

        /// <summary>
        /// Returns one solid that covers all of the element's geometry with volume, or null when
        /// there is none: zero solids give null, one solid is returned as it is, and several are
        /// unioned. Geometry is read with default Options, either directly or from the symbol
        /// geometry of nested instances. An error while walking the geometry is shown in a dialog,
        /// and the solids found up to then are still used.
        /// </summary>
        private Solid GetSoild(Element ele)
        {
            List<Solid> solids = new List<Solid>();
            Autodesk.Revit.DB.Options opt = new Autodesk.Revit.DB.Options();
            // get_Geometry can return null for an element without geometry; the loop below then
            // throws inside the try, and the method returns null after the dialog.
            GeometryElement geo = ele.get_Geometry(opt);
            try
            {
                
                foreach (var item in geo)
                {
                    if (item is Solid)
                    {
                        Solid sd = (Solid)item;
                        // Direct solids must also round to a nonzero volume at three decimals:
                        // 0.0004 ft³ becomes 0.000 and is dropped, while 0.0006 becomes 0.001 and
                        // is kept.
                        if (sd.Volume != 0 && !Math.Round(sd.Volume, 3).Equals(0.0))
                        {
                            solids.Add(sd);
                        }
                    }
                    else if (item is GeometryInstance)
                    {
                        GeometryInstance gInstance = (GeometryInstance)item;
                        // SymbolGeometry is in the family symbol's own coordinates, without the
                        // instance's transform, and its solids are kept on a nonzero volume alone,
                        // without the rounding test.
                        foreach (var gItem in gInstance.SymbolGeometry)
                        {
                            if (gItem is Solid)
                            {
                                Solid sd = (Solid)gItem;
                                if (sd.Volume != 0)
                                {

                                    solids.Add(sd);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TaskDialog.Show("error",ex.ToString());
            }
            if (solids.Count == 0) return null;
            else if (solids.Count == 1) return solids[0];
            else
            {
                Solid sd1 = solids[0];
                for (int i = 1; i < solids.Count; i++)
                {
                        // Each union replaces sd1, which starts as solids[0]; sd1 after the last
                        // pass is returned.
                        sd1 = BooleanOperationsUtils.ExecuteBooleanOperation(sd1,
                       solids[i], BooleanOperationsType.Union);
                }
                return sd1;
            }


        }
    }
}
