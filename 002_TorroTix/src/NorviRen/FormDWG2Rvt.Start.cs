using System;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace NorviRen
{
    /// <summary>
    /// The CAD-to-model settings window (nothing opens it): it opens on the active document, lists its
    /// levels and wall types, and on OK writes the chosen levels and draw switches to its fields.
    /// </summary>
    public partial class FormDWG2Rvt
    {
        public FormDWG2Rvt(UIApplication uiApp)
        {
            InitializeComponent();
            mUIApp = uiApp;
            doc = uiApp.ActiveUIDocument.Document;
        }

        private void FormDWG2Rvt_Load(object sender, EventArgs e)
        {
            mLevels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            hostWallTypes = new FilteredElementCollector(doc).OfClass(typeof(WallType)).ToElements();
            foreach (Level level in mLevels)
            {
                CBBottomLevel.Items.Add(level.Name);
                CBTopLevel.Items.Add(level.Name);
            }
            foreach (Element wallType in hostWallTypes)
            {
                cbWallTypes.Items.Add(wallType.Name);
            }
            if (mLevels.Count > 0)
            {
                CBBottomLevel.SelectedIndex = 0;
                CBTopLevel.SelectedIndex = Math.Min(1, mLevels.Count - 1);
            }
            this.FormClosing += FormDWG2Rvt_FormClosing;
        }

        private void FormDWG2Rvt_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                return;
            // The index pair and the Level pair are written together.
            mSelectBottomLevel = CBBottomLevel.SelectedIndex;
            mSelectUpLevel = CBTopLevel.SelectedIndex;
            mBottomLevel = mSelectBottomLevel >= 0 ? mLevels[mSelectBottomLevel] : null;
            mTopLevel = mSelectUpLevel >= 0 ? mLevels[mSelectUpLevel] : null;
            drawGrid = chkGrid.Checked;
            drawRoom = chkRoom.Checked;
            drawWall = chkWall.Checked;
            drawColumn = chkColumn.Checked;
            drawWindowDoor = chkWindowDoor.Checked;
            drawBeam = chkBeam.Checked;
            createJiegouColumn = chkJiegou.Checked;
            positionMode = rbCoordinates.Checked;
        }
    }
}
