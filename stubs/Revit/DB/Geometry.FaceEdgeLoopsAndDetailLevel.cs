// A stand-in for Revit's API, written for this project's callers: UV origin, detail level, face edge loops and normals, edge points.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class UV
    {
        public UV() { }
        public static UV Zero => new UV(0, 0);
    }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public partial class Options
    {
        public ViewDetailLevel DetailLevel { get; set; }
    }

    public abstract partial class Face
    {
        /// <summary>The face's boundary as loops of edges.</summary>
        public EdgeArrayArray EdgeLoops
        {
            get
            {
                var loops = new EdgeArrayArray();
                foreach (var loop in GetEdgesAsCurveLoops())
                {
                    var edges = new EdgeArray();
                    foreach (var curve in loop)
                    {
                        edges.Append(new Edge(curve));
                    }
                    loops.Append(edges);
                }
                return loops;
            }
        }

        public XYZ ComputeNormal(UV point) => (this as PlanarFace)?.FaceNormal ?? XYZ.BasisZ;

        public XYZ Evaluate(UV point)
        {
            var face = (PlanarFace)this;
            return face.Origin + face.XVector * point.U + face.YVector * point.V;
        }
    }

    public partial class Edge
    {
        public IList<XYZ> Tessellate() => AsCurve().Tessellate();
        public XYZ Evaluate(double parameter) => AsCurve().Evaluate(parameter, true);
    }

    public partial class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> items = new List<EdgeArray>();
        public int Size => items.Count;
        public void Append(EdgeArray loop) => items.Add(loop);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Element
    {
        /// <summary>The face or edge that a reference names; the stand-in's picks name whole elements, so none.</summary>
        public GeometryObject GetGeometryObjectFromReference(Reference reference) => null;
    }
}
