/*
 * Defines the nested data types for a Revit external command that runs with manual transactions.
 * FormDatas records, for each element category, whether it is included and which prefix and suffix
 * apply, plus separate naming rules for the structural and MEP groups. LanguageDatas builds
 * category labels in English or Chinese. CopyEventHandler settles type-name clashes when elements
 * are copied.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using System.Windows.Forms;
using Autodesk.Revit.DB.Structure;

namespace Component_ReName
{
    [Transaction(TransactionMode.Manual)]
    public partial class ReName_main : IExternalCommand
    {
        /// <summary>
        /// Each member name lists, in order, the parts a rule joins: the axis number, optionally
        /// preceded by the level name and optionally followed by the type name.
        /// </summary>
        public enum NameRule { AxisNumber, LevelName_AxisNumber, AxisNumber_TypeName, LevelName_AxisNumber_TypeName }
        /// <summary>
        /// Walls, columns, model text and beams start enabled, while floors, Arch and all MEP
        /// categories start disabled; every prefix and suffix starts as null.
        /// </summary>
        public class FormDatas
        {
            public bool IsWall { get; set; } = true;
            public string WallPrefix { get; set; }
            public string WallSuffix { get; set; }


            public bool IsColumn { get; set; } = true;
            public string ColumnPrefix { get; set; }
            public string ColumnSuffix { get; set; }

            public bool IsModelText { get; set; } = true;
            public double ModelTextSize { get; set; } = 2;

            public bool IsBeam { get; set; } = true;
            public string BeamPrefix { get; set; }
            public string BeamSuffix { get; set; }

            public bool IsFloor { get; set; } = false;
            public string FloorPrefix { get; set; }
            public string FloorSuffix { get; set; }

            public NameRule NameTypeArch { get; set; } = NameRule.AxisNumber;//轴线类规则

            public bool IsArch { get; set; } = false;


            public bool IsDuct { get; set; } = false;

            public string DuctPrefix { get; set; }
            public string DuctSuffix { get; set; }

            public bool IsPipe { get; set; } = false;
            public string PipePrefix { get; set; }
            public string PipeSuffix { get; set; }


            public bool IsCableTray { get; set; } = false;
            public string CableTrayPrefix { get; set; }
            public string CableTraySuffix { get; set; }



            public bool IsConduit { get; set; } = false;
            public string ConduitPrefix { get; set; }
            public string ConduitSuffix { get; set; }

            public NameRule NameTypeMep { get; set; } = NameRule.AxisNumber;//轴线类规则



        }

        #region MyRegion
        public class LanguageDatas
        {
            /// <summary>
            /// Nothing in this class changes this flag, so every label resolves to English, e.g.
            /// WallName gives "WallsName" with no separator.
            /// </summary>
            private bool IsCN = false;
            private string Walls => IsCN ? "墙" : "Walls";
            private string Columns => IsCN ? "柱" : "Columns";
            private string Beams => IsCN ? "梁" : "Beams";
            private string Floors => IsCN ? "楼板" : "Floors";

            private string Ducts => IsCN ? "风管" : "Ducts";
            private string Pipes => IsCN ? "管道" : "Pipes";
            private string CableTrays => IsCN ? "桥架" : "CableTrays";
            private string Conduits => IsCN ? "线管" : "Conduits";

            private string Name => IsCN ? "名称" : "Name";

            public string WallName => $"{Walls}{Name}";
            public string ColumnName => $"{Columns}{Name}";
            public string BeamName => $"{Beams}{Name}";
            public string FloorName => $"{Floors}{Name}";

            public string DuctName => $"{Ducts}{Name}";
            public string PipeName => $"{Pipes}{Name}";
            public string CableTrayName => $"{CableTrays}{Name}";
            public string ConduitName => $"{Conduits}{Name}";

        }
        #endregion

        #region Copy
        public class CopyEventHandler : IDuplicateTypeNamesHandler
        {
            /// <summary>
            /// Returning UseDestinationTypes means that when copied elements carry type names
            /// already present in the target document, the target's existing types are kept and
            /// used.
            /// </summary>
            public DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args)
            {
                return DuplicateTypeAction.UseDestinationTypes;
            }
        }
        #endregion

        #region ProcessBar
        /// <summary>
        /// Being static, the flag belongs to the class rather than to one command instance, so it
        /// keeps its value across runs while the add-in remains loaded.
        /// </summary>
        static bool processIsStart = false;
        #endregion
    }
}
