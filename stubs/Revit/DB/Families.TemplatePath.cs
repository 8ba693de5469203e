// A stand-in for Revit's API, written for this project's callers: the folder of the family templates.
namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        /// <summary>The folder where new families find their templates; empty until a host sets it.</summary>
        public string FamilyTemplatePath { get; set; } = "";
    }
}
