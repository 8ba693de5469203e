// A stand-in for Revit's API, written for this project's callers: host types with their layer structure (set back by the caller), layer functions, piping system types.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum MaterialFunctionAssignment { None, Structure, Substrate, Insulation, Finish1, Finish2, Membrane, StructuralDeck }

    public partial class CompoundStructureLayer
    {
        public int LayerId { get; internal set; }
        public MaterialFunctionAssignment Function { get; set; }
    }

    public partial class CompoundStructure
    {
        public void SetLayerWidth(int layerIdx, double width)
        {
            layers.First(l => l.LayerId == layerIdx).Width = width;
        }
    }

    /// <summary>A host type (floor, roof, ceiling ...): its layer structure is what was last set, one layer at first.</summary>
    public partial class HostObjAttributes : ElementType
    {
        private CompoundStructure compoundStructure;
        public CompoundStructure GetCompoundStructure() => compoundStructure ?? new CompoundStructure(0);
        public void SetCompoundStructure(CompoundStructure structure)
        {
            Document?.EnsureTransaction();
            compoundStructure = structure;
            Document?.MarkModified(Id);
        }
    }

    public partial class MEPSystemType : ElementType { }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipingSystemType : Autodesk.Revit.DB.MEPSystemType { }
}
