/*
 * Pairs an element with a settable Solid; the constructor taking a RevitLinkInstance stores only
 * the element.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace OBDAVIA
{
  internal  class MyElement
    {
        public Solid Solid { get; set; }

        public Element Element { get; set; }
        public MyElement(Element ele)
        {
            this.Element = ele;
        }
        public MyElement(Element linkEle, RevitLinkInstance linkIns)
        {
            this.Element = linkEle;
        }
    }
}
