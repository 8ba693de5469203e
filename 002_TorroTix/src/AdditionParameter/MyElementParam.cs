/*
 * Bundles a Revit element, its id, an import name and a list of parameter names into one record.
 * The constructor only stores its four arguments and does no checks. The list is held by
 * reference, so later changes the caller makes to it show here.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AdditionParameter
{
    public class MyElementParam
    {
        public MyElementParam(Element element, ElementId elementID, string importName, List<string> paramNameList)
        {
            Element = element;
            ElementID = elementID;
            ImportName = importName;
            ParamNameList = paramNameList;
        }
        public Element Element { get; set; }
        public ElementId ElementID { get; set; }
        public string ImportName { get; set; }
        public List<string> ParamNameList { get; set; }
    }
}
