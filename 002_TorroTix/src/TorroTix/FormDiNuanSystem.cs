using Autodesk.Revit.DB;

using CalreRen;

namespace TorroTix
{
    public partial class FormDiNuanSystem : CalreRen.BRIRODORBaseForm
    {
        private Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        private int m_buttonClickIndex;
        private XYZ m_ClickPt;
        /// <summary>
        /// Imported CAD drawing. Layer boxes are read-only and filled only by the select buttons.
        /// </summary>
        private ImportInstance m_dwgInst;
        private View m_activeView;
    }
}
