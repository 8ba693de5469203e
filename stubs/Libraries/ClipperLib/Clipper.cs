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

    /// <summary>A node of a clipping result: an outline (or an open path) and, below it, its holes, whose children are the islands inside them.</summary>
    /// <remarks>Contour, Childs and IsOpen are declared in PolyTree.cs beside this file.</remarks>
    public partial class PolyNode
    {
        public PolyNode Parent { get; internal set; }
        public int ChildCount => Childs.Count;

        /// <summary>True for the holes: the nodes at odd depth below the tree.</summary>
        public bool IsHole
        {
            get
            {
                bool result = true;
                for (PolyNode node = Parent; node != null; node = node.Parent)
                {
                    result = !result;
                }
                return result;
            }
        }

        internal void AddChild(PolyNode child)
        {
            child.Parent = this;
            Childs.Add(child);
        }
    }

    /// <summary>The root of a clipping result: its children are the outer outlines and the open paths.</summary>
    public partial class PolyTree : PolyNode
    {
        public void Clear() => Childs.Clear();

        public int Total
        {
            get
            {
                int count = 0;
                var stack = new Stack<PolyNode>(Childs);
                while (stack.Count > 0)
                {
                    var node = stack.Pop();
                    count++;
                    foreach (var child in node.Childs) stack.Push(child);
                }
                return count;
            }
        }
    }

    public class Clipper
    {
        private readonly Paths64 subjects = new Paths64();
        private readonly Paths64 openSubjects = new Paths64();
        private readonly Paths64 clips = new Paths64();

        /// <summary>Adds a subject or clip path; open paths can only be subjects (false for an open clip, as in Clipper 6).</summary>
        public bool AddPath(List<IntPoint> pg, PolyType polyType, bool closed)
        {
            if (!closed && polyType == PolyType.ptClip) return false;
            if (pg == null || pg.Count < (closed ? 3 : 2)) return false;
            var path = ToPath(pg);
            if (!closed) openSubjects.Add(path);
            else if (polyType == PolyType.ptSubject) subjects.Add(path);
            else clips.Add(path);
            return true;
        }

        public bool AddPaths(List<List<IntPoint>> ppg, PolyType polyType, bool closed)
        {
            bool result = false;
            foreach (var pg in ppg)
            {
                if (AddPath(pg, polyType, closed)) result = true;
            }
            return result;
        }

        public void Clear()
        {
            subjects.Clear();
            openSubjects.Clear();
            clips.Clear();
        }

        /// <summary>The closed result as plain paths (open subjects are left out, as in Clipper 6).</summary>
        public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType = PolyFillType.pftEvenOdd, PolyFillType clipFillType = PolyFillType.pftEvenOdd)
        {
            var closed = new Paths64();
            var open = new Paths64();
            Run().Execute(Clip(clipType), Fill(subjFillType), closed, open);
            solution.Clear();
            solution.AddRange(closed.Select(FromPath));
            return true;
        }

        /// <summary>The result as a tree: outlines with their holes, and the clipped open paths as open children of the tree.</summary>
        public bool Execute(ClipType clipType, PolyTree polytree, PolyFillType subjFillType = PolyFillType.pftEvenOdd, PolyFillType clipFillType = PolyFillType.pftEvenOdd)
        {
            var tree = new PolyTree64();
            var open = new Paths64();
            Run().Execute(Clip(clipType), Fill(subjFillType), tree, open);
            polytree.Clear();
            AddNodes(polytree, tree);
            foreach (var path in open)
            {
                var node = new PolyNode { IsOpen = true };
                node.Contour.AddRange(FromPath(path));
                polytree.AddChild(node);
            }
            return true;
        }

        /// <summary>The form BRIRODORLib's copy has: the result's closed and open paths, returned.</summary>
        public List<List<IntPoint>> Execute(ClipType clipType)
        {
            var closed = new Paths64();
            var open = new Paths64();
            Run().Execute(Clip(clipType), FillRule.EvenOdd, closed, open);
            return closed.Concat(open).Select(FromPath).ToList();
        }

        public static List<List<IntPoint>> OpenPathsFromPolyTree(PolyTree polytree)
        {
            return polytree.Childs.Where(node => node.IsOpen).Select(node => node.Contour).ToList();
        }

        public static List<List<IntPoint>> ClosedPathsFromPolyTree(PolyTree polytree)
        {
            var result = new List<List<IntPoint>>();
            AddClosed(polytree, result);
            return result;
        }

        public static List<List<IntPoint>> PolyTreeToPaths(PolyTree polytree)
        {
            var result = OpenPathsFromPolyTree(polytree);
            AddClosed(polytree, result);
            return result;
        }

        private static void AddClosed(PolyNode node, List<List<IntPoint>> result)
        {
            foreach (var child in node.Childs.Where(c => !c.IsOpen))
            {
                result.Add(child.Contour);
                AddClosed(child, result);
            }
        }

        private Clipper64 Run()
        {
            var clipper = new Clipper64();
            clipper.AddSubject(subjects);
            clipper.AddOpenSubject(openSubjects);
            clipper.AddClip(clips);
            return clipper;
        }

        private static void AddNodes(PolyNode node, PolyPath64 path)
        {
            for (int i = 0; i < path.Count; i++)
            {
                var child = path[i];
                var childNode = new PolyNode();
                childNode.Contour.AddRange(FromPath(child.Polygon));
                node.AddChild(childNode);
                AddNodes(childNode, child);
            }
        }

        private static Clipper2Lib.ClipType Clip(ClipType clipType)
        {
            switch (clipType)
            {
                case ClipType.ctIntersection: return Clipper2Lib.ClipType.Intersection;
                case ClipType.ctUnion: return Clipper2Lib.ClipType.Union;
                case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
                default: return Clipper2Lib.ClipType.Xor;
            }
        }

        private static FillRule Fill(PolyFillType fillType)
        {
            switch (fillType)
            {
                case PolyFillType.pftNonZero: return FillRule.NonZero;
                case PolyFillType.pftPositive: return FillRule.Positive;
                case PolyFillType.pftNegative: return FillRule.Negative;
                default: return FillRule.EvenOdd;
            }
        }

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
