/*
 * Pairs an element with its first solid of positive volume. The link constructor moves that solid
 * from the link's coordinates into the host's using the link instance transform.
 */
using Autodesk.Revit.DB;
using System.Linq;
using ModelingTools;

namespace ModelingTools
{
    class MyElement
    {
        public Solid Solid { get; set; }
        public Element Element { get; set; }
        public MyElement(Element ele)
        {
            this.Element = ele;
            // First throws InvalidOperationException when no top-level solid has positive volume.
            this.Solid = ele.get_Geometry(new Options()).OfType<Solid>().Where(s => s.Volume > 0).First();
        }
        public MyElement(Element linkEle, RevitLinkInstance linkIns)
        {
            Options op = new Options() { ComputeReferences = true };
            Solid solid = linkEle.get_Geometry(op).OfType<Solid>().Where(s => s.Volume > 0).First();
            this.Solid = SolidUtils.CreateTransformed(solid, linkIns.GetTransform());
            this.Element = linkEle;
        }
    }
}
