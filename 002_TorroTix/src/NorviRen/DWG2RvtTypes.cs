using System.Windows.Forms;

namespace NorviRen
{
    /// <summary>
    /// A wall type found in the CAD drawing: the exchange file's wall type (index, width, material).
    /// </summary>
    public class ImportWallType : XMLDatas.WallType
    {
    }

    /// <summary>
    /// A beam type found in the CAD drawing. The exchange file has no beams, so it carries nothing yet.
    /// </summary>
    public class BeamType
    {
    }

    /// <summary>
    /// A window type found in the CAD drawing: the exchange file's opening type (label, width, height).
    /// </summary>
    public class WindowType : XMLDatas.OpeningType
    {
    }

    /// <summary>
    /// A door type found in the CAD drawing: the exchange file's opening type.
    /// </summary>
    public class DoorType : XMLDatas.OpeningType
    {
    }

    /// <summary>
    /// A door-window (door with a window beside it) type found in the CAD drawing: the exchange file's opening type.
    /// </summary>
    public class DoorWindowType : XMLDatas.OpeningType
    {
    }

    /// <summary>
    /// The kind of component the CAD-to-model settings are working on.
    /// </summary>
    public enum ComponentType
    {
        Wall,
        Column,
        Beam,
        Door,
        Window,
        DoorWindow
    }

    /// <summary>
    /// The window that previews the CAD drawing beside the CAD-to-model settings (FormDWG2Rvt.mFormDWG).
    /// </summary>
    public class FormPreviewDWG : Form
    {
        public FormPreviewDWG()
        {
            Text = "DWG";
        }
    }
}
