/*
 * Asks which levels to work on and for a minimum room area. Built with a document, it reads the
 * levels on construction and lists them as checkable items on Load. It then starts in "Current"
 * mode with the list disabled, and the two radio buttons switch the mode through
 * EnableSelectedMode. OK publishes selectMode, selectedLevels and minRoomArea in public fields for
 * the caller.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELVOTO;

public class FormRoomBatches : System.Windows.Forms.Form
{
    /// <summary>
    /// Checked levels in list order, filled on OK whichever mode is chosen.
    /// </summary>
    public List<Level> selectedLevels;

    List<Level> mLevels;

    public Document mDoc;

    /// <summary>
    /// "Current" or "Selected", taken from the radio buttons on OK.
    /// </summary>
    public string selectMode;

    public string startCommand;

    public int tempView;

    public int showBox;

    public double topOffset;

    public double bottomOffset;

    /// <summary>
    /// Whole number from tbMinRoomArea; the label next to the box gives the unit as square metres.
    /// </summary>
    public double minRoomArea;

    public string viewName;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckedListBox CLBLevel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.RadioButton radioCurrent;
    private System.Windows.Forms.RadioButton radioSelect;
    private System.Windows.Forms.Button btnInvert;
    private System.Windows.Forms.Button btnSelectNone;
    private System.Windows.Forms.Button btnSelectAll;
    private System.Windows.Forms.Button btnCustomRoomString;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox tbMinRoomArea;
    private System.Windows.Forms.Label label3;

    public FormRoomBatches()
    {
        InitializeComponent();
    }

    public FormRoomBatches(Document doc)
    {
        InitializeComponent();
        mLevels = doc.GetLevels();
        mDoc = doc;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        selectMode = radioCurrent.Checked ? "Current" : "Selected";
        selectedLevels = new List<Level>();
        for (int i = 0; i < CLBLevel.CheckedItems.Count; i++)
        {
            // The items are the Level objects themselves, so the cast returns the level.
            Level level = CLBLevel.CheckedItems[i] as Level;
            selectedLevels.Add(level);
        }
        // Only integer text passes: "5" sets minRoomArea to 5, while "5.5" or an empty box shows a
        // message and keeps the dialog open.
        bool areaCheckSuccess = int.TryParse(tbMinRoomArea.Text, out int minRoomAreaUser);
        if (areaCheckSuccess)
        {
            minRoomArea = minRoomAreaUser;
        }
        else
        {
            MessageBox.Show(TextTranslation.initialTextDictionary["Min room area should be an integer."]);
            return;
        }
        // For a dialog shown with ShowDialog, setting DialogResult closes it, so no Close call is
        // needed here.
        this.DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    /// <summary>
    /// Keeps the list's enabled state in step with the radio buttons: the list is editable only in
    /// Selected mode.
    /// </summary>
    private void EnableSelectedMode(bool enable)
    {

        if (enable)
        {
            CLBLevel.Enabled = true;
            radioSelect.Checked = true;
        }
        else
        {
            CLBLevel.Enabled = false;
            radioCurrent.Checked = true;
        }
    }

    private void FormSelectLevels_Load(object sender, EventArgs e)
    {
        string theLanguage = FormMain.currentLanguage;
        if (mLevels != null && mLevels.Count > 0)
        {
            foreach (Level lvl in mLevels)
            {
                CLBLevel.Items.Add(lvl);
            }

            // DisplayMember shows each level's Name while the items stay Level objects.
            CLBLevel.DisplayMember = "Name";

            // The mode is set up only when levels exist; with none, neither radio button is set
            // here.
            EnableSelectedMode(false);
        }
        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            btnOK.Text = TextTranslation.initialTextDictionary["OK"];
            btnCancel.Text = TextTranslation.initialTextDictionary["Cancel"];
            this.Text = TextTranslation.initialTextDictionary["Select Levels : "];
            radioCurrent.Text = TextTranslation.initialTextDictionary["Selected Levels"];
            radioSelect.Text = TextTranslation.initialTextDictionary["Level Selection :"];
            btnSelectAll.Text = TextTranslation.initialTextDictionary["Select All"];
            btnSelectNone.Text = TextTranslation.initialTextDictionary["Select None"];
            btnInvert.Text = TextTranslation.initialTextDictionary["Invert"];
            label2.Text = TextTranslation.initialTextDictionary["Custom replace string :"];
            label1.Text = TextTranslation.initialTextDictionary["In case of multiple selection rooms,selected room numbers and names will be restored during creating families for all rooms."];
        }


    }



    private void btnSelectAll_Click(object sender, EventArgs e)
    {
        if (CLBLevel.Items.Count > 0)
            for (int i = 0; i < CLBLevel.Items.Count; i++)
                CLBLevel.SetItemChecked(i, true);
    }

    private void btnSelectNone_Click(object sender, EventArgs e)
    {
        if (CLBLevel.Items.Count > 0)
            for (int i = 0; i < CLBLevel.Items.Count; i++)
                CLBLevel.SetItemChecked(i, false);
    }

    private void btnInvert_Click(object sender, EventArgs e)
    {
        if (CLBLevel.Items.Count > 0)
            for (int i = 0; i < CLBLevel.Items.Count; i++)
                CLBLevel.SetItemChecked(i, !CLBLevel.GetItemChecked(i));
    }

    private void radioCurrent_Click(object sender, EventArgs e)
    {
        EnableSelectedMode(false);
    }

    private void radioSelect_Click(object sender, EventArgs e)
    {
        EnableSelectedMode(true);
    }

    private void button1_Click(object sender, EventArgs e)
    {
        // Opens the room text form modelessly; this dialog neither waits for it nor reads its
        // result.
        FormRoomModelText newForm = new FormRoomModelText();
        newForm.Show();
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRoomBatches));
        this.CLBLevel = new System.Windows.Forms.CheckedListBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.radioCurrent = new System.Windows.Forms.RadioButton();
        this.radioSelect = new System.Windows.Forms.RadioButton();
        this.btnInvert = new System.Windows.Forms.Button();
        this.btnSelectNone = new System.Windows.Forms.Button();
        this.btnSelectAll = new System.Windows.Forms.Button();
        this.btnCustomRoomString = new System.Windows.Forms.Button();
        this.label2 = new System.Windows.Forms.Label();
        this.tbMinRoomArea = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // CLBLevel
        // 
        this.CLBLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.CLBLevel.CheckOnClick = true;
        this.CLBLevel.FormattingEnabled = true;
        this.CLBLevel.Location = new System.Drawing.Point(19, 41);
        this.CLBLevel.Name = "CLBLevel";
        this.CLBLevel.Size = new System.Drawing.Size(275, 255);
        this.CLBLevel.TabIndex = 3;
        // 
        // btnOK
        // 
        this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.btnOK.Location = new System.Drawing.Point(19, 402);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(90, 30);
        this.btnOK.TabIndex = 4;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.btnCancel.Location = new System.Drawing.Point(202, 402);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(90, 30);
        this.btnCancel.TabIndex = 5;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(19, 300);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(274, 13);
        this.label1.TabIndex = 6;
        this.label1.Text = "* Restore selected room names during creating families.";
        // 
        // radioCurrent
        // 
        this.radioCurrent.AutoSize = true;
        this.radioCurrent.Location = new System.Drawing.Point(12, -2);
        this.radioCurrent.Name = "radioCurrent";
        this.radioCurrent.Size = new System.Drawing.Size(108, 17);
        this.radioCurrent.TabIndex = 7;
        this.radioCurrent.TabStop = true;
        this.radioCurrent.Text = "Current View";
        this.radioCurrent.UseVisualStyleBackColor = true;
        this.radioCurrent.Click += new System.EventHandler(this.radioCurrent_Click);
        // 
        // radioSelect
        // 
        this.radioSelect.AutoSize = true;
        this.radioSelect.Location = new System.Drawing.Point(134, -2);
        this.radioSelect.Name = "radioSelect";
        this.radioSelect.Size = new System.Drawing.Size(109, 17);
        this.radioSelect.TabIndex = 8;
        this.radioSelect.TabStop = true;
        this.radioSelect.Text = "Select Rooms:";
        this.radioSelect.UseVisualStyleBackColor = true;
        this.radioSelect.Click += new System.EventHandler(this.radioSelect_Click);
        // 
        // btnInvert
        // 
        this.btnInvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnInvert.Location = new System.Drawing.Point(202, 326);
        this.btnInvert.Name = "btnInvert";
        this.btnInvert.Size = new System.Drawing.Size(89, 23);
        this.btnInvert.TabIndex = 10;
        this.btnInvert.Text = "Invert";
        this.btnInvert.UseVisualStyleBackColor = true;
        this.btnInvert.Click += new System.EventHandler(this.btnInvert_Click);
        // 
        // btnSelectNone
        // 
        this.btnSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnSelectNone.Location = new System.Drawing.Point(106, 326);
        this.btnSelectNone.Name = "btnSelectNone";
        this.btnSelectNone.Size = new System.Drawing.Size(90, 23);
        this.btnSelectNone.TabIndex = 11;
        this.btnSelectNone.Text = "Select None";
        this.btnSelectNone.UseVisualStyleBackColor = true;
        this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
        // 
        // btnSelectAll
        // 
        this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnSelectAll.Location = new System.Drawing.Point(10, 326);
        this.btnSelectAll.Name = "btnSelectAll";
        this.btnSelectAll.Size = new System.Drawing.Size(90, 23);
        this.btnSelectAll.TabIndex = 12;
        this.btnSelectAll.Text = "Select All";
        this.btnSelectAll.UseVisualStyleBackColor = true;
        this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
        // 
        // btnCustomRoomString
        // 
        this.btnCustomRoomString.Location = new System.Drawing.Point(22, 370);
        this.btnCustomRoomString.Name = "btnCustomRoomString";
        this.btnCustomRoomString.Size = new System.Drawing.Size(272, 23);
        this.btnCustomRoomString.TabIndex = 13;
        this.btnCustomRoomString.Text = "Custom replace room rules";
        this.btnCustomRoomString.UseVisualStyleBackColor = true;
        this.btnCustomRoomString.Click += new System.EventHandler(this.button1_Click);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(11, 57);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(24, 13);
        this.label2.TabIndex = 14;
        this.label2.Text = "Min";
        // 
        // tbMinRoomArea
        // 
        this.tbMinRoomArea.Location = new System.Drawing.Point(43, 54);
        this.tbMinRoomArea.Name = "tbMinRoomArea";
        this.tbMinRoomArea.Size = new System.Drawing.Size(43, 20);
        this.tbMinRoomArea.TabIndex = 15;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(102, 57);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(140, 13);
        this.label3.TabIndex = 16;
        this.label3.Text = "(Unit:m^2)room area included";
        // 
        // FormRoomBatches
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(320, 447);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.tbMinRoomArea);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.btnCustomRoomString);
        this.Controls.Add(this.btnSelectAll);
        this.Controls.Add(this.btnSelectNone);
        this.Controls.Add(this.btnInvert);
        this.Controls.Add(this.radioSelect);
        this.Controls.Add(this.radioCurrent);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.CLBLevel);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormRoomBatches";
        this.Text = "Select Levels";
        this.Load += new System.EventHandler(this.FormSelectLevels_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
