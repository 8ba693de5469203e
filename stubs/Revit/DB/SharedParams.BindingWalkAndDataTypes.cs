// A stand-in for Revit's API, written for this project's callers: walking parameter bindings with their bindings, a definition's data type and group, shared parameter elements.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    public partial class DefinitionBindingMapIterator
    {
        public void Reset() { index = -1; }

        /// <summary>The binding of the current definition, from the document that binds it.</summary>
        public object Current => BindingMap.BindingOf(Key);
    }

    public partial class BindingMap
    {
        /// <summary>The iterator holds only definitions, so the binding is looked up in every document's map
        /// (the weak table lists its values only through its non-public Values).</summary>
        internal static Binding BindingOf(Definition key)
        {
            var values = (IEnumerable<Dictionary<Definition, Binding>>)bindings.GetType()
                .GetProperty("Values", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bindings);
            return values.Where(d => d.ContainsKey(key)).Select(d => d[key]).FirstOrDefault();
        }
    }

    public partial class Definition
    {
        /// <summary>The stand-in keeps no spec on definitions: text.</summary>
        public ForgeTypeId GetDataType() => SpecTypeId.String.Text;

        /// <summary>The group the definition is shown under; the stand-in puts all under Data.</summary>
        public BuiltInParameterGroup ParameterGroup { get; internal set; } = BuiltInParameterGroup.PG_DATA;
    }

    public static partial class SpecTypeId
    {
        public static partial class Reference
        {
            public static ForgeTypeId Image => new ForgeTypeId("autodesk.spec.reference:image");
        }

        public static partial class String
        {
            public static ForgeTypeId Text => new ForgeTypeId("autodesk.spec:spec.string");
        }
    }

    /// <summary>A shared parameter of the project: the model file names it by its "name".</summary>
    public partial class SharedParameterElement : Element { }
}
