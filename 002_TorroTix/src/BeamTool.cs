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
        // Throws when the instance lacks this parameter. The value is in Revit internal units
        // (feet).
        double height = beam.get_Parameter(BuiltInParameter.STRUCTURAL_SECTION_COMMON_HEIGHT).AsDouble();
        return height;
    }
}
