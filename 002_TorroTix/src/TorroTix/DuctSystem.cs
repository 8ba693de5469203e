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

namespace TorroTix
{
    /// <summary>
    /// Settings and working state for creating ducts, fittings and equipment from linked drawings.
    /// </summary>
    public class DuctSystem
    {
        /// <summary>
        /// These names are static, so every DuctSystem instance shares them and a change made
        /// through one is seen by all.
        /// </summary>
        public static string BRIRODOR_DuctRvtFile;
        public static string BRIRODOR_DuctType;
        public static string BRIRODOR_Duct_Elbow_1;
        public static string BRIRODOR_Duct_Takeoff_1;
        public static string BRIRODOR_Duct_Tee_1;

        private int m_FKLinkType;
        public int FKLinkType
        {
            // Only this class can read the link type; outside code can set it but never read it
            // back.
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
        public DuctSystem(LinkedDwgHelper linkedhelperInst, int tabIndex, List<InstanceParameter> inputpara) { }
    }
}
