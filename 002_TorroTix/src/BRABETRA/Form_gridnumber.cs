using System.Windows.Forms;

namespace BRABETRA
{
    /// <summary>
    /// The modeless grid-number window that UIRibbon keeps a field for; nothing in the add-in opens it.
    /// </summary>
    public class Form_gridnumber : Form
    {
    }
}
