using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace BLL.Controller.Categories
{
    /// <summary>
    /// Category names as the Chinese Revit shows them, to their built-in categories.
    /// </summary>
    public static class ConvertClassEN
    {
        private static readonly Dictionary<string, BuiltInCategory> mapNameToCategory = new Dictionary<string, BuiltInCategory>
        {
            { "楼板", BuiltInCategory.OST_Floors },
            { "屋顶", BuiltInCategory.OST_Roofs },
            { "屋檐底板", BuiltInCategory.OST_RoofSoffit },
            { "楼梯", BuiltInCategory.OST_Stairs },
            { "天花板", BuiltInCategory.OST_Ceilings },
            { "墙", BuiltInCategory.OST_Walls },
            { "柱", BuiltInCategory.OST_Columns },
            { "结构柱", BuiltInCategory.OST_StructuralColumns },
            { "结构框架", BuiltInCategory.OST_StructuralFraming },
            { "结构基础", BuiltInCategory.OST_StructuralFoundation },
            { "常规模型", BuiltInCategory.OST_GenericModel },
            { "管道", BuiltInCategory.OST_PipeCurves },
            { "风管", BuiltInCategory.OST_DuctCurves },
            { "电缆桥架", BuiltInCategory.OST_CableTray },
            { "线管", BuiltInCategory.OST_Conduit },
            { "机械设备", BuiltInCategory.OST_MechanicalEquipment },
        };

        /// <summary>
        /// The built-in category, as an int, of a category name; INVALID for a name not known.
        /// </summary>
        public static int GetNameByTypeName(string name)
        {
            BuiltInCategory category;
            return mapNameToCategory.TryGetValue(name, out category) ? (int)category : (int)BuiltInCategory.INVALID;
        }
    }
}
