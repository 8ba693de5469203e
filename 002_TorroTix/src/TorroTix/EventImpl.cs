using System;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 非模态窗体的外部事件：Revit 空闲时执行排队的操作。
    /// </summary>
    public class EventImpl : IExternalEventHandler
    {
        /// <summary>
        /// 未点击任何按钮时的按钮序号。
        /// </summary>
        public const int DefaultIndex = -1;

        private Action<UIApplication> m_action;

        public void SetAction(Action<UIApplication> action)
        {
            m_action = action;
        }

        public void Execute(UIApplication app)
        {
            Action<UIApplication> action = m_action;
            m_action = null;
            if (action != null)
            {
                action(app);
            }
        }

        public string GetName()
        {
            return "TorroTix.EventImpl";
        }
    }
}
