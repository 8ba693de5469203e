// A stand-in for Revit's API, written for this project's callers: a wall's name.
namespace Autodesk.Revit.DB
{
    /// <summary>Revit gives a wall the name of its type.</summary>
    public partial class Wall
    {
        public override string Name
        {
            get => WallType?.Name ?? base.Name;
            set => base.Name = value;
        }
    }
}
