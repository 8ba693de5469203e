/*
 * Places sprinkler support instances along DWG lines. It finds the family type, samples points
 * along each line on the chosen layers and drops duplicates. It then creates one instance per
 * point in a single transaction and returns one placeholder model per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TorroTix
{
    /// <summary>
    /// 生成管支吊架：在图纸管道图层的每条直线的起点与终点、及按切分长度等分的各点，于所选标高上放置管支吊架族（CMJ_Sprinkler）。
    /// </summary>
    public class N_Pipefirev2
    {
        /// <summary>
        /// pipeFires 改为本次生成的管支吊架，一个实例一项；strStartPts 为窗体记下的起点说明。
        /// 每条线分为不长于 splitLength（英尺；不大于 0 时不分）的等长段；level 为空时放在 0 高度、不带标高。
        /// </summary>
        public void GenPipeFireStartEnd(ref List<PipeFireModel> pipeFires, string strStartPts, LinkedDwgHelper linkHelper, List<string> layers, double splitLength, Level level)
        {
            Document doc = linkHelper.Doc;
            FamilySymbol symbol = GeneralClass.GetFamilySymbolsByCategory(doc, "CMJ_Sprinkler").OfType<FamilySymbol>().FirstOrDefault();
            List<PipeFireModel> result = new List<PipeFireModel>();
            // Without a matching family type, pipeFires becomes an empty list and nothing is
            // created.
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
                // Example: length 10 and split 3 give ceil(3.33) = 4 segments, so points at 0,
                // 0.25, 0.5, 0.75 and 1. The 1e-9 keeps length 9 with split 3 at 3 segments
                // instead of 4.
                int n = splitLength > 0 ? Math.Max(1, (int)Math.Ceiling(line.Length / splitLength - 1e-9)) : 1;
                for (int i = 0; i <= n; i++)
                {
                    XYZ pt = line.Evaluate((double)i / n, true);
                    // Z is replaced by the level elevation, so endpoints shared by two lines
                    // coincide and are kept once.
                    pt = new XYZ(pt.X, pt.Y, level == null ? 0 : level.Elevation);
                    if (!pts.Exists(p => p.IsAlmostEqualTo(pt)))
                        pts.Add(pt);
                }
            }
            using (Transaction trans = new Transaction(doc, "生成管支吊架"))
            {
                trans.Start();
                // A family type must be active before instances of it can be created.
                if (!symbol.IsActive)
                    symbol.Activate();
                foreach (XYZ pt in pts)
                {
                    doc.Create.NewFamilyInstance(pt, symbol, level, StructuralType.NonStructural);
                    result.Add(new PipeFireModel());
                }
                trans.Commit();
            }
            pipeFires = result;
        }
    }
}
