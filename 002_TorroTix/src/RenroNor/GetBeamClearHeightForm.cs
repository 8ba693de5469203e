/*
 * Collects the options for a beam clear-height calculation in a WinForms dialog: project document,
 * manual start levels or level mode, a height limit, a maximum height, an optional Excel file and
 * display switches. On load it fills the document and level lists from the docs and allLevels
 * given to the constructor and restores the last choices from application Settings. btn_OK_Click
 * checks the input, writes the choices to Settings and public fields, and sets IsOk before
 * closing. The caller reads IsOk, IsHand, chooseDocumentItem, IsShowAll and markLowBeam after the
 * dialog closes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using CalreRen;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using RenroNor.Properties;
using Settings = RenroNor.Properties.Settings;

namespace RenroNor
{
    public partial class GetBeamClearHeightForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used only to send CB_SETDROPPEDWIDTH to cb_Documents, which sets its drop-down list
        /// width in pixels.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);//设置comboBox下拉框宽度

        private const int CB_SETDROPPEDWIDTH = 0x160;//设置comboBox下拉框宽度
        /// <summary>
        /// Parallel to docs: allLevels[i] holds the levels of docs[i], picked by
        /// cb_Documents.SelectedIndex.
        /// </summary>
        public IList<IList<Level>> allLevels;//所有标高
        public IList<Document> docs;//文档集 工程文档
        public int out_ListNum;
        public IList<Level> outLevels;//所有标高
        /// <summary>
        /// Index into docs of the document selected when OK was pressed.
        /// </summary>
        public int chooseDocumentItem = 0;//选择文档项目
        public bool IsHand = false;//是否是手动选择
        /// <summary>
        /// Set true only at the end of a successful btn_OK_Click; a failed check or Cancel leaves
        /// it false.
        /// </summary>
        public bool IsOk = false;//是否选择确定

        public bool IsShowAll = false;//是否显示所有梁
        public double limitHeight;//限制高度范围
        public double MaxH;//防止原生为空，给一个最大数1
        public string str_ExcelPath;//excel文件路径

        public bool markLowBeam = false;//是否标记低梁

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton rb_Hand;
        private System.Windows.Forms.RadioButton rb_Level;
        private System.Windows.Forms.CheckedListBox checkedListBox_Level;
        private System.Windows.Forms.Button btn_All;
        private System.Windows.Forms.Button btn_Invert;
        private System.Windows.Forms.Button btn_None;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_LimitH;
        private System.Windows.Forms.Button btn_Cancel;
        public System.Windows.Forms.ComboBox cb_Documents;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_MaxH;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_ExcelPath;
        private System.Windows.Forms.OpenFileDialog ofd_ExcelPath;
        private System.Windows.Forms.FolderBrowserDialog fbd_ExcelFilePath;
        private CalreRen.UI.GroupBoxRound t1;
        public System.Windows.Forms.RadioButton cb_size;
        public System.Windows.Forms.RadioButton cb_hight;
        public System.Windows.Forms.RadioButton cb_elev;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private System.Windows.Forms.TextBox textBox_ExcelPath;
        private CalreRen.UI.GroupBoxRound groupBox_BeamSet;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.RadioButton radioButton_All;
        public System.Windows.Forms.RadioButton radioButton_Excel;
        public System.Windows.Forms.RadioButton radioButton_Text;
        private System.Windows.Forms.CheckBox cb_IsShowAll;
        private System.Windows.Forms.CheckBox checkBox_MarkLowBeam;
        private System.Windows.Forms.PictureBox pictureBox_Mark;
        private System.Windows.Forms.Label label_Line;

        #region-----构造函数-----

        /// <summary>
        /// Sets the window icon from the assembly and saves the assembly's folder to
        /// PlantStatisticalLogPathDir.
        /// </summary>
        public GetBeamClearHeightForm()
        {
            string result;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            this.Icon = Icon.ExtractAssociatedIcon(executingAssembly.Location);
            result = Path.GetDirectoryName(executingAssembly.Location);
            // Saved at once, so the folder is kept even if the dialog is cancelled.
            Settings.Default.PlantStatisticalLogPathDir = result;
            Settings.Default.Save();
        }

        public GetBeamClearHeightForm(IList<IList<Level>> allLevels, IList<Document> docs)
        {
            string result;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            this.Icon = Icon.ExtractAssociatedIcon(executingAssembly.Location);
            result = Path.GetDirectoryName(executingAssembly.Location);
            Settings.Default.PlantStatisticalLogPathDir = result;
            Settings.Default.Save();
            InitializeComponent();
            this.allLevels = allLevels;
            this.docs = docs;
        }

        //****************界面初始化*************
        private void GetBeamClearHeightForm_Load(object sender, EventArgs e)
        {
            this.Text = "梁高计算 V-24.0.2.0 -gardavo";

            cb_Documents.Items.Clear();
            cb_IsShowAll.Checked = IsShowAll;
            checkBox_MarkLowBeam.Checked = markLowBeam;
            // Each entry reads "Title, file name, full path" and is added in docs order, so
            // SelectedIndex also indexes docs and allLevels.
            foreach (Document doc in docs)
            {
                cb_Documents.Items.Add(string.Concat(new string[]
                {
                    doc.Title,
                    ", ",
                    Path.GetFileName(doc.PathName),
                    ", ",
                    doc.PathName
                }));
                // On this path levels are listed as raw Elevation, "---" and the name;
                // cb_Documents_SelectedIndexChanged builds its entries in another form.
                if (cb_Documents.Text == doc.Title)
                {
                    checkedListBox_Level.Items.Clear();
                    foreach (Level current in allLevels[cb_Documents.SelectedIndex])
                    {
                        checkedListBox_Level.Items.Add(current.Elevation + "---" + current.Name);
                    }
                }
            }

            // Restores the checked levels from the last OK. Saved entries and list items are both
            // cut after their first "----", and the level names are compared.
            if (!string.IsNullOrEmpty(Settings.Default.BeamClearHeightLevelText))
            {
                List<string> list_tempLevel = myFunctions.ExcelExport.stringToList(Settings.Default.BeamClearHeightLevelText);
                List<string> list_LevelNames = new List<string>();
                list_tempLevel.ForEach((x) =>
                {
                    // Example: a saved entry "1-3000----L2" gives "L2". An entry without "----"
                    // makes IndexOf return -1, so Substring(3) keeps all but the first three
                    // characters.
                    list_LevelNames.Add(x.Substring(x.IndexOf("----") + 4));//"----"后面是标高名称
                });

                for (int x = 0; x < checkedListBox_Level.Items.Count; x++)//这个checkBoxList中的内容是标高加标高名称 
                {
                    string item = checkedListBox_Level.Items[x] as String;
                    if (list_LevelNames.Contains(item.Substring(item.IndexOf("----") + 4)))//found Settings.Default.BeamClearHeightLevelText containing checkedListBox_Level
                    {
                        checkedListBox_Level.SetItemChecked(x, true);
                    }
                }
            }
            //Scroll the ListBox to the last item.
            checkedListBox_Level.TopIndex = checkedListBox_Level.Items.Count - 1;

            // The width comes from the first item's text plus a scroll bar, so cb_Documents needs
            // at least one item at this point.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(cb_Documents.Handle))
            {
                var size = g.MeasureString(cb_Documents.Items[0].ToString(), cb_Documents.Font);//普通的长度测量
                size.Width += SystemInformation.VerticalScrollBarWidth;//为滚动条留出地方
                SendMessage(this.cb_Documents.Handle, CB_SETDROPPEDWIDTH, (int)size.Width, 0);//设置下拉列表宽度
            }
            // A stored -1 is shown unchanged; any other stored value is shown with 1000 added,
            // e.g. 1500 shows as 2500, and btn_OK_Click subtracts it again.
            if (Settings.Default.LimitHeight == -1)
            {
                tb_LimitH.Text = (Settings.Default.LimitHeight).ToString();
            }
            else
                tb_LimitH.Text = (Settings.Default.LimitHeight + 1000.0).ToString();//设置限制高度
            // BeamClearHeightType true means manual level selection, false means level mode.
            rb_Hand.Checked = Settings.Default.BeamClearHeightType;
            rb_Level.Checked = !Settings.Default.BeamClearHeightType;
            cb_hight.Checked = Settings.Default.BeamClearHeightUp;
            cb_elev.Checked = Settings.Default.BeamClearHeightDown;
            cb_size.Checked = Settings.Default.BeamClearHeightInsideSize;
            Settings.Default.Save();

            tb_MaxH.Text = Settings.Default.LimitMaxH;
            cb_IsShowAll.Checked = IsShowAll;//是否显示所有梁
            str_ExcelPath = Settings.Default.BeamClearHeightExcelPath;
            // The Excel option is usable only when the saved path exists on disk; it is then
            // preselected and its path shown.
            if (!File.Exists(Settings.Default.BeamClearHeightExcelPath))
            {
                radioButton_Excel.Enabled = false;

            }
            else
            {
                radioButton_Excel.Enabled = true;
                radioButton_Excel.Checked = true;
                textBox_ExcelPath.Text = str_ExcelPath;
            }
        }

        #endregion
        #region----处理方法体；

        private void btn_All_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBox_Level.Items.Count; i++)
            {
                this.checkedListBox_Level.SetItemChecked(i, true);
            }
            Cursor = Cursors.Default;
        }

        private void btn_Invert_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBox_Level.Items.Count; i++)
            {
                // Flips each item's check state on its own, so checked levels become unchecked and
                // the rest checked.
                this.checkedListBox_Level.SetItemChecked(i, !this.checkedListBox_Level.GetItemChecked(i));
            }
            Cursor = Cursors.Default;
        }

        private void btn_None_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBox_Level.Items.Count; i++)
            {
                this.checkedListBox_Level.SetItemChecked(i, false);
            }
            Cursor = Cursors.Default;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            string text = "";
            bool hand = rb_Hand.Checked;
            bool hight = cb_hight.Checked;
            bool elev_up = cb_elev.Checked;
            bool elev_Down = cb_size.Checked;
            checkedListBox_Level.SelectedItems.Clear();//先清空
            // In manual mode at least one level must be checked; otherwise a message is shown and
            // the method returns with IsOk still false.
            if (hand)
            {
                foreach (int index in checkedListBox_Level.CheckedIndices)
                {
                    // Each checked item is prefixed with "1-" and joined with commas, e.g.
                    // "0----L1" and "3000----L2" give "1-0----L1,1-3000----L2" once the leading
                    // comma is removed; this is the text restored on the next load.
                    text = text + ",1-" + this.checkedListBox_Level.Items[index];
                }
                if (text.Length > 0)
                {
                    text = text.Substring(1);//去掉第一个","号
                }
                else
                {
                    TaskDialog.Show("Revit", "标记导梁高选择始发层");
                    return;
                }
                // Stored only in manual mode; level mode keeps the previous selection.
                Settings.Default.BeamClearHeightLevelText = text;
            }
            // These settings are assigned before the limit check, so a failed parse leaves them
            // changed in memory but not saved.
            IsHand = rb_Hand.Checked;
            Settings.Default.BeamClearHeightType = this.rb_Hand.Checked;
            Settings.Default.BeamClearHeightUp = this.cb_hight.Checked;
            Settings.Default.BeamClearHeightDown = this.cb_elev.Checked;
            Settings.Default.BeamClearHeightInsideSize = this.cb_size.Checked;
            // Non-numeric text shows a message and returns before IsOk is set. Subtracting 1000
            // reverses the +1000 applied on load, so entering 3000 stores 2000.
            double limitH;
            if (!double.TryParse(this.tb_LimitH.Text, out limitH))
            {
                TaskDialog.Show("Revit", "请输入有效的梁高限制值");
                return;
            }
            Settings.Default.LimitHeight = limitH - 1000.0;//梁高限制值  尽量显示用水平线
            Settings.Default.LimitMaxH = this.tb_MaxH.Text;
            Settings.Default.ClearHeightUpText = cb_size.Text;
            Settings.Default.ClearHeightDownText = cb_elev.Text;
            // The caller uses this index to pick the matching entries of docs and allLevels.
            chooseDocumentItem = cb_Documents.SelectedIndex;
            Settings.Default.Save();
            IsShowAll = cb_IsShowAll.Checked;
            Settings.Default.IsShowAllBeam = IsShowAll;
            Settings.Default.Save();
            // IsOk and markLowBeam are set only after all settings are saved, just before closing.
            IsOk = true;
            markLowBeam = checkBox_MarkLowBeam.Checked;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel saves nothing in this handler.
            IsOk = false;
            Close();
        }

        private void rb_Hand_CheckedChanged(object sender, EventArgs e)
        {
            bool @checked = this.rb_Hand.Checked;
        }

        private void cb_Documents_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.checkedListBox_Level.Items.Clear();
            foreach (Level current in allLevels[this.cb_Documents.SelectedIndex])
            {
                #region-----自己编写
                // Elevation in feet times 304.8 gives millimetres, rounded to a whole number, so
                // an elevation of 9.8425 ft is listed as "3000----" followed by the level name.
                checkedListBox_Level.Items.Add((int)Math.Round((current.Elevation * 304.8), 0) + "----" + current.Name);
                #endregion
            }
            // The Excel state is checked again on every document change; with no saved file the
            // form falls back to radioButton_All.
            if (File.Exists(Settings.Default.BeamClearHeightExcelPath))
            {
                this.radioButton_Excel.Enabled = true;
                this.radioButton_Excel.Checked = true;
                textBox_ExcelPath.Text = Settings.Default.BeamClearHeightExcelPath;
                str_ExcelPath = textBox_ExcelPath.Text;
            }
            else
            {
                this.radioButton_Excel.Enabled = false;
                this.radioButton_Excel.Checked = false;
                this.radioButton_All.Checked = true;
            }
        }

        private void btn_ExcelPath_Click(object sender, EventArgs e)
        {
            if (this.ofd_ExcelPath.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileName = this.ofd_ExcelPath.FileName;
                // A directory path is shown ending in exactly one backslash; a file path is shown
                // unchanged.
                if (Directory.Exists(fileName))
                {
                    char[] trimChars = { '\\' };//设置trimChars的初始值
                    this.textBox_ExcelPath.Text = fileName.TrimEnd(trimChars) + "\\";
                }
                else
                {
                    this.textBox_ExcelPath.Text = fileName;
                }
                radioButton_Excel.Enabled = true;
                // Saved at once, before OK is pressed; str_ExcelPath is left as it was.
                Settings.Default.BeamClearHeightExcelPath = textBox_ExcelPath.Text;
                Settings.Default.Save();
            }
        }

        private void GetBeamClearHeightForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            BRIRODORLogAnalysis.LogHelpManager.ShowHelp("RenroNor");
            // Cancelling the event stops the form from entering WinForms' help-cursor mode after
            // the help is shown.
            e.Cancel = true;
        }

        private void cb_hight_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void CheckedChanged()
        {
            bool @checked = this.rb_Hand.Checked;
        }

        private void radioButton_Text_CheckedChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
