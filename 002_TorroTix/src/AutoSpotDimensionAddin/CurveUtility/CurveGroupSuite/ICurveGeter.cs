using Autodesk.Revit.DB;

namespace AutoSpotDimensionAddin.CurveUtility.CurveGroupSuite
{
    /// <summary>
    ///     提供曲线的对象
    /// </summary>
    public interface ICurveGeter
    {
        Curve UseCurve { get; set; }
    }
}
