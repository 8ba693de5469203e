/*
 * Places generic model family instances on opening symbols drawn on a CAD layer. GetTypes lists
 * generic model family symbols. CreateElements puts one instance of the chosen symbol at each
 * curve's centre, using the shared FormLiGuanDuct.RiserCenter.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 孔洞生成：在图层上每个孔洞符号的中心，于标高之上 height 处放置所选的孔洞族类型。
    /// </summary>
    public class FormJSJ : FormCadModel
    {
        public FormJSJ(UIApplication uiapp)
        {
            Name = "孔洞生成";
            Text = "孔洞生成";
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            RefreshLB();
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel).ToElements();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            FamilySymbol symbol = (FamilySymbol)type;
            foreach (Curve curve in curves)
            {
                XYZ c = FormLiGuanDuct.RiserCenter(curve);
                // Z is absolute: the level's elevation plus height, e.g. a level at 10.0 with
                // height 2.0 puts the instance at Z 12.0 in Revit internal units.
                m_doc.Create.NewFamilyInstance(new XYZ(c.X, c.Y, level.Elevation + height), symbol, level, StructuralType.NonStructural);
            }
            // One instance per curve, so the count equals the number of input curves.
            return curves.Count;
        }
    }
}
