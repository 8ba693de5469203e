using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

/// <summary>
/// Opens the category filter on the active document: it lists the categories of the active view with their
/// counts, and a click selects that category's elements.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class CmdCategoryFilter : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        using (FormCategoryFilter form = new FormCategoryFilter(commandData.Application.ActiveUIDocument.Document))
        {
            form.ShowDialog();
        }
        return Result.Succeeded;
    }
}

