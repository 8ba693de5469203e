/*
 * Shows an exception's source, message and stack trace in one error dialog titled CalreRen, with
 * each part between start and end markers, unless the caller passes false.
 */
using System;
using System.Windows.Forms;
namespace CalreRen.UI
{
    public static class CShow
    {
        public static void EShow(Exception ex, bool isShow = true)
        {
            if (!isShow) return;
            string s01 = ex.Source;
            string s02 = ex.Message;
            string s03 = ex.StackTrace;
            MessageBox.Show("程序出错了！\r出错文件：" + s01
                 + "\n＝＝原因描述开始＝＝" + "\r" +
                 s02 + "\n＝＝原因描述结束＝＝" + "\r" +
                 "\n＝＝出错路径开始＝＝" + "\r" + s03 + "\n＝＝出错路径结束＝＝" + "\r",
                 "CalreRen", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

}
