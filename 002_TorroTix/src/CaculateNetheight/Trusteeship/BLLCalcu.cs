/*
 * Holds the state that this class's methods share in a Revit model: options, element filters, the
 * UI and database documents, and a data object passed to the constructor.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Document = Autodesk.Revit.DB.Document;

namespace CaculateNetheight.Trusteeship
{
    public partial class BLLCalcu
    {
        private DTLOptions DTLOptions { get; set; }

        private List<ElementFilter> CatFilterList { get; set; }

        private UIDocument UIDocument { get; set; }
        private Document Document { get; set; }

        private EEHData EEHData { get; set; }
        /// <summary>
        /// NoInlining makes the runtime keep the constructor as its own call rather than merging it
        /// into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BLLCalcu(EEHData eEHData)
        {
            InitDtloptions();
            EEHData = eEHData;
        }
    }
}
