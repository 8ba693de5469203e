/*
 * Builds a modeless Windows Forms dialog with fixed-position controls for the slope direction,
 * reference height and slope, and lists the active document's levels by elevation. A click on the
 * button calls the ExecuteEvent's apply. The handler given to ExecuteEvent builds a Function from
 * the controls as they stand at that moment, passes the form itself to pipeSlope and then closes
 * the form. Options reach Function through its constructor arguments, and the control fields stay
 * public for any code that is handed the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using SlopePipe;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;
using RadioButton = System.Windows.Forms.RadioButton;
using CheckBox = System.Windows.Forms.CheckBox;
using Button = System.Windows.Forms.Button;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;

namespace SlopeSettings
{
    /// <summary>
    /// 管道坡度调整: the options for Function.pipeSlope. Each click on 调整 lets the user pick one
    /// pipe; the change runs through an external event because the form is modeless.
    /// </summary>
    public class slopeAjustment : System.Windows.Forms.Form
    {
        private readonly UIDocument uidoc;
        private readonly List<Level> levels;
        /// <summary>
        /// Holds the action that adjusts the picked pipe. It is built once in the constructor and
        /// started from the button's click.
        /// </summary>
        private readonly ExecuteEvent executeEvent;

        /// <summary>
        /// Top and Left of the four radio buttons are relative to their panels, not the form. The
        /// text boxes start at 3000 for the height, 1 for the slope and 0 for the drop.
        /// </summary>
        public RadioButton radioUp = new RadioButton { Text = "上坡", Checked = true, Left = 0, Top = 0, Width = 80 };
        public RadioButton radioDown = new RadioButton { Text = "下坡", Left = 90, Top = 0, Width = 80 };
        public CheckBox checkPipeLevel = new CheckBox { Text = "重置所选管道到指定高度", Left = 10, Top = 40, Width = 200 };
        public CheckBox checkDefinedLevel = new CheckBox { Text = "按管道参照标高", Left = 10, Top = 65, Width = 200 };
        public CheckBox checkProjectLevel = new CheckBox { Text = "按项目标高", Left = 10, Top = 90, Width = 200 };
        public ComboBox comboLevel = new ComboBox { Left = 10, Top = 115, Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        public TextBox textLevel = new TextBox { Text = "3000", Left = 10, Top = 145, Width = 100 };
        private readonly Label labelLevel = new Label { Text = "高度(mm)", Left = 120, Top = 148, Width = 100 };
        public RadioButton radioUniformSlope = new RadioButton { Text = "统一坡度", Checked = true, Left = 0, Top = 0, Width = 100 };
        public RadioButton radioDefinedSlope = new RadioButton { Text = "自定义坡度(%)", Left = 110, Top = 0, Width = 120 };
        public TextBox textSlope = new TextBox { Text = "1", Left = 10, Top = 205, Width = 100 };
        private readonly Label labelSlope = new Label { Text = "坡度(%)", Left = 120, Top = 208, Width = 100 };
        public TextBox textDrop = new TextBox { Text = "0", Left = 10, Top = 235, Width = 100 };
        private readonly Label labelDrop = new Label { Text = "落差(ft)", Left = 120, Top = 238, Width = 100 };
        public Button buttonOk = new Button { Text = "调整", Left = 10, Top = 265, Width = 80 };

        /// <summary>落差: how far the picked end moves, in feet.</summary>
        public string drop => textDrop.Text;

        public slopeAjustment(UIDocument uidoc)
        {
            this.uidoc = uidoc;
            Text = "管道坡度调整";
            Width = 260;
            Height = 340;
            // Each pair of radio buttons sits in its own panel, so choosing one pair leaves the other.
            Panel panelDirection = new Panel { Left = 10, Top = 10, Width = 230, Height = 25 };
            panelDirection.Controls.AddRange(new System.Windows.Forms.Control[] { radioUp, radioDown });
            Panel panelSlope = new Panel { Left = 10, Top = 175, Width = 230, Height = 25 };
            panelSlope.Controls.AddRange(new System.Windows.Forms.Control[] { radioUniformSlope, radioDefinedSlope });
            Controls.AddRange(new System.Windows.Forms.Control[] { panelDirection, checkPipeLevel, checkDefinedLevel, checkProjectLevel, comboLevel, textLevel, labelLevel,
                panelSlope, textSlope, labelSlope, textDrop, labelDrop, buttonOk });
            // Sorted by elevation and kept in the field, so the combo items added next share its
            // order and a combo index is also an index into levels, which CreateFunction relies
            // on.
            levels = new FilteredElementCollector(uidoc.Document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            comboLevel.Items.AddRange(levels.Select(l => (object)l.Name).ToArray());
            // With no levels the combo stays at index -1, which CreateFunction reads as a project
            // elevation of 0.
            if (levels.Count > 0) comboLevel.SelectedIndex = 0;
            // Pressing Enter in the dialog presses the adjust button.
            AcceptButton = buttonOk;
            // One pipe per start: the form closes once the picked pipe is adjusted.
            executeEvent = new ExecuteEvent(app =>
            {
                // If pipeSlope throws, Close is skipped and the form stays open.
                CreateFunction().pipeSlope(this);
                Close();
            });
            // The click only calls apply. The options are read when the handler runs, not at the
            // moment of the click.
            buttonOk.Click += (s, e) => executeEvent.apply();
        }

        /// <summary>The Function for the options as they stand, on the active document.</summary>
        public Function CreateFunction()
        {
            // Takes ProjectElevation of the level at the combo's index; for example, the third
            // combo item maps to levels[2].
            double projectLevel = comboLevel.SelectedIndex < 0 ? 0 : levels[comboLevel.SelectedIndex].ProjectElevation;
            // Lists every pipe type in the document as a (name, id text) pair; for example, a type
            // with id 12345 gives its name and "12345".
            List<Tuple<string, string>> pipeDates = new FilteredElementCollector(uidoc.Document).OfClass(typeof(PipeType))
                .Select(t => Tuple.Create(t.Name, t.Id.ToString())).ToList();
            return new Function(radioUp.Checked, radioDown.Checked, projectLevel, checkProjectLevel.Checked, checkPipeLevel.Checked, checkDefinedLevel.Checked,
                Convert.ToDouble(textLevel.Text), radioUniformSlope.Checked, radioDefinedSlope.Checked, Convert.ToDouble(textSlope.Text), pipeDates)
            {
                uidoc = uidoc,
                doc = uidoc.Document
            };
        }
    }
}
