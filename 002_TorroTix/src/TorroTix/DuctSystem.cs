/*
 * Holds the duct family settings, which the static constructor reads once from the Duct section of
 * the ini file, and places Revit family instances at block insertion points found in a linked CAD
 * drawing. Callers build an instance with the three-argument constructor, which supplies the
 * document, the tab index and the parameters, and then call ReplaceBlockFromCadintoRevit. That
 * method does all its placement inside one transaction.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;

using Grid = Autodesk.Revit.DB.Grid;
using View = Autodesk.Revit.DB.View;
using Category = Autodesk.Revit.DB.Category;
using ComboBox = System.Windows.Forms.ComboBox;


using NorviRen;
using Autodesk.Revit.Exceptions;
using InstanceParameter = MellaLia.InstanceParameter;
using BRIRODORDesignAPIProject;

namespace TorroTix
{
    public class DuctSystem
    {
        /// <summary>
        /// Full path made by joining the duct family directory with the file name read from the ini
        /// file.
        /// </summary>
        public static string BRIRODOR_DuctRvtFile;
        public static string BRIRODOR_DuctType;
        public static string BRIRODOR_Duct_Elbow_1;
        public static string BRIRODOR_Duct_Takeoff_1;
        public static string BRIRODOR_Duct_Tee_1;

        /// <summary>
        /// 风管设置：插件旁 NorviRen.ini 的 [Duct] 一节给出 BRIRODOR 风管族文件（在风管族目录下）及其中的风管类型与管件名。
        /// </summary>
        static DuctSystem()
        {
            BRIRODOR_DuctRvtFile = System.IO.Path.Combine(FamilyHelper.GetFamilyPath(FamilyType.Duct), BrirodorWorkEnvironment.ReadValueFromIni("Duct", "DuctRvtFile"));
            BRIRODOR_DuctType = BrirodorWorkEnvironment.ReadValueFromIni("Duct", "DuctType");
            BRIRODOR_Duct_Elbow_1 = BrirodorWorkEnvironment.ReadValueFromIni("Duct", "Duct_Elbow_1");
            BRIRODOR_Duct_Takeoff_1 = BrirodorWorkEnvironment.ReadValueFromIni("Duct", "Duct_Takeoff_1");
            BRIRODOR_Duct_Tee_1 = BrirodorWorkEnvironment.ReadValueFromIni("Duct", "Duct_Tee_1");
        }

        private int m_FKLinkType;
        public int FKLinkType
        {
            private get { return m_FKLinkType; }
            set { m_FKLinkType = value; }
        }

        private DuctInputParas m_InputParas;
        private Document m_doc;
        private LinkedDwgHelper m_linkdwgHelper;
        private double m_dmax;
        private int m_tabIndex;
        private List<InstanceParameter> m_InputPara;
        private ProjectSharedParaMgr m_projParaMgr;
        private List<FamilySymbol> m_BRIRODOR_SymbolList;

        public DuctSystem() { }
        public DuctSystem(DuctInputParas InputParas) { }
        /// <summary>
        /// This is the only constructor that sets the fields ReplaceBlockFromCadintoRevit reads.
        /// The document is taken from the helper, so placement happens in the helper's document.
        /// </summary>
        public DuctSystem(LinkedDwgHelper linkedhelperInst, int tabIndex, List<InstanceParameter> inputpara)
        {
            m_linkdwgHelper = linkedhelperInst;
            m_doc = linkedhelperInst.Doc;
            m_tabIndex = tabIndex;
            m_InputPara = inputpara;
        }

        /// <summary>
        /// 图纸中图层 layerNameList 上名为 blockNameList 的块替换为族类型 fs 的构件（第 m_tabIndex 页：设备、风管、风口或附件）：
        /// 每个块的插入点处、标高 level 上放一个，并赋输入的参数（一个事务）。返回放置的个数。
        /// </summary>
        public int ReplaceBlockFromCadintoRevit(List<string> layerNameList, List<string> blockNameList, Level level, FamilySymbol fs)
        {
            int count = 0;
            // m_tabIndex picks one of four names, so only 0 to 3 work; a tabIndex of 2 gives the
            // name "BRIRODOR:风口".
            using (Transaction trans = new Transaction(m_doc, "BRIRODOR:" + new[] { "设备", "风管", "风口", "附件" }[m_tabIndex]))
            {
                trans.Start();
                // Revit needs the symbol activated before it can place instances, and activating
                // it changes the document, so this must run after trans.Start().
                if (!fs.IsActive)
                {
                    fs.Activate();
                }
                foreach (XYZ pt in m_linkdwgHelper.GetBlockPoints(layerNameList, blockNameList, "duct"))
                {
                    // Keeps the block's X and Y and uses the level's elevation for Z. For example,
                    // point (10, 5, 3) on a level at elevation 12 becomes (10, 5, 12).
                    FamilyInstance inst = m_doc.Create.NewFamilyInstance(new XYZ(pt.X, pt.Y, level.Elevation), fs, level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                    PipeSystem.SetParameters(inst, m_InputPara);
                    count++;
                }
                // If no block points are found, the transaction still commits and the method
                // returns 0. If an exception escapes, the using block disposes the transaction
                // without committing it, which rolls back every instance already placed.
                trans.Commit();
            }
            return count;
        }
    }
}
