using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;

namespace BriroDorRevitDWG
{
    /// <summary>
    /// 读 DWG 读取器导出的块：图层的块导出到图纸旁的 {图纸名}.{图层}.blocks.xml，
    /// 根 BLOCKS 下每个块一项 ITEM NAME="INSERT"，属性 BLOCKNAME、ALLLEN、VALUE1..VALUE5、LINEVALUE（以逗号分隔的米值）。
    /// </summary>
    public class DwgXmlParser
    {
        private readonly XElement m_xml;

        public DwgXmlParser(string blocksXml)
        {
            m_xml = XElement.Parse(blocksXml);
        }

        /// <summary>
        /// 图纸类型 dwgTypeId 在图层 layer 上的各块的 xml；读取器的消息放入 message。
        /// 读到的块同时交给 DwgInfo，由 DwgInfo.SelectNewBlock 逐个取出。
        /// </summary>
        public static string[] GetBlockXmlByLayer(Document doc, ElementId dwgTypeId, string layer, ref string message)
        {
            string strFile = DwgFile(doc, dwgTypeId);
            if (strFile == "")
            {
                message = "图纸文件不存在";
                DwgInfo.SetBlocks(new string[0]);
                return new string[0];
            }
            string strXmlFile = Path.ChangeExtension(strFile, "." + layer + ".blocks.xml");
            CGLSReaderWrap.ExportTable(strFile, layer, strXmlFile, "", out message, "INSERT", 0, "BLOCKNAME,ALLLEN,VALUE1,VALUE2,VALUE3,VALUE4,VALUE5,LINEVALUE");
            string[] blocks = new string[0];
            if (File.Exists(strXmlFile))
            {
                blocks = XDocument.Load(strXmlFile).Root.Elements("ITEM")
                    .Where(x => (string)x.Attribute("NAME") == "INSERT")
                    .Select(x => x.ToString()).ToArray();
            }
            DwgInfo.SetBlocks(blocks);
            return blocks;
        }

        /// <summary>
        /// xml 中的块：一个 INSERT 项，或其下的各 INSERT 项。
        /// </summary>
        public List<DwgVar> GetBlock()
        {
            IEnumerable<XElement> items = (string)m_xml.Attribute("NAME") == "INSERT"
                ? new XElement[] { m_xml }
                : m_xml.Elements("ITEM").Where(x => (string)x.Attribute("NAME") == "INSERT");
            List<DwgVar> list = new List<DwgVar>();
            foreach (XElement item in items)
            {
                DwgSize size = new DwgSize();
                size.AllLen = int.Parse((string)item.Attribute("ALLLEN") ?? "0", CultureInfo.InvariantCulture);
                size.BlockValue1 = (string)item.Attribute("VALUE1") ?? "";
                size.BlockValue2 = (string)item.Attribute("VALUE2") ?? "";
                size.BlockValue3 = (string)item.Attribute("VALUE3") ?? "";
                size.BlockValue4 = (string)item.Attribute("VALUE4") ?? "";
                size.BlockValue5 = (string)item.Attribute("VALUE5") ?? "";
                string lineValue = (string)item.Attribute("LINEVALUE");
                if (!string.IsNullOrEmpty(lineValue))
                {
                    size.BlockLineValue = lineValue.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                }
                list.Add(new DwgVar { BlockName = (string)item.Attribute("BLOCKNAME") ?? "", Size = size });
            }
            return list;
        }

        /// <summary>
        /// 图纸类型所载入的文件（本机路径）；导入（非链接）或文件不在时为 ""。
        /// </summary>
        private static string DwgFile(Document doc, ElementId dwgTypeId)
        {
            string strFile;
            try
            {
                ExternalFileReference extRef = ExternalFileUtils.GetExternalFileReference(doc, dwgTypeId);
                strFile = ModelPathUtils.ConvertModelPathToUserVisiblePath(extRef.GetAbsolutePath());
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                return "";
            }
            return File.Exists(strFile) ? strFile : "";
        }
    }

    /// <summary>
    /// 图纸中选到的块：DwgXmlParser.GetBlockXmlByLayer 最近读到的块，逐个取出。
    /// </summary>
    public static class DwgInfo
    {
        private static Queue<string> m_blocks = new Queue<string>();

        internal static void SetBlocks(IEnumerable<string> blocks)
        {
            m_blocks = new Queue<string>(blocks);
        }

        /// <summary>
        /// 图纸 dwgRef 中下一个未选的块的 xml；都已选过时为 null。
        /// </summary>
        public static string SelectNewBlock(Reference dwgRef)
        {
            return m_blocks.Count > 0 ? m_blocks.Dequeue() : null;
        }
    }

    /// <summary>
    /// 一个块：块名与尺寸。
    /// </summary>
    public class DwgVar
    {
        public string BlockName { get; set; }

        public DwgSize? Size { get; set; }
    }

    /// <summary>
    /// 块的尺寸：总长、块值 1 到 5、线值（米）。
    /// </summary>
    public struct DwgSize
    {
        public int AllLen;
        public string BlockValue1;
        public string BlockValue2;
        public string BlockValue3;
        public string BlockValue4;
        public string BlockValue5;
        public double[] BlockLineValue;
    }
}
