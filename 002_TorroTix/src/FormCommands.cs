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

/// <summary>
/// Opens the window that collects the .rvt/.rfa files to link.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class CmdAddLinks : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        using (FormAddLinks form = new FormAddLinks())
        {
            return form.ShowDialog() == System.Windows.Forms.DialogResult.OK ? Result.Succeeded : Result.Cancelled;
        }
    }
}

/// <summary>
/// Opens the beam size replacement table.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class CmdBeamInfoReplace : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        using (FormBeamInfoReplace form = new FormBeamInfoReplace())
        {
            return form.ShowDialog() == System.Windows.Forms.DialogResult.OK ? Result.Succeeded : Result.Cancelled;
        }
    }
}
