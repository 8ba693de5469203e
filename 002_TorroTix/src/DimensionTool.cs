/*
 * Finds a dimension type in a Revit document by its style type and exact type name.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;

public class DimensionTool
{
    /// <summary>
    /// 根据尺寸标准名获取对应的尺寸类型
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="name"></param>
    /// <param name="styleType"></param>
    /// <returns></returns>
    public static DimensionType GetDimTypeByName(Document doc, String name, DimensionStyleType styleType)
    {
        DimensionType dim;
        FilteredElementCollector collector = new FilteredElementCollector(doc).OfClass(typeof(DimensionType));
        // Scans every DimensionType and returns the first whose StyleType matches and whose
        // SYMBOL_NAME_PARAM string equals name, case-sensitively. Null means no match.
        foreach (Element tempElem in collector)
        {
            dim = tempElem as DimensionType;
            if (dim.StyleType == styleType)
            {
                if (dim.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM).AsString() == name)
                {
                    return dim;
                }
            }
        }
        return null;
    }
}
