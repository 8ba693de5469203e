using System.Collections.Concurrent;
using System.Collections.Generic;

namespace OBDAVIA
{
    /// <summary>
    /// 窗体读取的选择: what WindowsFormMethods.ReadData gathers from the form's controls for the command.
    /// </summary>
    internal class NoticeCommandHandler
    {
        /// <summary>控件名(或其中的键) → 选中的值</summary>
        public static ConcurrentDictionary<string, string> keyTypeSelect = new ConcurrentDictionary<string, string>();
        /// <summary>未勾选的复选框名</summary>
        public static List<string> doubleKeyTypeSelect = new List<string>();
        /// <summary>选中的单选按钮文字</summary>
        public static string workSelect;
    }
}
