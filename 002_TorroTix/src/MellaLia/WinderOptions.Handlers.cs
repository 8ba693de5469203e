/*
 * Handles the winder-stair options window. Loading the window fills the level lists and prepares
 * three external events: two let the user draw the reference lines AB and BC, and one builds the
 * stair. Model work runs inside these events, raised by button clicks, so it happens in Revit's
 * API context rather than in the modeless form's handlers. CreateWinder draws any line that is
 * missing, converts the millimetre inputs to feet, hands them to SWinder and shows the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Revit.SDK.Samples.WinderStairs.CS;

namespace MellaLia
{
    public partial class WinderOptions
    {
        /// <summary>
        /// 窗口载入：标高按高度列出（底部为视图标高，顶部为其上一层），参照线AB、BC与创建楼梯的外部事件
        /// </summary>
        private void WinderOptions_Load(object sender, EventArgs e)
        {
            // Levels are sorted by elevation, so index + 1 is always the next higher level.
            levelList = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            comboBoxBottomLevel.BindItemList(levelList, l => l.Name);
            comboBoxTopLevel.BindItemList(levelList, l => l.Name);
            // When the predicate matches no level, FindIndex gives -1, which Math.Max raises to 0,
            // the lowest level.
            int bottom = ViewLevel == null ? 0 : Math.Max(0, levelList.FindIndex(bhk));
            if (levelList.Count > 0)
            {
                comboBoxBottomLevel.SelectedIndex = bottom;
                // The top level defaults to the level above the bottom one; with a single level,
                // both boxes point to index 0.
                comboBoxTopLevel.SelectedIndex = Math.Min(bottom + 1, levelList.Count - 1);
            }
            drawLineAB = new DrawLine0 { createList = new List<ElementId>(), winder = this };
            drawEventAB = ExternalEvent.Create(drawLineAB);
            // BC shares AB's createList, so the ids of both lines collect in one list. isWidth
            // sends BC's length to the width label.
            drawLineBC = new DrawLine0 { createList = drawLineAB.createList, winder = this, isWidth = true };
            drawEventBC = ExternalEvent.Create(drawLineBC);
            _createExternalEvent = new CreateExternalEvent { ExecuteAction = CreateWinder };
            _externalEvent = ExternalEvent.Create(_createExternalEvent);
        }

        /// <summary>
        /// AB：依次画出楼梯参照线AB与BC（行走线的两段）
        /// </summary>
        private void R4AB_Click(object sender, EventArgs e)
        {
            drawEventAB.Raise();
            drawEventBC.Raise();
        }

        private void M10Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void L10OkCreat_Click(object sender, EventArgs e)
        {
            _externalEvent.Raise();
        }

        /// <summary>
        /// 创建转角楼梯：参照线未画时先画，按所选标高与偏移、梯段宽度、最大踢面高度生成，
        /// 显示踏步数、踢面高度与踏板深度后关闭窗口
        /// </summary>
        private void CreateWinder(UIApplication app)
        {
            try
            {
                // Any line the user has not drawn yet is drawn here, within the same event.
                // Pressing Esc during a pick stops creation and leaves the form open.
                if (drawLineAB.StairLine == null) drawLineAB.Execute(app);
                if (drawLineBC.StairLine == null) drawLineBC.Execute(app);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return;
            }
            swinder = new SWinder
            {
                LineAB = drawLineAB.StairLine,
                LineBC = drawLineBC.StairLine,
                BaseLevel = levelList[comboBoxBottomLevel.SelectedIndex],
                TopLevel = levelList[comboBoxTopLevel.SelectedIndex],
                BaseOffset = Convert.ToDouble(textBoxBottomOffset.Text) / 304.8,
                TopOffset = Convert.ToDouble(textBoxTopOffset.Text) / 304.8,
                RunWidth = Convert.ToDouble(textBox_Width.Text) / 304.8,
                MaxRiserHeight = Convert.ToDouble(textBox_Height.Text) / 304.8
            };
            swinder.Create(doc);
            M7RumNum.Value = swinder.RiserNumber;
            // SWinder returns feet, and the value is shown as whole millimetres; for example, 0.5
            // ft displays as 152.
            labelforstephigh.Text = (swinder.RiserHeight * 304.8).ToString("0");
            labelforsteplengthDepth.Text = (swinder.TreadDepth * 304.8).ToString("0");
            Close();
        }
    }
}
