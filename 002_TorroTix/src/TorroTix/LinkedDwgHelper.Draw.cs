using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TorroTix
{
    public partial class LinkedDwgHelper
    {
        public LinkedDwgHelper(Document doc, ImportInstance linkedDwginst)
            : this(linkedDwginst)
        {
            m_doc = doc;
        }

        /// <summary>
        /// bHide 为 true 时在当前视图中隐藏图纸（便于拾取），为 false 时重新显示。
        /// </summary>
        public void DrawImpotInstance(bool bHide)
        {
            View view = m_doc.ActiveView;
            if (view == null)
            {
                return;
            }
            using (Transaction trans = new Transaction(m_doc, "BRIRODOR:图纸显示"))
            {
                trans.Start();
                List<ElementId> ids = new List<ElementId> { m_linkedDwginst.Id };
                if (bHide)
                {
                    view.HideElements(ids);
                }
                else
                {
                    view.UnhideElements(ids);
                }
                trans.Commit();
            }
        }
    }
}
