/*
 * Wraps a Revit parameter filter element so it can be held in lists and shown by its name.
 */
using Autodesk.Revit.DB;

namespace TelnoTra
{
    public class DalbeVo
    {
        public ParameterFilterElement parameterFilterElement { get; set; }

        public DalbeVo(ParameterFilterElement x)
        {
            parameterFilterElement = x;
        }

        public override string ToString()
        {
            string name = parameterFilterElement.Name;
            return name;
        }
    }
}
