/*
 * Two property bags with no behaviour. CutInfo holds an element label, created elements and two
 * string lists. ShearInfo holds an element, its original id as text, two element lists and a view.
 * Every list starts null.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace SplitAndExport
{
    class CutInfo
    {
        public CutInfo()
        {

        }

        public string ThisElement { get; set; }

        public List<Element> CreateElemList { get; set; }

        public List<string> CutList { get; set; }

        public List<string> BeCutList { get; set; }
    }

    public class ShearInfo
    {
        public ShearInfo() { }


        public Element Element { get; set; }

        public string OriginalElementId { get; set; }

        public List<Element> ShearList { get; set; }

        public List<Element> CutList { get; set; }

        public View ShowView { get; set; }

    }
}
