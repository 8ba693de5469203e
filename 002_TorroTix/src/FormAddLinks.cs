/*
 * Collects a list of Revit project and family file paths in a dialog. The public fileNames list is
 * the shared state. A caller may fill it before showing the form, and Load copies it into
 * listBox1. Add File appends picks from a multi-select file dialog and redraws the box, while
 * Remove deletes the same indices from both. The caller reads fileNames after OK, so item i in the
 * box and fileNames[i] must stay in step for removal to hit the right path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using System.IO;

public class FormAddLinks : System.Windows.Forms.Form
{
    /// <summary>
    /// Paths in the order shown in listBox1; null until the caller assigns it or the first Add File
    /// creates it.
    /// </summary>
    public List<string> fileNames;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListBox listBox1;
    private System.Windows.Forms.Button btnAddFile;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnRemove;

    public FormAddLinks()
    {
        InitializeComponent();
    }

    private void btnAddFile_Click(object sender, EventArgs e)
    {
        SelectMuliRvtFiles(); //fileNames可被赋值

        // The list is refreshed from fileNames after the picker; a cancelled picker leaves it as
        // it was, and the dialog stays open for review.
        listBox1.Items.Clear();
        // fileNames is not null here even after a cancelled picker, because SelectMuliRvtFiles
        // creates it before the dialog opens.
        for (int i = 0; i < fileNames.Count; i++)
        {
            listBox1.Items.Add(fileNames[i]);
        }
    }

    public void SelectMuliRvtFiles()
    {
        string theLanguage = FormMain.currentLanguage;
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.Multiselect = true;
        ofd.Filter = "Rvt/Rfa Files(*.rvt;*.rfa)|*.rvt;*.rfa|Rvt File(*.rvt)|*.rvt|Rfa File(*.rfa)|*.rfa";
        string up;
        // Any language other than English (compared case-insensitively) takes the title from the
        // translation table; a null language counts as English.
        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            up = TextTranslation.initialTextDictionary["Please select Rvt/Rfa files:"];
        }
        else
        {
            up = "Please select multiple Rvt/Rfa files:";
        }
        ofd.Title = up;

        if (fileNames == null)
        {
            fileNames = new List<string>();
        }
        if (ofd.ShowDialog() == DialogResult.OK)
        {
            string[] sFileList = ofd.FileNames;
            if (sFileList != null)
            {
                for (int i = 0; i < sFileList.Length; i++)
                {
                    string sFileName = sFileList[i];
                    // Surrounding whitespace is trimmed so a blank entry is skipped and the
                    // duplicate check compares bare paths.
                    sFileName = sFileName.TrimStart();
                    sFileName = sFileName.TrimEnd();

                    if (sFileName.Equals(""))
                        continue;

                    // The extension test is case-sensitive: "a.png" is skipped, "a.PNG" is not.
                    if ((Path.GetExtension(sFileName) == ".png") || (Path.GetExtension(sFileName) == ".pdf"))
                        continue;

                    // Exact, case-sensitive match: picking a.rvt twice adds it once, but a.rvt and
                    // A.rvt become two entries.
                    int n = fileNames.FindIndex(s => s.Equals(sFileName));
                    if (n < 0)
                    {
                        fileNames.Add(sFileName);
                    }
                }
            }
        }
    }

    private void btnRemove_Click(object sender, EventArgs e)
    {
        // Indices are copied into an array first because SelectedIndices is live and changes as
        // items are removed.
        int[] selectedIndices = new int[listBox1.SelectedItems.Count];
        listBox1.SelectedIndices.CopyTo(selectedIndices, 0);
        // Removal runs from the highest index down so each removal leaves the lower indices valid;
        // with {1,3} selected, 3 goes first, then 1. The same index is removed from fileNames,
        // which only works while both lists share one order.
        for (int i = selectedIndices.Length; --i >= 0;)
        {
            int sel = selectedIndices[i];
            listBox1.Items.RemoveAt(sel);
            fileNames.RemoveAt(sel);
        }
        // Nothing stays selected after removal, so Remove stays disabled until the
        // SelectedIndexChanged handler sees a new selection.
        btnRemove.Enabled = false;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;

        Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;

        Close();
    }

    private void FormAddLinks_Load(object sender, EventArgs e)
    {
        string theLanguage = FormMain.currentLanguage;
        listBox1.Items.Clear();

        if (fileNames != null && fileNames.Count > 0)
        {
            for (int i = 0; i < fileNames.Count; i++)
            {
                listBox1.Items.Add(fileNames[i].ToString());
            }
            // OK gets a DialogResult of its own only when paths were pre-loaded; btnOk_Click sets
            // the result either way.
            btnOk.DialogResult = DialogResult.OK;
        }
        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            btnAddFile.Text = TextTranslation.initialTextDictionary["Add Files"];
            btnRemove.Text = TextTranslation.initialTextDictionary["Remove"];
            btnOk.Text = TextTranslation.initialTextDictionary["OK"];
            btnCancel.Text = TextTranslation.initialTextDictionary["Cancel"];
            this.Text = TextTranslation.initialTextDictionary["Add Links: "];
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddLinks));
        this.listBox1 = new System.Windows.Forms.ListBox();
        this.btnAddFile = new System.Windows.Forms.Button();
        this.btnOk = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnRemove = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // listBox1
        // 
        this.listBox1.Location = new System.Drawing.Point(6, 31);
        this.listBox1.Name = "listBox1";
        this.listBox1.Size = new System.Drawing.Size(384, 199);
        this.listBox1.TabIndex = 5;
        this.listBox1.SelectedIndexChanged += (s, ev) => this.btnRemove.Enabled = this.listBox1.SelectedItems.Count > 0;
        // 
        // btnAddFile
        // 
        this.btnAddFile.Location = new System.Drawing.Point(12, 365);
        this.btnAddFile.Name = "btnAddFile";
        this.btnAddFile.Size = new System.Drawing.Size(104, 32);
        this.btnAddFile.TabIndex = 6;
        this.btnAddFile.Text = "Add Files";
        this.btnAddFile.UseVisualStyleBackColor = true;
        this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
        // 
        // btnOk
        // 
        this.btnOk.Location = new System.Drawing.Point(291, 365);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(58, 32);
        this.btnOk.TabIndex = 8;
        this.btnOk.Text = "OK";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(355, 365);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(57, 32);
        this.btnCancel.TabIndex = 9;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnRemove
        // 
        this.btnRemove.Enabled = false;
        this.btnRemove.Location = new System.Drawing.Point(138, 365);
        this.btnRemove.Name = "btnRemove";
        this.btnRemove.Size = new System.Drawing.Size(112, 32);
        this.btnRemove.TabIndex = 7;
        this.btnRemove.Text = "Remove";
        this.btnRemove.UseVisualStyleBackColor = true;
        this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
        // 
        // FormAddLinks
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(419, 410);
        this.Controls.Add(this.btnRemove);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.btnAddFile);
        this.Controls.Add(this.listBox1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "FormAddLinks";
        this.Text = "Add Links";
        this.Load += new System.EventHandler(this.FormAddLinks_Load);
        this.ResumeLayout(false);

    }
}
