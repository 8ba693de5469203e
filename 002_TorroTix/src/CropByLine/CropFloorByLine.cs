using System.Collections.Generic;
using Autodesk.Revit.DB;
using NorviRen.ClipperLib;

namespace CropByLine
{
    public partial class CropFloorByLine
    {
        private Document doc;
        /// <summary>
        /// 需要裁剪的楼板
        /// </summary>
        private Floor cropFloor;
        /// <summary>
        /// 用于裁剪的线
        /// </summary>
        private List<Line> selectLines;
        private Parameter hOffsetParamterInitial;
        private XYZ faceNormal;
        /// <summary>
        /// 用于处理的几何多边形(subject)
        /// </summary>
        private List<List<IntPoint>> subjects;
        /// <summary>
        /// 用于处理的几何多边形(clip)
        /// </summary>
        private List<List<IntPoint>> clips;
        /// <summary>
        /// 所有Floor合并运算的结果
        /// </summary>
        private PolyTree solution;

        /// <summary>
        /// IntPoint holds integer coordinates, so with the default factor of 1, values scaled by it
        /// keep no fractional part.
        /// </summary>
        private double scale = 1;                 //scaling factor
        private double offset;

        private const double _minimumSlope = 0.3; //default tolerance for grading floors

        /// <summary>
        /// Evaluates to 100000. Being const, it is fixed at compile time.
        /// </summary>
        private const int contOffset = 1000 * 100;

        #region CurveLoop转CurveArray

        /// <summary>
        /// Only forwards the loop to ListToArray; the conversion itself happens there.
        /// </summary>
        private CurveArray LoopToArray(CurveLoop loop) => ListToArray(loop);

        #endregion
    }
}
