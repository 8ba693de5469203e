/*
 * Builds vertical ducts on riser symbols from a CAD layer. RiserCenter reduces each symbol curve
 * to one plan point, and the JSJ and pipe forms reuse it. CreateElements runs a duct of the chosen
 * DuctType from the level's elevation up by height at each centre. Every duct uses the document's
 * first mechanical system type.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 立管（风管）：在图层上每个立管符号的中心，从标高向上生成所选类型、高度的竖直风管。
    /// </summary>
    public class FormLiGuanDuct : FormCadModel
    {
        public FormLiGuanDuct(UIApplication uiapp)
        {
            Name = "立管";
            Text = "立管-风管";
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            RefreshLB();
        }

        /// <summary>
        /// 立管符号的中心：圆弧取圆心，其余取两端点的中点。
        /// </summary>
        public static XYZ RiserCenter(Curve curve)
        {
            // A Revit circle is also an Arc, so circular symbols resolve to their centre here.
            Arc arc = curve as Arc;
            if (arc != null)
            {
                return arc.Center;
            }
            // Midpoint of the endpoints, e.g. (0,0,0) and (2,4,0) give (1,2,0).
            return (curve.GetEndPoint(0) + curve.GetEndPoint(1)) / 2;
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(DuctType)).ToElements();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            // The first MechanicalSystemType found serves every duct created in this call.
            ElementId systemTypeId = new FilteredElementCollector(m_doc).OfClass(typeof(MechanicalSystemType)).FirstElementId();
            foreach (Curve curve in curves)
            {
                XYZ c = RiserCenter(curve);
                // With no chosen type, InvalidElementId is passed. Both ends share X and Y, so the
                // duct is vertical, with a length of height.
                Duct.Create(m_doc, systemTypeId, type == null ? ElementId.InvalidElementId : type.Id, level.Id,
                    new XYZ(c.X, c.Y, level.Elevation), new XYZ(c.X, c.Y, level.Elevation + height));
            }
            return curves.Count;
        }
    }
}
