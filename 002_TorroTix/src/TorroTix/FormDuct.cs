using Autodesk.Revit.DB;

using CalreRen;

namespace TorroTix
{
    public partial class FormDuct : CalreRen.BRIRODORBaseForm
    {
        /// <summary>
        /// All three Add buttons share one click handler, and all three Delete buttons share
        /// another.
        /// </summary>
        private Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        private int m_buttonClickIndex;
    }
}
