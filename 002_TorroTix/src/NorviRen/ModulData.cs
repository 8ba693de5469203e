/*
 * Resolves an element reference stored as an integer id in an instance parameter, returning null
 * when the parameter is missing or has no value.
 */
using Autodesk.Revit.DB;

namespace BRIRODOR.DAC
{
    /// <summary>
    /// 模块数据：实例参数中记录的关联图元
    /// </summary>
    public static class ModulData
    {
        /// <summary>
        /// 参数 key 中记录的图元 id 所指的图元；无此参数或图元时为 null
        /// </summary>
        public static Element InstanceData(string key, Element element)
        {
            Parameter parameter = element.LookupParameter(key);
            if (parameter == null || !parameter.HasValue)
            {
                return null;
            }
            // The parameter's integer is taken as an element id; GetElement gives null when no
            // element has it.
            return element.Document.GetElement(new ElementId(parameter.AsInteger()));
        }
    }
}
