using Autodesk.Revit.DB;

namespace ModelingTools
{
    /// <summary>
    /// 参数扩展方法
    /// </summary>
    internal static class ParameterMethods
    {
        /// <summary>
        /// The value of the named parameter as text ("无" when the element has no such parameter
        /// or it has no value).
        /// </summary>
        public static string GetParameterValue(this Element element, string name)
        {
            Parameter p = element.LookupParameter(name);
            if (p == null || !p.HasValue) return "无";
            return p.StorageType == StorageType.String ? p.AsString() : p.AsValueString();
        }
    }
}
