/*
 * Gives the base form the path of its control-value ini file and switches for the title bar's
 * close, maximize and minimize buttons.
 */
using System.IO;

namespace CalreRen
{
    public partial class BRIRODORBaseForm
    {
        /// <summary>
        /// 记忆窗体Controls值的ini文件：与程序集同一目录
        /// </summary>
        protected string inipath
        {
            // Taken from the assembly that declares BRIRODORBaseForm, so every derived form shares
            // one file.
            get { return Path.Combine(Path.GetDirectoryName(typeof(BRIRODORBaseForm).Assembly.Location), "FormMemory.ini"); }
        }

        /// <summary>是否显示关闭按钮</summary>
        public void SetControlBoxStyle(bool show)
        {
            ControlBox = show;
        }

        /// <summary>是否显示最大化按钮</summary>
        public void SetMaxiBoxStyle(bool show)
        {
            MaximizeBox = show;
        }

        /// <summary>是否显示最小化按钮</summary>
        public void SetMiniBoxStyle(bool show)
        {
            MinimizeBox = show;
        }
    }
}
