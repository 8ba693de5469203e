using System.Drawing;
using System.Windows.Forms;
using Color = Autodesk.Revit.DB.Color;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Macros;

namespace RenroNor {
    /// <summary>
    /// Shared working state for the clear-height check. Each public m_ field and the property of
    /// the same name are separate stores, so code must read the member it wrote.
    /// </summary>
    public partial class myFunctions {

        /// <summary>
        /// Assigning m_doc leaves the doc property unchanged, and the reverse holds too.
        /// </summary>
        public Document m_doc;
        public UIDocument m_uidoc;
        public ModelText m_redMT;
        public ModelText m_greenMT;
        public IList<Document> m_docs;
        public Dictionary<Document, IList<ElementId>> m_D_docToid;
        /// <summary>
        /// Keyed by string rather than by Document, so every lookup must build the key exactly as
        /// it was stored.
        /// </summary>
        public Dictionary<string, Autodesk.Revit.DB.Transform> m_D_docToTransfrom;
        public bool m_IsShowAll;
        public double m_limitHeight;
        public double m_solidH;
        ModelText sizeMT;
        ModelText bottomelevationMT;
        ModelText topelevation;
        public View3D m_cView3D;
        public Document beamDoc;
        XYZ mtVector;
        public int createNums;
        XYZ Down_Z;
        XYZ Up_Z;
        Options opt;
        IList<XYZ> loopPts;
        IList<CurveLoop> loops;
        IList<ElementFilter> filterSet;
        ElementCategoryFilter beamFilter;
        ElementCategoryFilter foundationFilter;
        ElementCategoryFilter floorFilter;
        ElementClassFilter floorTypeFilter;
        #region Accessors
        /// <summary>
        /// Accessor for the active  document.
        /// </summary>
        Document doc {
            get;
            set;
        }
    /// <summary>
    /// Accessor for the active ui document.
    /// </summary>
    UIDocument uidoc {
        get;
        set;
    }
    /// <summary>
    /// Accessor for the ModelText to be added. (red)
    /// </summary>
    ModelText redMT {
        get;
        set;
    }

    /// <summary>
    /// Accessor for the ModelText to be added.(green)
    /// </summary>
    ModelText greenMT {
        get;
        set;
    }
    /// <summary>
    /// Accessor for the active Documents.
    /// </summary>
    IList<Document> docs {
        get;
        set;
    }
    /// <summary>
    /// Accessor for the active Documents Dictionary.
    /// </summary>
    Dictionary<Document, IList<ElementId>> D_docToid {
        get;
        set;
    }
    /// <summary>
    /// Accessor for the IsShowAll Flag.
    /// </summary>
    bool IsShowAll {
        get;
        set;
    }
    /// <summary>
    /// Accessor for the Limit Height Value.
    /// </summary>
    double limitHeight {
        get;
        set;
    }
    /// <summary>
    /// Accessor for the Solid Height Value.
    /// </summary>
    double solidH {
        get;
        set;
    }
    View3D cView3D {
        get;
        set;
    }
    /// <summary>
    /// These three properties keep their own values, apart from the private fields sizeMT,
    /// bottomelevationMT and topelevation.
    /// </summary>
    public ModelText SizeMT {
        get;
        set;
    }
    public ModelText BottomelevationMT {
        get;
        set;
    }
    public ModelText Topelevation {
        get;
        set;
    }
    #endregion Accessors
}

}
