/*
 * Windows Forms dialog with three buttons and a label, keeping command data, a message, an element
 * set and a FormClick; static createoneormore is shared by every instance.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace MellaLia
{
    public class ChangeDirection: Form
    {
        private Autodesk.Revit.UI.ExternalCommandData cmdDataForm;
        private string msgForm;
        private Autodesk.Revit.DB.ElementSet elementsForm;
        private FormClick fc;
        public static int createoneormore;

        private System.ComponentModel.IContainer components;
        private Button B1;
        private Button B2;
        private Button B3;
        private Label label1;
    }
}
