/*
 * Turns coordinate text and parsed column data into Revit geometry. Point strings are parsed by
 * Common.Str2XYZ, converted from millimetres to internal feet and then mapped through an insertion
 * transform, and GetPoints does the same for comma-separated lists. GetColumnDWGCurves walks the
 * parsed columns, builds each outline through a case on its type name, derives a glass frame
 * offset by 50 mm, and packs the results into ColumnData in input order. Y2Z swaps Y and Z for
 * points and lines, and GetColumnDWGCurvesBAK is an obsolete variant that returns bare curve
 * lists. In both column methods a single failing column makes the whole call return null.
 */
using Autodesk.Revit.DB;

using NorviRen.StandardCells;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EllaTor
{
    /// <summary>
    /// 字符坐标与柱轮廓的转换
    /// </summary>
    internal static class StringToXYZ
    {
        /// <summary>
        /// 字符转换Revit坐标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ ToRvtXYZ(this string pt, Transform tf)
        {
            try
            {
                // Text that Str2XYZ cannot parse yields a null XYZ rather than an exception.
                bool ok = Common.Str2XYZ(pt, out XYZ point);
                if (!ok)
                    return default;

                // This call binds to the private XYZ overload below, so the millimetre to feet
                // conversion happens before tf, and tf must therefore be in internal units; for
                // example (304.8, 0, 0) mm becomes (1, 0, 0) ft before tf is applied.
                XYZ move = point.ToRvtXYZ();

                return tf.OfPoint(move);
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return default;
            }
        }

        /// <summary>
        /// 将毫米坐标转为Revit内部单位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XYZ ToRvtXYZ(this XYZ xyz)
        {
            try
            {
                double x = UnitHelper.MmToIntFeet(xyz.X);
                double y = UnitHelper.MmToIntFeet(xyz.Y);
                double z = UnitHelper.MmToIntFeet(xyz.Z);
                // Z is converted too, so heights in the text are also read as millimetres.
                return new XYZ(x, y, z);
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return default;
            }
        }

        /// <summary>
        /// 字符转换Revit多个坐标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<XYZ> GetPoints(this string pts, Transform tf)
        {
            try
            {
                // Each comma-separated piece is parsed as one whole point, so a single point's
                // text cannot contain commas here; a null pts throws and the method returns null.
                var strs = pts.Split(',');

                List<XYZ> points = new List<XYZ>();
                foreach (var str in strs)
                {
                    // A piece that fails to parse adds null instead of being skipped, so output
                    // index i still matches input piece i.
                    XYZ point = str.ToRvtXYZ(tf);
                    points.Add(point);
                }

                return points;
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return default;
            }
        }

        /// <summary>
        /// 交换坐标的Y值和Z值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ Y2Z(this XYZ p)
        {
            // Swapping two axes mirrors the point across the plane Y = Z rather than rotating it,
            // and applying it twice restores the point: (1, 2, 3) becomes (1, 3, 2).
            return new XYZ(p.X, p.Z, p.Y);
        }

        /// <summary>
        /// 交换直线端点的Y值和Z值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line Y2Z(this Line l)
        {
            var s = l.GetEndPoint(0).Y2Z();
            var e = l.GetEndPoint(1).Y2Z();
            // Both ends are swapped and a new bound line is built between them, so the start stays
            // the start.
            return Line.CreateBound(s, e);
        }

        /// <summary>
        /// Obsolete variant that returns only the outline curve lists. Unlike GetColumnDWGCurves it
        /// adds nothing for an unknown type name, so its output index can drift from the input
        /// column index; it handles both cylinder type names in one case and builds the second
        /// squared case from the columnTypes profile instead of the column's own arc. columnTypes
        /// defaults to null, and any veneer case then throws, so the whole result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete]
        public static List<List<Curve>> GetColumnDWGCurvesBAK(this List<XMLDatas.Column> columns, Transform insTrans, List<XMLDatas.ColumnType> columnTypes = null)
        {
            try
            {
                var columnsCurves = new List<List<Curve>>();
                foreach (var item in columns)
                {
                    var putPoint = item.Position.ToRvtXYZ(insTrans);
                    var position = item.Position.ToRvtXYZ(Transform.Identity);

                    // Rotation is converted in place on the input item, so running either column
                    // method twice on the same list converts it twice.
                    item.Rotation = Common.Angle2Degree(item.Rotation);

                    switch (item.TypeName)
                    {
                        case StringConstants.Column_Form_SquarePillar:
                            {
                                var referCurves = new List<Curve>();
                                var colType = item.Type;

                                // Same straight-versus-bent test and outline building as in
                                // GetColumnDWGCurves.
                                bool sc = Common.Str2XYZ(colType.StartPoint, out XYZ sp);
                                bool ec = Common.Str2XYZ(colType.OtherPoint1, out XYZ ep);
                                bool mc = Common.Str2XYZ(colType.MidPoint, out XYZ mp);

                                // 计算每组折弯的差值的绝对值之和
                                double startToMid = Math.Abs(Math.Abs(mp.X * sp.Y) - Math.Abs(mp.Y * sp.X));
                                double MidToEnd = Math.Abs(Math.Abs(ep.X * mp.Y) - Math.Abs(ep.Y * mp.X));

                                // 如果都是0， 说明是直矩形，否则是有折弯的情况
                                if (Common.Equal(startToMid, 0) && Common.Equal(MidToEnd, 0))
                                {
                                    referCurves = colType.PointCurves.Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                                                        .ToList();
                                }
                                else
                                {
                                    // 获取第二段的转角半径
                                    bool gslp = double.TryParse(colType.LocalPoint1, out var localPoint1);

                                    // 获取第三段转角半径
                                    bool gslp0 = double.TryParse(colType.LocalPoint2, out var localPoint2);

                                    // 获取折线转换后的线集合
                                    var lines = colType.PointCurves.Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                                        .OfType<Line>()
                                                        .ToList();

                                    // 创建第一段的线集合方向线
                                    var lines1 = lines.Take(lines.Count / 2)
                                                    .Select(a => a.CreateOffset(localPoint1, sp.GetDirection()).GetReverse() as Line)
                                                    .ToList();

                                    // 创建第二段的线集合方向线
                                    var lines2 = lines.Skip(lines.Count / 2)
                                                    .Select(a => a.CreateOffset(localPoint2, sp.GetDirection()).GetReverse() as Line)
                                                    .ToList();

                                    // 获取每段线集合的起点 + 第一段的最后一个点
                                    var points1 = lines1.Select(a => a.GetEndPoint(0)).ToList();
                                    points1.Add(lines1[lines1.Count - 1].GetEndPoint(1));

                                    // 获取每段线集合的起点 + 第二段的最后一个点
                                    var points2 = lines2.Select(a => a.GetEndPoint(0)).ToList();
                                    points2.Add(lines2[lines2.Count - 1].GetEndPoint(1));

                                    // 合并点
                                    var points = new List<XYZ>();
                                    points.Add(points1[0]);
                                    points.AddRange(points1.Skip(1));
                                    points.AddRange(points2.Skip(1));

                                    for (int i = 1; i < points.Count; i++)
                                    {
                                        referCurves.Add(Line.CreateBound(points[i - 1], points[i]));
                                    }

                                    referCurves.Add(Line.CreateBound(points[points.Count - 1], points[0]));
                                }

                                columnsCurves.Add(referCurves);
                            }
                            break;

                        case StringConstants.Column_Form_VeneerCylinder2:
                        case StringConstants.Column_Form_VeneerCylinder:
                            {
                                // columnTypes is searched by Index; no match gives null, the next
                                // line throws and the method returns null.
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                var referCurves2 = new List<Curve>();

                                // With type code 512102 the line and arc pairs are ranked after
                                // moving, by distance from putPoint; any other code ranks them in
                                // type coordinates from the origin and moves only the chosen pair
                                // afterwards.
                                if (null != type.Code && type.Code == "512102")
                                {
                                    var referCurves = type
                                        .Create()
                                        .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).RadiusArc(a.Direction))
                                        .Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                        .ToList();

                                    referCurves2 = (from l in referCurves.OfType<Line>()
                                                    from m in referCurves.OfType<Arc>()
                                                    let pt = Common.GetPoint(l, m)
                                                    where pt.Item2
                                                    orderby pt.Item3.DistanceTo(putPoint) descending
                                                    select new List<Curve>() { l, m }).First();
                                }
                                else
                                {
                                    var referCurves = type
                                        .Create()
                                        .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).RadiusArc(a.Direction))
                                        .ToList();

                                    referCurves2 = (from l in referCurves.OfType<Line>()
                                                    from m in referCurves.OfType<Arc>()
                                                    let pt = Common.GetPoint(l, m)
                                                    where pt.Item2
                                                    orderby pt.Item3.DistanceTo(new XYZ(0, 0, 0)) descending
                                                    select new List<Curve>() { l, m }).First();

                                    referCurves2 = referCurves2.Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position))).ToList();
                                }
                                columnsCurves.Add(referCurves2);
                            }
                            break;

                        case StringConstants.Column_Form_VeneerSquared:
                            {
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                var referCurves = type
                                    .Create()
                                    .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).MergeLine())
                                    .Select(a =>
                                    {
                                        // Rotated about putPoint, then mapped by insTrans, as in
                                        // the main method.
                                        var b = Common.RotationByCenter(a, putPoint, item.Rotation, false);
                                        var c = b.CreateTransformed(insTrans);
                                        return c;
                                    })
                                    .ToList();

                                columnsCurves.Add(referCurves);
                            }
                            break;

                        case StringConstants.Column_Form_VeneerSquared2:
                            {
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                var referCurves = type
                                    .Create()
                                    .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).RadiusArc(a.Direction))
                                    .Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                    .ToList();

                                var referCurves2 = (from l in referCurves.OfType<Line>()
                                                    from m in referCurves.OfType<Arc>()
                                                    let pt = Common.GetPoint(l, m)
                                                    where pt.Item2
                                                    orderby pt.Item3.DistanceTo(putPoint) descending
                                                    select new List<Curve>() { l, m }).First();
                                columnsCurves.Add(referCurves2);
                            }
                            break;

                        case StringConstants.Column_Form_VeneerRadian:
                            {
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                var referCurves = type.Create()
                                                      .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).RadiusArc(a.Direction))
                                                      .Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                                      .ToList();

                                var referCurves2 = (from l in referCurves.OfType<Line>()
                                                    from m in referCurves.OfType<Arc>()
                                                    let pt = Common.GetPoint(l, m)
                                                    where pt.Item2
                                                    orderby pt.Item3.DistanceTo(putPoint) descending
                                                    select new List<Curve>() { l, m }).First();
                                columnsCurves.Add(referCurves2);
                            }
                            break;

                        // Unknown type names add no entry here.
                        default:
                            break;

                    }
                }

                return columnsCurves;
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return default;
            }
        }

        /// <summary>
        /// Builds one ColumnData per input column, in input order. The outline comes from a case on
        /// TypeName; an unrecognised name leaves the curves null, which also gives a null glass
        /// frame, but the entry is still added. Any exception in any column, such as no matching
        /// column type or no qualifying line and arc pair, makes the whole call return null rather
        /// than a partial list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ColumnData> GetColumnDWGCurves(this List<XMLDatas.Column> columns, Transform insTrans, List<XMLDatas.ColumnType> columnTypes)
        {
            try
            {
                var columnsCurves = new List<ColumnData>();
                foreach (var item in columns)
                {
                    // Read only by the second squared-veneer case, which takes its arc from the
                    // column's own type instead of columnTypes.
                    var refcc = item.Type;

                    List<Curve> curves = null;

                    // Placement point in internal units after insTrans. Most cases below move the
                    // outline by position, the point before insTrans, and then map it by insTrans,
                    // so it lands around this point.
                    var putPoint = item.Position.ToRvtXYZ(insTrans);
                    // Example: with insTrans a pure shift by (10, 0, 0) ft, a Position of (304.8,
                    // 0, 0) mm gives position (1, 0, 0) and putPoint (11, 0, 0).
                    var position = item.Position.ToRvtXYZ(Transform.Identity);

                    // Converted in place on the input item, so running this twice on the same list
                    // converts the rotation twice; only the two squared-veneer cases read it.
                    item.Rotation = Common.Angle2Degree(item.Rotation);

                    switch (item.TypeName)
                    {
                        #region 矩形柱
                        case StringConstants.Column_Form_SquarePillar:
                            {
                                var referCurves = new List<Curve>();
                                var colType = item.Type;

                                // The three points only decide straight versus bent; the bent
                                // branch also uses sp's direction as the offset reference.
                                bool sc = Common.Str2XYZ(colType.StartPoint, out XYZ sp);
                                bool ec = Common.Str2XYZ(colType.OtherPoint1, out XYZ ep);
                                bool mc = Common.Str2XYZ(colType.MidPoint, out XYZ mp);

                                // 计算每组折弯的差值的绝对值之和
                                double startToMid = Math.Abs(Math.Abs(mp.X * sp.Y) - Math.Abs(mp.Y * sp.X));
                                // Each term compares the X and Y ratios of two points by cross
                                // multiplication and is zero when one point is the other scaled
                                // evenly. For example, sp (100, 200) and mp (50, 100) give
                                // |10000 - 10000| = 0.
                                double MidToEnd = Math.Abs(Math.Abs(ep.X * mp.Y) - Math.Abs(ep.Y * mp.X));

                                // 如果都是0， 说明是直矩形，否则是有折弯的情况
                                if (Common.Equal(startToMid, 0) && Common.Equal(MidToEnd, 0))
                                {
                                    // Straight case: the stored curves are translated by the
                                    // column's position and then mapped by insTrans; insTrans * T
                                    // applies T first.
                                    curves = colType.PointCurves.Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                                                        .ToList();
                                }
                                else
                                {
                                    // 获取第二段的转角半径
                                    bool gslp = double.TryParse(colType.LocalPoint1, out var localPoint1);

                                    // 获取第三段转角半径
                                    bool gslp0 = double.TryParse(colType.LocalPoint2, out var localPoint2);

                                    // 获取折线转换后的线集合
                                    var lines = colType.PointCurves.Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                                        .OfType<Line>()
                                                        .ToList();

                                    // 创建第一段的线集合方向线
                                    var lines1 = lines.Take(lines.Count / 2)
                                                    .Select(a => a.CreateOffset(localPoint1, sp.GetDirection()).GetReverse() as Line)
                                                    .ToList();

                                    // 创建第二段的线集合方向线
                                    var lines2 = lines.Skip(lines.Count / 2)
                                                    .Select(a => a.CreateOffset(localPoint2, sp.GetDirection()).GetReverse() as Line)
                                                    .ToList();

                                    // 获取每段线集合的起点 + 第一段的最后一个点
                                    var points1 = lines1.Select(a => a.GetEndPoint(0)).ToList();
                                    // lines1 is the first half of the transformed pieces, count /
                                    // 2 rounded down, after OfType<Line> has dropped any arcs;
                                    // each is offset by localPoint1 with sp.GetDirection() as
                                    // reference and passed through GetReverse, and a LocalPoint1
                                    // that fails TryParse leaves 0, so no shift. With 5 pieces
                                    // lines1 gets 2 and lines2 gets 3. Fewer than 2 pieces leave
                                    // lines1 empty, this index becomes -1, and the whole call
                                    // returns null.
                                    points1.Add(lines1[lines1.Count - 1].GetEndPoint(1));

                                    // 获取每段线集合的起点 + 第二段的最后一个点
                                    var points2 = lines2.Select(a => a.GetEndPoint(0)).ToList();
                                    // points2 likewise holds the start of every second-half piece
                                    // plus the end of its last one, so 3 pieces give 4 points.
                                    points2.Add(lines2[lines2.Count - 1].GetEndPoint(1));

                                    // 合并点
                                    var points = new List<XYZ>();
                                    // points1[0] followed by the rest of points1 is all of
                                    // points1; the first point of points2 is dropped, so the chain
                                    // runs from the last first-half point straight to the second
                                    // point of the second half. With 3 and 4 points the result has
                                    // 6.
                                    points.Add(points1[0]);
                                    points.AddRange(points1.Skip(1));
                                    points.AddRange(points2.Skip(1));

                                    // n points give n - 1 joining lines and the closing line below
                                    // makes n, so 6 points give a closed loop of 6 lines; two
                                    // coincident neighbours make CreateBound throw.
                                    for (int i = 1; i < points.Count; i++)
                                    {
                                        referCurves.Add(Line.CreateBound(points[i - 1], points[i]));
                                    }

                                    referCurves.Add(Line.CreateBound(points[points.Count - 1], points[0]));

                                    curves = referCurves;
                                }
                            }
                            break;
                        #endregion

                        #region 包圆柱接图
                        case StringConstants.Column_Form_VeneerCylinder2:
                            {
                                // The type is found by Index in columnTypes; if none matches, the
                                // next line throws and the whole call returns null.
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                // Each item from type.Create() becomes a Profile of its start,
                                // end, width and bulge, and the curves from its RadiusArc are
                                // flattened into one list, moved by position and then mapped by
                                // insTrans.
                                var referCurves = type
                                    .Create()
                                    .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).RadiusArc(a.Direction))
                                    .Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                    .ToList();

                                // Pairs every line with every arc, keeps the pairs for which
                                // Common.GetPoint reports true in Item2, and takes the pair whose
                                // Item3 point lies farthest from putPoint; the result is always
                                // one line and one arc, and First throws when no pair qualifies.
                                curves = (from l in referCurves.OfType<Line>()
                                          from m in referCurves.OfType<Arc>()
                                          let pt = Common.GetPoint(l, m)
                                          where pt.Item2
                                          orderby pt.Item3.DistanceTo(putPoint) descending
                                          select new List<Curve>() { l, m }).First();
                            }
                            break;
                        #endregion

                        #region 包圆柱
                        case StringConstants.Column_Form_VeneerCylinder:
                            {
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                var referCurves2 = new List<Curve>();
                                var referCurves = type
                                    .Create()
                                    .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).RadiusArc(a.Direction))
                                    .ToList();

                                // Here the pairs are ranked in type coordinates by distance from
                                // the origin, and the winner is moved afterwards. The combined
                                // transform maps the origin onto putPoint, so for a transform
                                // without scaling this picks the same pair as ranking from
                                // putPoint after moving.
                                referCurves2 = (from l in referCurves.OfType<Line>()
                                                from m in referCurves.OfType<Arc>()
                                                let pt = Common.GetPoint(l, m)
                                                where pt.Item2
                                                orderby pt.Item3.DistanceTo(new XYZ(0, 0, 0)) descending
                                                select new List<Curve>() { l, m }).First();

                                // Only the two chosen curves are moved.
                                referCurves2 = referCurves2.Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position))).ToList();

                                curves = referCurves2;
                            }
                            break;
                        #endregion

                        #region 包方柱
                        case StringConstants.Column_Form_VeneerSquared:
                            {
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                var referCurves = type.Create()
                                                      .SelectMany(a => new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).MergeLine())
                                                      .Select(a =>
                                                      {
                                                          // Rotated about putPoint and then mapped by insTrans
                                                          // only; unlike the other cases, no translation by
                                                          // the position is added.
                                                          var b = Common.RotationByCenter(a, putPoint, item.Rotation, false);
                                                          var c = b.CreateTransformed(insTrans);
                                                          return c;
                                                      })
                                                      .ToList();

                                // Every merged piece is kept, with no line and arc pair picked, so
                                // this outline can have any number of curves.
                                curves = referCurves;
                            }
                            break;
                        #endregion

                        #region 包方柱2
                        case StringConstants.Column_Form_VeneerSquared2:
                            {
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                // This case uses the column's own PointCurves rather than the
                                // type's profile: each curve is passed through the identity
                                // transform, rotated about the origin by item.Rotation and mapped
                                // by the inverse of insTrans, and the first Arc is kept; First
                                // throws if there is none.
                                var refcurs1 = refcc.PointCurves.Select(a => a.CreateTransformed(Transform.Identity))
                                                    .Select(a =>
                                                    {
                                                        var b = Common.RotationByCenter(a, XYZ.Zero, item.Rotation, false);
                                                        var c = b.CreateTransformed(insTrans.Inverse);
                                                        return c;
                                                    })
                                                    .OfType<Arc>()
                                                    .First();
                                // The arc is moved by putPoint, and a second arc, offset by width
                                // with BasisZ as reference vector, is moved the same way, so the
                                // outline is exactly these two arcs.
                                var refcurs2 = refcurs1.CreateTransformed(Transform.CreateTranslation(putPoint));
                                var refcurs3 = refcurs1.CreateOffset(width, XYZ.BasisZ).CreateTransformed(Transform.CreateTranslation(putPoint));
                                var refcurves = new List<Curve>() { refcurs2, refcurs3 };

                                curves = refcurves;
                            }
                            break;
                        #endregion

                        #region 包弧面柱
                        case StringConstants.Column_Form_VeneerRadian:
                            {
                                var type = columnTypes
                                    .FirstOrDefault(a => Common.Equal(a.Index, item.TypeIndex));
                                var width = type.Width;

                                var referCurves = type.Create()
                                                      .SelectMany(a =>
                                                      {
                                                          return new Profile(a.StartPoint, a.EndPoint, width, a.Bulge).RadiusArc(a.Direction);
                                                      })
                                                      .Select(a => a.CreateTransformed(insTrans * Transform.CreateTranslation(position)))
                                                      .ToList();

                                // Same pair selection as the first cylinder case: the qualifying
                                // line and arc pair farthest from putPoint.
                                var referCurves2 = (from l in referCurves.OfType<Line>()
                                                    from m in referCurves.OfType<Arc>()
                                                    let pt = Common.GetPoint(l, m)
                                                    where pt.Item2
                                                    orderby pt.Item3.DistanceTo(putPoint) descending
                                                    select new List<Curve>() { l, m }).First();

                                curves = referCurves2;
                            }
                            break;
                        #endregion

                        // An unmatched type name leaves curves null; the entry below is still
                        // added, with null Curves and GlassFrame.
                        default:
                            break;

                    }

                    // GetGlassFrame returns null for null or empty curves, and also when its loop
                    // building fails.
                    var glassFrame = GetGlassFrame(curves);

                    // OpendirPoints go through the same parsing and insTrans mapping as Position,
                    // keeping null for unparsable entries; ID is -1 when item.Id.ToIntNull() gives
                    // null.
                    var sr = new ColumnData()
                    {
                        Curves = curves,
                        CenterPoint = putPoint,
                        Width = item.Width,
                        Depth = item.Depth,
                        Circumference = item.Circumference,
                        FamilyName = item.FamilyName,
                        Number = item.Number,
                        OpenDirectionPoints = item.OpendirPoints.Select(a => a.ToRvtXYZ(insTrans)).ToList(),
                        OpenMode = item.OpenMode,
                        GlassFrame = glassFrame,
                        ID = item.Id.ToIntNull() != null ? item.Id.ToInt() : -1,
                    };

                    // 预留偏移尺寸 (比如墙内贴方柱，需要预留的尺寸)
                    sr.FamilyName += $":{item.Reversereser}";
                    // FamilyName now ends with a colon and Reversereser, e.g. "A" and 20 give
                    // "A:20", and a null FamilyName gives ":20" because null concatenates as
                    // empty.
                    columnsCurves.Add(sr);
                }

                return columnsCurves;
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                // One failing column discards the results of all columns.
                return default;
            }
        }

        /// <summary>
        /// 由轮廓线向外偏移50毫米，生成放玻璃的外框线
        /// </summary>
        /// <param name="curves"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<Curve> GetGlassFrame(List<Curve> curves)
        {
            // Checked before the try, so null or empty outlines return null without a report.
            if (curves == null || curves.Count == 0)
                return null;

            try
            {
                // Curves that do not join end to end make CurveLoop.Create throw; the exception is
                // reported and no frame is returned.
                CurveLoop curveLoop = CurveLoop.Create(curves);

                // 向外偏移50mm
                double offset = UnitHelper.MmToIntFeet(50);
                // 50 mm is about 0.164 ft (50 / 304.8) in internal units, and the loop is judged
                // and offset in the XY plane.
                XYZ normal = XYZ.BasisZ;

                bool isCounterclockwise = curveLoop.IsCounterclockwise(normal);
                // The sign follows the winding: a counterclockwise loop gets +offset and a
                // clockwise one -offset, and since reversing both the loop and the sign offsets to
                // the same side, either winding ends up on the same side of the enclosed area.
                CurveLoop frameLoop = CurveLoop.CreateViaOffset(curveLoop, isCounterclockwise ? offset : -offset, normal);

                // The offset loop's curves are returned as a list in loop order.
                return frameLoop.ToList();
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return null;
            }
        }
    }
}
