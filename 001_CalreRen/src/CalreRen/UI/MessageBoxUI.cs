using System.Windows;

namespace CalreRen.UI
{
    /// <summary>
    /// 标题在前的消息框
    /// </summary>
    public static class MessageBoxUI
    {
        public static MessageBoxResult MessageBox(string caption, string text, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return System.Windows.MessageBox.Show(text, caption, button, icon, defaultResult);
        }
    }
}
