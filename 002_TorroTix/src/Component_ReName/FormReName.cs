/*
 * Builds the naming dialog in code and, on OK, copies its choices back into the FormDatas it was
 * given, which the caller reads after ShowDialog returns. The constructor lays out eight kind rows
 * and two rule drop-downs from top to bottom, passing y by ref so that each helper places its
 * controls and then moves y down. Check states and rules start from the FormDatas; the prefix and
 * suffix boxes start empty.
 */
using System;
using System.Windows.Forms;

namespace Component_ReName
{
    /// <summary>
    /// 构件命名设置: a check box, prefix and suffix per kind, and the naming rule of the
    /// architecture/structure kinds and of the MEP kinds; OK writes them into the FormDatas.
    /// </summary>
    public class FormReName : Form
    {
        public FormReName(ReName_main.FormDatas datas)
        {
            this.datas = datas;
            ReName_main.LanguageDatas language = new ReName_main.LanguageDatas();
            this.Text = "构件命名";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new System.Drawing.Size(420, 330);
            // Rows add 26 and rule boxes add 30. The four kind rows sit at 12, 38, 64 and 90,
            // cbArch at 116, the MEP rows at 146 to 224 and cbMep at 250, which leaves y at 280,
            // so the buttons land at 284 inside the 330-high client area.
            int y = 12;
            this.wall = this.AddRow(language.WallName, datas.IsWall, ref y);
            this.column = this.AddRow(language.ColumnName, datas.IsColumn, ref y);
            this.beam = this.AddRow(language.BeamName, datas.IsBeam, ref y);
            this.floor = this.AddRow(language.FloorName, datas.IsFloor, ref y);
            // This rule box follows wall, column, beam and floor and holds the rule for those four
            // kinds; cbMep holds the rule for the four MEP kinds.
            this.cbArch = this.AddRule(datas.NameTypeArch, ref y);
            this.duct = this.AddRow(language.DuctName, datas.IsDuct, ref y);
            this.pipe = this.AddRow(language.PipeName, datas.IsPipe, ref y);
            this.cableTray = this.AddRow(language.CableTrayName, datas.IsCableTray, ref y);
            this.conduit = this.AddRow(language.ConduitName, datas.IsConduit, ref y);
            this.cbMep = this.AddRule(datas.NameTypeMep, ref y);
            // DialogResult.OK closes the dialog after btnOk_Click has run, so the FormDatas is
            // filled before ShowDialog returns OK; Cancel closes without writing to it.
            Button ok = new Button { Text = "确定", Location = new System.Drawing.Point(240, y + 4), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "取消", Location = new System.Drawing.Point(325, y + 4), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(this.btnOk_Click);
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            // Enter acts as OK and so also copies the values back; Escape acts as Cancel.
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        /// <summary>
        /// Adds a check box labelled text, then empty prefix and suffix boxes on the same line, and
        /// moves y down one row; the tuple's Item1, Item2 and Item3 are those three controls.
        /// </summary>
        private Tuple<CheckBox, TextBox, TextBox> AddRow(string text, bool check, ref int y)
        {
            CheckBox box = new CheckBox { Text = text, Checked = check, Location = new System.Drawing.Point(12, y), Width = 130 };
            TextBox prefix = new TextBox { Location = new System.Drawing.Point(150, y), Width = 120 };
            TextBox suffix = new TextBox { Location = new System.Drawing.Point(280, y), Width = 120 };
            this.Controls.AddRange(new Control[] { box, prefix, suffix });
            y += 26;
            return Tuple.Create(box, prefix, suffix);
        }

        /// <summary>
        /// A fixed drop-down list of four NameRule values; SelectedItem finds the boxed value equal
        /// to rule, so the stored rule shows as chosen.
        /// </summary>
        private ComboBox AddRule(ReName_main.NameRule rule, ref int y)
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(150, y), Width = 250 };
            combo.Items.AddRange(new object[] { ReName_main.NameRule.AxisNumber, ReName_main.NameRule.LevelName_AxisNumber, ReName_main.NameRule.AxisNumber_TypeName, ReName_main.NameRule.LevelName_AxisNumber_TypeName });
            combo.SelectedItem = rule;
            this.Controls.Add(combo);
            y += 30;
            return combo;
        }

        /// <summary>
        /// Copies each row's check state, prefix and suffix into the matching FormDatas members,
        /// then copies the two selected rules, cast back from their boxed NameRule items.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.datas.IsWall = this.wall.Item1.Checked; this.datas.WallPrefix = this.wall.Item2.Text; this.datas.WallSuffix = this.wall.Item3.Text;
            this.datas.IsColumn = this.column.Item1.Checked; this.datas.ColumnPrefix = this.column.Item2.Text; this.datas.ColumnSuffix = this.column.Item3.Text;
            this.datas.IsBeam = this.beam.Item1.Checked; this.datas.BeamPrefix = this.beam.Item2.Text; this.datas.BeamSuffix = this.beam.Item3.Text;
            this.datas.IsFloor = this.floor.Item1.Checked; this.datas.FloorPrefix = this.floor.Item2.Text; this.datas.FloorSuffix = this.floor.Item3.Text;
            this.datas.IsDuct = this.duct.Item1.Checked; this.datas.DuctPrefix = this.duct.Item2.Text; this.datas.DuctSuffix = this.duct.Item3.Text;
            this.datas.IsPipe = this.pipe.Item1.Checked; this.datas.PipePrefix = this.pipe.Item2.Text; this.datas.PipeSuffix = this.pipe.Item3.Text;
            this.datas.IsCableTray = this.cableTray.Item1.Checked; this.datas.CableTrayPrefix = this.cableTray.Item2.Text; this.datas.CableTraySuffix = this.cableTray.Item3.Text;
            this.datas.IsConduit = this.conduit.Item1.Checked; this.datas.ConduitPrefix = this.conduit.Item2.Text; this.datas.ConduitSuffix = this.conduit.Item3.Text;
            this.datas.NameTypeArch = (ReName_main.NameRule)this.cbArch.SelectedItem;
            this.datas.NameTypeMep = (ReName_main.NameRule)this.cbMep.SelectedItem;
        }

        private readonly ReName_main.FormDatas datas;
        private readonly Tuple<CheckBox, TextBox, TextBox> wall, column, beam, floor, duct, pipe, cableTray, conduit;
        private readonly ComboBox cbArch, cbMep;
    }
}
