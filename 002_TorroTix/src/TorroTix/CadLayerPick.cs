using System.Collections.Generic;
using System.Linq;
using ComboBox = System.Windows.Forms.ComboBox;
using MessageBox = System.Windows.Forms.MessageBox;
using TextBox = System.Windows.Forms.TextBox;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using BriroDorRevitDWG;
using MellaLia;

namespace TorroTix
{
    /// <summary>
    /// CAD 布线窗体共用：点选链接图纸与图纸图层，填写下拉框，按图层的线求管线端点。
    /// </summary>
    internal static class CadLayerPick
    {
        /// <summary>
        /// 点选链接的 CAD 图纸。
        /// </summary>
        public static ImportInstance PickDwg(UIDocument uidoc)
        {
            Reference refer = uidoc.Selection.PickObject(ObjectType.Element, new LinkedDwgFilter(), "请选择CAD图纸");
            return uidoc.Document.GetElement(refer) as ImportInstance;
        }

        /// <summary>
        /// 点选图纸上的一根线，返回它所在的图层名。
        /// </summary>
        public static string PickLayer(UIDocument uidoc, ImportInstance dwgInst)
        {
            return PickLayer(uidoc, ref dwgInst);
        }

        /// <summary>
        /// 点选图纸上的一根线，返回它所在的图层名；dwgInst 为空时取所点的图纸。
        /// </summary>
        public static string PickLayer(UIDocument uidoc, ref ImportInstance dwgInst)
        {
            Reference refer = uidoc.Selection.PickObject(ObjectType.PointOnElement, new LinkedDwgFilter(), "请选择图纸图层上的线");
            dwgInst = dwgInst ?? uidoc.Document.GetElement(refer) as ImportInstance;
            GeometryObject obj = dwgInst.GetGeometryObjectFromReference(refer);
            GraphicsStyle style = uidoc.Document.GetElement(obj.GraphicsStyleId) as GraphicsStyle;
            return style.GraphicsStyleCategory.Name;
        }

        /// <summary>
        /// 图纸图层 layer 上的块（图层、图纸 Id、块名），一个块一项。
        /// </summary>
        public static List<CADBlockInfo> LayerBlocks(Document doc, ImportInstance dwgInst, string layer)
        {
            List<CADBlockInfo> blockList = new List<CADBlockInfo>();
            string message = null;
            foreach (string blockXml in DwgXmlParser.GetBlockXmlByLayer(doc, dwgInst.GetTypeId(), layer, ref message))
            {
                foreach (DwgVar dwgVar in new DwgXmlParser(blockXml).GetBlock())
                {
                    blockList.Add(new CADBlockInfo(layer, dwgInst.Id.ToString(), layer, dwgVar.BlockName));
                }
            }
            return blockList;
        }

        /// <summary>
        /// 布线窗体按钮的一次点选：index 1 点选图纸（提示写入 progress）；2、3、其余分别把所点线的图层写入
        /// layerBoxes[0]、[1]、[2]，须先有图纸。按 Esc 取消不做任何事。返回（可能新选的）图纸。
        /// </summary>
        public static ImportInstance PickForButton(UIDocument uidoc, int index, ImportInstance dwgInst, TextBox progress, string title, params TextBox[] layerBoxes)
        {
            try
            {
                if (index == 1)
                {
                    dwgInst = PickDwg(uidoc);
                    progress.Text = "已选择图纸：" + dwgInst.Name;
                }
                else if (dwgInst == null)
                {
                    MessageBox.Show("请先导入CAD建筑图！", title);
                }
                else
                {
                    string layer = PickLayer(uidoc, dwgInst);
                    TextBox box = index == 2 ? layerBoxes[0] : index == 3 ? layerBoxes[1] : layerBoxes[2];
                    box.Text = layer;
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            return dwgInst;
        }

        /// <summary>
        /// 下拉框列出元素名称；selected 为空时选第一项。
        /// </summary>
        public static void Fill(ComboBox combo, IEnumerable<Element> elements, ElementId selected)
        {
            combo.Items.Clear();
            combo.DisplayMember = "Name";
            foreach (Element e in elements)
            {
                combo.Items.Add(e);
                if (selected != null && e.Id == selected)
                {
                    combo.SelectedItem = e;
                }
            }
            if (combo.SelectedIndex < 0 && combo.Items.Count > 0)
            {
                combo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 文档中的标高，按高程排序。
        /// </summary>
        public static IEnumerable<Element> Levels(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).Cast<Element>();
        }

        /// <summary>
        /// 图层上每根线的两端点，放到标高之上 offset（英尺）的高度。
        /// </summary>
        public static List<XYZ[]> LayerSegments(ImportInstance dwgInst, string layerName, Level level, double offset)
        {
            double z = level.Elevation + offset;
            List<XYZ[]> segments = new List<XYZ[]>();
            foreach (Curve curve in new LinkedDwgHelper(dwgInst).GetLayerCurves(layerName))
            {
                XYZ p0 = curve.GetEndPoint(0), p1 = curve.GetEndPoint(1);
                segments.Add(new[] { new XYZ(p0.X, p0.Y, z), new XYZ(p1.X, p1.Y, z) });
            }
            return segments;
        }
    }
}
