/*
 * Dialog offering a choice between two radio buttons. Clicking OK records the choice in nType and
 * closes with DialogResult.OK, while Cancel or Escape closes with Cancel.
 */
using CalreRen;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorroTix
{
    public class DoorWinName : BRIRODORBaseForm
	{
		private IContainer components = null;

		private Button button_Cancel;

		private Button button_GenLevel;

		private RadioButton radioButton_Name;

		private RadioButton radioButton_Width;

		public DoorWinName()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Only the OK click writes this, so after Cancel it keeps its previous value, which is 0
		/// by default.
		/// </summary>
		public int nType { get; set; }

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void button_GenLevel_Click(object sender, EventArgs e)
		{
			// Set to 0 when radioButton_Name is checked and to 1 otherwise, including when neither
			// button is checked.
			this.nType = this.radioButton_Name.Checked ? 0 : 1;
			this.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void ModifyLevel_Activated(object sender, EventArgs e)
		{
			this.radioButton_Name.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.button_Cancel = new Button();
			this.button_GenLevel = new Button();
			this.radioButton_Name = new RadioButton();
			this.radioButton_Width = new RadioButton();
			base.SuspendLayout();
			this.radioButton_Name.AutoSize = true;
			this.radioButton_Name.Location = new Point(20, 16);
			this.radioButton_Name.Name = "radioButton_Name";
			this.radioButton_Width.AutoSize = true;
			this.radioButton_Width.Location = new Point(20, 44);
			this.radioButton_Width.Name = "radioButton_Width";
			this.button_GenLevel.Location = new Point(30, 80);
			this.button_GenLevel.Name = "button_GenLevel";
			this.button_GenLevel.Size = new Size(75, 23);
			this.button_GenLevel.Click += new EventHandler(this.button_GenLevel_Click);
			this.button_Cancel.Location = new Point(120, 80);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new Size(75, 23);
			this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
			base.CancelButton = this.button_Cancel;
			base.ClientSize = new Size(226, 118);
			base.Controls.Add(this.radioButton_Name);
			base.Controls.Add(this.radioButton_Width);
			base.Controls.Add(this.button_GenLevel);
			base.Controls.Add(this.button_Cancel);
			base.Name = "DoorWinName";
			base.Activated += new EventHandler(this.ModifyLevel_Activated);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
