/*
 * Geometry helpers used around face-based creation. They drop tiny curves from a CurveLoop and
 * rejoin what is left, extract a planar face's edge loops while rejecting open ones, list a
 * solid's planar faces, write a solid into the document as a DirectShape, and flatten a line onto
 * Z = 0. GetLoops runs every edge loop through RemoveShortCurves before returning it.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FaceGenElement
{

    static class CurveLoopMethods
    {
        /// <summary>
        /// Removes curves with approximate length 0.003 or less and returns the same loop when none
        /// were removed. Otherwise each surviving curve is rebuilt to start where the previous
        /// rebuilt curve ends, while keeping its own end; the first one starts at the end of the
        /// last survivor. This closes the gaps left by removed curves. For example, A(0→1),
        /// tiny(1→1.001), B(1.001→2) gives B rebuilt from 1 to 2.
        /// </summary>
        internal static CurveLoop RemoveShortCurves(this CurveLoop loop)
        {
            List<Curve> curves = loop.ToList().FindAll(curve => curve.ApproximateLength > 0.003);
            bool hasShortCurves = curves.Count != loop.Count();
            if (!hasShortCurves)
            {
                return loop;
            }
            List<Curve> joined = new List<Curve>();
            for (int i = 0; i < curves.Count; i++)
            {
                Curve curve = curves[i];
                // joined holds exactly i entries here, because each earlier pass added one curve,
                // so joined[i - 1] is the previous rebuilt curve.
                XYZ start = i == 0 ? curves[curves.Count - 1].GetEndPoint(1) : joined[i - 1].GetEndPoint(1);
                XYZ end = curve.GetEndPoint(1);
                Arc arc = curve as Arc;
                if (curve is Line)
                {
                    joined.Add(Line.CreateBound(start, end));
                }
                else if (arc != null)
                {
                    // An arc is rebuilt through its normalized midpoint, so it keeps its bulge
                    // with the new endpoints. Curves that are neither lines nor arcs are added
                    // unchanged and are not rejoined.
                    joined.Add(Arc.Create(start, end, arc.Evaluate(0.5, true)));
                }
                else
                {
                    joined.Add(curve);
                }
            }
            CurveLoop curveLoop = CurveLoop.Create(joined);
            return curveLoop;
        }
    }

    static class FaceMethod
    {
        public static XYZ GetNormal(this PlanarFace face)
        {
            return face.FaceNormal;
        }

        /// <summary>
        /// Throws PluginException on the first open loop, so the caller never receives a partial
        /// list.
        /// </summary>
        public static List<CurveLoop> GetLoops(this PlanarFace face)
        {
            List<CurveLoop> list = new List<CurveLoop>();
            foreach (CurveLoop curveLoop2 in face.GetEdgesAsCurveLoops())
            {
                bool isOpen = curveLoop2.IsOpen();
                if (isOpen)
                {
                    throw new PluginException("开环");
                }
                list.Add(curveLoop2.RemoveShortCurves());
            }
            return list;
        }
    }

    static class SolidMethds
    {
        /// <summary>
        /// Opens and commits its own transaction, so it must be called when no other transaction is
        /// open on doc. The solid becomes the only shape of a new generic-model DirectShape.
        /// </summary>
        public static void Create(this Solid solid, Document doc)
        {
            Transaction transaction = new Transaction(doc, "testSoild");
            transaction.Start();
            DirectShape directShape = DirectShape.CreateElement(doc, new ElementId(BuiltInCategory.OST_GenericModel));
            directShape.SetShape(new GeometryObject[]
            {
                        solid
            });
            transaction.Commit();
        }

        /// <summary>
        /// Non-planar faces are filtered out, so the result can be shorter than solid.Faces.
        /// </summary>
        public static List<PlanarFace> GetAllPlanarFaces(this Solid solid)
        {
            return (from f in solid.Faces.Cast<Face>()
                    where f is PlanarFace
                    select f as PlanarFace).ToList<PlanarFace>();
        }
    }
    static class LineMethod
    {
        /// <summary>
        /// Keeps X and Y of both ends and sets Z to 0. If the ends differ only in Z, they collapse
        /// to one point, which Line.CreateBound rejects.
        /// </summary>
        public static Line ToZero(this Line line)
        {
            return Line.CreateBound(new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y, 0.0), new XYZ(line.GetEndPoint(1).X, line.GetEndPoint(1).Y, 0.0));
        }
    }
}
