/*
 * Dispatches the pipe-support form's queued request by reading a code from the form's ModelParas.
 */
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 管支吊架窗体的外部事件请求：按窗体记下的按钮代码执行。2 生成管支吊架；其余（负数）选择图纸并读取图层。
    /// </summary>
    public class VerifyModelLessEvent
    {
        private FormPipeFire m_form;

        public VerifyModelLessEvent(FormPipeFire form)
        {
            m_form = form;
        }

        public void Execute(UIApplication uiapp)
        {
            // ModelParas must be an object[] whose first item is a boxed int, otherwise these
            // casts throw.
            object[] paras = (object[])m_form.ModelParas;
            int code = (int)paras[0];
            if (code == 2)
            {
                m_form.GenPipeFireModel(uiapp);
            }
            else
            {
                m_form.SelectLayer(uiapp);
            }
        }
    }
}
