using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Windows.Forms;
using MellaLia;

namespace TorroTix
{
    public class FoundationModel
    {
        /// <summary>
        /// Every field starts null, zero or false, so lists must be created before anything is
        /// added.
        /// </summary>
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
    }
}
