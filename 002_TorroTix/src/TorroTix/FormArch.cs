using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 建筑建模（非模态）：沿图层上的墙线生成建筑墙。
    /// </summary>
    public class FormArch : FormCadModel
    {
        public FormArch(UIApplication uiapp)
        {
            Name = "建筑轴网";
            Text = "建筑建模";
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            RefreshLB();
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(WallType)).ToElements();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            foreach (Curve curve in curves)
            {
                Wall.Create(m_doc, curve, type.Id, level.Id, height, 0, false, false);
            }
            return curves.Count;
        }
    }
}
