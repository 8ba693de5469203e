/*
 * Adapts the CAD modeling form for beams: it lists structural framing family types and creates one
 * beam per curve passed in, on the chosen level.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TorroTix
{
    /// <summary>
    /// 梁建模：沿图层上的梁线生成所选类型的梁。
    /// </summary>
    public class frmBeam : FormCadModel
    {
        public frmBeam()
        {
            Name = "frmBeam";
            Text = "梁建模";
        }

        public Autodesk.Revit.ApplicationServices.Application UpApplication
        {
            set
            {
                // Takes the first open project document that is neither a family nor a link; m_doc
                // is null if there is none.
                m_doc = value.Documents.Cast<Document>().FirstOrDefault(d => !d.IsFamilyDocument && !d.IsLinked);
                RefreshLB();
            }
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_StructuralFraming).ToElements();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            foreach (Curve curve in curves)
            {
                // 梁线移到所选标高的高程上。
                Curve onLevel = curve.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, level.Elevation - curve.GetEndPoint(0).Z)));
                // Example: a line at Z 3 with level elevation 10 is moved up by 7 before
                // placement. The return value is the number of curves.
                m_doc.Create.NewFamilyInstance(onLevel, (FamilySymbol)type, level, StructuralType.Beam);
            }
            return curves.Count;
        }
    }
}
