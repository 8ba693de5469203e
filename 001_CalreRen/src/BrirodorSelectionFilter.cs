/*
 * Lets a pick accept only elements whose runtime type is exactly T, so subclasses are refused, and
 * rejects every reference pick.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

#region

#endregion

public class BrirodorSelectionFilter<T> : ISelectionFilter
{
    public bool AllowElement(Element elem)
    {
        return elem.GetType() == typeof (T);
    }

    public bool AllowReference(Reference reference, XYZ pt)
    {
        return false;
    }
}
