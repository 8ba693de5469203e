/*
 * Holds the dialog for drawing walls along grids, plus small helpers. The constructor fills the
 * type list from the grids' document and preselects the last type and offset, which are kept in
 * static fields and so carry over between openings. OK checks the offset, converts it from
 * millimetres to feet and stores both values, while Cancel leaves them as they were. ErrorSameBox
 * shows an error message box, and GridFilter limits a pick to grids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace BRIRODOR.GuiTools
{
    /// <summary>
    /// Asks for the wall type and the base offset (mm) of the walls that cmd405 draws along the picked grids.
    /// The choice is kept in static members, which cmd405 reads when it creates the walls.
    /// </summary>
    public class InsertWallForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so the last choice outlives the form and preselects the combo the next time it
        /// opens.
        /// </summary>
        public static WallType mWallType;
        /// <summary>
        /// Stored in feet, Revit's internal unit, while the text box shows it in millimetres.
        /// </summary>
        public static double offsetZ;
        /// <summary>
        /// Set true only by a successful OK.
        /// </summary>
        public bool mDlgResult;

        private readonly ComboBox comboWallType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 12, Width = 200 };
        private readonly TextBox textOffset = new TextBox { Left = 110, Top = 44, Width = 200 };

        public InsertWallForm(List<Grid> grids)
        {
            Text = "沿轴网生成墙 (" + grids.Count + ")";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(330, 120);

            // The wall types come from the first grid's document, so the list of grids must not be
            // empty.
            List<WallType> types = new FilteredElementCollector(grids[0].Document).OfClass(typeof(WallType)).Cast<WallType>().ToList();
            comboWallType.DisplayMember = "Name";
            comboWallType.Items.AddRange(types.ToArray());
            int last = types.FindIndex(t => t.Id == mWallType?.Id);
            // With no earlier type in the list, the first type is chosen; with no wall types at
            // all, nothing is.
            comboWallType.SelectedIndex = last >= 0 ? last : (types.Count > 0 ? 0 : -1);
            // Feet back to millimetres for display: for example, 0.5 ft shows as 152.4.
            textOffset.Text = (offsetZ * 304.8).ToString(CultureInfo.InvariantCulture);

            var buttonOk = new Button { Text = "确定", Left = 150, Top = 80, Width = 75 };
            var buttonCancel = new Button { Text = "取消", Left = 235, Top = 80, Width = 75, DialogResult = DialogResult.Cancel };
            buttonOk.Click += ButtonOk_Click;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "墙类型", Left = 12, Top = 15, Width = 90 }, comboWallType,
                new Label { Text = "底部偏移(mm)", Left = 12, Top = 47, Width = 90 }, textOffset,
                buttonOk, buttonCancel
            });
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // Invariant culture makes a dot the decimal sign on any locale; bad input keeps the
            // dialog open and the stored values unchanged.
            if (!double.TryParse(textOffset.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double offsetMm))
            {
                MessageBox.Show("请输入数字");
                return;
            }
            mWallType = comboWallType.SelectedItem as WallType;
            // For example, 300 mm becomes 300 / 304.8 ≈ 0.984 ft.
            offsetZ = offsetMm / 304.8;
            mDlgResult = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    public static class ErrorSameBox
    {
        public static void ErrorBRIRODOR(string message)
        {
            MessageBox.Show(message, "BRIRODOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

namespace BRIRODOR.DataQuery
{
    /// <summary>
    /// Lets only grids be picked.
    /// </summary>
    public class GridFilter : Autodesk.Revit.UI.Selection.ISelectionFilter
    {
        public bool AllowElement(Element elem) => elem is Grid;

        /// <summary>
        /// Returning false allows only whole elements to be picked, never faces or edges.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position) => false;
    }
}

namespace BRIRODOR.Tools
{
    /// <summary>
    /// The failures of drawing walls along grids are handled as any other: warnings are deleted.
    /// </summary>
    public class CreateWallByGridFailurePreproccessor : CalreRen.BRIRODORFailuresPreprocessor
    {
    }
}
