namespace BatchThinBody
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Transaction(TransactionMode.Manual)]
    public partial class Thinbody : IExternalCommand
    {
        /// <summary>
        /// Both fields start as null, so each must be assigned before use.
        /// </summary>
        private ThinbodyData data;
        private List<string> fstr;
    }
}
