using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelnoTra
{
    /// <summary>
    /// The view-state window that vvCommand opens modeless after its clean-up: it lists the
    /// view filters of the active view that carry the ViewModelInfo marker, checked when enabled.
    /// </summary>
    public partial class FormSet : System.Windows.Forms.Form
    {
        public UIApplication mUIApp;
        public vvCommand mCommand;

        public FormSet(UIApplication uiApp, vvCommand command)
        {
            InitializeComponent();
            mUIApp = uiApp;
            mCommand = command;
        }

        private void FormSet_Load(object sender, EventArgs e)
        {
            Autodesk.Revit.DB.View view = mUIApp.ActiveUIDocument.ActiveGraphicalView;
            foreach (ElementId filterId in view.GetFilters())
            {
                Element filter = view.Document.GetElement(filterId);
                if (filter.Name.Contains(ViewModelInfo.ViewModeParameter))
                {
                    CLBFilter.Items.Add(filter.Name, view.GetIsFilterEnabled(filterId));
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
