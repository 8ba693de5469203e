/*
 * Dialog that asks for one number and exposes it as GC. OK closes with DialogResult.OK only when
 * the trimmed text is empty or parses as a double, and activating the form puts focus in the text
 * box.
 */
using CalreRen;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorroTix
{
    public class ArchLevel : BRIRODORBaseForm
	{
		private IContainer components = null;

		private Label label4;

		private TextBox textBox_GC;

		private Label label3;

		private Label label2;

		private Label label1;

		private Button button_Cancel;

		private Button button_GenLevel;

		private Label label6;

		public ArchLevel()
		{
			this.InitializeComponent();
		}

		public double GC
		{
			get
			{
				// Blank or whitespace-only text counts as 0.0 instead of being converted.
				if (string.IsNullOrWhiteSpace(this.textBox_GC.Text))
				{
					return 0.0;
				}
				return Conversions.ToDouble(this.textBox_GC.Text);
			}
		}

		private void button_GenLevel_Click(object sender, EventArgs e)
		{
			string s = this.textBox_GC.Text.Trim();
			double d;
			// Example: " 3.5 " trims to "3.5", parses, and closes with OK; "abc" fails both tests,
			// so the dialog stays open.
			if (string.IsNullOrEmpty(s) || double.TryParse(s, out d))
			{
				this.DialogResult = DialogResult.OK;
				base.Close();
				return;
			}
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void ModifyLevel_Activated(object sender, EventArgs e)
		{
			this.textBox_GC.Focus();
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
			this.label4 = new Label();
			this.textBox_GC = new TextBox();
			this.label3 = new Label();
			this.label2 = new Label();
			this.label1 = new Label();
			this.button_Cancel = new Button();
			this.button_GenLevel = new Button();
			this.label6 = new Label();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 12);
			this.label1.Name = "label1";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 34);
			this.label2.Name = "label2";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 56);
			this.label3.Name = "label3";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 81);
			this.label4.Name = "label4";
			this.textBox_GC.Location = new Point(90, 78);
			this.textBox_GC.Name = "textBox_GC";
			this.textBox_GC.Size = new Size(120, 21);
			this.label6.AutoSize = true;
			this.label6.Location = new Point(216, 81);
			this.label6.Name = "label6";
			this.button_GenLevel.Location = new Point(54, 112);
			this.button_GenLevel.Name = "button_GenLevel";
			this.button_GenLevel.Size = new Size(75, 23);
			this.button_GenLevel.Click += new EventHandler(this.button_GenLevel_Click);
			this.button_Cancel.Location = new Point(144, 112);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new Size(75, 23);
			this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
			base.AcceptButton = this.button_GenLevel;
			base.CancelButton = this.button_Cancel;
			base.ClientSize = new Size(270, 150);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.textBox_GC);
			base.Controls.Add(this.label6);
			base.Controls.Add(this.button_GenLevel);
			base.Controls.Add(this.button_Cancel);
			base.Name = "ArchLevel";
			base.Activated += new EventHandler(this.ModifyLevel_Activated);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
