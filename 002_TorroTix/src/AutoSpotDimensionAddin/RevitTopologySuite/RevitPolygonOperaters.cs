using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AutoSpotDimensionAddin.TopologySuite;
using NetTopologySuite.Geometries;

namespace AutoSpotDimensionAddin.RevitTopologySuite
{
    /// <summary>
    /// Plan relate of two polygons, handed on to NetTopologySuite.
    /// </summary>
    public class RevitPolygonRelateOperater
    {
        public TopologyRelateKindEnum Relate(RevitPolygonDataBean inputOne, RevitPolygonDataBean inputTwo)
        {
            Polygon one = RevitPolygonConverter.ToPolygon(inputOne);
            Polygon two = RevitPolygonConverter.ToPolygon(inputTwo);
            if (one.Disjoint(two))
            {
                return TopologyRelateKindEnum.Disjoint;
            }
            return one.Touches(two) ? TopologyRelateKindEnum.Touch : TopologyRelateKindEnum.Inter;
        }
    }

    /// <summary>
    /// Plan boolean operations of two polygons, handed on to NetTopologySuite. The result polygons
    /// are made of lines at the height of the first input.
    /// </summary>
    public class RevitPolygonBooleanOperater
    {
        /// <summary>
        /// node: the result is noded (its rings split where they cross) before it is read back.
        /// </summary>
        public List<RevitPolygonDataBean> Execute(RevitPolygonDataBean inputOne, RevitPolygonDataBean inputTwo,
            BooleanOperatorKindEnum kind, bool node)
        {
            Polygon one = RevitPolygonConverter.ToPolygon(inputOne);
            Polygon two = RevitPolygonConverter.ToPolygon(inputTwo);
            Geometry result = kind == BooleanOperatorKindEnum.Intersection ? one.Intersection(two)
                : kind == BooleanOperatorKindEnum.Difference ? one.Difference(two)
                : one.Union(two);
            if (node)
            {
                result = result.Union();
            }
            double z = inputOne.DDRegion.CurveRegion.First().GetEndPoint(0).Z;
            List<RevitPolygonDataBean> beans = new List<RevitPolygonDataBean>();
            for (int i = 0; i < result.NumGeometries; i++)
            {
                if (result.GetGeometryN(i) is Polygon polygon && !polygon.IsEmpty)
                {
                    beans.Add(new RevitPolygonDataBean(RevitPolygonConverter.ToCurveLoop(polygon.ExteriorRing, z),
                        polygon.InteriorRings.Select(r => RevitPolygonConverter.ToCurveLoop(r, z)).ToList()));
                }
            }
            return beans;
        }
    }

    /// <summary>
    /// Between Revit curve loops (by their tessellation, in plan) and NetTopologySuite polygons.
    /// </summary>
    internal static class RevitPolygonConverter
    {
        private static readonly GeometryFactory Factory = new GeometryFactory();

        internal static Polygon ToPolygon(RevitPolygonDataBean bean)
        {
            return Factory.CreatePolygon(ToRing(bean.DDRegion.CurveRegion),
                bean.IlstDRegion.Select(ToRing).ToArray());
        }

        private static LinearRing ToRing(IEnumerable<Curve> curves)
        {
            List<Coordinate> coordinates = new List<Coordinate>();
            foreach (Curve curve in curves)
            {
                foreach (XYZ p in curve.Tessellate())
                {
                    Coordinate c = new Coordinate(p.X, p.Y);
                    if (coordinates.Count == 0 || !coordinates[coordinates.Count - 1].Equals2D(c, 1e-9))
                    {
                        coordinates.Add(c);
                    }
                }
            }
            if (!coordinates[0].Equals2D(coordinates[coordinates.Count - 1], 1e-9))
            {
                coordinates.Add(coordinates[0].Copy());
            }
            return Factory.CreateLinearRing(coordinates.ToArray());
        }

        internal static CurveLoop ToCurveLoop(LineString ring, double z)
        {
            CurveLoop loop = new CurveLoop();
            Coordinate[] coordinates = ring.Coordinates;
            for (int i = 1; i < coordinates.Length; i++)
            {
                XYZ start = new XYZ(coordinates[i - 1].X, coordinates[i - 1].Y, z);
                XYZ end = new XYZ(coordinates[i].X, coordinates[i].Y, z);
                if (start.DistanceTo(end) > 1e-9)
                {
                    loop.Append(Line.CreateBound(start, end));
                }
            }
            return loop;
        }
    }
}
