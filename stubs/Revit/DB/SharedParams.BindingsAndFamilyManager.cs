// A stand-in for Revit's API, written for this project's callers: more of the parameter bindings, a definition's type, the family manager, a category's built-in id, whether a link type is loaded.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class BindingMap
    {
        public Binding get_Item(Definition key) => Bound(document).TryGetValue(key, out var binding) ? binding : null;

        public bool Insert(Definition key, Binding item) => Insert(key, item, BuiltInParameterGroup.INVALID);

        public bool ReInsert(Definition key, Binding item) => ReInsert(key, item, BuiltInParameterGroup.INVALID);

        /// <summary>Unbinds the definition; the elements keep the parameters they were given.</summary>
        public bool Remove(Definition key)
        {
            document.EnsureTransaction();
            return Bound(document).Remove(key);
        }
    }

    public partial class ExternalDefinitionCreationOptions
    {
        public bool UserModifiable { get; set; } = true;
    }

    public partial class Definition
    {
        /// <summary>The stand-in keeps no type on definitions: Invalid.</summary>
        public ParameterType ParameterType { get; internal set; } = ParameterType.Invalid;
    }

    /// <summary>The parameters of a family document; the stand-in's documents are projects, so it has none.</summary>
    public partial class FamilyManager
    {
        public IList<FamilyParameter> GetParameters() => new List<FamilyParameter>();
    }

    public partial class FamilyParameter
    {
        public Definition Definition { get; internal set; }
    }

    public partial class Document
    {
        public FamilyManager FamilyManager => IsFamilyDocument ? new FamilyManager() : null;
    }

    public partial class Category
    {
        /// <summary>The built-in category this category is (from its id).</summary>
        public BuiltInCategory BuiltInCategory => (BuiltInCategory)Id.IntegerValue;
    }

    public partial class RevitLinkType : ElementType
    {
        /// <summary>Loaded when an instance of the type has its linked document.</summary>
        public static bool IsLoaded(Document document, ElementId typeId)
            => document.AllElements.OfType<RevitLinkInstance>().Any(i => i.GetTypeId() == typeId && i.GetLinkDocument() != null);
    }
}
