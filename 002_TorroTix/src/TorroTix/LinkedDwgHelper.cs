/*
 * Reads a DWG that is linked or imported into a Revit document as an ImportInstance. It resolves
 * the instance's source file and runs CGLSReaderWrap.ExportTable, which writes XML beside the
 * drawing. OpenXMLDoc then parses that XML to find tables under a crossing box and block insertion
 * points. Layer names and curves are read straight from the instance geometry. The ImportInstance
 * constructor caches the geometry and its definition transform, which GetBlockPoints,
 * GetLayerNames and GetLayerCurves depend on; the Document-only constructor leaves them null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RevitAddInUtility;


using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using System.Windows.Forms;
using winColor = System.Windows.Media.Color;
using Autodesk.Revit.DB.ExtensibleStorage;


using ElementX = System.Tuple<Autodesk.Revit.UI.UIView, Autodesk.Revit.DB.Element>;

namespace TorroTix
{
    public partial class LinkedDwgHelper
    {
        public delegate string LastedNewInstanceCommit(FamilyInstance newInst, ReferenceWithContext result, CADBlockEntity blockInst);
        public event LastedNewInstanceCommit LastedNewInstanceCommitHandle;

        Document m_doc;
        ImportInstance m_linkedDwginst;

        GeometryElement m_symbolGeoElem;

        /// <summary>
        /// Transform of the GeometryInstance found in the instance geometry. It maps
        /// drawing-definition coordinates into the project and is null when no GeometryInstance was
        /// seen.
        /// </summary>
        Transform m_dwgdeftogeoinst;
        Transform m_Rotatetr;
        double m_angle;
        string m_strTransName;
        View3D m_view3D;

        FamilyPlacementType m_FamilyPlacementType;
        int m_HostType;

        List<ElementId> m_AllModelElementIds;
        BuiltInCategory m_SearchCatId;

        ReferenceIntersector m_referenceIntersector;
        bool m_bAutoCalc;
        double m_InputOffset;

        /// <summary>
        /// GLS扩展数据SchemaName和字段FieldName
        /// </summary>
        private static string BRIRODOR_DWGSchemaName;
        private static string BRIRODOR_DWGSchemaGuid;
        private static string BRIRODOR_DWGFieldName;

        public LinkedDwgHelper(ImportInstance linkedDwginst)
        {
            m_linkedDwginst = linkedDwginst;
            m_doc = linkedDwginst.Document;
            Options geoOp = new Options();
            geoOp.ComputeReferences = true;
            m_symbolGeoElem = linkedDwginst.get_Geometry(geoOp);
            // Each iteration overwrites the field, so when there are several GeometryInstances the
            // last one's transform is kept.
            foreach (GeometryObject geoobj in m_symbolGeoElem)
            {
                GeometryInstance geoinst = geoobj as GeometryInstance;
                m_dwgdeftogeoinst = geoinst.Transform;
            }

            m_angle = 0;
            // The transaction name embeds m_angle, which is still 0 here, so the name shows 0.
            m_strTransName = "BRIRODOR:绕Z轴旋转" + m_angle.ToString() + "度";

            m_view3D = null;

            m_bAutoCalc = false;
            m_InputOffset = 0;
        }

        /// <summary>
        /// 文档中载入图纸文件 strDwgFile 的导入实例。
        /// </summary>
        public LinkedDwgHelper(Document doc, string strDwgFile)
            : this(new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>()
                  .First(inst => string.Equals(new LinkedDwgHelper(doc).ExportCADFile(inst, FilePathMapType.Local, false), Path.GetFullPath(strDwgFile), StringComparison.OrdinalIgnoreCase)))
        {
        }

        /// <summary>
        /// Sets only the document and defaults; the instance, geometry and transform fields stay
        /// null. ExportCADFile and GetTableID need only m_doc and the instance passed in, so they
        /// work here.
        /// </summary>
        public LinkedDwgHelper(Document doc)
        {
            m_doc = doc;
            m_angle = 0;
            m_strTransName = "BRIRODOR:绕Z轴旋转" + m_angle.ToString() + "度";
            m_view3D = null;
            m_bAutoCalc = false;
            m_InputOffset = 0;
        }

        /// <summary>
        /// 图纸文件：导入实例的类型所载入的文件（本机路径）；bCopy 为 true 时复制到临时目录再返回。没有文件时为 ""。
        /// </summary>
        public string ExportCADFile(ImportInstance inst, FilePathMapType mapType, bool bCopy)
        {
            string strFile;
            try
            {
                // The external reference belongs to the instance's type, not the instance itself.
                // The path is converted to a user-visible string so File APIs can use it and
                // callers can compare it.
                ExternalFileReference extRef = ExternalFileUtils.GetExternalFileReference(m_doc, inst.GetTypeId());
                strFile = ModelPathUtils.ConvertModelPathToUserVisiblePath(extRef.GetAbsolutePath());
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                // 导入（非链接）的图纸没有外部文件。
                return "";
            }
            // A reference whose file is gone from disk yields "", the same result as having no
            // reference, so callers only need to test for "".
            if (!File.Exists(strFile))
            {
                return "";
            }
            if (bCopy)
            {
                // Only the file name is kept, so an earlier copy with the same name in the temp
                // folder is overwritten.
                string strCopy = Path.Combine(Path.GetTempPath(), Path.GetFileName(strFile));
                File.Copy(strFile, strCopy, true);
                strFile = strCopy;
            }
            return strFile;
        }

        /// <summary>
        /// 框选（从右至左，相交即选中）到的第一个 CAD 表格的 ID；没有时为 ""。
        /// 图纸中的表格由 DWG 读取器导出到图纸旁的 {图纸名}.tables.xml（ITEM NAME="ACAD_TABLE"，属性 ID、MINPT、MAXPT）。
        /// </summary>
        public string GetTableID(ImportInstance inst, XYZ p1, XYZ p2)
        {
            string strFile = ExportCADFile(inst, FilePathMapType.Local, false);
            if (strFile == "")
            {
                return "";
            }
            // For example, C:\a\plan.dwg becomes C:\a\plan.tables.xml.
            string strXmlFile = Path.ChangeExtension(strFile, ".tables.xml");
            string strMessage;
            // The reader's message is discarded; success is judged only by whether OpenXMLDoc can
            // load the output.
            CGLSReaderWrap.ExportTable(strFile, "", strXmlFile, "", out strMessage, "ACAD_TABLE", 0, "ID,MINPT,MAXPT");
            XDocument xdoc = OpenXMLDoc(strXmlFile);
            if (xdoc == null)
            {
                return "";
            }
            // Table corners are in drawing coordinates; the instance transform maps them into
            // project coordinates before an XY-only comparison.
            Transform tr = inst.GetTransform();
            // Normalising the bounds lets p1 and p2 be any two opposite corners of the pick box.
            double minX = Math.Min(p1.X, p2.X), maxX = Math.Max(p1.X, p2.X), minY = Math.Min(p1.Y, p2.Y), maxY = Math.Max(p1.Y, p2.Y);
            foreach (XElement item in xdoc.Root.Elements("ITEM").Where(x => x.Attr("NAME") == "ACAD_TABLE"))
            {
                XYZ tmin = tr.OfPoint(ParsePoint(item.Attr("MINPT")));
                XYZ tmax = tr.OfPoint(ParsePoint(item.Attr("MAXPT")));
                // Interval overlap on both axes gives a crossing selection: box X 0..10 and table
                // X 8..15 pass because 8 <= 10 and 15 >= 0. The first matching ITEM in file order
                // wins.
                if (Math.Min(tmin.X, tmax.X) <= maxX && Math.Max(tmin.X, tmax.X) >= minX && Math.Min(tmin.Y, tmax.Y) <= maxY && Math.Max(tmin.Y, tmax.Y) >= minY)
                {
                    return item.Attr("ID");
                }
            }
            return "";
        }

        /// <summary>
        /// DWG 读取器把表格 strTableID 的图元（框 listP 内，经 tr 旋转）导出到图纸旁的 {图纸名}.{ID}.xml，返回该文件；没有导出时为 ""。
        /// </summary>
        public string ExportCADTable(string strFile, string strTableID, List<XYZ> listP, Transform tr)
        {
            // For example, plan.dwg with table ID 1A becomes plan.1A.xml.
            string strXmlFile = Path.ChangeExtension(strFile, "." + strTableID + ".xml");
            string strMessage;
            CGLSReaderWrap.ExportTable(strFile, "", strXmlFile, strTableID, out strMessage, "ACAD_TABLE", 1, "");
            // Only the file's existence is checked, not its content.
            return File.Exists(strXmlFile) ? strXmlFile : "";
        }

        /// <summary>
        /// 图纸中图层在 layerNameList 中、块名在 blockNameList 中（为 null 时不限块名）的块的插入点（项目坐标）。
        /// 块由 DWG 读取器导出到图纸旁的 {图纸名}.{table}.xml（ITEM NAME="INSERT"，属性 BLOCKNAME、LAYER、POSITION="x,y"）。
        /// </summary>
        public List<XYZ> GetBlockPoints(List<string> layerNameList, List<string> blockNameList, string table)
        {
            List<XYZ> pts = new List<XYZ>();
            string strFile = ExportCADFile(m_linkedDwginst, FilePathMapType.Local, false);
            if (strFile == "")
            {
                return pts;
            }
            // The table argument is used only to name the output file.
            string strXmlFile = Path.ChangeExtension(strFile, "." + table + ".xml");
            string message;
            // Duplicates are removed before joining the filters; a null block list is sent as "".
            CGLSReaderWrap.ExportTable(strFile, string.Join(",", layerNameList.Distinct()), strXmlFile, blockNameList == null ? "" : string.Join(",", blockNameList.Distinct()), out message, "INSERT", 0, "BLOCKNAME,LAYER,POSITION");
            XDocument xdoc = OpenXMLDoc(strXmlFile);
            if (xdoc == null)
            {
                return pts;
            }
            // This uses the cached definition transform rather than inst.GetTransform() as
            // GetTableID does. Without a GeometryInstance, points stay in drawing coordinates.
            Transform tr = m_dwgdeftogeoinst ?? Transform.Identity;
            foreach (XElement item in xdoc.Root.Elements("ITEM").Where(x => x.Attr("NAME") == "INSERT"))
            {
                // The reader's output is filtered again here. Layer and block names must match
                // exactly, including case.
                if (layerNameList.Contains(item.Attr("LAYER")) && (blockNameList == null || blockNameList.Contains(item.Attr("BLOCKNAME"))))
                {
                    pts.Add(tr.OfPoint(ParsePoint(item.Attr("POSITION"))));
                }
            }
            return pts;
        }

        /// <summary>
        /// 打开 xml 文件；文件不在或无法读取时为 null。
        /// </summary>
        public XDocument OpenXMLDoc(string strXmlFile)
        {
            // A missing file and an unreadable file both give null, so callers handle one case.
            if (string.IsNullOrEmpty(strXmlFile) || !File.Exists(strXmlFile))
            {
                return null;
            }
            try
            {
                return XDocument.Load(strXmlFile);
            }
            catch (System.Xml.XmlException)
            {
                // Only XML parse errors are absorbed; I/O errors such as a locked file still
                // throw.
                return null;
            }
        }

        private static XYZ ParsePoint(string text)
        {
            // Invariant culture makes "3.5,4" parse the same under any locale. It becomes (3.5, 4,
            // 0), and a third component is used as Z when present. A malformed number throws
            // FormatException.
            double[] v = text.Split(',').Select(s => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }

        public ImportInstance GetImportinstance()
        {
            return m_linkedDwginst;
        }

        /// <summary>
        /// 链接图纸的图层名（图纸中曲线所在的图层），按名称排序。
        /// </summary>
        public List<string> GetLayerNames()
        {
            List<string> names = new List<string>();
            // A layer is identified by the curve's graphics style category name. Curves without
            // one are skipped, and duplicates are dropped by a linear Contains check.
            foreach (Curve curve in GetCurves())
            {
                string name = GetLayerName(curve);
                if (name != null && !names.Contains(name))
                {
                    names.Add(name);
                }
            }
            // List.Sort on strings uses the current culture's comparer.
            names.Sort();
            return names;
        }

        /// <summary>
        /// 图层上的曲线，已变换到项目坐标。
        /// </summary>
        public List<Curve> GetLayerCurves(string layerName)
        {
            List<Curve> curves = new List<Curve>();
            foreach (Curve curve in GetCurves())
            {
                // GetLayerName returns null for curves without a style category, so passing a null
                // layerName returns exactly those curves.
                if (GetLayerName(curve) == layerName)
                {
                    curves.Add(curve);
                }
            }
            return curves;
        }

        private IEnumerable<Curve> GetCurves()
        {
            foreach (GeometryObject geoobj in m_symbolGeoElem)
            {
                GeometryInstance geoinst = geoobj as GeometryInstance;
                if (geoinst == null)
                {
                    continue;
                }
                // GetInstanceGeometry applies the instance transform, so curves come out in
                // project coordinates. Only direct Curve objects are yielded; PolyLines and nested
                // instances are not.
                foreach (GeometryObject obj in geoinst.GetInstanceGeometry())
                {
                    Curve curve = obj as Curve;
                    if (curve != null)
                    {
                        yield return curve;
                    }
                }
            }
        }

        private string GetLayerName(GeometryObject obj)
        {
            // DWG geometry points at a graphics style whose category carries the layer name; other
            // elements or a missing category give null.
            GraphicsStyle style = m_doc.GetElement(obj.GraphicsStyleId) as GraphicsStyle;
            if (style == null || style.GraphicsStyleCategory == null)
            {
                return null;
            }
            return style.GraphicsStyleCategory.Name;
        }
    }
}
