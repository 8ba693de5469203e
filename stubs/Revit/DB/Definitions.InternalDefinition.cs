// A stand-in for Revit's API, written for this project's callers: the definition of a parameter bound in the model, which DeleteSharedParameters compares by id.
namespace Autodesk.Revit.DB
{
    public partial class InternalDefinition : Definition
    {
        public InternalDefinition(string name, ElementId id) : base(name) { Id = id; }
        public ElementId Id { get; }
    }
}
