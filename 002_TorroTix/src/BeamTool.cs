using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

public class BeamTool
{
    /// <summary>
    /// 获取钢梁的高度
    /// </summary>
    /// <param name="beam"></param>
    /// <returns></returns>
    public static double GetBeamHeight(FamilyInstance beam)
    {
        // Throws when neither the instance nor its type has this parameter. The value is in Revit internal units
        // (feet).
        Parameter heightParam = beam.get_Parameter(BuiltInParameter.STRUCTURAL_SECTION_COMMON_HEIGHT)
            ?? beam.Symbol.get_Parameter(BuiltInParameter.STRUCTURAL_SECTION_COMMON_HEIGHT);
        double height = heightParam.AsDouble();
        return height;
    }
}
