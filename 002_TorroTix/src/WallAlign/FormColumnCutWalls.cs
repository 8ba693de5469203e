using System;
using System.Windows.Forms;

namespace WallAlign
{
    /// <summary>
    /// 自定义W窗口类
    /// </summary>
    public partial class FormColumnCutWalls : Form
    {
        /// <summary>
        /// 公有属性
        /// </summary>
        public DialogResult result = DialogResult.Cancel;
        /// <summary>
        /// Defaults to true; the designer leaves both radio buttons unchecked initially.
        /// </summary>
        public Boolean isPresentOrIsLink = true;
    }
}
