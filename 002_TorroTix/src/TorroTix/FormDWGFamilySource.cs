/*
 * Lets the user pick the family that supplies a profile element's geometry and map that family's
 * size parameters. Before the dialog is shown, the caller sets nType, ActiveDoc,
 * ProjectFamilyList, IsRect and mSizeParameters. The Load handler renames the parameter labels for
 * the element type and shape. The shape radio buttons switch between the width/length/height
 * combos and the diameter combo. The source radio buttons and the file picker set familyFrom and
 * fill either mTargetFamily or mFamilyDoc, and opening an .rfa fills the combos from its
 * parameters. On OK, the inputs are checked and copied into the public fields, and DialogResult is
 * set to OK for the caller to read.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using CalreRen;
using CalreRen.UI;
using System.Linq;
using Autodesk.Revit.UI;

namespace TorroTix
{
    public partial class FormDWGFamilySource : CalreRen.BRIRODORBaseForm
    {
        /// <summary>
        /// 型材的类型
        /// </summary>
        public List<string> mSizeParameters;

        /// <summary>
        /// Filled only on OK, from the trimmed text of cbWidthParameter, so it holds an empty
        /// string when that combo was disabled and left blank.
        /// </summary>
        public string widthParameter;

        /// <summary>
        /// Filled on OK from the trimmed text of cbLengthParameter.
        /// </summary>
        public string lengthParameter;

        /// <summary>
        /// Filled on OK from the trimmed text of cbHeightParameter; in circular mode it is then
        /// overwritten with the diameter parameter name.
        /// </summary>
        public string heightParameter;

        /// <summary>
        /// Assigned only on OK and only when IsRect is false; before that it keeps whatever the
        /// caller put there.
        /// </summary>
        public string DiameterParameter;

        /// <summary>
        /// Decides which dimension combos InitParamCombo enables and which labels the Load handler
        /// writes. It is set by the caller and changed by the two shape radio buttons.
        /// </summary>
        public bool IsRect;

        /// <summary>
        /// Raw, untrimmed text of tbTypeFormula captured on OK; OK is refused unless it contains
        /// "new_".
        /// </summary>
        public string typeFormula;

        /// <summary>
        /// On OK this is read from the grade radio buttons: 1 for single grade and 2 for multi
        /// grade.
        /// </summary>
        public int colFCGrade;

        /// <summary>
        /// Selects the label prefixes in the Load handler and the folder and file-name prefix in
        /// GetDefaultFamilyPath; values outside 0–5 keep the plain labels and produce an empty
        /// path.
        /// </summary>
        private int m_nType;

        /// <summary>
        /// Searched by family name when an .rfa is chosen, so that a family already in the project
        /// is reused instead of the file being opened.
        /// </summary>
        private List<Family> m_ProjectFamilyList;

        /// <summary>
        /// 型材的族
        /// </summary>
        public Document mFamilyDoc;

        /// <summary>
        /// 项目中已存在的族
        /// </summary>
        public Family mTargetFamily;

        /// <summary>
        /// Used to open .rfa files through its Application and to load families, so it must be set
        /// through ActiveDoc before a file is picked or OK is pressed with the file source.
        /// </summary>
        private Document m_doc = null;

        /// <summary>
        /// Disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// In rectangular mode, filled with every family parameter name by ReadFamilyParameters; OK
        /// requires a value only while it is enabled.
        /// </summary>
        private System.Windows.Forms.ComboBox cbWidthParameter;
        private System.Windows.Forms.ComboBox cbLengthParameter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbTypeFormula;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbFamilyName;
        private System.Windows.Forms.Button btnSelectFile;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private System.Windows.Forms.ComboBox cbLoadedFamilies;
        private System.Windows.Forms.RadioButton rbLoadedFamily;
        private System.Windows.Forms.RadioButton rbRfaFile;
        private CalreRen.UI.GroupBoxRound groupBox2;
        private System.Windows.Forms.RadioButton radioButton_Circle;
        private System.Windows.Forms.RadioButton radioButton_Rect;
        /// <summary>
        /// Receives the names of the family parameters in the General group; in circular mode its
        /// text becomes both DiameterParameter and heightParameter on OK.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_Diameter;
        private System.Windows.Forms.ComboBox cbHeightParameter;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label_height;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label20;
        private CalreRen.UI.GroupBoxRound groupBox_Grade;
        /// <summary>
        /// Read together with radioButton_GradeSingle on OK: single gives colFCGrade 1 and anything
        /// else gives 2, including neither being checked.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_GradeMulti;
        private System.Windows.Forms.RadioButton radioButton_GradeSingle;

        /// <summary>
        /// 设置类型：0-机柜 1-线槽 2-风管 3-管道 4-灯具 5-电箱
        /// </summary>
        public int nType
        {
            // Write-only; the value is read at load time for the labels and again whenever a
            // default family path is built, so it must be set before the form is shown.
            set
            {
                m_nType = value;
            }
        }

        /// <summary>
        /// Write-only; it is kept by reference and only read by name matching in the file picker
        /// and in FamilySourceChanged.
        /// </summary>
        public List<Family> ProjectFamilyList
        {
            set
            {
                m_ProjectFamilyList = value;
            }
        }


        /// <summary>
        /// Write-only; all later Revit calls in this form go through the stored document.
        /// </summary>
        public Document ActiveDoc
        {
            set
            {
                m_doc = value;
            }
        }
        /// <summary>
        /// 全局加载到本项目下的族
        /// </summary>
        public List<Family> mLoadedFamilyList = null;

        /// <summary>
        /// 型材来自 default-本地默认文件夹，loaded-项目中已经加载的，rfafile-自己选择的rfa文件
        /// </summary>
        public string familyFrom = "default";

        private bool m_bInit = false;

        /// <summary>
        /// Only builds the controls; nType, ActiveDoc, IsRect and the other inputs keep their
        /// defaults until the caller assigns them.
        /// </summary>
        public FormDWGFamilySource()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the component container when disposing explicitly, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 确定按钮点击后退出
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void btnOK_Click(object sender, EventArgs e)
        {

            // Captured first so the check below tests the box's current text rather than an older
            // value of the field.
            this.typeFormula = tbTypeFormula.Text;

            // The ternary can only yield 1 or 2, so a missing choice counts as multi-grade.
            this.colFCGrade = this.radioButton_GradeSingle.Checked?1:2;

            // The formula is tested as read from its box above, and must contain "new_".
            if ((cbWidthParameter.Enabled == true && cbWidthParameter.Text == "") ||
                (cbLengthParameter.Enabled == true && cbLengthParameter.Text == "") ||
                (cbHeightParameter.Enabled == true && cbHeightParameter.Text == "") ||
                (this.typeFormula == null || this.typeFormula.Length == 0 || this.typeFormula.IndexOf("new_")==-1)
                ||(colFCGrade == 0)
                )
            {
                // A dimension combo is tested only while it is Enabled, so in circular mode, or
                // after a non-standard family disables the dimensions, only the formula decides.
                // For example, an empty width with width enabled shows this message, and the
                // dialog stays open with DialogResult unchanged.
                MessageBox.Show("新型材族的类型参数或者截面参数或者防火等级不能为空");
                return;
            }

            // Copied even from disabled combos, so callers may receive empty strings for
            // dimensions that do not apply.
            widthParameter = cbWidthParameter.Text.Trim();
            lengthParameter = cbLengthParameter.Text.Trim();
            heightParameter = cbHeightParameter.Text.Trim();

            if (!IsRect)
            {
               // The diameter name is not trimmed and replaces heightParameter too, so a caller
               // reading heightParameter in circular mode gets the diameter parameter.
               heightParameter = DiameterParameter =comboBox_Diameter.Text;
            }

            // The checked source radio button decides whether the caller gets a project family, an
            // opened family document, or the first listed family.
            if (rbLoadedFamily.Checked)
            {
                // 1.选择项目族
                mFamilyDoc = null;
                // mFamilyDoc is cleared so the caller sees only mTargetFamily for this source.
                familyFrom = "loaded";
                // The `as` cast yields null when the selected item is not a Family object, such as
                // the plain strings that InitLoadedFamiliesCombo adds.
                mTargetFamily = cbLoadedFamilies.SelectedItem as Family;
            }
            else if (rbRfaFile.Checked)
            {
                // 2.选择rfa文件
                familyFrom = "rfafile";
                // Opens the path typed or picked in tbFamilyName, replacing any document opened
                // earlier by the file picker.
                mFamilyDoc =m_doc.Application.OpenDocumentFile(tbFamilyName.Text);
                mTargetFamily = null;

            } else
            {
                //3. 使用默认文件::添加时这是当前选择已加载的文件
                int count = this.cbLoadedFamilies.Items.Count;

                if (count > 0)
                {
                    mTargetFamily = cbLoadedFamilies.Items[0] as Family;
                } else
                {
                    // With an empty list the dialog stays open and no family is handed back.
                    MessageBox.Show("当前没有族!");
                    return;
                }
            }

            // Setting DialogResult on a modal form closes it, and the caller then reads the public
            // fields.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns the combo text as Item1 and a default .rfa path as Item2. The folder comes from
        /// the element type, and the file name is built from a type prefix plus the first keyword
        /// found in the combo text.
        /// </summary>
        private System.Tuple<string, string> GetDefaultFamilyPath()
        {


            #region 获取默认族

            string mepFolder = null;
            // Each element type maps to one FamilyType folder; other values leave mepFolder null.
            if (m_nType == 0)
            {
                //机柜族
                mepFolder = FamilyHelper.GetFamilyPath(FamilyType.ElectricalCabinet);
            }
            else if (m_nType == 1)
            {
                //线槽
                mepFolder = FamilyHelper.GetFamilyPath(FamilyType.CableTray);
            }
            else if (m_nType == 2)
            {
                //风管
                mepFolder = FamilyHelper.GetFamilyPath(FamilyType.Duct);
            }
            else if (m_nType == 3)
            {
                //管道
                mepFolder = FamilyHelper.GetFamilyPath(FamilyType.Conduit);
            }
            else if (m_nType == 4)
            {
                //灯具
                mepFolder = FamilyHelper.GetFamilyPath(FamilyType.LampSource);
            }
            else if (m_nType == 5)
            {
                //电箱
                mepFolder = FamilyHelper.GetFamilyPath(FamilyType.ElectricalDistrBoard);
            }


            // The keyword tests below run on the visible combo text, not on a Family object.
            string defaultName = cbLoadedFamilies.Text.ToString();
            string path = "";

            // The tests are applied in a fixed order, so the first matching keyword wins. For
            // example, "通用型材-标准参数" contains both 标准参数 and 通用型材, and it resolves to the 标准参数 file.
            bool bSTand = defaultName.Contains("标准参数");
            bool bType1 = defaultName.Contains("父结构构件");
            bool bType2 = defaultName.Contains("母线带垫板");
            bool bType3 = defaultName.Contains("槽钢带垫板");
            bool bType4 = defaultName.Contains("通用型材");

            //机柜族：
            if (m_nType == 0)
            {
                // With m_nType 0, "通用型材-母线带垫板" fails the first two tests, matches bType2, and
                // gives 机柜-母线带垫板.rfa in the cabinet folder.
                if (bSTand)
                {
                    path = Path.Combine(mepFolder, "机柜标准参数.rfa");
                }
                else if (bType1)
                {
                    path = Path.Combine(mepFolder, "机柜-父结构构件.rfa");
                }
                else if (bType2)
                {
                    path = Path.Combine(mepFolder, "机柜-母线带垫板.rfa");
                }
                else if (bType3)
                {
                    path = Path.Combine(mepFolder, "机柜-槽钢带垫板.rfa");
                }
                else
                {
                    path = Path.Combine(mepFolder, "机柜-通用型材.rfa");
                }
            }
            else if (m_nType == 1)//线槽族：
            {
                if (bSTand)
                {
                    path = Path.Combine(mepFolder, "线槽标准参数.rfa");
                }
                else if (bType1)
                {
                    path = Path.Combine(mepFolder, "线槽-父结构构件.rfa");
                }
                else if (bType2)
                {
                    path = Path.Combine(mepFolder, "线槽-母线带垫板.rfa");
                }
                else if (bType3)
                {
                    path = Path.Combine(mepFolder, "线槽-槽钢带垫板.rfa");
                }
                else
                {
                    path = Path.Combine(mepFolder, "线槽-通用型材.rfa");
                }
            }
            //2，风管族：
            else if (m_nType == 2)
            {
                // For type 2 the shape comes from the rectangle radio button itself, not from
                // IsRect, and it picks the 矩形 or 圆形 file-name prefix.
                if (radioButton_Rect.Checked)
                {
                    if (bSTand)
                    {
                        path =Path.Combine(mepFolder, "矩形风管标准参数.rfa");
                    }
                    else if (bType1)
                    {
                        path = Path.Combine(mepFolder, "矩形风管-父结构构件.rfa");
                    }
                    else if (bType2)
                    {
                        path = Path.Combine(mepFolder, "矩形风管-母线带垫板.rfa");
                    }
                    else if (bType3)
                    {
                        path = Path.Combine(mepFolder, "矩形风管-槽钢带垫板.rfa");
                    }
                    else
                    {
                        path = Path.Combine(mepFolder, "矩形风管-通用型材.rfa");
                    }
                }
                else
                {
                    if (bSTand)
                    {
                       path = Path.Combine(mepFolder, "圆形风管标准参数.rfa");
                    } else if (bType1)
                    {
                        path = Path.Combine(mepFolder, "圆形风管-父结构构件.rfa");
                    }
                    else if (bType2)
                    {
                        path = Path.Combine(mepFolder, "圆形风管-母线带垫板.rfa");
                    }
                    else if (bType3)
                    {
                        path = Path.Combine(mepFolder, "圆形风管-槽钢带垫板.rfa");
                    }
                    else
                    {
                        path = Path.Combine(mepFolder, "圆形风管-通用型材.rfa");
                    }
                }
            }
            else if (m_nType == 3)// 3，消防管道族
            {
                if (bSTand)
                {
                     path = Path.Combine(mepFolder, "消防管道标准参数.rfa");
                } else if (bType1)
                {
                    path = Path.Combine(mepFolder, "消防管道-父结构构件.rfa");
                }
                else if (bType2)
                {
                    path = Path.Combine(mepFolder, "消防管道-母线带垫板.rfa");
                }
                else if (bType3)
                {
                    path = Path.Combine(mepFolder, "消防管道-槽钢带垫板.rfa");
                }
                else
                {
                    path = Path.Combine(mepFolder, "消防管道-通用型材.rfa");
                }
            }
            else if (m_nType == 4)// 4，灯具
            {
                if (bSTand)
                {
                    path = Path.Combine(mepFolder, "灯具族标准参数.rfa");
                }
                else if (bType1)
                {
                    path = Path.Combine(mepFolder, "灯具族-父结构构件.rfa");
                }
                else if (bType2)
                {
                    path = Path.Combine(mepFolder, "灯具族-母线带垫板.rfa");
                }
                else if (bType3)
                {
                    path = Path.Combine(mepFolder, "灯具族-槽钢带垫板.rfa");
                }
                else
                {
                    path = Path.Combine(mepFolder, "灯具族-通用型材.rfa");
                }
            }
            else if (m_nType == 5)// 5，电箱
            {
                if (bSTand)
                {
                    path = Path.Combine(mepFolder, "电箱标准参数.rfa");
                }
                else if (bType1)
                {
                    path = Path.Combine(mepFolder, "电箱-父结构构件.rfa");
                }
                else if (bType2)
                {
                    path = Path.Combine(mepFolder, "电箱-母线带垫板.rfa");
                }
                else if (bType3)
                {
                    path = Path.Combine(mepFolder, "电箱-槽钢带垫板.rfa");
                }
                else
                {
                    path = Path.Combine(mepFolder, "电箱-通用型材.rfa");
                }
            }

            // When m_nType is outside 0–5, no branch runs, so Item2 stays "".
            Tuple<string, string> mEPInfo = new Tuple<string, string>(defaultName, path);

            return mEPInfo;

            #endregion
        }

        /// <summary>
        /// Writes the parameter labels for the current element type and shape; IsRect is read only
        /// here, so later shape changes do not relabel.
        /// </summary>
        private void FormDWGFamilySource_Load(object sender, EventArgs e)
        {

            #region  赋值用

            // Plain names are the fallback. Types 2 and 3 replace only the width name, and types
            // 1, 2, 3 and 5 keep the plain diameter name.
            string width = "宽度";
            string length = "长度";
            string height = "高度";
            string dia = "直径";

            if (m_nType == 0)
            {
                //机柜族
                width = "柜-宽度";
                length = "柜-长度";
                height = "柜-高度";
                dia = "柜-直径";
            }
            else if (m_nType == 1)
            {
                //线槽
                width = "托盘-宽度";
                length = "托盘-长度";
                height = "托盘-高度";
            }
            else if (m_nType == 2)
            {
                //风管
                width = "风管-宽度";
                length = "长度";
                height = "高度";
            }
            else if (m_nType == 3)
            {
                //管道
                width = "管件-宽度";
                length = "长度";
                height = "高度";
            }
            else if (m_nType == 4)
            {
                //灯具
                width = "灯具-宽度";
                length = "灯具-长度";
                height = "灯具-高度";
                dia = "灯具-直径";
            }
            else if (m_nType == 5)
            {
                //电箱
                width = "配电箱-宽度";
                length = "配电箱-长度";
                height = "配电箱-高度";
            }

            // Traced example: m_nType 4 with IsRect false sets label1 to "灯具-直径参数：".
            if (IsRect)
            {
                label1.Text = string.Format("{0}参数：", width);
                label2.Text = string.Format("{0}参数：", length);
                label_height.Text = string.Format("{0}参数：", height);
                this.label12.Text = "截面大小 =";

            }
            else
            {
                // Circular mode reuses label1 for the diameter and hides the height row.
                label1.Text = string.Format("{0}参数：", dia);
                label4.Visible = false;
                cbHeightParameter.Visible = false;
                this.label12.Text = "直径大小 =";
                // The form is narrowed to the right edge of the grade group plus 60 pixels once
                // the height row is hidden.
                this.Width = this.groupBox_Grade.Location.X+ this.groupBox_Grade.Size.Width +60;
            }
            #endregion
        }

        /// <summary>
        /// Requires mSizeParameters to be non-null. The combo is rebuilt only when the names
        /// include both a standard-parameter entry and a cross-section entry; otherwise the
        /// existing items are kept.
        /// </summary>
        private void InitLoadedFamiliesCombo()
        {
            bool sample = false;
            bool cross_section = false;

            // Example: ["A标准参数", "B-父结构构件"] sets sample on the first name and cross_section on the
            // second, then stops early.
            foreach (string size in mSizeParameters)
            {
                if (size.Contains("标准参数"))
                {
                    sample = true;
                    // Once both flags are true, no later name can change the outcome.
                    if (cross_section) break;
                }

                if (size.Contains("-父结构构件") || size.Contains("-槽钢带垫板") || size.Contains("-母线带垫板"))
                {
                    cross_section = true;
                    if (sample) break;
                }
            }

            if (cross_section == true && sample == true)
            {
                this.cbLoadedFamilies.Items.Clear();

                // The four fixed entries are strings, so the OK handler's Family cast does not
                // apply to them.
                cbLoadedFamilies.Items.Add("通用型材-标准参数");

                cbLoadedFamilies.Items.Add("通用型材-父结构构件");
                cbLoadedFamilies.Items.Add("通用型材-母线带垫板");
                cbLoadedFamilies.Items.Add("通用型材-槽钢带垫板");

            }

            // 默认选择第一个
            if (cbLoadedFamilies.Items.Count > 0)
                cbLoadedFamilies.SelectedIndex = 0;
        }
        /// <summary>
        /// Both branches empty all three dimension combos, so parameter names read from a file are
        /// lost on a shape switch until ReadFamilyParameters runs again. The diameter combo is
        /// never cleared here.
        /// </summary>
        private void InitParamCombo()
        {
            //高宽


            if (IsRect)
            {
                cbWidthParameter.Items.Clear();
                cbLengthParameter.Items.Clear();
                cbHeightParameter.Items.Clear();

                cbWidthParameter.Enabled = true;
                cbLengthParameter.Enabled = true;

                cbHeightParameter.Enabled = true;

                comboBox_Diameter.Enabled = false;
            }
            else
            {
                cbWidthParameter.Items.Clear();
                cbLengthParameter.Items.Clear();
                cbHeightParameter.Items.Clear();

                cbWidthParameter.Enabled = false;
                cbLengthParameter.Enabled = false;

                cbHeightParameter.Enabled = false;

                comboBox_Diameter.Enabled = true;

            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        //读取型材族参数
        private void ReadFamilyParameters(string fName)
        {
            // Requires mFamilyDoc to be an open family document. Items are appended to whatever
            // each combo already holds.
            FamilyManager fm = mFamilyDoc.FamilyManager;

            foreach (FamilyParameter p in fm.Parameters)
            {
                //直径
                if (p.Definition.ParameterGroup == BuiltInParameterGroup.PG_GENERAL)
                {
                    string paramName = p.Definition.Name;


                    // Every parameter in the General group is offered as a diameter candidate, and
                    // "角钢直径" is preselected when present.
                    comboBox_Diameter.Items.Add(paramName);

                    if (paramName == "角钢直径")
                    {
                        comboBox_Diameter.SelectedItem = paramName;

                    }
                }
            }

            //宽高长


            if (IsRect)
            {
                // In rectangular mode every family parameter goes into all three combos with no
                // preselection, so the user must pick each one or the OK check blocks.
                foreach (FamilyParameter fp in fm.GetParameters())
                {
                    this.cbWidthParameter.Items.Add(fp.Definition.Name);

                    this.cbLengthParameter.Items.Add(fp.Definition.Name);

                    this.cbHeightParameter.Items.Add(fp.Definition.Name);
                }
            }
        }

        /// <summary>
        /// Looks up a family in m_doc by the file name without extension; for example,
        /// "D:\fam\A.rfa" gives "A". When no family has that name, the file is loaded and the
        /// family is looked up again and returned; when one already exists, null is returned.
        /// </summary>
        private Family LoadFamilyToProject(string fName)
        {
            string nameWithouPath = Path.GetFileNameWithoutExtension(fName);
            //加载:只加载一次：path->doc->family

            //查找族：项目族→已加载族
            //1.查找项目族
            FilteredElementCollector col = new FilteredElementCollector(m_doc);

            IEnumerable<Element> elems = col.OfClass(typeof(Family));

            bool flag = elems.Any(elem => elem.Name == nameWithouPath);

            Family family = null;

            if (!flag)
            {
                //应用加载
                if (m_doc.LoadFamily(fName, out family) == false)
                {
                    // The retry runs inside its own transaction, with failures cleared if it is
                    // rolled back.
                    Transaction tr = new Transaction(m_doc, "load families");
                    FailureHandlingOptions options = tr.GetFailureHandlingOptions();
                    options.SetClearAfterRollback(true);
                    tr.SetFailureHandlingOptions(options);
                    tr.Start();

                    m_doc.LoadFamily(fName);

                    tr.Commit();
                }

                // A new collector is built because the first one was filtered before the load and
                // cannot show the newly added family.
                col = new FilteredElementCollector(m_doc);

                elems = col.OfClass(typeof(Family));

                Family fi = elems.FirstOrDefault(elem => elem.Name == nameWithouPath) as Family;
                return fi;
            }

            return null;

        }



        /// <summary>
        /// The .rfa filter limits the choice, and cancelling leaves everything unchanged. A file
        /// whose name matches a project family switches the source to that family without opening
        /// the file; otherwise the file is opened and its parameters are read.
        /// </summary>
        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fDlg = new OpenFileDialog();
            fDlg.Filter = "Revit族文件(*.rfa)|*.rfa";
            string selectedFileName = string.Empty;
            if (fDlg.ShowDialog() == DialogResult.OK)
            {
                selectedFileName = fDlg.FileName;
            }

            if (!string.IsNullOrEmpty(selectedFileName))
            {
                tbFamilyName.Text = selectedFileName;
                string fName = Path.GetFileNameWithoutExtension(selectedFileName);

                // The source is first assumed to be the file and is switched to "loaded" only by a
                // name match below.
                this.familyFrom = "rfafile";
                if ((m_ProjectFamilyList != null) && (m_ProjectFamilyList.Count > 0))
                {
                    foreach (var fi in m_ProjectFamilyList)
                    {
                        // Matching is by exact name; for example, picking "机柜-通用型材.rfa" while the
                        // project holds family 机柜-通用型材 makes that family the target.
                        if (fi.Name == fName)
                        {
                            familyFrom = "loaded";
                            mTargetFamily = fi;

                            return;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(selectedFileName))
                {
                    // The opened document is kept in mFamilyDoc; on OK with the file source, the
                    // path in tbFamilyName is opened again.
                    mFamilyDoc =m_doc.Application.OpenDocumentFile(selectedFileName);
                    if (mFamilyDoc != null)
                    {
                        ReadFamilyParameters(fName);
                    }
                    if (mLoadedFamilyList != null)
                    {
                        // The list is emptied in place, so any list the caller assigned to this
                        // field is emptied as well.
                        mLoadedFamilyList.Clear();
                    }
                }
            }


        }

        /// <summary>
        /// Every change of selection, including the one made by InitLoadedFamiliesCombo, updates
        /// the combo states.
        /// </summary>
        private void cbLoadedFamilies_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedFamilyChanged();

        }

        /// <summary>
        /// Sets which parameter inputs are usable from the selected name and the shape. Names
        /// containing "-标准参数" enable the dimensions in rectangular mode or the diameter in circular
        /// mode; any other name disables all dimensions and enables the diameter, whatever the
        /// shape.
        /// </summary>
        private void SelectedFamilyChanged()
        {
            // An empty selection, such as an empty combo, leaves every control as it is.
            if (this.cbLoadedFamilies.SelectedItem == null)
            {
                return;
            }
            string selectFamily = cbLoadedFamilies.Text;

            if (selectFamily.Contains("-标准参数"))
            {
                //高宽
                if (IsRect)
                {
                    cbWidthParameter.Enabled = true;
                    cbLengthParameter.Enabled = true;

                    cbHeightParameter.Enabled = true;


                    cbLengthParameter.Visible = true;

                    cbHeightParameter.Visible = true;

                    comboBox_Diameter.Enabled = false;

                    comboBox_Diameter.Visible = false;

                    // The hidden diameter text is cleared so that no stale value reaches
                    // DiameterParameter.
                    comboBox_Diameter.Text = "";


                    label4.Visible = true;
                    label16.Visible = true;
                    label17.Visible = true;

                    label19.Visible = true;
                    this.label20.Visible = true;

                }
                else
                {
                    cbWidthParameter.Enabled = false;
                    cbLengthParameter.Enabled = false;

                    cbHeightParameter.Enabled = false;

                    cbLengthParameter.Visible = false;

                    cbHeightParameter.Visible = false;

                    comboBox_Diameter.Enabled = true;

                    comboBox_Diameter.Visible = true;

                    // Length and height text is cleared whenever they are disabled, while
                    // cbWidthParameter keeps its text and visibility.
                    cbLengthParameter.Text = "";

                    cbHeightParameter.Text = "";

                    label4.Visible = false;
                    label16.Visible = false;
                    label17.Visible = false;

                    label19.Visible = true;
                }
            }
            else
            {
                //仅直径
                if (IsRect)
                {
                    cbWidthParameter.Enabled = false;
                    cbLengthParameter.Enabled = false;

                    cbHeightParameter.Enabled = false;


                    // In rectangular mode the length and height combos stay visible but disabled,
                    // so the OK check no longer requires them.
                    cbLengthParameter.Visible = true;

                    cbHeightParameter.Visible = true;


                    comboBox_Diameter.Enabled = true;


                    comboBox_Diameter.Visible = true;


                    cbLengthParameter.Text = "";

                    cbHeightParameter.Text = "";

                    label4.Visible = false;
                    label16.Visible = false;
                    label17.Visible = false;

                    label19.Visible = true;
                    this.label20.Visible = true;
                }
                else
                {
                    //圆形
                    cbWidthParameter.Enabled = false;
                    cbLengthParameter.Enabled = false;

                    cbHeightParameter.Enabled = false;
 

                    cbLengthParameter.Visible = false;

                    cbHeightParameter.Visible = false;

                    comboBox_Diameter.Enabled = true;

                    comboBox_Diameter.Visible = true;


                    cbLengthParameter.Text = "";

                    cbHeightParameter.Text = "";

                    label4.Visible = false;
                    label16.Visible = false;
                    label17.Visible = false;

                    label19.Visible = true;
                }
            }
        }

        /// <summary>
        /// The two source radio buttons are kept opposite by hand before the source state is
        /// refreshed.
        /// </summary>
        private void rbRfaFile_RadioClick(object sender, EventArgs e)
        {
            this.rbLoadedFamily.Checked = !this.rbRfaFile.Checked;

            FamilySourceChanged();

        }

        /// <summary>
        /// Mirror of the file-source handler: the file radio button is set opposite to this one.
        /// </summary>
        private void rbLoadedFamily_RadioClick(object sender, EventArgs e)
        {
            this.rbRfaFile.Checked = !this.rbLoadedFamily.Checked;
            FamilySourceChanged();

        }

        /// <summary>
        /// The path box is editable only for the file source. When an existing file's name matches
        /// a project family, the source switches to "loaded"; familyFrom is never set back here
        /// otherwise.
        /// </summary>
        private void FamilySourceChanged()
        {
            bool selectRfaFile = this.rbRfaFile.Checked;
            this.tbFamilyName.Enabled = selectRfaFile;

            //更新状态
            if (this.cbLoadedFamilies.Items.Count>0)
            {
                // The combo state is refreshed only when there is something to select.
                SelectedFamilyChanged();
            }
           
            if (selectRfaFile)
            {
                string fName = this.tbFamilyName.Text;
                // Only a path that exists on disk is matched, so a half-typed path changes
                // nothing.
                if (File.Exists(fName))
                {
                    if ((m_ProjectFamilyList != null) && (m_ProjectFamilyList.Count > 0))
                    {
                        foreach (var fi in m_ProjectFamilyList)
                        {
                            if (fi.Name == Path.GetFileNameWithoutExtension(fName))
                            {
                                familyFrom = "loaded";
                                mTargetFamily = fi;
                                break;
                            }
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// CheckedChanged fires on both shape buttons, so each handler acts only for the button
        /// that became checked, and InitParamCombo runs once per switch.
        /// </summary>
        private void radioButton_Rect_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton_Rect.Checked == true)
            {
                this.IsRect = true;
                InitParamCombo();
            }
        }

        /// <summary>
        /// Same rule for the circle button: it acts only when it becomes checked, then resets the
        /// parameter combos for diameter entry.
        /// </summary>
        private void radioButton_Circle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton_Circle.Checked == true)
            {
                this.IsRect = false;
                InitParamCombo();
            }
        }
    }
}
