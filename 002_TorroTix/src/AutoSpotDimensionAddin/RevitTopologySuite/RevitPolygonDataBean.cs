using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AutoSpotDimensionAddin.RevitTopologySuite
{
    /// <summary>
    /// A plan polygon in Revit curves: the outer loop (DDRegion) and the holes (IlstDRegion).
    /// </summary>
    public class RevitPolygonDataBean
    {
        public RevitPolygonDataBean(CurveLoop outLoop, List<CurveLoop> innerLoops)
        {
            DDRegion = new RevitDRegion(outLoop);
            IlstDRegion = (innerLoops ?? new List<CurveLoop>()).Select(x => x.ToList()).ToList();
        }

        public RevitDRegion DDRegion { get; }

        public IEnumerable<List<Curve>> IlstDRegion { get; }
    }

    /// <summary>
    /// One closed region of a polygon.
    /// </summary>
    public class RevitDRegion
    {
        public RevitDRegion(CurveLoop curveRegion)
        {
            CurveRegion = curveRegion;
        }

        public CurveLoop CurveRegion { get; }
    }
}
