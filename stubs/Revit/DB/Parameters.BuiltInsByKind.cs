// A stand-in for Revit's API, written for this project's callers: which built-in parameters an element has.
using System;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>
        /// The built-in parameters that Revit gives every element of a kind, answered (empty until set) though the
        /// model file does not set them; any other built-in parameter is there only when the model file or the code set it.
        /// </summary>
        private static readonly (Type Kind, BuiltInParameter[] BuiltIns)[] Kinds =
        {
            (typeof(Element), new[] { BuiltInParameter.ELEM_TYPE_PARAM, BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM, BuiltInParameter.ELEM_PARTITION_PARAM,
                BuiltInParameter.ALL_MODEL_OBSOLETE_COMMENTS }),
            (typeof(ElementType), new[] { BuiltInParameter.SYMBOL_NAME_PARAM, BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM }),
            (typeof(DimensionType), new[] { BuiltInParameter.TEXT_FONT }),
            (typeof(TextNoteType), new[] { BuiltInParameter.TEXT_FONT }),
            (typeof(Wall), new[] { BuiltInParameter.WALL_BASE_OFFSET, BuiltInParameter.WALL_HEIGHT_TYPE }),
            (typeof(Floor), new[] { BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM }),
            (typeof(FamilyInstance), new[] { BuiltInParameter.FAMILY_LEVEL_PARAM }),
            (typeof(MEPCurve), new[] { BuiltInParameter.RBS_CURVE_WIDTH_PARAM, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, BuiltInParameter.RBS_CURVE_DIAMETER_PARAM,
                BuiltInParameter.RBS_OFFSET_PARAM, BuiltInParameter.RBS_START_CONNECTOR_BOTTOM_ELEVATION, BuiltInParameter.RBS_CALCULATED_SIZE }),
            (typeof(Pipe), new[] { BuiltInParameter.RBS_PIPE_DIAMETER_PARAM, BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM }),
            (typeof(Duct), new[] { BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM }),
            (typeof(Stairs), new[] { BuiltInParameter.STAIRS_BASE_OFFSET, BuiltInParameter.STAIRS_TOP_OFFSET }),
            (typeof(View), new[] { BuiltInParameter.VIEW_NAME }),
            (typeof(ViewPlan), new[] { BuiltInParameter.PLAN_VIEW_LEVEL }),
            (typeof(View3D), new[] { BuiltInParameter.VIEWER_BOUND_OFFSET_FAR }),
            (typeof(ViewSection), new[] { BuiltInParameter.VIEWER_BOUND_OFFSET_FAR }),
        };

        private bool Has(BuiltInParameter builtIn) => Kinds.Any(k => k.Kind.IsInstanceOfType(this) && k.BuiltIns.Contains(builtIn));

        /// <summary>Gives the target each parameter that has a value here, with that value: the stand-in's copies of elements and types.</summary>
        internal void CopyParametersTo(Element target)
        {
            foreach (Parameter p in Parameters)
            {
                target.AddParameter(p.Definition.Name, p.StorageType == StorageType.Double ? p.AsDouble()
                    : p.StorageType == StorageType.Integer ? p.AsInteger() : p.StorageType == StorageType.ElementId ? p.AsElementId() : p.AsString());
            }
        }
    }
}
