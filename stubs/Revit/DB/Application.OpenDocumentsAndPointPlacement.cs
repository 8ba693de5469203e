// A stand-in for Revit's API, written for this project's callers: the application's open documents, and family instances placed at a point.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        private readonly Autodesk.Revit.DB.DocumentSet documents = new Autodesk.Revit.DB.DocumentSet();

        public Application()
        {
            DocumentOpened += (s, e) => documents.Insert(e.Document);
            DocumentClosing += (s, e) => documents.Erase(e.Document);
        }

        /// <summary>The documents opened in this application, first opened first.</summary>
        public Autodesk.Revit.DB.DocumentSet Documents => documents;
    }
}

namespace Autodesk.Revit.DB
{
    public partial class DocumentSet : IEnumerable
    {
        private readonly List<Document> items = new List<Document>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(Document document) { if (items.Contains(document)) return false; items.Add(document); return true; }
        public void Erase(Document document) { items.Remove(document); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A family instance of the symbol at the point on the level (a column, a footing), made inside a transaction.</summary>
        public Autodesk.Revit.DB.FamilyInstance NewFamilyInstance(Autodesk.Revit.DB.XYZ location, Autodesk.Revit.DB.FamilySymbol symbol, Autodesk.Revit.DB.Level level, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            var instance = new Autodesk.Revit.DB.FamilyInstance { Category = symbol.Category, TypeIdValue = symbol.Id, LevelId = level?.Id ?? Autodesk.Revit.DB.ElementId.InvalidElementId };
            instance.SetNameSilently(symbol.Name);
            Owner.AddNew(instance);
            instance.Location = new Autodesk.Revit.DB.LocationPoint(instance, location);
            return instance;
        }

        /// <summary>A family instance of the symbol at the point in the host (a door or window in a wall), made inside a transaction.</summary>
        public Autodesk.Revit.DB.FamilyInstance NewFamilyInstance(Autodesk.Revit.DB.XYZ location, Autodesk.Revit.DB.FamilySymbol symbol, Autodesk.Revit.DB.Element host, Autodesk.Revit.DB.Level level, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            var instance = NewFamilyInstance(location, symbol, level, structuralType);
            instance.Host = host;
            return instance;
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Grid
    {
        /// <summary>A grid along the line, named with the next free number, made inside a transaction.</summary>
        public static Grid Create(Document document, Line line)
        {
            var grid = new Grid { Category = Category.GetCategory(document, BuiltInCategory.OST_Grids), Curve = line };
            document.AddNew(grid);
            var names = document.AllElements.OfType<Grid>().Select(g => g.Name).ToList();
            var n = 1;
            while (names.Contains(n.ToString())) n++;
            grid.SetNameSilently(n.ToString());
            return grid;
        }
    }
}
