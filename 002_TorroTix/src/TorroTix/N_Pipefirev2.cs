using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TorroTix
{
    /// <summary>
    /// 生成管支吊架：在图纸所选图层的每条直线的起点与终点放置管支吊架族（CMJ_Sprinkler）。
    /// </summary>
    public class N_Pipefirev2
    {
        /// <summary>
        /// pipeFires 改为本次生成的管支吊架，一个实例一项；strStartPts 为窗体记下的起点说明。
        /// </summary>
        public void GenPipeFireStartEnd(ref List<PipeFireModel> pipeFires, string strStartPts, LinkedDwgHelper linkHelper, List<string> layers)
        {
            Document doc = linkHelper.Doc;
            FamilySymbol symbol = GeneralClass.GetFamilySymbolsByCategory(doc, "CMJ_Sprinkler").OfType<FamilySymbol>().FirstOrDefault();
            List<PipeFireModel> result = new List<PipeFireModel>();
            if (symbol == null)
            {
                pipeFires = result;
                return;
            }
            DirectShapeGeometryUtil util = DirectShapeGeometryUtil.CreateNew(linkHelper.DwgInstance, null);
            List<XYZ> pts = new List<XYZ>();
            foreach (Line line in util.GetIncludedCurve())
            {
                if (!layers.Contains(util.GetCADLayerName(line)))
                    continue;
                foreach (XYZ pt in new[] { line.GetEndPoint(0), line.GetEndPoint(1) })
                {
                    if (!pts.Exists(p => p.IsAlmostEqualTo(pt)))
                        pts.Add(pt);
                }
            }
            using (Transaction trans = new Transaction(doc, "生成管支吊架"))
            {
                trans.Start();
                if (!symbol.IsActive)
                    symbol.Activate();
                foreach (XYZ pt in pts)
                {
                    doc.Create.NewFamilyInstance(pt, symbol, StructuralType.NonStructural);
                    result.Add(new PipeFireModel());
                }
                trans.Commit();
            }
            pipeFires = result;
        }
    }
}
