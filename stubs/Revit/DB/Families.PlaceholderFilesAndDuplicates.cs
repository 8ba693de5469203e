// A stand-in for Revit's API, written for this project's callers: placeholder family files and the types duplicated from a family's type.
using System.Linq;
using Newtonsoft.Json;

namespace Autodesk.Revit.DB
{
    public partial class FamilySymbol
    {
        /// <summary>The copy is another type of the same family.</summary>
        public override ElementType Duplicate(string name)
        {
            var copy = (FamilySymbol)base.Duplicate(name);
            copy.FamilyId = FamilyId;
            Family?.SymbolIds.Add(copy.Id);
            return copy;
        }
    }

    public partial class Document
    {
        /// <summary>
        /// A family file that ships as a placeholder is a plain JSON model (README) holding one FamilySymbol: the loaded family
        /// and its type take that symbol's category and parameters. The stand-in reads nothing from any other file.
        /// </summary>
        private void ReadFamilyFile(string filename, Family family, FamilySymbol symbol)
        {
            Document file;
            try
            {
                file = ModelFile.Read(Application, filename);
            }
            catch (JsonException)
            {
                return;
            }
            var source = file.AllElements.OfType<FamilySymbol>().FirstOrDefault();
            if (source == null) return;
            family.FamilyCategory = symbol.Category = source.Category;
            source.CopyParametersTo(symbol);
        }
    }
}
