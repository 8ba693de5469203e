using System.Windows.Forms;

namespace CalreRen
{
    /// <summary>
    /// 命令执行中的按键状态
    /// </summary>
    public static class OrderHelper
    {
        /// <summary>
        /// 选择过程中是否按下了 Esc
        /// </summary>
        public static bool IsEscapeActived { get; set; }

        /// <summary>
        /// 向当前活动窗口发送按键
        /// </summary>
        public static void ySendKeys(this object sender, string keys)
        {
            SendKeys.SendWait(keys);
        }
    }
}
