/*
 * Collects the settings for generating ducts: level, system type, a filtered duct type, fitting
 * linking, alignment and the offset/height values. Load binds the combos from the document: the
 * system is fixed to SupplyAir when found, and the duct type prefers a configured key. The
 * generate button checks the input, builds DuctInputParas for the caller to read through
 * CreateDuctPara, saves the settings to FormDuctCreate.xml and closes with OK. ReadUserConfig
 * reads the same six elements back into the controls.
 */
using Autodesk.Revit.DB;
using BriroDorRevitDWG;
using CalreRen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalreRen.UI;
using System.IO;
using System.Xml;
using Autodesk.Revit.DB.Mechanical;

namespace TorroTix
{
    public partial class FormDuctCreate : CalreRen.BRIRODORBaseForm
    {
        /// <summary>
        /// Set through ActiveDoc before the form loads; both Load and the generate button query it.
        /// </summary>
        Document m_doc = null;

        /// <summary>
        /// Stays null until the generate button succeeds, so callers should read it only after
        /// DialogResult OK.
        /// </summary>
        DuctInputParas m_ductInputParas;//结果

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.RadioButton radioButton_FgDefaultOffset;
        private System.Windows.Forms.RadioButton radioButton_AllOffset;
        private System.Windows.Forms.TextBox textBox_FgAllOffset;
        private System.Windows.Forms.CheckBox checkBox_LinkDuctFitting;
        private System.Windows.Forms.Button button_GenRevitModel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox_DuctAlignType;
        private CalreRen.UI.SearchComboBox comboBox_DuctType;
        private CalreRen.UI.SearchComboBox comboBox_SystemType;
        private System.Windows.Forms.Label label8;
        private CalreRen.UI.SearchComboBox comboBox_Level;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox_FgDefaultOffset;
        private System.Windows.Forms.TextBox textBox_FgDefaultHeight;
        private CalreRen.UI.GroupBoxRound groupBoxRound_SideLayer;
        private CalreRen.UI.GroupBoxRound groupBoxRound1;

        public Document ActiveDoc
        {
            set
            {
                m_doc = value;

            }
        }

        public DuctInputParas CreateDuctPara
        {
            get
            {
                return m_ductInputParas;
            }
        }

        public FormDuctCreate() : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills the three combos from the document. Each selection is made only when a matching
        /// index exists.
        /// </summary>
        private void FormDuctCreate_Load(object sender, EventArgs e)
        {
            FamilyHelper familyHelper = new FamilyHelper(FamilyType.Conduit);

            //1. 楼层用户不配置
            List<Level> lvList = BriroDorRevitLibrary.GetAllLevel(m_doc);
            if (lvList.Count > 0)
            {
                // Levels are displayed by elevation, and the first listed level is selected
                // through the "selection" attribute.
                comboBox_Level.BindItemList(lvList, level => level.Elevation);

                //选择标高
                string selection = Convert.ToString(lvList[0].Elevation);
                CalreRen.UI.SearchAttributes att = comboBox_Level.Attributes;
                att["selection"] = selection;
                comboBox_Level.Attributes = att;
                comboBox_Level.SetIndexFromAttribute(selection);
            }

            //2. 系统
            List<Autodesk.Revit.DB.Mechanical.MechanicalSystemType> ductSystemList = BriroDorRevitLibrary.GetAllDuctSystemType(m_doc);

            // Systems are shown by name; the loop below finds the position of the one named after
            // the SupplyAir classification.
            comboBox_SystemType.BindItemList(ductSystemList, lv => { return lv.Name; });

            //剔除其他的，只留下默认的
            String filter = MEPSystemClassification.SupplyAir.ToString();
            int index = 0;
            foreach (MechanicalSystemType system in ductSystemList)
            {
                if (system.Name == filter)
                {
                    break;
                }
                index++;
            }

            // When the system is found, it is selected and the combo is locked. When it is not,
            // index equals Count, nothing is selected here and the combo stays enabled.
            if (index < ductSystemList.Count)
            {
                comboBox_SystemType.SelectedIndex = index;
                comboBox_SystemType.Enabled = false;
            }


            //2. 管子类型
            //1）过滤, 找到 名为 BRIRODOR_DuctType 的族
            List<DuctType> ductTypList = BriroDorRevitLibrary.GetAllDuctType(m_doc);

            // Only duct types whose name equals DuctSystem.BRIRODOR_DuctType are kept, and each is
            // displayed by its calculated-size string.
            ductTypList = ductTypList.FindAll(a=>a.Name == DuctSystem.BRIRODOR_DuctType);

            comboBox_DuctType.BindItemList(ductTypList, p => {
                String temp = p.get_Parameter(BuiltInParameter.RBS_CALCULATED_SIZE).AsString();
                return temp;
            });


            //优先选择此键值的，否则选择第一个
            String active = String.Format("{0}{1}", AddinConfig.instance.AddinName, "ConduitType");
            // Prefers the type whose calculated size equals the add-in name plus "ConduitType".
            // For example, with three types and no match, index reaches 3, is reset to 0, and the
            // first type is selected.
            index = 0;
            foreach (DuctType wt in ductTypList)
            {
                String temp = wt.get_Parameter(BuiltInParameter.RBS_CALCULATED_SIZE).AsString();

                if (temp == active)
                {
                    break;
                }
                index++;
            }
            if (index == ductTypList.Count) index = 0;

            // With an empty list, index 0 equals Count 0, so no type is selected.
            if (index < ductTypList.Count)
            {
                comboBox_DuctType.SelectedIndex = index;
                String temp = ductTypList[index].get_Parameter(BuiltInParameter.RBS_CALCULATED_SIZE).AsString();
                comboBox_DuctType.Attributes["selection"] = temp;
            }

        }

        /// <summary>
        /// 生成风管
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_GenRevitModel_Click(object sender, EventArgs e)
        {            
            // The lists are fetched and filtered again, and the combo indexes are used against
            // them directly, so this depends on the lists coming back in the same order as when
            // the combos were bound.
            List<MechanicalSystemType> ductSystemList = BriroDorRevitLibrary.GetAllDuctSystemType(m_doc);
            List<DuctType> ductTypeList = BriroDorRevitLibrary.GetAllDuctType(m_doc);

            ductTypeList = ductTypeList.FindAll(a => a.Name == DuctSystem.BRIRODOR_DuctType);

            // An index of -1 means no selection; an empty list would also make the indexing below
            // fail, so both are rejected with one message.
            if (comboBox_Level.SelectedIndex == -1 ||
                comboBox_SystemType.SelectedIndex == -1 ||
                comboBox_DuctType.SelectedIndex == -1 ||
                ductSystemList.Count == 0 ||
                ductTypeList.Count == 0)
            {
                MessageBox.Show("楼层或风管系统或风管类型没有选择!");
                return;
            }

            bool linkFitting = checkBox_LinkDuctFitting.Checked;

            bool bDuctAlignmentDefault = radioButton_FgDefaultOffset.Checked;

            double offsetDefault, fgDefaultHeight, fgAllOffset;
            // All three boxes must parse as doubles in the current culture, even the offset box
            // that alignment type 0 disables.
            if (!double.TryParse(this.textBox_FgDefaultOffset.Text, out offsetDefault) ||
                !double.TryParse(textBox_FgDefaultHeight.Text, out fgDefaultHeight) ||
                !double.TryParse(this.textBox_FgAllOffset.Text, out fgAllOffset))
            {
                MessageBox.Show("偏移或高度输入无效!");
                return;
            }

            // Both layer flags are always passed as false.
            bool BLayer1 = false;
            bool BLayer2 = false;



            m_ductInputParas = new DuctInputParas(

                           ductSystemList[comboBox_SystemType.SelectedIndex],
                           ductTypeList[comboBox_DuctType.SelectedIndex],
                           BriroDorRevitLibrary.GetAllLevel(m_doc)[comboBox_Level.SelectedIndex],
                           linkFitting,
                           bDuctAlignmentDefault,
                           offsetDefault,
                           BLayer1, BLayer2,fgDefaultHeight, fgAllOffset
                           );

            //记录
            WriteUserConfig();

            //退出
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The path is built by plain concatenation, so LocalAPPCfgPath must end with a separator.
        /// A file that fails to load shows its error and is abandoned without changing any control.
        /// </summary>
        private void ReadUserConfig()
        {
            string userCfgFile = String.Concat(AddinConfig.instance.LocalAPPCfgPath, "FormDuctCreate.xml");
            if (System.IO.File.Exists(userCfgFile))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(userCfgFile);
                    
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.Message);                    
                    doc = null;
                }
                if (doc == null)
                {
                    return;
                }

                // Each element is read by name from the root, in the same order WriteUserConfig
                // writes them.
                string text = doc.DocumentElement.SelectSingleNode("DefaultAlign").InnerText;
                int i = 0;
               
                if (int.TryParse(text, out i))
                {
                    // The stored number is used directly as the alignment combo index.
                    this.comboBox_DuctAlignType.SelectedIndex = i;
                }
                text = doc.DocumentElement.SelectSingleNode("DefaultOffset").InnerText;

                // Values are applied only when they parse as integers, so text such as "12.5" is
                // ignored here even though the generate button accepts decimals.
                if (int.TryParse(text, out i))
                {
                    this.textBox_FgDefaultOffset.Text = text;
                }

                text = doc.DocumentElement.SelectSingleNode("FgAllOffset").InnerText;

                if (int.TryParse(text, out i))
                {
                    this.textBox_FgAllOffset.Text = text;
                }
                
                text = doc.DocumentElement.SelectSingleNode("checkLinkFitting").InnerText;
                // Only "True" changes the checkbox; any other text leaves its current state.
                if (text.Equals("True"))
                {
                    this.checkBox_LinkDuctFitting.Checked = true;
                }

                text = doc.DocumentElement.SelectSingleNode("offsetZ").InnerText;

                if (int.TryParse(text, out i))
                {
                    this.textBox_FgDefaultHeight.Text = text;
                }

                text = doc.DocumentElement.SelectSingleNode("defaultHeight").InnerText;

                bool b1 = false;

                // The stored boolean chooses between the default-offset and all-offset radio
                // buttons.
                if (bool.TryParse(text, out b1))
                {
                    this.radioButton_FgDefaultOffset.Checked = b1;
                    this.radioButton_AllOffset.Checked = !b1;
                }
            }
        }

        /// <summary>
        /// Saves the current control values as six child elements of a root element, in the file
        /// that ReadUserConfig loads.
        /// </summary>
        private void WriteUserConfig()
        {
            string str = String.Concat(AddinConfig.instance.LocalAPPCfgPath, "Duct");
            // The trailing "Duct" placeholder is replaced with the file name FormDuctCreate.xml.
            str = str.Replace("Duct", "FormDuctCreate.xml");

            bool b = Directory.Exists(AddinConfig.instance.LocalAPPCfgPath);
            if (!b)
            {
                Directory.CreateDirectory(AddinConfig.instance.LocalAPPCfgPath);
            }

            // Creating the file first surfaces path or permission errors early; on failure the
            // method returns without writing.
            try
            {
                FileStream fileStream = File.Create(str);
                fileStream.Flush();
                fileStream.Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(String.Format("错误开始：\n{0}", exception.Message));
                return;
            }
            // Values are stored exactly as shown in the controls: the combo index, the raw box
            // text and the checkbox and radio states as "True"/"False".
            XmlDocument doc = new XmlDocument();
            XmlElement item = doc.CreateElement("root");
            XmlElement xmlElement = doc.CreateElement("DefaultAlign");
            string str1 = this.comboBox_DuctAlignType.SelectedIndex.ToString();
            xmlElement.InnerText = str1;
            item.AppendChild(xmlElement);
            xmlElement = doc.CreateElement("DefaultOffset");
            str1 = this.textBox_FgDefaultOffset.Text;
            xmlElement.InnerText = str1;
            item.AppendChild(xmlElement);
            xmlElement = doc.CreateElement("FgAllOffset");
            str1 = this.textBox_FgAllOffset.Text;

            xmlElement.InnerText = str1;
            item.AppendChild(xmlElement);
            xmlElement = doc.CreateElement("checkLinkFitting");
            str1 = this.checkBox_LinkDuctFitting.Checked.ToString();
            xmlElement.InnerText = str1;
            item.AppendChild(xmlElement);

            xmlElement = doc.CreateElement("offsetZ");
            str1 = this.textBox_FgDefaultHeight.Text;
            xmlElement.InnerText = str1;
            item.AppendChild(xmlElement);


            xmlElement = doc.CreateElement("defaultHeight");
            str1 = this.radioButton_FgDefaultOffset.Checked.ToString();
            xmlElement.InnerText = str1;
            item.AppendChild(xmlElement);

            doc.AppendChild(item);
            // The file is written indented, as UTF-8 without a byte-order mark.
            XmlWriterSettings xmlWriterSetting = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = new UTF8Encoding(false)
            };                    
            using (XmlWriter xmlWriter = XmlWriter.Create(str, xmlWriterSetting))
            {
                doc.Save(xmlWriter);
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void comboBox_DuctAlignType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 disables the offset box and 1 enables it; any other index leaves it
            // unchanged.
            int index = comboBox_DuctAlignType.SelectedIndex;
            switch (index)
            {
                case 0://默认
                    textBox_FgDefaultOffset.Enabled = false;
                    break;
                case 1:
                    textBox_FgDefaultOffset.Enabled = true;
                    break;
            }
        }
    }
}
