#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using MepProjects;
using MepProjects.Constructors;
using PvLogiciels.dotNetProtector.Runtime;
#endregion

namespace VerticalMepBreak
{
    /// <summary>
    /// Manual mode: the command opens its own transaction group and transactions.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    /// <summary>
    /// Vertical mep break command class: find all vertical pipes, slice them according to the other pipes.
    /// </summary>
    public class VerticalMepBreakCmd : IExternalCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Autodesk.Revit.DB.Document doc = uiDoc.Document;
            Selection selection = uiDoc.Selection;
            List<MEPCurve> pipes = new List<MEPCurve>();
            try
            {
                // Only straight MEP curves whose direction is near +Z can be picked. PickObjects
                // throws when the user cancels. The empty catch then leaves pipes empty, so no
                // vertical curve is broken, but the horizontal pass still runs.
                var rr = selection.PickObjects(ObjectType.Element, new SelectFilter(e => e is MEPCurve && (e.Location as LocationCurve).Curve is Line && ((e.Location as LocationCurve).Curve as Line).Direction.IsNearTo(new XYZ(0, 0, 1), 1))).ToList();
                pipes = rr.ConvertAll(r => doc.GetElement(r) as MEPCurve);
            }
            catch (Exception) { }            
            // Horizontal curves are gathered from the whole document before any vertical curve is
            // split, so pieces created by the break pass are not in this list. Only straight curves
            // are taken, as in the pick.
            List<MEPCurve> hPipes = MepProjects.Tools.SelectElements(doc, typeof(MEPCurve), p => (p.Location as LocationCurve).Curve is Line && !((p.Location as LocationCurve).Curve as Line).Direction.IsNearTo(new XYZ(0, 0, 1), 1));

            // The licence check runs after picking but before any model change.
            License License = new License(BuiltIn.get_FamilyTag(), Model.RDB.Utility.GetProductKeyInfo());
            if (License.IsKmProduct() == false && License.IsPromotionalStop() == true) return Result.Failed;

            bool isChangeDataSources = false;
            try
            {
                isChangeDataSources = License.IsChangeDataSources();
            }
            catch (Exception e) { Log.WriteLog(e.Message + "\n" + e.StackTrace); }

            // Result.Succeeded is 0, so any other result from the student check ends the command
            // with that result.
            if (License.IsGrandfather() == false && isChangeDataSources == true)
            {
                Result StudentSetting = new Security(Model.RDB.Utility.GetProductKeyInfo()).VerificationStudent1(false, true);
                if (StudentSetting != 0) return StudentSetting;
            }

            try
            {
                // Assimilate merges the transactions made while breaking every picked curve into
                // one undo step.
                TransactionGroup tgp = new TransactionGroup(doc, "vmepTg");
                tgp.Start();
                {
                    foreach (MEPCurve mc in pipes)
                    {
                        // Regenerate, in a transaction of its own, before each break so the
                        // locations and connectors read by mepBreak include the previous break's
                        // changes.
                        using (Transaction rt = new Transaction(doc, "regenerate")) { rt.Start(); doc.Regenerate(); rt.Commit(); }
                        mepBreak(doc, mc);
                    }
                    tgp.Assimilate();
                }
                using (Transaction rt = new Transaction(doc, "regenerate")) { rt.Start(); doc.Regenerate(); rt.Commit(); }
                // ids and lPipes are shared by every recursive ConnectPipes call. ids marks curves
                // already handled, and lPipes collects the temporary segments of the current
                // transaction.
                List<ElementId> ids = new List<ElementId>();
                List<MEPCurve> lPipes = new List<MEPCurve>();
                foreach (MEPCurve m in hPipes)
                {
                    using (Transaction rt = new Transaction(doc, "regenerate")) { rt.Start(); doc.Regenerate(); rt.Commit(); }
                    ConnectPipes(doc, m, ref ids, ref lPipes);
                }
                MessageBox.Show("Success");
            }
            catch (Exception e)
            {
                TaskDialog.Show("tip", e.Message);
            }
            // Errors are only reported in a dialog; the command still returns Succeeded.
            return Result.Succeeded;
        }
        /// <summary>
        /// find all fittings, get the split breakpoints, then split the mep
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mepBreak(Autodesk.Revit.DB.Document doc, MEPCurve mc)
        {
            List<FamilyInstance> fis = GetMepFittings(doc, mc);
            int flag = 0;
            // getAllpoints sets flag to 1, 2, 3 or -1 and returns the break points sorted by
            // ascending Z.
            List<XYZ> pts = getAllpoints(mc, fis, ref flag);
            // The slicing has its own transaction inside the command's group; ConnectMep opens the
            // next one.
            Transaction tr = new Transaction(doc, "mepBreak");
            tr.Start();
            List<MEPCurve> pipes = SliceMEPCurve(mc, pts, doc, flag);
            // One piece, or no break point, means the curve was not split, so there is nothing to
            // snap or reconnect, and the slicing is rolled back.
            if (pipes.Count == 1 || pts.Count == 0) { tr.RollBack(); return; }
            // Pieces come in the order SliceMEPCurve returns them. The first is moved so its end 1
            // lands on the lowest break point, and the last so its end 0 lands on the highest.
            pipes.First()?.Location.Move(pts.First() - (pipes.First().Location as LocationCurve).Curve.GetEndPoint(1));
            pipes.Last()?.Location.Move(pts.Last() - (pipes.Last().Location as LocationCurve).Curve.GetEndPoint(0));
            // All pieces take the first piece's type so the split run keeps one type.
            var id = pipes.First().GetTypeId();
            foreach (var p in pipes)
            {
                p.ChangeTypeId(id);
            }
            tr.Commit();
            ConnectMep(doc, pipes, fis);
        }
        /// <summary>
        /// disconnect all pipes from m, then use m to split pipe into two temp segment. 
        /// connect all pipes to m and connect four connectors to those pipes according to direction.
        /// delete all temp segments
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectPipes(Autodesk.Revit.DB.Document doc, MEPCurve pipe, ref List<ElementId> ids, ref List<MEPCurve> liPipes)
        {
            // Marking the curve before any work stops the recursion below from revisiting it when
            // two curves cross each other.
            if (ids.Contains(pipe.Id)) return;
            else ids.Add(pipe.Id);
            var line = ((pipe.Location as LocationCurve).Curve as Line);
            BoundingBoxXYZ bb = pipe.get_BoundingBox(doc.ActiveView);
            Outline ol = new Outline(bb.Min, bb.Max);
            BoundingBoxIntersectsFilter bif = new BoundingBoxIntersectsFilter(ol);
            BoundingBoxIsInsideFilter bii = new BoundingBoxIsInsideFilter(ol);
            LogicalOrFilter lf = new LogicalOrFilter(bif, bii);
            List<ElementId> hPipeIds = ids;
            // hPipeIds is the same list as ids, so every curve handled anywhere in the recursion
            // is excluded. Candidates come from the whole document, matched by category id.
            List<MEPCurve> hPipes = MepProjects.Tools.SelectElements(doc, typeof(MEPCurve), e => 
            e is MEPCurve && e.Category.Id.IntegerValue == pipe.Category.Id.IntegerValue && !hPipeIds.Contains(e.Id));
            // With no candidates, no transaction is opened and no recursion happens.
            if (hPipes.Count == 0) return;
            using (Transaction tr = new Transaction(doc,"connectPipes"))
            {
                try
                {
                    FailureHandlingOptions failureHandlingOptions = tr.GetFailureHandlingOptions();
                    failureHandlingOptions.SetFailuresPreprocessor(Model.RDB.Utility.CreateFailurePreprocessor());
                    tr.SetFailureHandlingOptions(failureHandlingOptions);
                    tr.SetFailureHandlingOptions(failureHandlingOptions);
                    tr.Start();                    
                    List<Connector>  intersectCs = GetIntersectConnectors(doc, pipe, pipe, ref liPipes);
                    bool flag = false;
                    foreach (var m in hPipes)
                    {
                        if(m.GetSpaces() != pipe.GetSpaces()) continue;
                        // InteSectWith returns null when the lines do not cross; only crossing
                        // curves are broken.
                        var breakPt = (((m.Location as LocationCurve).Curve as Line)).InteSectWith(line);

                        if (breakPt == null) continue;
                        flag = true;
                        List<Connector>  cs = BreakMepCurve(doc, m, breakPt, ref liPipes);
                        intersectCs.AddRange(cs);                        
                    }
                    // Returning here leaves tr started; disposing it at the end of the using rolls
                    // it back.
                    if(flag == false && intersectCs.Count == 0 && liPipes.Count == 0) return;
                    // Temporary segments are deleted before commit. The curve being processed is
                    // kept even if it is in the list.
                    foreach(var l in liPipes)
                    {
                        if (l.Id == pipe.Id) continue;
                        doc.Delete(l.Id);
                    }
                    tr.Commit();
                }
                catch (Exception e)
                {
                    // The error dialog is shown only when RollBack reports true.
                    bool rtran = Model.RDB.Utility.RollBack(tr);
                    if (rtran == true)
                        TaskDialog.Show("Tips",  e.Message);
                }
            }
            // The temporary segments are gone now, deleted before commit or undone by the
            // rollback, so the next transaction starts with an empty list.
            liPipes.Clear();
            // Recursion runs after this curve's transaction has closed, so each crossing curve
            // gets its own transaction.
            foreach (var m in hPipes)
            {
                if (m.GetSpaces() != pipe.GetSpaces()) continue;
                ConnectPipes(doc, m, ref ids, ref liPipes);
            }
        }
        /// <summary>
        /// when three pipes cross each other, use the original connectors as intersect connectors.
        /// if the down pipe sticks to the up and down pipes, delete the temp secments and chang the diameter of double pipes.
        /// </summary>
        /// <param name="lPipes">temp secments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Connector> GetIntersectConnectors(Autodesk.Revit.DB.Document doc, MEPCurve lMep, MEPCurve hMep, ref List<MEPCurve> lPipes)
        {
            List<Connector>  cs = new List<Connector>();
            // Curves without a LocationCurve get no gap and an empty connector list.
            if (!(hMep.Location is LocationCurve)) return cs;            
            var hLine = ((hMep.Location as LocationCurve).Curve as Line);
            var lLine = ((lMep.Location as LocationCurve).Curve as Line);
            XYZ dir = hLine.Direction.Normalize();
            var intersectPoints = PointMethods.IntersectionTwoMEPs(lLine, hLine);
            XYZ point = intersectPoints[hLine][0];
            // The gap size is read from lMep: width when a pipe meets a duct, height when a
            // non-pipe meets a duct, diameter when a pipe meets any other curve, otherwise the
            // start connector's bottom elevation.
            BuiltInParameter bip = lMep is Pipe ? BuiltInParameter.RBS_PIPE_DIAMETER_PARAM : BuiltInParameter.RBS_START_CONNECTOR_BOTTOM_ELEVATION;
            if (lMep is Pipe)
            {
                if (hMep is Duct)
                {
                    bip = BuiltInParameter.RBS_CURVE_WIDTH_PARAM;
                }
            }
            else
            {
                if (hMep is Duct)
                {
                    bip = BuiltInParameter.RBS_CURVE_HEIGHT_PARAM;
                }
            }
            double douHeight = lMep.get_Parameter(bip).AsDouble();
            // Each side of the crossing is 1.5 times that value. For example, 0.4 puts tp and bp
            // 0.6 either side of point along dir, before DBUToDB converts it.
            douHeight = doc.DBUToDB(douHeight * 1.5);
            XYZ tp = point + dir * douHeight;
            XYZ bp = point - dir * douHeight;
            Line uLine1 = Line.CreateBound(lLine.GetEndPoint(0), bp);
            Line uLine2 = Line.CreateBound(tp, lLine.GetEndPoint(1));
            // has1 and has2 require the new end to be clear of lLine's end by more than
            // Tools.AccuracyNum, so no zero-length piece is made.
            bool has1 = (!bp.IsNearTo(lLine.GetEndPoint(0)) && !lLine.GetEndPoint(0).IsNearTo(uLine1.GetEndPoint(0))
                && !lLine.GetEndPoint(0).IsNearTo(uLine1.GetEndPoint(1)) && bp.Distance(lLine.GetEndPoint(0)) > Tools.AccuracyNum);
            bool has2 = (!tp.IsNearTo(lLine.GetEndPoint(1))
                && !lLine.GetEndPoint(1).IsNearTo(uLine2.GetEndPoint(0))
                && !lLine.GetEndPoint(1).IsNearTo(uLine2.GetEndPoint(1))
                && tp.Distance(lLine.GetEndPoint(1)) > Tools.AccuracyNum);
            if (has1 && has2)
            {
                cs = BreakMepCurve(doc, lMep, tp, ref lPipes);
                // bp lies on the first piece of that break, the one ending at tp.
                cs.AddRange(BreakMepCurve(doc, lPipes[lPipes.Count - 2], bp, ref lPipes));
            }
            else if (has1)
            {
                cs = BreakMepCurve(doc, lMep, bp, ref lPipes);
            }
            else if (has2)
            {
                cs = BreakMepCurve(doc, lMep, tp, ref lPipes);
            }
            else
            {
                // With no break, the curve's own connectors stand in as the crossing connectors.
                cs = lMep.ConnectorManager.Connectors.Cast<Connector>().ToList();
            }
            return cs;
        }
        /// <summary>
        /// break mep into three mep, and use theoldmep to connect two broken mep.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Connector> BreakMepCurve(Autodesk.Revit.DB.Document doc, MEPCurve oldMep, XYZ breakPt, ref List<MEPCurve> lPipes)
        {
            var mepoldLine = (oldMep.Location as LocationCurve).Curve as Line;
            // oldMep is not deleted here. Both new pieces are copies made by MepCreater and are
            // handed to the caller through lPipes.
            Line uLine1 = Line.CreateBound(mepoldLine.GetEndPoint(0), breakPt);
            Line uLine2 = Line.CreateBound(breakPt, mepoldLine.GetEndPoint(1));
            MEPCurve nMep1 = MepCreater.NewMep(doc, uLine1, oldMep) as MEPCurve;
            MEPCurve nMep2 = MepCreater.NewMep(doc, uLine2, oldMep) as MEPCurve;
            // c1 and c2 are the End connectors of each piece at breakPt. ConnectTo joins them
            // with no fitting, and a failure only shows a dialog.
            var c1 = nMep1.ConnectorManager.Connectors.Cast<Connector>().ToList().Find(c => c.ConnectorType == ConnectorType.End 
            && !(c.Owner.Id.IntegerValue == oldMep.Id.IntegerValue) && c.Origin.IsAlmostEqualTo(breakPt));
            var c2 = nMep2.ConnectorManager.Connectors.Cast<Connector>().ToList().Find(c => c.ConnectorType == ConnectorType.End 
            && !(c.Owner.Id.IntegerValue == oldMep.Id.IntegerValue) && c.Origin.IsAlmostEqualTo(breakPt));
            List<Connector> cs = new List<Connector>();
            if (c1 != null && c2 != null)
            {
                try
                {
                    c1.ConnectTo(c2);
                }
                catch(Exception e)
                {
                    TaskDialog.Show("tips", e.Message);
                }
            }
            // All End connectors of both pieces are returned for the caller to collect as crossing
            // connectors.
            List<Connector> cs1 = nMep1.ConnectorManager.Connectors.Cast<Connector>().ToList().FindAll(c => c.ConnectorType == ConnectorType.End 
            && !(c.Owner.Id.IntegerValue == oldMep.Id.IntegerValue));
            List<Connector> cs2 = nMep2.ConnectorManager.Connectors.Cast<Connector>().ToList().FindAll(c => c.ConnectorType == ConnectorType.End
            && !(c.Owner.Id.IntegerValue == oldMep.Id.IntegerValue));
            cs.AddRange(cs1);
            cs.AddRange(cs2);
            lPipes.Add(nMep1);
            lPipes.Add(nMep2);
            return cs;
        }
        /// <summary>
        /// find all fittings that mepCurve link.
        /// </summary>
        /// <param name="revitDoc">revit document</param>
        /// <param name="mepCurve">mepCurve</param>
        /// <returns>all fittings list</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<FamilyInstance> GetMepFittings(Autodesk.Revit.DB.Document revitDoc, MEPCurve mepCurve)
        {
            // The box is taken in the active view. Fittings whose boxes intersect it or lie inside
            // it are candidates.
            BoundingBoxXYZ bb = mepCurve.get_BoundingBox(revitDoc.ActiveView);
            Outline ol = new Outline(bb.Min, bb.Max);
            BoundingBoxIntersectsFilter bif = new BoundingBoxIntersectsFilter(ol);
            BoundingBoxIsInsideFilter bii = new BoundingBoxIsInsideFilter(ol);
            LogicalOrFilter lf = new LogicalOrFilter(bif, bii);
            FilteredElementCollector collector = new FilteredElementCollector(revitDoc);
            collector.WherePasses(lf);
            // Only OST_PipeFitting instances are collected, and only those
            // IsFamilyInstanceConnected links to the curve are kept.
            var ids = collector.OfCategory(BuiltInCategory.OST_PipeFitting).OfClass(typeof(FamilyInstance)).ToElementIds();
            List<FamilyInstance> listFamInst = new List<FamilyInstance>();
            foreach (ElementId id in ids)
            {
                FamilyInstance famInst = revitDoc.GetElement(id) as FamilyInstance;
                if (famInst != null && mepCurve != null && revitDoc.IsFamilyInstanceConnected(famInst, mepCurve))
                    listFamInst.Add(famInst);
            }
            return listFamInst;
        }
        /// <summary>
        /// get all connect points and flag to judge which side has two points
        /// </summary>
        /// <param name="mepCurve">mepCurve</param>
        /// <param name="fittings">all connections</param>
        ///<returns>point list</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<XYZ> getAllpoints(MEPCurve mepCurve, List<FamilyInstance> fittings, ref int flag)
        {
            Curve curve = (mepCurve.Location as LocationCurve).Curve;
            XYZ cp0 = curve.GetEndPoint(0);
            XYZ cp1 = curve.GetEndPoint(1);
            // c0Num and c1Num count fitting End connectors at each end of the curve, plus listed
            // points lying below that end.
            int c0Num = 0, c1Num = 0;
            List<XYZ> ptList = new List<XYZ>();
            foreach (FamilyInstance fitting in fittings)
            {
                foreach (Connector c in fitting.MEPModel.ConnectorManager.Connectors)
                {
                    if (c.ConnectorType != ConnectorType.End) continue;
                    // A connector on an end counts for that end and gives no break point. The
                    // end-0 test runs first, so a connector near both ends counts only for end 0.
                    if (cp0.DistanceTo(c.Origin) < Tools.AccuracyNum)
                    {
                        c0Num++;
                        continue;
                    }
                    if (cp1.DistanceTo(c.Origin) < Tools.AccuracyNum)
                    {
                        c1Num++;
                        continue;
                    }
                    // Other connectors add a pair: the connector origin and the curve point at the
                    // same Z. When no such point is found, nothing is added.
                    XYZ po = Tools.IntersectionOnCurveWithHorizontalLine(curve, c.Origin.Z);
                    if (po != null) ptList.AddRange(new List<XYZ>() { c.Origin, po });
                }
            }
            ptList.Sort((p1, p2) => p1.Z.CompareTo(p2.Z));
            foreach (var p in ptList)
            {
                if (p.Z < cp0.Z) c0Num++;
                if (p.Z < cp1.Z) c1Num++;
            }
            // Odd counts select the layout: 3 for both ends, 1 for end 0 only, 2 for end 1 only,
            // -1 for neither. For example, one fitting connector on end 0 with nothing below gives
            // c0Num 1. End 1 with one pair below gives c1Num 2, so flag is 1.
            if (c0Num != 0 && c1Num != 0 && c0Num % 2 != 0 && c1Num % 2 != 0) flag = 3;
            else if (c0Num % 2 != 0) flag = 1;
            else if (c1Num % 2 != 0) flag = 2;
            else flag = -1;
            return ptList;
        }
        /// <summary>
        /// find all break points and created new pipe.
        /// for example: if up connect to down, down connect to up, 
        /// the first and the last are two segment of mepCurve, and delete the original mepCurve
        /// </summary>
        /// <param name="mepCurve">mepCurve</param>
        /// <param name="points">all connect points</param>
        /// <param name="document">document</param>
        /// <param name="flag">entity sides</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<MEPCurve> SliceMEPCurve(MEPCurve mepCurve, List<XYZ> points, Autodesk.Revit.DB.Document document, int flag)
        {
            // Each piece returned by Intersect is cast to Line when created, so pieces must be
            // straight.
            List<Curve> curveInst = (mepCurve.Location as LocationCurve).Curve.Intersect(points);
            List<MEPCurve> vps = new List<MEPCurve>();
            if (flag == 0)
            {
                curveInst.Add((mepCurve.Location as LocationCurve).Curve);
                foreach (var c in curveInst)
                {
                    MEPCurve mep = MepCreater.NewMep(document, (Line)c, mepCurve) as MEPCurve;
                    // A null result is skipped, so vps may be shorter than the piece list.
                    if (mep == null) continue;
                    vps.Add(mep);
                }
            }
            else if (flag == 1)
            {
                List<Curve> keyPoints = null;
                // Flag 1 keeps the pieces in order, a,b,c,d, with no copy of the whole curve
                // beside them.
                if (curveInst.Count % 2 == 0)
                {
                    keyPoints = curveInst.GetRange(0, curveInst.Count - 1);
                    keyPoints.Add(curveInst.Last());
                }
                else
                {
                    keyPoints = curveInst;
                }
                foreach (var c in keyPoints)
                {
                    MEPCurve mep = MepCreater.NewMep(document, (Line)c, mepCurve) as MEPCurve;
                    if (mep == null) continue;
                    vps.Add(mep);                    
                }
            }
            else if (flag == 2)
            {
                List<Curve> keyPoints = null;
                if (curveInst.Count % 2 == 0)
                {
                    // Flag 2 with an even count takes the pieces from the second on, then the
                    // first, then the original. For example, a,b,c,d gives b,c,d,a,original.
                    keyPoints = curveInst.GetRange(1, curveInst.Count - 1);
                    keyPoints.Add(curveInst.First());
                    keyPoints.Add((mepCurve.Location as LocationCurve).Curve);
                }
                else
                {
                    keyPoints = curveInst;
                    curveInst.Add((mepCurve.Location as LocationCurve).Curve);
                }
                foreach (var c in keyPoints)
                {
                    MEPCurve mep = MepCreater.NewMep(document, (Line)c, mepCurve) as MEPCurve;
                    if (mep == null) continue;
                    vps.Add(mep);
                }
            }
            else
            {
                foreach (var c in curveInst)
                {
                    MEPCurve mep = MepCreater.NewMep(document, (Line)c, mepCurve) as MEPCurve;
                    if (mep == null) continue;
                    vps.Add(mep);
                }
            }
            // The original is deleted only after all copies are made from it. The order of vps
            // decides which pieces mepBreak snaps.
            document.Delete(mepCurve.Id);
            return vps;
        }
        /// <summary>
        /// connect all pipes after slicing together
        /// </summary>
        /// <param name="mepCurves">all pipes</param>
        /// <param name="mepFittings">all fittings</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConnectMep(Autodesk.Revit.DB.Document revitDoc, List<MEPCurve> mepCurves, List<FamilyInstance> mepFittings)
        {
            // Collects new-curve End connectors whose origin matches a fitting connector. The
            // break stops at the first match within one fitting, so a connector touching two
            // fittings is added twice.
            List<Connector> cs = new List<Connector>();
            // Errors while collecting are swallowed, leaving cs with whatever was gathered so far.
            try
            {
                foreach (var mep in mepCurves)
                {
                    foreach (Connector c in mep.ConnectorManager.Connectors)
                    {
                        if (c.ConnectorType != ConnectorType.End) continue;
                        foreach (var m in mepFittings)
                        {
                            foreach (Connector con in m.MEPModel.ConnectorManager.Connectors)
                            {
                                if (c.Origin.IsAlmostEqualTo(con.Origin))
                                {
                                    cs.Add(c);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                
            }
            Transaction tr = new Transaction(revitDoc,"tr");
            try
            {
                FailureHandlingOptions failureHandlingOptions = tr.GetFailureHandlingOptions();
                failureHandlingOptions.SetFailuresPreprocessor(Model.RDB.Utility.CreateFailurePreprocessor());
                tr.SetFailureHandlingOptions(failureHandlingOptions);
                tr.Start();
                foreach (var m in mepFittings)
                {
                    // Each fitting adds an elbow between the first and the last of the collected
                    // connectors that lie on its own connectors; one with fewer than two gets none.
                    List<Connector> fcs = cs.FindAll(c => m.MEPModel.ConnectorManager.Connectors.Cast<Connector>().Any(con => c.Origin.IsAlmostEqualTo(con.Origin))).Distinct().ToList();
                    if (fcs.Count < 2) continue;
                    FamilyInstance elem = revitDoc.Create.NewElbowFitting(fcs.First(), fcs.Last());                    
                }
                tr.Commit();
            }
            catch (Exception e)
            {
                // The warning dialog is shown only when RollBack reports true.
                bool rtran = Model.RDB.Utility.RollBack(tr);
                if (rtran == true)
                    TaskDialog.Show("温管弯头", "温管处创建弯头失败，还请手动创建。\n" +e.Message);
            }
        }
    }
    /// <summary>
    /// Wraps a predicate for PickObjects; AllowReference always rejects.
    /// </summary>
    internal class SelectFilter : ISelectionFilter
    {
        private Func<Element, bool> m_func;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectFilter(Func<Element, bool> func)
        {
            m_func = func;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            return m_func(elem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
