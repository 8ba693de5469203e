/*
 * Scans every floor once for downward planar faces, keyed to their floor, then handles the picked
 * beams inside one transaction. Each beam's curve is intersected in plan with the edges of those
 * faces. If it crosses any edge, the beam and the crossing points go to
 * CommandHelper.HandleMaltiPts. If not, CommandHelper.GetBanViaDir finds points and a face
 * direction, and moveToSlabBottom moves the beam with them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace BeamUnderSlab1124
{
    /// <summary>
    /// 梁底对齐板底：选择梁，在楼板边处打断，再把每段梁的两端移到其上方楼板的底面。
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class BeamUnderSlab : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;

            IList<Reference> refs;
            try
            {
                refs = uidoc.Selection.PickObjects(ObjectType.Element, new BeamSelectionFilter(), "请选择梁");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Pressing Esc during the pick ends the command as cancelled, before anything is
                // changed.
                return Result.Cancelled;
            }

            // 楼板底面（法向朝下的面）及其楼板
            Dictionary<Face, ElementId> dicFloorFace = new Dictionary<Face, ElementId>();
            // Every floor in the document is scanned, not only those above the picked beams.
            foreach (Element floor in new FilteredElementCollector(doc).OfClass(typeof(Floor)))
            {
                GeometryElement ge = floor.get_Geometry(new Options());
                if (ge == null) continue;
                foreach (GeometryObject go in ge)
                {
                    if (!(go is Solid s)) continue;
                    foreach (Face f in s.Faces)
                    {
                        // Only faces whose normal points straight down count, so sloped or
                        // vertical faces are left out.
                        if (f is PlanarFace pf && Util.IsEqual(pf.FaceNormal.Z, -1))
                            dicFloorFace.Add(f, floor.Id);
                    }
                }
            }

            using (Transaction t = new Transaction(doc, "梁底对齐板底"))
            {
                t.Start();
                // Failures raised in this transaction are passed to FailuresPreprocessor.
                t.SetFailureHandlingOptions(t.GetFailureHandlingOptions().SetFailuresPreprocessor(new FailuresPreprocessor()));
                foreach (Reference r in refs)
                {
                    Curve beamCurve = CommandHelper.GetBeamCurve(doc.GetElement(r));
                    // Elements without a usable curve are skipped.
                    if (beamCurve == null) continue;

                    // 梁线（平面）与板底边线（平面）的交点即打断点
                    List<XYZ> pts = new List<XYZ>();
                    Curve beam2D = beamCurve.To2DCurve();
                    foreach (PlanarFace pf in dicFloorFace.Keys.OfType<PlanarFace>())
                    {
                        foreach (CurveLoop loop in pf.GetEdgesAsCurveLoops())
                        {
                            foreach (Curve edge in loop)
                            {
                                // Only an overlap yields crossing points; an edge the beam misses
                                // in plan adds none.
                                if (beam2D.Intersect(edge.To2DCurve(), out IntersectionResultArray ira) != SetComparisonResult.Overlap) continue;
                                foreach (IntersectionResult ir in ira)
                                {
                                    // A point shared by two edges, such as a face corner, is kept
                                    // once.
                                    if (!pts.Any(p => p.IsAlmostEqualTo(ir.XYZPoint)))
                                        pts.Add(ir.XYZPoint);
                                }
                            }
                        }
                    }

                    if (pts.Count > 0)
                    {
                        CommandHelper.HandleMaltiPts(new KeyValuePair<ElementId, List<XYZ>>(r.ElementId, pts), dicFloorFace, doc, 1);
                    }
                    else
                    {
                        // BasisZ is only the start value; GetBanViaDir may replace it through ref
                        // before it is passed on.
                        XYZ faceDir = XYZ.BasisZ;
                        List<XYZ> listXYZ = CommandHelper.GetBanViaDir(r.ElementId, dicFloorFace, doc, 1, ref faceDir);
                        // When no points are found, the beam is left where it is.
                        if (listXYZ != null && listXYZ.Count > 0)
                            CommandHelper.moveToSlabBottom(r.ElementId, listXYZ, doc, faceDir, 1);
                    }
                }
                // All beams change in one commit, so a single undo reverts the whole run.
                t.Commit();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 只允许选择结构框架（梁）
        /// </summary>
        private class BeamSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element elem)
            {
                // The category check keeps elements without a category from failing the test.
                return elem is FamilyInstance && elem.Category != null
                    && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming;
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }
    }
}
