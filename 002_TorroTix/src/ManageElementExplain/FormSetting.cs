/*
 * Small fixed dialog that offers the door and window categories in a combo box, keyed by the
 * document's category names and valued by BuiltInCategory. A third combo box appears only once
 * both the category and family combos have a selection. Both buttons only close the form. Load
 * reads uidoc, so the form must be created with the UIDocument constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ComboBox = System.Windows.Forms.ComboBox;

namespace ManageElementExplain
{
	public class FormSetting : Form
	{
		/// <summary>
		/// Read only in FormSetting_Load; the parameterless constructor leaves it null.
		/// </summary>
		private UIDocument uidoc;

		public FormSetting()
		{
			InitializeComponent();
		}

		public FormSetting(UIDocument _uidoc)
		{
			InitializeComponent();
			uidoc = _uidoc;
		}

		private void FormSetting_Load(object sender, EventArgs e)
		{
			var categories = uidoc.Document.Settings.Categories;
			Dictionary<string, BuiltInCategory> dictionary = new Dictionary<string, BuiltInCategory>();
			dictionary[categories.get_Item(BuiltInCategory.OST_Doors).Name] = BuiltInCategory.OST_Doors;
			dictionary[categories.get_Item(BuiltInCategory.OST_Windows).Name] = BuiltInCategory.OST_Windows;
			// Binding the dictionary with DisplayMember Key and ValueMember Value makes
			// SelectedValue the BuiltInCategory while the list shows the category name.
			cbCategory.DataSource = new BindingSource(dictionary, null);
			cbCategory.DisplayMember = "Key";
			cbCategory.ValueMember = "Value";
		}

		/// <summary>
		/// Neither button sets DialogResult, so the caller cannot tell them apart from the result.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Both combos must have a selection. Otherwise cbParameter keeps its current visibility,
		/// which starts hidden.
		/// </summary>
		private void cbCategory_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbFamily.SelectedItem == null || cbCategory.SelectedItem == null)
			{
				return;
			}
			cbParameter.Visible = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.cbCategory = new ComboBox();
			this.cbFamily = new ComboBox();
			this.cbParameter = new ComboBox();
			this.button1 = new Button();
			this.button2 = new Button();
			base.SuspendLayout();
			this.cbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbCategory.FormattingEnabled = true;
			this.cbCategory.Location = new System.Drawing.Point(12, 12);
			this.cbCategory.Name = "cbCategory";
			this.cbCategory.Size = new System.Drawing.Size(260, 20);
			this.cbCategory.TabIndex = 0;
			this.cbCategory.SelectedIndexChanged += this.cbCategory_SelectedIndexChanged;
			this.cbFamily.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbFamily.FormattingEnabled = true;
			this.cbFamily.Location = new System.Drawing.Point(12, 42);
			this.cbFamily.Name = "cbFamily";
			this.cbFamily.Size = new System.Drawing.Size(260, 20);
			this.cbFamily.TabIndex = 1;
			this.cbParameter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbParameter.FormattingEnabled = true;
			this.cbParameter.Location = new System.Drawing.Point(12, 72);
			this.cbParameter.Name = "cbParameter";
			this.cbParameter.Size = new System.Drawing.Size(260, 20);
			this.cbParameter.TabIndex = 2;
			this.cbParameter.Visible = false;
			this.button1.Location = new System.Drawing.Point(116, 106);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 25);
			this.button1.TabIndex = 3;
			this.button1.Text = "确定";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += this.button1_Click;
			this.button2.Location = new System.Drawing.Point(197, 106);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 25);
			this.button2.TabIndex = 4;
			this.button2.Text = "取消";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += this.button2_Click;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(284, 143);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.cbParameter);
			base.Controls.Add(this.cbFamily);
			base.Controls.Add(this.cbCategory);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormSetting";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "设置";
			base.Load += this.FormSetting_Load;
			base.ResumeLayout(false);
		}

		private IContainer components;

		private ComboBox cbCategory;

		private ComboBox cbFamily;

		private ComboBox cbParameter;

		private Button button1;

		private Button button2;
	}
}
