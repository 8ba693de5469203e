using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using MellaLia;

namespace TorroTix.Common
{
    public partial class BlockGenElementControl
    {
        private Document m_doc;
        private ComboBox comboBox_Family;
        private ComboBox comboBox_FamilyFront;

        /// <summary>
        /// 可选族类型的类别（先于 ActiveDoc 设置）：默认为管道附件。
        /// </summary>
        public BuiltInCategory FamilyCategory { get; set; } = BuiltInCategory.OST_PipeAccessory;

        /// <summary>
        /// 文档：可选的族类型为其中 FamilyCategory 类别的族类型。
        /// </summary>
        public Document ActiveDoc
        {
            set
            {
                m_doc = value;
                comboBox_Family = AddFamilyBox("comboBox_Family", 64);
                if (m_bDouble)
                {
                    comboBox_FamilyFront = AddFamilyBox("comboBox_FamilyFront", 92);
                }
            }
        }

        private ComboBox AddFamilyBox(string name, int top)
        {
            ComboBox box = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(8, top), Size = new System.Drawing.Size(222, 20) };
            box.DisplayMember = "Name";
            foreach (FamilySymbol fs in new FilteredElementCollector(m_doc).OfClass(typeof(FamilySymbol)).OfCategory(FamilyCategory).Cast<FamilySymbol>())
            {
                box.Items.Add(fs);
            }
            if (box.Items.Count > 0)
            {
                box.SelectedIndex = 0;
            }
            Controls.Add(box);
            return box;
        }

        /// <summary>
        /// 上端：放置标高处的标高与所选族类型。
        /// </summary>
        public List<InstanceParameter> GetInstanceParameter(out Level level, out FamilySymbol fs)
        {
            level = GetLevel(textBox_Elevation.Text);
            fs = comboBox_Family.SelectedItem as FamilySymbol;
            return new List<InstanceParameter>();
        }

        /// <summary>
        /// 前端：前端标高处的标高与所选族类型。
        /// </summary>
        public List<InstanceParameter> GetInstanceParameterFront(out Level level, out FamilySymbol fs)
        {
            level = GetLevel(textBox_ElevationFront.Text);
            fs = comboBox_FamilyFront.SelectedItem as FamilySymbol;
            return new List<InstanceParameter>();
        }

        /// <summary>
        /// 标高值（毫米）最近的标高；不是数值时取控件的默认高度。
        /// </summary>
        private Level GetLevel(string text)
        {
            double elevation;
            if (!double.TryParse(text, out elevation))
            {
                elevation = m_Elevation * 304.8;
            }
            return new FilteredElementCollector(m_doc).OfClass(typeof(Level)).Cast<Level>()
                .OrderBy(l => Math.Abs(l.Elevation * 304.8 - elevation)).FirstOrDefault();
        }
    }
}
