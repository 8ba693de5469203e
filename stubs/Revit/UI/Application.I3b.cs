// A stand-in for Revit's API, written for this project's callers: command availability that 001_CalreRen's command base answers.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }
}
