/*
 * Collects the options for building floors from wall and column outlines in a WinForms form,
 * alongside four helpers: a crop-box filter for elements, a failure preprocessor that clears
 * warnings, an element id comparer and a window-handle wrapper. The caller fills doc,
 * wallTypeList, FloorTypeList and fillRegionTypeList before the form loads, because Load reads all
 * four to fill its controls. Each control handler then writes the user's choice straight into a
 * public field, which the caller reads back. Combo boxes and lists map to those fields by index,
 * so the source lists and the control items must stay in the same order. Mouse enter and leave
 * move window activation to and from the form.
 */
using Autodesk.Revit.DB;
using CalreRen;
using CalreRen.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;



namespace FloorAClick
{
    /// <summary>
    /// Filters elements by their bounding box in the given view; only elements whose box lies
    /// wholly inside the view's crop box are kept. The crop box's Min and Max are in its own
    /// coordinates, so each element box's corners are taken into them first.
    /// </summary>
    internal static class ViewExtensionClass
    {
        /// <summary>
        /// Returns a new list, in input order, of the elements whose whole view bounding box falls
        /// inside the view's crop box; elementList itself is left unchanged.
        /// </summary>
        public static List<Element> IsInBoundingBoxElementList(this Autodesk.Revit.DB.View view, List<Element> elementList)
        {
            List<Element> list = new List<Element>();

            // CropBox Min and Max are in the crop box's own coordinate system, which its Transform
            // maps to model space.
            BoundingBoxXYZ sectionBox = view.CropBox;
            // ot is the crop region in crop coordinates, so element boxes can be compared with it
            // only after toCrop has mapped them.
            Outline ot = new Outline(sectionBox.Min, sectionBox.Max);
            // The inverse takes model-space points into crop coordinates.
            Transform toCrop = sectionBox.Transform.Inverse;

            foreach (Element e in elementList)
            {
                // An element with no box in this view is skipped, not kept.
                BoundingBoxXYZ bounding = e.get_BoundingBox(view);
                if (bounding == null)
                    continue;

                // The outline starts as the single point Min, which is corner 0; the loop below
                // adds the other seven corners.
                Outline outline = new Outline(toCrop.OfPoint(bounding.Min), toCrop.OfPoint(bounding.Min));
                // Each i from 1 to 7 picks a corner by its bits: bit 0 chooses X, bit 1 Y and bit
                // 2 Z, taking Max where the bit is set. For i = 5 (binary 101) the corner is
                // (Max.X, Min.Y, Max.Z). All eight corners are needed because a rotated crop
                // transform can make any of them the extreme one.
                for (int i = 1; i < 8; i++)
                {
                    outline.AddPoint(toCrop.OfPoint(new XYZ((i & 1) == 0 ? bounding.Min.X : bounding.Max.X, (i & 2) == 0 ? bounding.Min.Y : bounding.Max.Y, (i & 4) == 0 ? bounding.Min.Z : bounding.Max.Z)));
                }
                // Tolerance 0: a box that touches the crop edge still counts, but one sticking out
                // by any amount is dropped.
                bool c = ot.ContainsOtherOutline(outline, 0);
                if (c)
                {
                    list.Add(e);
                }
            }
            return list;
        }
    }
    /// <summary>
    /// Accepts all warning-level failures so the transaction commits; error-level failures are left
    /// for the default handling.
    /// </summary>
    public class MyPreProcessor3 : IFailuresPreprocessor
    {
        /// <summary>
        /// Set true on any warning, not only floor overlaps, and never reset, so one instance
        /// reports warnings from every transaction it has handled.
        /// </summary>
        public bool isOverlapFloor = false;
        /// <summary>
        /// Collects every warning, marks all of them resolved and asks Revit to go on with the
        /// commit; failures of any other severity are left untouched.
        /// </summary>
        FailureProcessingResult IFailuresPreprocessor.PreprocessFailures(FailuresAccessor failuresAccessor)//IFailuresAccessor类型的参数failuresAccessor，包含有之前事务过程中出现的警告的内容
        {
            // Holds only the warnings found below, which are the messages passed to
            // ResolveFailures.
            IList<FailureMessageAccessor> failList = new List<FailureMessageAccessor>();
            //Inside event handler, get all warnings
            bool hasWarning = false;

            //delete warning
            IEnumerator<FailureMessageAccessor> enumerator = failuresAccessor.GetFailureMessages().GetEnumerator();

            while (enumerator.MoveNext())
            {
                FailureMessageAccessor failure = enumerator.Current;
                FailureSeverity failSeverity = failure.GetSeverity();

                // Errors are not collected, so they stay in the accessor for Revit to handle.
                if (failSeverity == FailureSeverity.Warning)
                {
                    isOverlapFloor = true;
                    failList.Add(failure);
                    hasWarning = true;
                }

            }

            if (hasWarning)
            {
                // Only warnings are resolved; when there are none, Continue lets Revit handle the
                // failures itself.
                failuresAccessor.ResolveFailures(failList);
                // Reached whenever at least one warning was found, even if errors are also
                // present.
                return FailureProcessingResult.ProceedWithCommit;
            }
            else { return FailureProcessingResult.Continue; }


        }
    }
    /// <summary>
    /// Compares ids by IntegerValue.
    /// </summary>
    public class SameElementId : IEqualityComparer<ElementId>
    {
        /// <summary>
        /// Two ids are equal when their IntegerValue matches, whatever the ElementId instances are;
        /// both must be non-null, since IntegerValue is read from each.
        /// </summary>
        public bool Equals(ElementId x, ElementId y)
        {
            bool equals;

            if (x.IntegerValue == y.IntegerValue)
            {
                equals = true;
            }
            else
            {
                equals = false;
            }
            return equals;
        }

        public int GetHashCode(ElementId obj)
        {
            // Constant hash: every id lands in one bucket, so hashed sets and Distinct using this
            // comparer fall back to Equals for every pair.
            return 0;
        }
    }
    /// <summary>
    /// Wraps a raw window handle so it can be passed as the owner of a Windows Forms window.
    /// </summary>
    public class WindowHandle : IWin32Window
    {
        /// <summary>
        /// Stores the handle as given; it is not checked against any live window.
        /// </summary>
        public WindowHandle(IntPtr h)
        {
            _hwnd = h;
        }
        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
        private IntPtr _hwnd;
    }
    /// <summary>
    /// Option dialog whose controls record the user's choices in the public fields below; the form
    /// itself changes nothing in the document.
    /// </summary>
    public class FormFloorAClick : System.Windows.Forms.Form
    {
        /// <summary>
        /// The window that was active when the mouse entered, restored when it leaves.
        /// </summary>
        System.IntPtr active;
        /// <summary>
        /// GetActiveWindow gives the active window of the calling thread, or zero when there is
        /// none; MouseEnter stores the result in active.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();
        /// <summary>
        /// Used by MouseLeave to give activation back to the window recorded in active.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);
        [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetFocus();
        /// <summary>
        /// Bound to SetForegroundWindow, so calling SetFocus raises the whole window rather than
        /// moving keyboard focus.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetFocus(IntPtr hWnd);

        /// <summary>
        /// Must be set before Load, which collects the document's levels from it.
        /// </summary>
        public Document doc;
        /// <summary>
        /// Must be set before Load and must hold WallType elements, because the checked items are
        /// cast to WallType when they are read back.
        /// </summary>
        public List<Element> wallTypeList;
        /// <summary>
        /// Must be set before Load; comboBox_FloorType is bound from it, and the selected index is
        /// used on this list directly.
        /// </summary>
        public List<Element> FloorTypeList;

        //输出：
        public List<WallType> selectWallType;//选中的墙类型可为墙、幕墙、结构墙
        /// <summary>
        /// Null until a floor type is picked in the combo; picking an element that is not a
        /// FloorType also gives null.
        /// </summary>
        public FloorType selectFloorType;//选中的楼板类型
        /// <summary>
        /// Raw number parsed from textBox_FloorOffset with no unit conversion; it is 0 until the
        /// box is edited, and 0 whenever the text does not parse.
        /// </summary>
        public double FloorOffset;
        /// <summary>
        /// Stays 0 until textBox_FloorThickness changes, because the designer gives that box no
        /// text; picking a wall type fills the box with the type's width.
        /// </summary>
        public double FloorThickness;  //若新建楼板类型厚度
        /// <summary>
        /// Stays null until textBox_NewFloorTypeName changes: the designer sets the box's text
        /// before it attaches TextChanged, so that initial text is never copied here.
        /// </summary>
        public string FloorTypeName;   //楼板名
        public bool isCreateNewFloorType = false;//是否新建楼板类型
        /// <summary>
        /// 1 outer, 2 middle, 3 inner outline. The designer checks the outer radio before its
        /// handler is attached, so this stays 0 until a radio changes or a wall type is picked.
        /// </summary>
        public int selecetWallBeamLine;//设置选中的线位置默认：1
        public double BoundaryOffset;  //轮廓线偏移空间距离
        /// <summary>
        /// 1 structural, 0 architectural.
        /// </summary>
        public int ArcStructFloor; //找到楼板为结构1还是建筑0
        public bool isCreatInNowLevel;//是否在当前轮廓线所在标高处创建
        public bool isSelcetLevel;//是否手动选择标高
        /// <summary>
        /// Filled and sorted with OrderElementByName in Load; comboBox_Level shows the level names
        /// in this same order, so its index selects from this list.
        /// </summary>
        public List<Level> levelList;
        /// <summary>
        /// Null when comboBox_Level has no selection, because ElementAtOrDefault gives null for
        /// index -1.
        /// </summary>
        public Level selecetLevel;

        /// <summary>
        /// Keeps its default value until the color dialog returns OK; the preset back color of
        /// button_FillRegionColor is not copied here.
        /// </summary>
        public System.Drawing.Color fillRegionColor;
        /// <summary>
        /// Must be set before Load; comboBox_FillRegionType holds the same items in the same order.
        /// </summary>
        public List<Element> fillRegionTypeList;
        /// <summary>
        /// Null until a fill region type is picked, or when the picked item is not a
        /// FilledRegionType.
        /// </summary>
        public FilledRegionType selectFillRegionType;//填充区域类型
        public bool createFillRegion = false; //是否根据轮廓线生成填充区域
        /// <summary>
        /// True only between FormClosing and FormClosed, because FormClosed clears it again.
        /// </summary>
        public bool isclose = false;//线是否封闭（可处理）
        public bool isColumnBoundary = false;  //是否找到柱子作为楼板边界("false"代表选中的墙或结构柱)
        /// <summary>
        /// Created in Load with this form and kept in this field for the form's lifetime.
        /// </summary>
        private CursorLeaveModeless eventModeless;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only builds the controls; the caller sets the data fields afterwards, and Load reads
        /// them when the form is first shown.
        /// </summary>
        public FormFloorAClick()
        {
            InitializeComponent();
        }


        private void FormFloorAClick_Load(object sender, EventArgs e)
        {
            // Puts the prompt text into the combo's edit area; the width below is then sized from
            // that text.
            comboBox_FloorType.SelectedText = "请选择";
            //刷新大小
            int w = int.Parse(comboBox_FloorType.Text.Length.ToString()) * 15 + 5;
            // Width is 15 pixels per character plus 5, so a three-character text gives 3 * 15 + 5
            // = 50 pixels.
            comboBox_FloorType.Width = w;
            comboBox_FloorType.Height = 19;
            //加载标高
            levelList = new List<Level>();
            // Collects every Level in doc in collector order; the list is sorted right after.
            IEnumerator<Level> levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().GetEnumerator();
            while (levels.MoveNext())
            {
                Level l = levels.Current;
                levelList.Add(l);
            }
            // Sorting before the combo is filled keeps the items of comboBox_Level and levelList
            // in the same order.
            levelList.Sort(new OrderElementByName());

            //列出楼板类型、墙类型、标高和填充区域类型，顺序与各自的列表相同
            comboBox_FloorType.BindItemList(FloorTypeList, t => t.Name);
            checkedListBox_WallType.DisplayMember = "Name";
            // The items are the WallType elements themselves, shown by Name, so checked items can
            // be cast back to WallType.
            checkedListBox_WallType.Items.AddRange(wallTypeList.ToArray());
            comboBox_Level.Items.AddRange(levelList.Select(l => l.Name).ToArray());
            // The items are the elements themselves; the designer's DisplayMember "Name" shows
            // their names.
            comboBox_FillRegionType.Items.AddRange(fillRegionTypeList.ToArray());

            //设置轮廓线距离（毫米；显示函数取英尺）
            BoundaryOffset = 20;
            // Setting Text raises textBox_Offset_TextChanged, so BoundaryOffset ends up as the
            // parsed display string in current units, or stays 20 if that string does not parse.
            textBox_Offset.Text = Units.ChangeToCurrentUnitsString(BoundaryOffset / 304.8, UnitType.UT_Length);

            isCreateNewFloorType = false;
            // The designer starts this box checked, so unchecking it here raises CheckedChanged
            // and disables panel1.
            checkBox_IsCreateNewFloorType.Checked = false;
            // Matches the designer default, where radioButton_CreateNextLevel starts checked.
            isCreatInNowLevel = false;

            createFillRegion = false;
            // The designer starts this box unchecked, so this line raises no CheckedChanged;
            // createFillRegion is set directly on the line above instead.
            checkBox_IsFillRegion.Checked = false;
            // Raises radioButton_FloorStruct_CheckedChanged, which also sets ArcStructFloor to 1.
            radioButton_FloorStruct.Checked = true;
            ArcStructFloor = 1;

            //窗体打开即获得焦点
            eventModeless = new CursorLeaveModeless(this);
            //获取活跃窗口
            active = GetActiveWindow();
            //窗口打开即获得鼠标焦点
            this.Activate();
        }

        
        /// <summary>
        /// SetItemChecked does not raise checkedListBox_WallType_SelectedIndexChanged, so these
        /// three buttons rebuild selectWallType from the check marks themselves, null when nothing
        /// is checked, as that handler does.
        /// </summary>
        private void button_WallTypeAllChoose_Click(object sender, EventArgs e)
        {
            //钩选所有选项
            for (int i = 0; i < checkedListBox_WallType.Items.Count; i++)
            {
                checkedListBox_WallType.SetItemChecked(i, true);
            }
            selectWallType = checkedListBox_WallType.CheckedItems.Count > 0 ? checkedListBox_WallType.CheckedItems.Cast<WallType>().ToList() : null;
        }

        private void button_WallTypeNoChoose_Click(object sender, EventArgs e)
        {
            //取消所有钩选
            for (int i = 0; i < checkedListBox_WallType.Items.Count; i++)
            {
                checkedListBox_WallType.SetItemChecked(i, false);
            }
            // Null is the same value that means "nothing checked" in the other handlers.
            selectWallType = null;
        }

        private void button_WallTypeInverseChoose_Click(object sender, EventArgs e)
        {
            //反选选项
            for (int i = 0; i < checkedListBox_WallType.Items.Count; i++)
            {
                // Flips each item, so check states true, false, true become false, true, false.
                checkedListBox_WallType.SetItemChecked(i, !checkedListBox_WallType.GetItemChecked(i));

            }
            selectWallType = checkedListBox_WallType.CheckedItems.Count > 0 ? checkedListBox_WallType.CheckedItems.Cast<WallType>().ToList() : null;
        }

        /// <summary>
        /// panel1 holds the new type name box, so the name can be edited only while a new type is
        /// requested.
        /// </summary>
        private void checkBox_IsCreateNewFloorType_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsCreateNewFloorType.Checked)
            {
                panel1.Enabled = true;
                isCreateNewFloorType = true;             
            }
            else
            {
                panel1.Enabled = false;
                isCreateNewFloorType = false;
            }
        }

        private void button_FillRegion_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves both the button color and fillRegionColor as they were.
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                button_FillRegionColor.BackColor = colorDialog1.Color;
                fillRegionColor = colorDialog1.Color;
            }

        }

        private void checkBox_IsFillRegion_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_IsFillRegion.Checked)
            {
                createFillRegion = true;
            }
            else
            {
                createFillRegion = false;
            }
        }

        private void textBox_NewFloorTypeName_TextChanged(object sender, EventArgs e)
        {
            FloorTypeName = textBox_NewFloorTypeName.Text;
        }

        private void textBox_FloorThickness_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Parsed with the current culture and no unit conversion; text that does not parse
                // gives 2.
                FloorThickness = double.Parse(textBox_FloorThickness.Text);
            }
            catch (Exception)
            {
                FloorThickness = 2;
            }
        }

        private void textBox_FloorOffset_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Text that does not parse gives 0.
                FloorOffset = double.Parse(textBox_FloorOffset.Text);
            }
            catch (Exception)
            {
                FloorOffset = 0;
            }
        }

        private void comboBox_FillRegionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            //获得选择的类型
            if (fillRegionTypeList != null && comboBox_FillRegionType.SelectedIndex != -1)
            {
                // The combo index is used directly on fillRegionTypeList, so both must hold the
                // same items in the same order.
                selectFillRegionType = fillRegionTypeList[comboBox_FillRegionType.SelectedIndex] as FilledRegionType;
            }
        }

        private void radioButton_FloorStruct_CheckedChanged(object sender, EventArgs e)
        {
            // Only the radio being turned on writes a value; the one being turned off also raises
            // CheckedChanged but fails the Checked test.
            if (radioButton_FloorStruct.Checked)
            {
                ArcStructFloor = 1;
            }
        }

        private void radioButton_FloorArch_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_FloorArch.Checked)
            {
                ArcStructFloor = 0;
            }
        }


        /// <summary>
        /// The values 1, 2 and 3 set here match the ones read back from these radios in
        /// checkedListBox_WallType_SelectedIndexChanged.
        /// </summary>
        private void radioButton_OutLine_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_OutLine.Checked)
            {
                selecetWallBeamLine = 1;
            }
        }

        private void radioButton_MiddleLine_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_MiddleLine.Checked)
            {
                selecetWallBeamLine = 2;
            }
        }

        private void radioButton_InnerLine_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_InnerLine.Checked)
            {
                selecetWallBeamLine = 3;
            }
        }

        private void textBox_Offset_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Text that does not parse leaves the previous value.
                BoundaryOffset = double.Parse(textBox_Offset.Text);
            }
            catch (Exception)
            {
            }
        }

        private void comboBox_FloorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            //获得选择的楼板类型
            int SelectIndex =comboBox_FloorType.SelectedIndex;
            // The combo index is used directly on FloorTypeList, so both must hold the same items
            // in the same order; nothing is read while the text is "复制模式".
            if (FloorTypeList != null && comboBox_FloorType.SelectedText != "复制模式")
            {
                // An index of -1 keeps the floor type chosen before.
                if (SelectIndex != -1)
                {
                    selectFloorType = FloorTypeList[SelectIndex] as FloorType;
                }
                //复制模式折叠类型设置
                int type_name = comboBox_FloorType.Text.Length;
                // Resizes the combo to the chosen name at 15 pixels per character plus 5, so a
                // ten-character name gives 155 pixels.
                comboBox_FloorType.Width = type_name * 15 + 5;
            }
        }

        private void checkedListBox_WallType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkedListBox_WallType.CheckedItems.Count > 0)
            {
                // Rebuilt from the check marks on every selection change; null when nothing is
                // checked.
                selectWallType = new List<WallType>();
                // CheckedItems follows list order, so selectWallType[0] is the topmost checked
                // type, not the one clicked last.
                for (int i = 0; i < checkedListBox_WallType.CheckedItems.Count; i++)
                {
                    selectWallType.Add(checkedListBox_WallType.CheckedItems[i] as WallType);

                }
            }
            else { selectWallType = null; };
            // Writing these two boxes raises their TextChanged handlers, so FloorThickness and
            // FloorTypeName are updated as well; FloorThickness becomes 2 if the shown string does
            // not parse.
            try
            {
                // Thickness and name come from the first checked wall type; with nothing checked
                // the access throws and the catch shows the message.
                textBox_FloorThickness.Text = Units.ChangeToCurrentUnitsString(selectWallType[0].Width, UnitType.UT_Length);

                // Uses the raw Width value, not the unit-converted string shown in the thickness
                // box.
                textBox_NewFloorTypeName.Text = "结构楼板-厚" + selectWallType[0].Width.ToString();
                //线选中状态
                this.selecetWallBeamLine = radioButton_InnerLine.Checked ? 3 : radioButton_MiddleLine.Checked ? 2 : 1;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("提示:", "选择墙类型后出错！信息：" + ex.Message);

            }

        }

        /// <summary>
        /// Cleared only by radioButton_CreateNextLevel; choosing a manual level keeps whichever
        /// value was set last.
        /// </summary>
        private void radioButton_CreateNowLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_CreateNowLevel.Checked)
            {
                this.isCreatInNowLevel = true;
            }
        }

        /// <summary>
        /// Raised both when this radio turns on and when it turns off, so isSelcetLevel and the
        /// combo's enabled state follow it either way.
        /// </summary>
        private void radioButton_SelectLevel_CheckedChanged(object sender, EventArgs e)
        {
            isSelcetLevel = radioButton_SelectLevel.Checked;
            comboBox_Level.Enabled = (isSelcetLevel == true);
        }

        private void comboBox_Level_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a level records it and selects the manual-level radio, which in turn keeps
            // comboBox_Level enabled.
            selecetLevel = levelList.ElementAtOrDefault(comboBox_Level.SelectedIndex);
            // If the radio is already checked, setting it again raises no CheckedChanged.
            radioButton_SelectLevel.Checked = true;
        }

        private void radioButton_CreateNextLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_CreateNextLevel.Checked)
            {
                this.isCreatInNowLevel = false;
            }
        }

        /// <summary>
        /// Follows the check box on every change, in both directions.
        /// </summary>
        private void checkBox_Column_CheckedChanged(object sender, EventArgs e)
        {
            isColumnBoundary = this.checkBox_Column.Checked;
        }

        /// <summary>
        /// SetFocus here is SetForegroundWindow, so hovering brings the whole form to the front;
        /// the window that was active just before is kept in active for MouseLeave.
        /// </summary>
        private void FormFloorAClick_MouseEnter(object sender, EventArgs e)
        {
            //获取活跃的窗口
            active = GetActiveWindow();
            //给窗口设置焦点
            SetFocus(this.Handle);
        }

        private void FormFloorAClick_MouseLeave(object sender, EventArgs e)
        {
            // Zero means no window was recorded, so activation is left where it is.
            if (active != IntPtr.Zero)
            {
                //跳出窗口后将活跃的窗口设置为context
                SetActiveWindow(active);
            }
        }

        private void FormFloorAClick_FormClosed(object sender, FormClosedEventArgs e)
        {
            isclose = false; //此处表示窗体关闭无需执行按钮参数界面关闭方法
        }

        private void FormFloorAClick_FormClosing(object sender, FormClosingEventArgs e)
        {
            isclose = true; //此处表示窗体关闭需要执行按钮参数界面关闭方法
        }

        /// <summary>
        /// Disposes the designer's components container, then lets the base class release the
        /// form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFloorAClick));
            this.groupBox3 = new CalreRen.UI.GroupBoxRound();
            this.comboBox_Level = new System.Windows.Forms.ComboBox();
            this.radioButton_SelectLevel = new System.Windows.Forms.RadioButton();
            this.radioButton_CreateNextLevel = new System.Windows.Forms.RadioButton();
            this.radioButton_CreateNowLevel = new System.Windows.Forms.RadioButton();
            this.textBox_FloorThickness = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButton_FloorStruct = new System.Windows.Forms.RadioButton();
            this.radioButton_FloorArch = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_FloorType = new CalreRen.UI.SearchComboBox();
            this.groupBox4 = new CalreRen.UI.GroupBoxRound();
            this.checkBox_Column = new System.Windows.Forms.CheckBox();
            this.button_WallTypeInverseChoose = new System.Windows.Forms.Button();
            this.button_WallTypeNoChoose = new System.Windows.Forms.Button();
            this.button_WallTypeAllChoose = new System.Windows.Forms.Button();
            this.checkedListBox_WallType = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_Offset = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_FloorOffset = new System.Windows.Forms.TextBox();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.radioButton_InnerLine = new System.Windows.Forms.RadioButton();
            this.radioButton_MiddleLine = new System.Windows.Forms.RadioButton();
            this.radioButton_OutLine = new System.Windows.Forms.RadioButton();
            this.checkBox_IsCreateNewFloorType = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBox_NewFloorTypeName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.button_FillRegionColor = new System.Windows.Forms.Button();
            this.comboBox_FillRegionType = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new CalreRen.UI.GroupBoxRound();
            this.checkBox_IsFillRegion = new System.Windows.Forms.CheckBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.BackgroundColor = System.Drawing.SystemColors.Window;
            this.groupBox3.BackgroundGradientColor = System.Drawing.SystemColors.Window;
            this.groupBox3.BackgroundGradientMode = CalreRen.UI.GroupBoxRound.GroupBoxBackgroundGradientModes.None;
            this.groupBox3.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.groupBox3.BorderThickness = 1F;
            this.groupBox3.Controls.Add(this.comboBox_Level);
            this.groupBox3.Controls.Add(this.radioButton_SelectLevel);
            this.groupBox3.Controls.Add(this.radioButton_CreateNextLevel);
            this.groupBox3.Controls.Add(this.radioButton_CreateNowLevel);
            this.groupBox3.Controls.Add(this.textBox_FloorThickness);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.radioButton_FloorStruct);
            this.groupBox3.Controls.Add(this.radioButton_FloorArch);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.comboBox_FloorType);
            this.groupBox3.CornerRadius = 4;
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.ForeColor = System.Drawing.Color.Blue;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.RoundCorners = CalreRen.UI.GroupBoxRound.RoundingFlags.All;
            this.groupBox3.ShadowSize = 0;
            this.groupBox3.Size = new System.Drawing.Size(710, 92);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            // 
            // comboBox_Level
            // 
            this.comboBox_Level.FormattingEnabled = true;
            this.comboBox_Level.Location = new System.Drawing.Point(321, 62);
            this.comboBox_Level.Name = "comboBox_Level";
            this.comboBox_Level.Size = new System.Drawing.Size(60, 20);
            this.comboBox_Level.TabIndex = 23;
            this.comboBox_Level.SelectedIndexChanged += new System.EventHandler(this.comboBox_Level_SelectedIndexChanged);
            // 
            // radioButton_SelectLevel
            // 
            this.radioButton_SelectLevel.AutoSize = true;
            this.radioButton_SelectLevel.Location = new System.Drawing.Point(189, 62);
            this.radioButton_SelectLevel.Name = "radioButton_SelectLevel";
            this.radioButton_SelectLevel.Size = new System.Drawing.Size(131, 16);
            this.radioButton_SelectLevel.TabIndex = 22;
            this.radioButton_SelectLevel.Text = "选择楼板所在标高 ";
            this.radioButton_SelectLevel.UseVisualStyleBackColor = true;
            this.radioButton_SelectLevel.CheckedChanged += new System.EventHandler(this.radioButton_SelectLevel_CheckedChanged);
            // 
            // radioButton_CreateNextLevel
            // 
            this.radioButton_CreateNextLevel.AutoSize = true;
            this.radioButton_CreateNextLevel.Checked = true;
            this.radioButton_CreateNextLevel.Location = new System.Drawing.Point(189, 39);
            this.radioButton_CreateNextLevel.Name = "radioButton_CreateNextLevel";
            this.radioButton_CreateNextLevel.Size = new System.Drawing.Size(131, 16);
            this.radioButton_CreateNextLevel.TabIndex = 20;
            this.radioButton_CreateNextLevel.TabStop = true;
            this.radioButton_CreateNextLevel.Text = "楼板在轮廓线上一层";
            this.radioButton_CreateNextLevel.UseVisualStyleBackColor = true;
            this.radioButton_CreateNextLevel.CheckedChanged += new System.EventHandler(this.radioButton_CreateNextLevel_CheckedChanged);
            // 
            // radioButton_CreateNowLevel
            // 
            this.radioButton_CreateNowLevel.AutoSize = true;
            this.radioButton_CreateNowLevel.Location = new System.Drawing.Point(189, 17);
            this.radioButton_CreateNowLevel.Name = "radioButton_CreateNowLevel";
            this.radioButton_CreateNowLevel.Size = new System.Drawing.Size(131, 16);
            this.radioButton_CreateNowLevel.TabIndex = 19;
            this.radioButton_CreateNowLevel.Text = "楼板在轮廓线所在层";
            this.radioButton_CreateNowLevel.UseVisualStyleBackColor = true;
            this.radioButton_CreateNowLevel.CheckedChanged += new System.EventHandler(this.radioButton_CreateNowLevel_CheckedChanged);
            // 
            // textBox_FloorThickness
            // 
            this.textBox_FloorThickness.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.textBox_FloorThickness.Location = new System.Drawing.Point(122, 42);
            this.textBox_FloorThickness.Name = "textBox_FloorThickness";
            this.textBox_FloorThickness.Size = new System.Drawing.Size(36, 21);
            this.textBox_FloorThickness.TabIndex = 9;
            this.textBox_FloorThickness.TextChanged += new System.EventHandler(this.textBox_FloorThickness_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "楼板类型的厚度:";
            // 
            // radioButton_FloorStruct
            // 
            this.radioButton_FloorStruct.AutoSize = true;
            this.radioButton_FloorStruct.Location = new System.Drawing.Point(19, 17);
            this.radioButton_FloorStruct.Name = "radioButton_FloorStruct";
            this.radioButton_FloorStruct.Size = new System.Drawing.Size(71, 16);
            this.radioButton_FloorStruct.TabIndex = 12;
            this.radioButton_FloorStruct.Text = "结构楼板";
            this.radioButton_FloorStruct.UseVisualStyleBackColor = true;
            this.radioButton_FloorStruct.CheckedChanged += new System.EventHandler(this.radioButton_FloorStruct_CheckedChanged);
            // 
            // radioButton_FloorArch
            // 
            this.radioButton_FloorArch.AutoSize = true;
            this.radioButton_FloorArch.Location = new System.Drawing.Point(19, 39);
            this.radioButton_FloorArch.Name = "radioButton_FloorArch";
            this.radioButton_FloorArch.Size = new System.Drawing.Size(71, 16);
            this.radioButton_FloorArch.TabIndex = 11;
            this.radioButton_FloorArch.Text = "建筑楼板";
            this.radioButton_FloorArch.UseVisualStyleBackColor = true;
            this.radioButton_FloorArch.CheckedChanged += new System.EventHandler(this.radioButton_FloorArch_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "楼板类型:";
            // 
            // comboBox_FloorType
            // 
            this.comboBox_FloorType.BackColor = System.Drawing.Color.White;
            this.comboBox_FloorType.CausesValidation = false;
            this.comboBox_FloorType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBox_FloorType.ForeColor = System.Drawing.Color.Black;
            this.comboBox_FloorType.FormattingEnabled = true;
            this.comboBox_FloorType.Location = new System.Drawing.Point(103, 67);
            this.comboBox_FloorType.MaxDropDownItems = 2400;
            this.comboBox_FloorType.Name = "comboBox_FloorType";
            this.comboBox_FloorType.Size = new System.Drawing.Size(5, 20);
            this.comboBox_FloorType.TabIndex = 6;
            this.comboBox_FloorType.SelectedIndexChanged += new System.EventHandler(this.comboBox_FloorType_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.BackgroundColor = System.Drawing.SystemColors.Window;
            this.groupBox4.BackgroundGradientColor = System.Drawing.SystemColors.Window;
            this.groupBox4.BackgroundGradientMode = CalreRen.UI.GroupBoxRound.GroupBoxBackgroundGradientModes.None;
            this.groupBox4.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.groupBox4.BorderThickness = 1F;
            this.groupBox4.Controls.Add(this.checkBox_Column);
            this.groupBox4.Controls.Add(this.button_WallTypeInverseChoose);
            this.groupBox4.Controls.Add(this.button_WallTypeNoChoose);
            this.groupBox4.Controls.Add(this.button_WallTypeAllChoose);
            this.groupBox4.Controls.Add(this.checkedListBox_WallType);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.textBox_Offset);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.textBox_FloorOffset);
            this.groupBox4.CornerRadius = 4;
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.ForeColor = System.Drawing.Color.Blue;
            this.groupBox4.Location = new System.Drawing.Point(0, 92);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.RoundCorners = CalreRen.UI.GroupBoxRound.RoundingFlags.All;
            this.groupBox4.ShadowSize = 0;
            this.groupBox4.Size = new System.Drawing.Size(710, 78);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "轮廓线";
            // 
            // checkBox_Column
            // 
            this.checkBox_Column.AutoSize = true;
            this.checkBox_Column.Location = new System.Drawing.Point(367, 48);
            this.checkBox_Column.Name = "checkBox_Column";
            this.checkBox_Column.Size = new System.Drawing.Size(96, 16);
            this.checkBox_Column.TabIndex = 22;
            this.checkBox_Column.Text = "选择墙的定位线";
            this.checkBox_Column.UseVisualStyleBackColor = true;
            this.checkBox_Column.CheckedChanged += new System.EventHandler(this.checkBox_Column_CheckedChanged);
            // 
            // button_WallTypeInverseChoose
            // 
            this.button_WallTypeInverseChoose.Location = new System.Drawing.Point(8, 62);
            this.button_WallTypeInverseChoose.Name = "button_WallTypeInverseChoose";
            this.button_WallTypeInverseChoose.Size = new System.Drawing.Size(65, 24);
            this.button_WallTypeInverseChoose.TabIndex = 21;
            this.button_WallTypeInverseChoose.Text = "■ 反选";
            this.button_WallTypeInverseChoose.UseVisualStyleBackColor = true;
            this.button_WallTypeInverseChoose.Click += new System.EventHandler(this.button_WallTypeInverseChoose_Click);
            // 
            // button_WallTypeNoChoose
            // 
            this.button_WallTypeNoChoose.Location = new System.Drawing.Point(8, 37);
            this.button_WallTypeNoChoose.Name = "button_WallTypeNoChoose";
            this.button_WallTypeNoChoose.Size = new System.Drawing.Size(65, 24);
            this.button_WallTypeNoChoose.TabIndex = 20;
            this.button_WallTypeNoChoose.Text = "▣ 全不选";
            this.button_WallTypeNoChoose.UseVisualStyleBackColor = true;
            this.button_WallTypeNoChoose.Click += new System.EventHandler(this.button_WallTypeNoChoose_Click);
            // 
            // button_WallTypeAllChoose
            // 
            this.button_WallTypeAllChoose.Location = new System.Drawing.Point(8, 12);
            this.button_WallTypeAllChoose.Name = "button_WallTypeAllChoose";
            this.button_WallTypeAllChoose.Size = new System.Drawing.Size(65, 24);
            this.button_WallTypeAllChoose.TabIndex = 19;
            this.button_WallTypeAllChoose.Text = "☑ 全选";
            this.button_WallTypeAllChoose.UseVisualStyleBackColor = true;
            this.button_WallTypeAllChoose.Click += new System.EventHandler(this.button_WallTypeAllChoose_Click);
            // 
            // checkedListBox_WallType
            // 
            this.checkedListBox_WallType.CheckOnClick = true;
            this.checkedListBox_WallType.FormattingEnabled = true;
            this.checkedListBox_WallType.Location = new System.Drawing.Point(79, 13);
            this.checkedListBox_WallType.Name = "checkedListBox_WallType";
            this.checkedListBox_WallType.Size = new System.Drawing.Size(203, 52);
            this.checkedListBox_WallType.TabIndex = 18;
            this.checkedListBox_WallType.SelectedIndexChanged += new System.EventHandler(this.checkedListBox_WallType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = "标高偏移距离:";
            // 
            // textBox_Offset
            // 
            this.textBox_Offset.Location = new System.Drawing.Point(80, 46);
            this.textBox_Offset.Name = "textBox_Offset";
            this.textBox_Offset.Size = new System.Drawing.Size(45, 21);
            this.textBox_Offset.TabIndex = 14;
            this.textBox_Offset.TextChanged += new System.EventHandler(this.textBox_Offset_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(124, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 25;
            this.label6.Text = "MM;";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(176, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 12);
            this.label4.TabIndex = 24;
            this.label4.Text = "楼板偏移标高距离";
            // 
            // textBox_FloorOffset
            // 
            this.textBox_FloorOffset.Location = new System.Drawing.Point(270, 43);
            this.textBox_FloorOffset.Name = "textBox_FloorOffset";
            this.textBox_FloorOffset.Size = new System.Drawing.Size(39, 21);
            this.textBox_FloorOffset.TabIndex = 13;
            this.textBox_FloorOffset.TextChanged += new System.EventHandler(this.textBox_FloorOffset_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.groupBox1.BackgroundGradientColor = System.Drawing.SystemColors.Window;
            this.groupBox1.BackgroundGradientMode = CalreRen.UI.GroupBoxRound.GroupBoxBackgroundGradientModes.None;
            this.groupBox1.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.groupBox1.BorderThickness = 1F;
            this.groupBox1.Controls.Add(this.radioButton_InnerLine);
            this.groupBox1.Controls.Add(this.radioButton_MiddleLine);
            this.groupBox1.Controls.Add(this.radioButton_OutLine);
            this.groupBox1.Controls.Add(this.checkBox_IsCreateNewFloorType);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.CornerRadius = 4;
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(0, 170);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RoundCorners = CalreRen.UI.GroupBoxRound.RoundingFlags.All;
            this.groupBox1.ShadowSize = 0;
            this.groupBox1.Size = new System.Drawing.Size(710, 75);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "其他";
            // 
            // radioButton_InnerLine
            // 
            this.radioButton_InnerLine.AutoSize = true;
            this.radioButton_InnerLine.Location = new System.Drawing.Point(600, 12);
            this.radioButton_InnerLine.Name = "radioButton_InnerLine";
            this.radioButton_InnerLine.Size = new System.Drawing.Size(59, 16);
            this.radioButton_InnerLine.TabIndex = 22;
            this.radioButton_InnerLine.Text = "内轮廓";
            this.radioButton_InnerLine.UseVisualStyleBackColor = true;
            this.radioButton_InnerLine.CheckedChanged += new System.EventHandler(this.radioButton_InnerLine_CheckedChanged);
            // 
            // radioButton_MiddleLine
            // 
            this.radioButton_MiddleLine.AutoSize = true;
            this.radioButton_MiddleLine.Location = new System.Drawing.Point(490, 12);
            this.radioButton_MiddleLine.Name = "radioButton_MiddleLine";
            this.radioButton_MiddleLine.Size = new System.Drawing.Size(59, 16);
            this.radioButton_MiddleLine.TabIndex = 21;
            this.radioButton_MiddleLine.Text = "中轮廓";
            this.radioButton_MiddleLine.UseVisualStyleBackColor = true;
            this.radioButton_MiddleLine.CheckedChanged += new System.EventHandler(this.radioButton_MiddleLine_CheckedChanged);
            // 
            // radioButton_OutLine
            // 
            this.radioButton_OutLine.AutoSize = true;
            this.radioButton_OutLine.Checked = true;
            this.radioButton_OutLine.Location = new System.Drawing.Point(380, 12);
            this.radioButton_OutLine.Name = "radioButton_OutLine";
            this.radioButton_OutLine.Size = new System.Drawing.Size(59, 16);
            this.radioButton_OutLine.TabIndex = 20;
            this.radioButton_OutLine.TabStop = true;
            this.radioButton_OutLine.Text = "外轮廓";
            this.radioButton_OutLine.UseVisualStyleBackColor = true;
            this.radioButton_OutLine.CheckedChanged += new System.EventHandler(this.radioButton_OutLine_CheckedChanged);
            // 
            // checkBox_IsCreateNewFloorType
            // 
            this.checkBox_IsCreateNewFloorType.AutoSize = true;
            this.checkBox_IsCreateNewFloorType.Checked = true;
            this.checkBox_IsCreateNewFloorType.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_IsCreateNewFloorType.Location = new System.Drawing.Point(10, 12);
            this.checkBox_IsCreateNewFloorType.Name = "checkBox_IsCreateNewFloorType";
            this.checkBox_IsCreateNewFloorType.Size = new System.Drawing.Size(168, 16);
            this.checkBox_IsCreateNewFloorType.TabIndex = 19;
            this.checkBox_IsCreateNewFloorType.Text = "新建一个楼板类型并按以下命名：";
            this.checkBox_IsCreateNewFloorType.UseVisualStyleBackColor = true;
            this.checkBox_IsCreateNewFloorType.CheckedChanged += new System.EventHandler(this.checkBox_IsCreateNewFloorType_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.textBox_NewFloorTypeName);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(7, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(686, 40);
            this.panel1.TabIndex = 18;
            // 
            // textBox_NewFloorTypeName
            // 
            this.textBox_NewFloorTypeName.Location = new System.Drawing.Point(81, 7);
            this.textBox_NewFloorTypeName.Name = "textBox_NewFloorTypeName";
            this.textBox_NewFloorTypeName.Size = new System.Drawing.Size(162, 21);
            this.textBox_NewFloorTypeName.TabIndex = 1;
            this.textBox_NewFloorTypeName.Text = "楼板-厚3300";
            this.textBox_NewFloorTypeName.TextChanged += new System.EventHandler(this.textBox_NewFloorTypeName_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "楼板类型名:";
            // 
            // button_FillRegionColor
            // 
            this.button_FillRegionColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(213)))), ((int)(((byte)(5)))));
            this.button_FillRegionColor.Location = new System.Drawing.Point(453, 19);
            this.button_FillRegionColor.Name = "button_FillRegionColor";
            this.button_FillRegionColor.Size = new System.Drawing.Size(86, 20);
            this.button_FillRegionColor.TabIndex = 17;
            this.button_FillRegionColor.Text = "生成的线颜色";
            this.button_FillRegionColor.UseVisualStyleBackColor = false;
            this.button_FillRegionColor.Click += new System.EventHandler(this.button_FillRegion_Click);
            // 
            // comboBox_FillRegionType
            // 
            this.comboBox_FillRegionType.DisplayMember = "Name";
            this.comboBox_FillRegionType.FormattingEnabled = true;
            this.comboBox_FillRegionType.Location = new System.Drawing.Point(88, 19);
            this.comboBox_FillRegionType.Name = "comboBox_FillRegionType";
            this.comboBox_FillRegionType.Size = new System.Drawing.Size(246, 20);
            this.comboBox_FillRegionType.TabIndex = 16;
            this.comboBox_FillRegionType.SelectedIndexChanged += new System.EventHandler(this.comboBox_FillRegionType_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.groupBox2.BackgroundGradientColor = System.Drawing.SystemColors.Window;
            this.groupBox2.BackgroundGradientMode = CalreRen.UI.GroupBoxRound.GroupBoxBackgroundGradientModes.None;
            this.groupBox2.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.groupBox2.BorderThickness = 1F;
            this.groupBox2.Controls.Add(this.checkBox_IsFillRegion);
            this.groupBox2.Controls.Add(this.button_FillRegionColor);
            this.groupBox2.Controls.Add(this.comboBox_FillRegionType);
            this.groupBox2.CornerRadius = 4;
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.ForeColor = System.Drawing.Color.Blue;
            this.groupBox2.Location = new System.Drawing.Point(0, 245);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.RoundCorners = CalreRen.UI.GroupBoxRound.RoundingFlags.All;
            this.groupBox2.ShadowSize = 3;
            this.groupBox2.Size = new System.Drawing.Size(710, 50);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "绘制选择区域";
            // 
            // checkBox_IsFillRegion
            // 
            this.checkBox_IsFillRegion.AutoSize = true;
            this.checkBox_IsFillRegion.Location = new System.Drawing.Point(7, 21);
            this.checkBox_IsFillRegion.Name = "checkBox_IsFillRegion";
            this.checkBox_IsFillRegion.Size = new System.Drawing.Size(84, 16);
            this.checkBox_IsFillRegion.TabIndex = 19;
            this.checkBox_IsFillRegion.Text = "线区域显示";
            this.checkBox_IsFillRegion.UseVisualStyleBackColor = true;
            this.checkBox_IsFillRegion.CheckedChanged += new System.EventHandler(this.checkBox_IsFillRegion_CheckedChanged);
            // 
            // FormFloorAClick
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 296);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormFloorAClick";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "墙柱找板";
            this.TransparencyKey = System.Drawing.Color.Gainsboro;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFloorAClick_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFloorAClick_FormClosing);
            this.Load += new System.EventHandler(this.FormFloorAClick_Load);
            this.MouseEnter += new System.EventHandler(this.FormFloorAClick_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FormFloorAClick_MouseLeave);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Controls created and wired by InitializeComponent; the handlers above read and set the
        /// controls through these fields.
        /// </summary>
        private GroupBoxRound groupBox3;
        private System.Windows.Forms.RadioButton radioButton_FloorArch;
        private System.Windows.Forms.TextBox textBox_FloorThickness;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButton_FloorStruct;
        private System.Windows.Forms.Label label1;
        private SearchComboBox comboBox_FloorType;
        private GroupBoxRound groupBox4;
        private System.Windows.Forms.Button button_WallTypeInverseChoose;
        private System.Windows.Forms.Button button_WallTypeNoChoose;
        private System.Windows.Forms.Button button_WallTypeAllChoose;
        private System.Windows.Forms.CheckedListBox checkedListBox_WallType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_FloorOffset;
        private GroupBoxRound groupBox1;
        private System.Windows.Forms.RadioButton radioButton_InnerLine;
        private System.Windows.Forms.RadioButton radioButton_MiddleLine;
        private System.Windows.Forms.RadioButton radioButton_OutLine;
        private System.Windows.Forms.CheckBox checkBox_IsCreateNewFloorType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBox_NewFloorTypeName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton radioButton_CreateNowLevel;
        private System.Windows.Forms.RadioButton radioButton_CreateNextLevel;
        private System.Windows.Forms.Button button_FillRegionColor;
        private System.Windows.Forms.ComboBox comboBox_FillRegionType;
        private System.Windows.Forms.Label label2;
        private GroupBoxRound groupBox2;
        private System.Windows.Forms.CheckBox checkBox_IsFillRegion;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.RadioButton radioButton_SelectLevel;
        private System.Windows.Forms.ComboBox comboBox_Level;
        private System.Windows.Forms.TextBox textBox_Offset;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBox_Column;
    }
}
