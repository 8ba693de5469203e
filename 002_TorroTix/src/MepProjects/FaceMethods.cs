/*
 * Extension helpers on planar faces, plus one on grids, covering the distance between faces, edge
 * and point extraction, and building References. The reference builders take a face's stable
 * representation string and keep selected colon-separated fields. They join those fields after
 * element and link-instance unique ids, so that Reference.ParseFromStableRepresentation can
 * resolve geometry from a linked document against the host document doc.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// PlanarFace类扩展方法
    /// </summary>
    internal static class FaceMethods
    {
        /// <summary>
        /// Maps face2's origin into the frame that face1's ComputeDerivatives returns at UV (0,0),
        /// and reports the absolute local Z rounded to two decimals; a local Z of -3.456 gives
        /// 3.46.
        /// </summary>
        public static double DistanceToFace(this PlanarFace face1,PlanarFace face2)
        {
            XYZ p = face2.Origin;
            Transform transform = face1.ComputeDerivatives(new UV()).Inverse;
         
            XYZ point = transform.OfPoint(p);
            double r = Math.Abs(point.Z);
            return Math.Round(r,2);
        }

        /// <summary>
        /// 获取有链接构件的引用
        /// </summary>
        public static Reference GetLinkRef( this PlanarFace face,Element ele,RevitLinkInstance linkIns, Document doc)
        {
            Document docLink = linkIns.GetLinkDocument();
            // The element is fetched in the link document by rebuilding its id from the
            // reference's integer value, so its UniqueId belongs to the linked element.
            ElementId id = new ElementId(face.Reference.ElementId.IntegerValue);
            String uniqueid = docLink.GetElement(id).UniqueId;
            // The stable string must split into at least five fields on ':'. Fields 3 and 4 are
            // carried over, and the string is rebuilt as element unique id, link instance unique
            // id and those two fields, then parsed in the host document.
            string[] arr = face.Reference.ConvertToStableRepresentation(docLink).Split(':');
            string faceraw = arr[3] + ':' + arr[4];
            string str = uniqueid + ':' + linkIns.UniqueId.ToString() + ':' + faceraw;
            return Reference.ParseFromStableRepresentation(doc, str);
        }
        /// <summary>
        /// Builds the host-side reference the same way as the overload that also takes an element.
        /// </summary>
        public static Reference GetLinkRef(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
        {
            Document docLink = linkIns.GetLinkDocument();
            ElementId id = new ElementId(face.Reference.ElementId.IntegerValue);
            String uniqueid = docLink.GetElement(id).UniqueId;
            string[] arr = face.Reference.ConvertToStableRepresentation(docLink).Split(':');
            string faceraw = arr[3] + ':' + arr[4];
            string str = uniqueid + ':' + linkIns.UniqueId.ToString() + ':' + faceraw;
            return Reference.ParseFromStableRepresentation(doc, str);
        }
        public static Reference GetStairsLinkRef(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
        {
            Document docLink = linkIns.GetLinkDocument();
            ElementId id = new ElementId(face.Reference.ElementId.IntegerValue);
            String uniqueid = docLink.GetElement(id).UniqueId;
            string[] arr1 = face.Reference.ConvertToStableRepresentation(docLink).Split(':');
            // Field 3 is split on '/' and its first piece is always kept. When there are exactly
            // four pieces the fourth is appended after ':'; with any other count the face part is
            // that first piece alone.
            string[] arr = arr1[3].Split('/');
            string faceraw = arr[0];
            if (arr.Length == 4)
            {
                faceraw = faceraw + ':' + arr[3];
            }
            string str = uniqueid + ':' + linkIns.UniqueId.ToString() + ':' + faceraw;
            return Reference.ParseFromStableRepresentation(doc, str);
        }
        /// <summary>
        /// 获取有链接轴网的引用
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="linkIns"></param>
        /// <returns></returns>
        public static Reference GetLinkRef(this Grid grid, RevitLinkInstance linkIns, Document doc)
        {
            string uniqueid = grid.UniqueId;
            // Grid references are built from the grid's unique id and the link instance's unique
            // id, followed by the fixed suffix ':0:INSTANCE' and no face field.
            string str = uniqueid + ":" + linkIns.UniqueId + ":0:INSTANCE";
            return Reference.ParseFromStableRepresentation(doc, str);
        }
        /// <summary>
        /// 获取本文件官件引用
        /// </summary>
        /// <param name="face"></param>
        /// <param name="ele"></param>
        /// <returns></returns>
        public static Reference GetRef(this PlanarFace face, Element ele, Document doc)
        {
            string uniqueid = ele.UniqueId;
            // For faces in the same document no link id is inserted: the string is the element
            // unique id followed by fields 3 and 4.
            string[] arr = face.Reference.ConvertToStableRepresentation(doc).Split(':');
            string faceraw = arr[3]+ ':' + arr[4];
            string str = uniqueid + ':' + faceraw;
            return Reference.ParseFromStableRepresentation(doc, str);
        }
        /// <summary>
        /// 获取面原点
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        internal static XYZ GetOrigin(this PlanarFace face)
        {
            // Returns the start point (normalized parameter 0) of the first curve of the first
            // edge loop; a face without loops makes First throw.
            CurveLoop loop = face.GetEdgesAsCurveLoops().First();
            Curve curv = loop.First();
            return curv.Evaluate(0, true);
        }
        /// <summary>
        /// 获取面所有CurveLoop
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        public static List<CurveLoop> GetLoops(this PlanarFace face)
        {
            List<CurveLoop> lp = new List<CurveLoop>();
            // Creates one CurveLoop per edge loop, with edges appended in the order the EdgeArray
            // lists them.
            foreach (EdgeArray edges in face.EdgeLoops)
            {
                CurveLoop sourseloop = new CurveLoop();
                foreach(Edge e in edges)
                {
                    sourseloop.Append(e.AsCurve());
                }
                lp.Add(sourseloop);
             }
            return lp;
        }
        /// <summary>
        /// 获取所有Curve
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        public static List<Curve> GetAllCurves(this PlanarFace face)
        {
            EdgeArrayArray arry = face.EdgeLoops;
            List<Curve> lc = new List<Curve>();
            foreach (EdgeArray item in arry)
            {
                foreach(Edge e in item)
                {
                    lc.Add( e.AsCurve());
                }
              
            }
            return lc;
        }
        /// <summary>
        /// 获取所有点
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        public static List<XYZ> GetPts(this PlanarFace face)
        {
            EdgeArrayArray arry = face.EdgeLoops;
            List<XYZ> pts = new List<XYZ>();
            foreach (EdgeArray item in arry)
            {
                foreach(Edge e in item)
                {
                    pts.AddRange(e.AsCurve().Tessellate());
                }
              
            }
            // Each edge is tessellated separately, so shared corners appear twice. The filter
            // keeps a point only at the first index where an almost-equal point occurs. A square
            // face yields 8 points from its 4 edges and 4 after filtering.
            return pts.Where((x, i) => pts.FindIndex(z => z.IsAlmostEqualTo(x)) == i).ToList();
        }
        /// <summary>
        /// 获取面法线
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        public static XYZ GetNormal(this PlanarFace face)
        {
            return face.FaceNormal;
        }

    }
}
