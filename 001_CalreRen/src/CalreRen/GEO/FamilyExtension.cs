/*
 * Finds a family's type by name. Returns the first FamilySymbol whose Name equals symbolName
 * exactly, case included, or null when the family has no types or none matches.
 */
using System.Runtime.CompilerServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalreRen.GEO;

public static class FamilyExtension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static FamilySymbol GetFamilySymbolByName(this Family family, string symbolName)
    {
        if (family.GetFamilySymbolIds().Count == 0) return null;
        FamilySymbol fmSymbol = null;
        foreach (ElementId elemId in family.GetFamilySymbolIds())
        {
            FamilySymbol use = family.Document.GetElement(elemId) as FamilySymbol;
            if (symbolName == use.Name)
            {
                fmSymbol = use;
                break;
            }
        }

        return fmSymbol;
    }
}
