// Replaces Angus Johnson's Clipper 6.x (namespace ClipperLib): the members this project calls, handing on to the served Clipper2. The enums are the first commit's 001_CalreRen/src/ClipperLib/ClipperEnums.cs, built here as their one copy.
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace ClipperLib
{
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y) { X = x; Y = y; }
        public IntPoint(double x, double y) { X = (long)x; Y = (long)y; }

        internal Point64 ToPoint64() => new Point64(X, Y);
        internal static IntPoint From(Point64 p) => new IntPoint(p.X, p.Y);
    }

    public class Clipper
    {
        internal static Path64 ToPath(List<IntPoint> poly) => new Path64(poly.Select(p => p.ToPoint64()));
        internal static List<IntPoint> FromPath(Path64 path) => path.Select(IntPoint.From).ToList();

        /// <summary>0 when outside, +1 when inside, -1 when on the boundary.</summary>
        public static int PointInPolygon(IntPoint pt, List<IntPoint> path)
        {
            switch (Clipper2Lib.Clipper.PointInPolygon(pt.ToPoint64(), ToPath(path)))
            {
                case PointInPolygonResult.IsInside: return 1;
                case PointInPolygonResult.IsOn: return -1;
                default: return 0;
            }
        }

        /// <summary>The signed area: positive when the orientation is true.</summary>
        public static double Area(List<IntPoint> poly) => poly.Count < 3 ? 0 : Clipper2Lib.Clipper.Area(ToPath(poly));

        /// <summary>True when the polygon's area is positive (counter-clockwise with Y up).</summary>
        public static bool Orientation(List<IntPoint> poly) => Clipper2Lib.Clipper.IsPositive(ToPath(poly));
    }

    public class ClipperOffset
    {
        private readonly Clipper2Lib.ClipperOffset offset;

        public ClipperOffset(double miterLimit = 2.0, double arcTolerance = 0.25)
        {
            offset = new Clipper2Lib.ClipperOffset(miterLimit, arcTolerance);
        }

        public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType)
        {
            offset.AddPath(Clipper.ToPath(path), Join(joinType), End(endType));
        }

        public void AddPaths(List<List<IntPoint>> paths, JoinType joinType, EndType endType)
        {
            foreach (var path in paths)
            {
                AddPath(path, joinType, endType);
            }
        }

        /// <summary>Offsets all added paths by delta; overlapping results come out as one union.</summary>
        public void Execute(ref List<List<IntPoint>> solution, double delta)
        {
            var result = new Paths64();
            offset.Execute(delta, result);
            solution = result.Select(Clipper.FromPath).ToList();
        }

        private static Clipper2Lib.JoinType Join(JoinType joinType)
        {
            switch (joinType)
            {
                case JoinType.jtRound: return Clipper2Lib.JoinType.Round;
                case JoinType.jtSquare: return Clipper2Lib.JoinType.Square;
                default: return Clipper2Lib.JoinType.Miter;
            }
        }

        private static Clipper2Lib.EndType End(EndType endType)
        {
            switch (endType)
            {
                case EndType.etClosedPolygon: return Clipper2Lib.EndType.Polygon;
                case EndType.etClosedLine: return Clipper2Lib.EndType.Joined;
                case EndType.etOpenButt: return Clipper2Lib.EndType.Butt;
                case EndType.etOpenSquare: return Clipper2Lib.EndType.Square;
                default: return Clipper2Lib.EndType.Round;
            }
        }
    }
}
