/*
 * Decides whether a duct element is a bend by reading its bend travel angle, and returns a size
 * for ducts and cable trays. GetWidth and GetHeight both call IsArcMep first: bends are read from
 * the curve width or height parameter, while straight ducts and trays give the larger of their two
 * section sides. Any other element type gives 0. Each method logs an exception through Log.Error
 * and returns the value reached so far instead of throwing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Document = Autodesk.Revit.DB.Document;
using Line = Autodesk.Revit.DB.Line;

namespace CommonWay
{
    internal class Mep
    {
        //判断风管弧形
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsArcMep(Element ele)
        {
            bool result = false;
            try
            {
                //是否为弯头，三通，四通
                if (ele is Duct duct)
                {
                    Parameter parameter = duct.get_Parameter(BuiltInParameter.DUCT_FITTING_BEND_TRAVEL_ANGLE);
                    // A duct counts as a bend only when the travel angle parameter exists and
                    // differs from zero by more than GlobalVariable.num001, so a near-zero angle
                    // is treated as straight.
                    if (parameter != null && Math.Abs(parameter.AsDouble() - 0) > GlobalVariable.num001)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Nothing is assigned inside the try after the type check, so a failure here
                // returns false.
                Log.Error($"Exception->{ex.Message} StackTrace->{ex.StackTrace}", nameof(IsArcMep), Log.Severity.Error);
                return result;
            }
            return result;
        }
        //获取风管和线槽宽度
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetWidth(Element ele)
        {

            double mepWidth = 0;
            try
            {
                //获取风管宽度
                if (ele is Duct duct)
                {
                    //弯头，只获取参数方式
                    if (IsArcMep(ele))
                    {
                        // If this parameter is missing, AsDouble throws, and the catch below logs
                        // it and returns 0.
                        Parameter parameter = duct.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM);
                        mepWidth = parameter.AsDouble();
                    }
                    else
                    {
                        // Takes the larger side rather than the width, e.g. Width 0.5 and Height
                        // 0.3 give 0.5.
                        mepWidth = new[] { duct.Height, duct.Width }.Max();
                    }
                }
                //获取线槽宽度
                else if (ele is CableTray cableTray)
                {
                    // Cable trays have no bend branch, so the same larger-side rule applies to
                    // every tray.
                    mepWidth = new[] { cableTray.Height, cableTray.Width }.Max();
                }
            }
            catch (Exception ex)
            {
                // Returns the starting 0 unless the exception came after mepWidth was assigned.
                Log.Error($"Exception->{ex.Message} StackTrace->{ex.StackTrace}", nameof(GetWidth), Log.Severity.Error);
                return mepWidth;
            }
            return mepWidth;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetHeight(Element ele)
        {
            double mepWidth = 0;
            try
            {
                //获取风管宽度
                if (ele is Duct duct)
                {
                    //弯头，只获取参数方式
                    if (IsArcMep(ele))
                    {
                        // Only bends read the height parameter; a missing parameter ends in the
                        // catch with 0.
                        Parameter parameter = duct.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM);
                        mepWidth = parameter.AsDouble();
                    }
                    else
                    {
                        // For straight ducts this gives the same larger-side value as GetWidth,
                        // not the height alone.
                        mepWidth = new[] { duct.Height, duct.Width }.Max();
                    }
                }
                //获取线槽宽度
                else if (ele is CableTray cableTray)
                {
                    mepWidth = new[] { cableTray.Height, cableTray.Width }.Max();
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Exception->{ex.Message} StackTrace->{ex.StackTrace}", nameof(GetHeight), Log.Severity.Error);
                return mepWidth;
            }
            return mepWidth;
        }
    }
}
