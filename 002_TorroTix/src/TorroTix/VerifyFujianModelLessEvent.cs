/*
 * Holds a form and a three-state flag; when Revit runs the request, it calls the matching form
 * method with the UIApplication.
 */
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 管支吊架附件窗体的外部事件请求：IsSel 为 true 时选块，为 false 时关闭窗体，未设时生成模型。
    /// </summary>
    public class VerifyFujianModelLessEvent
    {
        private FormPipeFujian m_form;

        public bool? IsSel { get; set; }

        public VerifyFujianModelLessEvent(FormPipeFujian form)
        {
            m_form = form;
        }

        public void Execute(UIApplication uiapp)
        {
            // IsSel is compared with true and false, so a null flag falls through to model
            // generation.
            if (IsSel == true)
            {
                m_form.SelectBlocks(uiapp);
            }
            else if (IsSel == false)
            {
                m_form.CloseForm(uiapp);
            }
            else
            {
                m_form.GenRevitModel(uiapp);
            }
        }
    }
}
