using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CalreRen
{
    /// <summary>
    /// 选择查找族文件的目录：rtb 显示说明，列表中是选中的目录
    /// </summary>
    public class RootSelection2 : Form
    {
        public RichTextBox rtb;
        private ListBox listBoxPath;
        private Button buttonAdd;
        private Button buttonOK;

        public RootSelection2()
        {
            rtb = new RichTextBox { Dock = DockStyle.Top, Height = 60, ReadOnly = true };
            listBoxPath = new ListBox { Dock = DockStyle.Fill };
            buttonAdd = new Button { Text = "添加目录", Dock = DockStyle.Bottom };
            buttonOK = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            buttonAdd.Click += (s, e) =>
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    if (fbd.ShowDialog() == DialogResult.OK && !listBoxPath.Items.Contains(fbd.SelectedPath))
                    {
                        listBoxPath.Items.Add(fbd.SelectedPath);
                    }
                }
            };
            Controls.Add(listBoxPath);
            Controls.Add(rtb);
            Controls.Add(buttonAdd);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
            Text = "选择目录";
            Width = 400;
            Height = 300;
        }

        /// <summary>
        /// 选中的目录
        /// </summary>
        public IEnumerable<string> pathDirectories
        {
            get { return listBoxPath.Items.Cast<string>().ToList(); }
        }
    }
}
