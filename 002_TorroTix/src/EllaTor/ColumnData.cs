/*
 * Holds one column's outline, centre, sizes, naming, opening data and glass frame, and can return
 * a copy of itself moved through a Revit Transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace EllaTor
{
    /// <summary>
    /// StringToXYZ.GetColumnDWGCurves fills one of these per input column, with geometry in
    /// internal units and already mapped by the insertion transform.
    /// </summary>
    public class ColumnData
    {
        /// <summary>
        /// 轮廓线
        /// </summary>
        public List<Curve> Curves { get; set; }

        /// <summary>
        /// 中心点
        /// </summary>
        public XYZ CenterPoint { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 深度
        /// </summary>
        public double Depth { get; set; }

        /// <summary>
        /// 周长
        /// </summary>
        public double Circumference { get; set; }

        /// <summary>
        /// 族名称
        /// </summary>
        public string FamilyName { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 开启方向参考点
        /// </summary>
        public List<XYZ> OpenDirectionPoints { get; set; }

        /// <summary>
        /// 开启方式
        /// </summary>
        public OpenMode OpenMode { get; set; }

        /// <summary>
        /// 放玻璃的矩形框线
        /// 从内部向外扩展50毫米
        /// </summary>
        public List<Curve> GlassFrame { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 模型几何变换
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColumnData Transform(Transform t)
        {
            try
            {
                // Curve lists are mapped with CreateTransformed and points with OfPoint, and a
                // null list stays null through ?.; Width, Depth, Circumference, names, OpenMode
                // and ID are copied unchanged, so the sizes stay correct only for transforms
                // without scaling.
                return new ColumnData
                {
                    // 线族轨迹偏移
                    Curves = Curves?.Select(a => a.CreateTransformed(t)).ToList(),
                    CenterPoint = t.OfPoint(CenterPoint),
                    Width = Width,
                    Depth = Depth,
                    Circumference = Circumference,
                    FamilyName = FamilyName,
                    Number = Number,
                    OpenDirectionPoints = OpenDirectionPoints?.Select(a => t.OfPoint(a)).ToList(),
                    OpenMode = OpenMode,
                    GlassFrame = GlassFrame?.Select(a => a.CreateTransformed(t)).ToList(),
                    ID = ID,
                };
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                // Any failure, such as a curve that cannot be transformed, returns null rather
                // than a partial copy.
                return default;
            }
        }
    }
}
