/*
 * Builds Revit footings from a linked DWG. The block list supplies both the foundation types and
 * the id of the source import instance. ReadFoundations collects points from block insertion
 * points or from the centers of outlines on the given layers, and turns each point into an FCBase
 * of the first type. GetTable reads that result, which is null until ReadFoundations runs, and
 * CreateFoundations places one footing per base.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MellaLia;

namespace TorroTix
{
    public class FoundationModel
    {
        private Document m_doc = null;
        private LinkedDwgHelper m_linkdwgHelper = null;
        private List<FCBaseType> m_listTypes = null;
        private List<FCBase> m_listInsts = null;
        private int m_nType = 0;
        private bool m_ZHIsBlock = false;//对中和（或）基准点是否基于块 true:基于一点的块 false：基于点
        private List<CADBlockInfo> m_blockList = null;
        private bool m_hide = false;
        private List<string> m_hideLayers = null;

        public FoundationModel(Document doc, List<CADBlockInfo> blockList, bool hide, List<string> hideLayers)
        {
            m_doc = doc;
            m_blockList = blockList;
            m_hide = hide;
            m_hideLayers = hideLayers;
        }

        /// <summary>
        /// 对中和（或）基准点是否基于块。
        /// </summary>
        public bool ZHIsBlock
        {
            set { m_ZHIsBlock = value; }
        }

        /// <summary>
        /// 基础类型：块列表中每项一种，编号为块名。
        /// </summary>
        public List<FCBaseType> Types
        {
            get
            {
                if (m_listTypes == null)
                {
                    // Built on first access and then cached; there is one type per block, named
                    // after its block name, so duplicate block names give duplicate types.
                    m_listTypes = m_blockList.Select(b => new FCBaseType(b.m_BlockName)).ToList();
                }
                return m_listTypes;
            }
        }

        /// <summary>
        /// 读出的基础（ReadFoundations 之前为 null）。
        /// </summary>
        public List<FCBase> Instances
        {
            get { return m_listInsts; }
        }

        /// <summary>
        /// 读块所在图纸的图层 layers 上的基础：基于块时在各块的插入点，基于点时在图层上的线围成的各点标记的中心。
        /// 块列表是按图层汇总的一种类型（FormFoundation.SelectLayer），各处的基础都取第一种类型；没有类型时没有基础。
        /// </summary>
        public List<FCBase> ReadFoundations(List<string> layers)
        {
            // Replaces any earlier result; with no blocks the caller gets an empty list and no DWG
            // lookup happens.
            m_listInsts = new List<FCBase>();
            if (Types.Count == 0)
            {
                return m_listInsts;
            }
            // The first block's stored instance id locates the linked DWG; the cast yields null if
            // that element is not an ImportInstance.
            ImportInstance dwgInst = m_doc.GetElement(new ElementId(Convert.ToInt64(m_blockList[0].m_DwgInstId))) as ImportInstance;
            m_linkdwgHelper = new LinkedDwgHelper(m_doc, dwgInst);
            // Block mode uses block insertion points; otherwise the curves from every listed layer
            // are pooled and the center of each outline they form is taken.
            List<XYZ> points = m_ZHIsBlock
                ? m_linkdwgHelper.GetBlockPoints(layers, null, "foundation")
                : frmColumn.GetOutlineCenters(layers.SelectMany(l => m_linkdwgHelper.GetLayerCurves(l)).ToList());
            m_listInsts = points.Select(p => new FCBase(Types[0], p)).ToList();
            return m_listInsts;
        }

        /// <summary>
        /// 基础表：表头（编号、X、Y，毫米）之后每个基础一行。
        /// </summary>
        public CADTable GetTable()
        {
            string[] head = { "编号", "X", "Y" };
            CADTable table = new CADTable { TableHead = new CADTableHead() };
            foreach (string h in head)
            {
                table.TableHead.Items.Add(new ColumnHeaderItem { UseColumn = true, ColumnType = ColumnType.String });
            }
            // Row 0 is the header and row r holds instance r-1, so two foundations give rows 0 to
            // 2.
            for (int r = 0; r <= m_listInsts.Count; r++)
            {
                string[] texts = r == 0 ? head : new[] { m_listInsts[r - 1].Type.Name, ToMM(m_listInsts[r - 1].Point.X), ToMM(m_listInsts[r - 1].Point.Y) };
                CADTable row = new CADTable();
                for (int c = 0; c < texts.Length; c++)
                {
                    row.TableCells.Add(new CADCell { RowIndex = r, ColIndex = c, RowSpan = 1, ColSpan = 1, Text = texts[c] });
                }
                table.Tables.Add(row);
            }
            return table;
        }

        private static string ToMM(double feet)
        {
            // Revit internal lengths are feet, so 1.5 ft becomes 457.2 mm and prints as 457 with
            // no decimals, under a fixed culture that does not follow machine settings.
            return (feet * 304.8).ToString("F0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 在标高 level 上各基础的位置放族类型 symbol（一个事务），返回放置的个数。
        /// </summary>
        public int CreateFoundations(Level level, FamilySymbol symbol, List<FCBase> bases)
        {
            using (Transaction trans = new Transaction(m_doc, "基础建模"))
            {
                trans.Start();
                // Revit requires an inactive symbol to be activated before instances of it are
                // placed.
                if (!symbol.IsActive)
                {
                    symbol.Activate();
                }
                foreach (FCBase fc in bases)
                {
                    // Only X and Y come from the base; Z is taken from the level's elevation.
                    m_doc.Create.NewFamilyInstance(new XYZ(fc.Point.X, fc.Point.Y, level.Elevation), symbol, level, StructuralType.Footing);
                }
                trans.Commit();
            }
            // Returns the number of bases passed in, one footing each.
            return bases.Count;
        }
    }
}
