namespace BatchThinBody
{
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Events;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using Autodesk.Revit.UI;
    using BIM.Net.Win32API;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    internal partial class ThinbodyExcute : IExternalEventHandler
    {
        private ThinbodyData data;
        private int c1;

        /// <summary>
        /// An int position plus an info string, so a progress update can be passed to
        /// Control.Invoke from another thread.
        /// </summary>
        private delegate void SetPos(int ipos, string vinfo);

        private List<string> fstr;
        private int familys;
        private int link;
        private int import;
        private List<ElementId> listDelIds;

        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;
    }
}
