/*
 * Collects a title and a folder, counts the hole and casing family instances in the active Revit
 * document by name, and writes the counts to a CSV file. The constructor keeps the UIApplication,
 * fills the path box with the desktop folder and the title box with a default, and wires three
 * buttons. OK checks that the folder exists, calls WriteStatistics, shows the resulting file path
 * in a FormResultTip and closes. Browse fills the path box from a folder dialog.
 */
using System.Linq;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CalreRen;
using System.IO;
using MadMilkman.Ini;
using MessageBox = System.Windows.Forms.MessageBox;
using Autodesk.Revit.Exceptions;
using Environment = System.Environment;
using File = System.IO.File;


namespace MiviRel
{
    public class FormStatisticsHole : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts as the desktop folder; WriteStatistics overwrites it with whatever the path box
        /// holds.
        /// </summary>
        public string path = null;
        private FormResultTip tip = null;
        /// <summary>
        /// Must have an active UI document when OK is pressed, because WriteStatistics and the
        /// result tip both read it.
        /// </summary>
        public Autodesk.Revit.UI.UIApplication uiapp;

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TextBox textBox_Title;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_Path;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Scan;

        #endregion

        public FormStatisticsHole(Autodesk.Revit.UI.UIApplication uiapp)
        {
            this.uiapp = uiapp;
            InitializeComponent();
            this.Text = "孔洞统计";
            this.path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            this.textBox_Path.Text = path;
            this.textBox_Title.Text = "孔洞统计";
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            this.button_Scan.Click += new EventHandler(this.button_Scan_Click);
        }

        /// <summary>
        /// 统计模型中的孔洞（名称含“洞”）与套管（名称含“套管”）按类型的数量，写入保存路径下以标题命名的csv，返回文件路径
        /// </summary>
        internal string WriteStatistics()
        {
            path = textBox_Path.Text;
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>() { textBox_Title.Text, "类别,类型,数量" };
            // Every family instance is read into a list once, so both name passes below reuse it.
            System.Collections.Generic.List<Autodesk.Revit.DB.Element> instances = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).ToElements().ToList();
            foreach (string kind in new string[] { "洞", "套管" })
            {
                // Rows keep the order in which each name first appears. A name containing both
                // substrings is counted in both sections.
                foreach (var group in instances.Where(e => e.Name.Contains(kind)).GroupBy(e => e.Name))
                {
                    // For example, three instances named "X洞" produce the row "孔洞,X洞,3". Casing
                    // rows keep "套管" as their category.
                    lines.Add((kind == "洞" ? "孔洞" : kind) + "," + group.Key + "," + group.Count());
                }
            }
            // The title becomes the file name, so a file with the same name in that folder is
            // overwritten.
            string file = Path.Combine(path, textBox_Title.Text + ".csv");
            // Encoding.UTF8 writes a byte-order mark before the text.
            File.WriteAllLines(file, lines, System.Text.Encoding.UTF8);
            return file;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Checking the folder first avoids the DirectoryNotFoundException that WriteAllLines
            // would throw for a missing folder.
            if (!Directory.Exists(textBox_Path.Text))
            {
                MessageBox.Show("保存路径不存在");
                return;
            }
            string file = WriteStatistics();
            tip = new FormResultTip("统计完成：" + file, uiapp.ActiveUIDocument);
            tip.ShowForm();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button_Scan_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Browsing starts from the folder currently typed, and the path box changes only
                // when the dialog returns OK.
                dialog.SelectedPath = textBox_Path.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                    textBox_Path.Text = dialog.SelectedPath;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.textBox_Title = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_Path = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_Scan = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.button_OK.Location = new System.Drawing.Point(10, 10);
            this.button_OK.Size = new System.Drawing.Size(140, 23);
            this.button_OK.Text = "确定";
            this.button_Cancel.Location = new System.Drawing.Point(160, 10);
            this.button_Cancel.Size = new System.Drawing.Size(140, 23);
            this.button_Cancel.Text = "取消";
            this.textBox_Title.Location = new System.Drawing.Point(310, 10);
            this.textBox_Title.Size = new System.Drawing.Size(140, 23);
            this.label3.Location = new System.Drawing.Point(10, 38);
            this.label3.Size = new System.Drawing.Size(140, 23);
            this.label3.Text = "标题";
            this.textBox_Path.Location = new System.Drawing.Point(160, 38);
            this.textBox_Path.Size = new System.Drawing.Size(140, 23);
            this.label1.Location = new System.Drawing.Point(310, 38);
            this.label1.Size = new System.Drawing.Size(140, 23);
            this.label1.Text = "保存路径";
            this.button_Scan.Location = new System.Drawing.Point(10, 66);
            this.button_Scan.Size = new System.Drawing.Size(140, 23);
            this.button_Scan.Text = "浏览";
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.textBox_Title);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_Path);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Scan);
            this.ClientSize = new System.Drawing.Size(470, 104);
            this.ResumeLayout(false);
        }

    }

}
