/*
 * Collects settings for creating a foundation floor, a foundation wall, foundation beams and
 * waterproofing in a Revit document. On load it fills the combo boxes with names of basic wall
 * types, floor types and levels gathered from m_doc. If m_Data carries an earlier result, it then
 * restores the checkboxes, radio choices and selections. OK reads the controls, checks the
 * choices, builds a new FoundationBedData into m_Data and disposes the form, while Cancel disposes
 * it and leaves m_Data untouched. The caller must assign m_Doc and m_Data before the form loads,
 * because Load reads both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace BRABETRA
{
    public partial class CreateFoundationBedForm : CalreRen.BRIRODORBaseForm
    {
        /// <summary>
        /// Document queried by GetAllType; it must be set before Load runs.
        /// </summary>
        public Document m_doc;
        /// <summary>
        /// Serves as both input and output: Load reads it to prefill the controls, and OK replaces
        /// it with the confirmed settings.
        /// </summary>
        public FoundationBedData m_Data;
        public WaterProof wp_WaterProof;        
        public CreateFoundationBedForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read straight from the radio button rather than from m_Data, so it reflects the
        /// control's current state.
        /// </summary>
        public bool InsMainMode
        {
            get { return radioButton_Master.Checked; }
        }
        /// <summary>
        /// Fills all six combo boxes first, then restores earlier choices, because selecting by
        /// name only works once the names are in the lists.
        /// </summary>
        private void CreatePlasterForm_Load(object sender, EventArgs e)
        {
            string oldWallType = ""; string oldFloorType = ""; string oldLevel = "";


            // Each call runs its own collector query on m_doc, keeping only elements of exactly
            // the given class.
            List<WallType> allWallType = GetAllType(typeof(WallType)).Cast<WallType>().ToList();
            List<FloorType> allFoorType = GetAllType(typeof(FloorType)).Cast<FloorType>().ToList();
            List<Level> allLevel = GetAllType(typeof(Level)).Cast<Level>().ToList();
            //  loc wall

            List<WallType> _listPartWallTypes = new List<WallType>();

            // Keeps only Basic wall types, so curtain and stacked wall types never appear in
            // either wall list.
            _listPartWallTypes = allWallType.FindAll(f => f.Kind == WallKind.Basic);

            // The same names go into the foundation and waterproof lists, so both sections choose
            // from identical options.
            foreach (WallType ee in _listPartWallTypes)
            {
                comboBox_Wall.Items.Add(ee.Name);
                comboBox_WaterProofWall.Items.Add(ee.Name);

            }

            //  loc floor

            List<FloorType> _listPartFloorTypes = new List<FloorType>();
            _listPartFloorTypes = allFoorType.Select(f => f).ToList();

            foreach (FloorType ee in _listPartFloorTypes)
            {
                comboBox_Floor.Items.Add(ee.Name);
                comboBox_WaterProofFloor.Items.Add(ee.Name);
            }

            //  loc mức

            List<Level> _listPartLevels = new List<Level>();

            _listPartLevels = allLevel;

            foreach (Level ee in _listPartLevels)
            {
                comboBox_Level.Items.Add(ee.Name);
                comboBox_WaterProofLevel.Items.Add(ee.Name);
            }

            // Restoring happens only when the earlier data is flagged as a result; otherwise every
            // combo box stays unselected.
            if (m_Data.checkResult)
            {
                checkBox_AddFoundation.Checked = m_Data.createFoundation;
                checkBox1_AddWaterProof.Checked = m_Data.createWaterProof;
                if (m_Data.createFoundation) { 
                oldWallType = m_Data.wallT_F;
                oldFloorType = m_Data.floorT;
                oldLevel = m_Data.levTrenT_F;
                radioButton_Column.Checked = m_Data.craeteBeam;
                radioButton_Raft.Checked = m_Data.raetType;
                    // A length is shown only for the beam mode; the raft sub-option is restored
                    // only when raft mode was stored.
                    if (m_Data.craeteBeam)
                    {
                        textBox_Len.Text = m_Data.beamDegree.ToString();
                    }
                    else if(m_Data.raetType) {
                        radioButton_Master.Checked = !m_Data.raetTypeWithFloor;
                        radioButton_Link.Checked = m_Data.raetTypeWithFloor;
                    }
                    // Matching needs the exact stored name; no item is selected when none matches.
                    foreach (var item in comboBox_Level.Items)
                    {
                        if (item.ToString().Equals(oldLevel))
                            comboBox_Level.Text = item.ToString();
                    }

                    foreach (var item in comboBox_Wall.Items)
                    {
                        if (item.ToString().Equals(oldWallType))
                            comboBox_Wall.Text = item.ToString();
                    }

                    foreach (var item in comboBox_Floor.Items)
                    {
                        if (item.ToString().Equals(oldFloorType))
                            comboBox_Floor.Text = item.ToString();
                    }
                }
                // Reuses the same temporaries, overwritten with the waterproof values, and matches
                // them against the waterproof lists.
                if (m_Data.createWaterProof) { 
                oldWallType = m_Data.wallT_W;
                oldFloorType = m_Data.floorT_W;
                oldLevel =m_Data.levTrenT_W;

                foreach (var item in comboBox_WaterProofLevel.Items)
                {
                    if (item.ToString().Equals(oldLevel))
                        comboBox_WaterProofLevel.Text = item.ToString();
                }

                foreach (var item in comboBox_WaterProofWall.Items)
                {
                    if (item.ToString().Equals(oldWallType))
                        comboBox_WaterProofWall.Text = item.ToString();
                }

                foreach (var item in comboBox_WaterProofFloor.Items)
                {
                    if (item.ToString().Equals(oldFloorType))
                        comboBox_WaterProofFloor.Text = item.ToString();
                }

            }
            }

        }
        /// <summary>
        /// Finds the first wall type whose name equals strName exactly and returns its position, or
        /// -1 for a null name or no match; for example, "B" in [A, B] gives 1.
        /// </summary>
        public int GetDexWallType(string strName, List<WallType> listWallType)
        {
            int index = -1;
            if (strName != null)
            {
                string strText = strName;
                var wType = listWallType.Find(f => f.Name.Equals(strText));
                if (wType != null)
                {
                    index = listWallType.IndexOf(wType);
                }
            }
            return index;
        }
        /// <summary>
        /// Same lookup as GetDexWallType, applied to floor types.
        /// </summary>
        public int GetDexFloorType(string strName, List<FloorType> listFloorType)
        {
            int index = -1;
            if (strName != null)
            {
                string strText = strName;
                var fType = listFloorType.Find(f => f.Name.Equals(strText));
                if (fType != null)
                {
                    index = listFloorType.IndexOf(fType);
                }
            }
            return index;
        }
        /// <summary>
        /// Same lookup as GetDexWallType, applied to levels.
        /// </summary>
        public int GetDexLevel(string strName, List<Level> levels)
        {
            int index = -1;
            if (strName != null)
            {
                string strText = strName;
                var level = levels.Find(f => f.Name.Equals(strText));
                if (level != null)
                {
                    index = levels.IndexOf(level);
                }
            }
            return index;
        }
        /// <summary>
        /// Builds a new collector over m_doc for every call and filters it by class; a null m_doc
        /// makes the collector constructor fail.
        /// </summary>
        public List<Element> GetAllType(Type type)
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_doc);
            collector.OfClass(type);
            return collector.ToElements().ToList();
        }

        /// <summary>
        /// Validates the choices and stores them; on success it replaces m_Data and closes the
        /// form, and on a failed check it shows a message and leaves the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {

            string _levTop = comboBox_Level.Text;
            string _wallType = comboBox_Wall.Text;
            string _floorType = comboBox_Floor.Text;
            string _levTopWaterProof = comboBox_WaterProofLevel.Text;
            string _wallTypeWaterProof = comboBox_WaterProofWall.Text;
            string _floorTypeWaterProof = comboBox_WaterProofFloor.Text;
            bool raftType = radioButton_Raft.Checked;
            bool raftTypeWithFloor = radioButton_Link.Checked;
            bool createFondation = checkBox_AddFoundation.Checked;
            bool craeteBeandegl = radioButton_Column.Checked;
            // The length text is converted before the try block, so any exception from the
            // conversion is not handled by the catch below.
            double beandegl = RevitClassLibrary. MModels.UnitUtility.Converter(textBox_Len.Text);
            bool createWaterProof = checkBox1_AddWaterProof.Checked;


            try
            {

                // Waterproof fields are checked only when waterproofing is enabled; when both
                // sections are enabled, the same wall type for foundation and waterproofing is
                // rejected.
                if (_wallType == null || (_wallTypeWaterProof == null && createWaterProof) || createWaterProof && createFondation && _wallType.Equals(_wallTypeWaterProof))
                {
                    MessageBox.Show("Vui lòng chọn loại tường, kiểm tra lại loại tường trùng nhau khi tạo móng và chống thấm");
                    return;
                }
                else if (_floorType == null || (_floorTypeWaterProof == null && createWaterProof))
                {
                    MessageBox.Show("Vui lòng chọn loại sàn");
                    return;
                }
                else if (_levTop == null || (_levTopWaterProof == null && createWaterProof))
                {
                    MessageBox.Show("Vui lòng chọn mức trên");
                    return;
                }

                // m_Data is replaced only after every check passes, and the caller reads it once
                // the form is disposed.
                m_Data = new FoundationBedData(_levTop, _wallType, _floorType, raftType, craeteBeandegl, beandegl,raftTypeWithFloor, _levTopWaterProof, _wallTypeWaterProof, _floorTypeWaterProof, createFondation, createWaterProof, true);
                this.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closes the form without touching m_Data, so the caller still sees the data it passed in.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// The raft sub-options are usable only while raft is checked, and the length box is always
        /// disabled here.
        /// </summary>
        private void radioButton_Raft_CheckedChanged(object sender, EventArgs e)
        {
            radioButton_Link.Enabled = radioButton_Raft.Checked;
            radioButton_Master.Enabled = radioButton_Raft.Checked;
            textBox_Len.Enabled = false;
        }

        /// <summary>
        /// Column mode enables the length box and disables the strip option, the raft option and
        /// the foundation checkbox until column is cleared.
        /// </summary>
        private void radioButton_Column_CheckedChanged(object sender, EventArgs e)
        {
            textBox_Len.Enabled = radioButton_Column.Checked;

            radioButton_Strip.Enabled = !radioButton_Column.Checked;
            radioButton_Raft.Enabled = !radioButton_Column.Checked;

            checkBox_AddFoundation.Enabled = !radioButton_Column.Checked;
        }

        /// <summary>
        /// Strip mode disables the column option and the length box.
        /// </summary>
        private void radioButton_Strip_CheckedChanged(object sender, EventArgs e)
        {
            radioButton_Column.Enabled = !radioButton_Strip.Checked;
            textBox_Len.Enabled = false;
        }

        /// <summary>
        /// The checkbox enables or disables the whole waterproof group, including every combo box
        /// inside it.
        /// </summary>
        private void checkBox1_AddWaterProof_CheckedChanged(object sender, EventArgs e)
        {
            groupBox_WaterProof.Enabled = checkBox1_AddWaterProof.Checked;
        }

        /// <summary>
        /// The checkbox enables or disables the whole foundation floor group, including its level
        /// and floor lists.
        /// </summary>
        private void checkBox_AddFoundation_CheckedChanged(object sender, EventArgs e)
        {
            groupBox_Foundation.Enabled = checkBox_AddFoundation.Checked;
        }

    }
}
