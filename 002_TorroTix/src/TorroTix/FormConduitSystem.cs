using Autodesk.Revit.DB;

using CalreRen;

namespace TorroTix
{
    public partial class FormConduitSystem : CalreRen.BRIRODORBaseForm
    {
        private Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        private int m_buttonClickIndex;
        private XYZ m_ClickPt;
        /// <summary>
        /// Imported CAD drawing. The layer text boxes are read-only, so layers are set only through
        /// the select buttons.
        /// </summary>
        private ImportInstance m_dwgInst;
        private View m_activeView;
    }
}
