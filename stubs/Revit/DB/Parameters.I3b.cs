// A stand-in for Revit's API, written for this project's callers: shared parameter files and parameter bindings (001_CalreRen's BRIRODORCostHelper).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, YesNo, Material }

    public enum BuiltInParameterGroup { INVALID = -1, PG_TEXT, PG_DATA, PG_IDENTITY_DATA, PG_GEOMETRY, PG_CONSTRAINTS, PG_GENERAL }

    public partial class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType type) { Name = name; Type = type; }
        public string Name { get; }
        public ParameterType Type { get; }
    }

    public partial class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ParameterType type) : base(name) { ParameterType = type; GUID = Guid.NewGuid(); }
        public ParameterType ParameterType { get; }
        public Guid GUID { get; }
    }

    public partial class Definitions : IEnumerable<Definition>
    {
        private readonly List<Definition> items = new List<Definition>();
        public int Size => items.Count;
        public Definition get_Item(string name) => items.FirstOrDefault(d => d.Name == name);
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            var d = new ExternalDefinition(options.Name, options.Type);
            items.Add(d);
            return d;
        }
        public IEnumerator<Definition> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public partial class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; }
        public string Name { get; }
        public Definitions Definitions { get; } = new Definitions();
    }

    public partial class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly List<DefinitionGroup> items = new List<DefinitionGroup>();
        public DefinitionGroup get_Item(string name) => items.FirstOrDefault(g => g.Name == name);
        public DefinitionGroup Create(string name)
        {
            var g = new DefinitionGroup(name);
            items.Add(g);
            return g;
        }
        public IEnumerator<DefinitionGroup> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The shared parameter file: the stand-in keeps its groups in memory, one per file name.</summary>
    public partial class DefinitionFile
    {
        internal DefinitionFile(string filename) { Filename = filename; }
        public string Filename { get; }
        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }

    public abstract partial class Binding
    {
        internal Binding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; }
    }

    public partial class InstanceBinding : Binding
    {
        internal InstanceBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>The parameters bound to categories of a document: binding one gives each element of those categories the parameter.</summary>
    public partial class BindingMap
    {
        private readonly Document document;
        private readonly Dictionary<string, Binding> bound = new Dictionary<string, Binding>();
        internal BindingMap(Document document) { this.document = document; }

        public int Size => bound.Count;
        public bool Contains(Definition definition) => bound.ContainsKey(definition.Name);

        public bool Insert(Definition definition, Binding binding, BuiltInParameterGroup group)
        {
            if (Contains(definition))
            {
                return false;
            }
            return ReInsert(definition, binding, group);
        }

        public bool ReInsert(Definition definition, Binding binding, BuiltInParameterGroup group)
        {
            document.EnsureTransaction();
            bound[definition.Name] = binding;
            var categories = binding.Categories.Cast<Category>().Select(c => c.Id).ToList();
            foreach (var e in document.AllElements.Where(x => x.Category != null && categories.Contains(x.Category.Id)).ToList())
            {
                if (e.LookupParameter(definition.Name) == null)
                {
                    e.AddParameter(definition.Name, "");
                    document.MarkModified(e.Id);
                }
            }
            return true;
        }
    }

    public partial class Document
    {
        private BindingMap bindingsI3b;
        public BindingMap ParameterBindings => bindingsI3b ?? (bindingsI3b = new BindingMap(this));

        /// <summary>Nothing is cached by the stand-in: regenerating does nothing.</summary>
        public void Regenerate() { }
    }

    public partial class Element
    {
        /// <summary>The older by-name form of LookupParameter.</summary>
        public Parameter get_Parameter(string parameterName) => LookupParameter(parameterName);
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        private static readonly Dictionary<string, Autodesk.Revit.DB.DefinitionFile> sharedFilesI3b = new Dictionary<string, Autodesk.Revit.DB.DefinitionFile>();

        /// <summary>The shared parameter file's path; empty when none is set.</summary>
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file named by SharedParametersFilename, or null when none is set or it does not exist.</summary>
        public Autodesk.Revit.DB.DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename))
            {
                return null;
            }
            var key = Path.GetFullPath(SharedParametersFilename);
            if (!sharedFilesI3b.TryGetValue(key, out var file))
            {
                file = new Autodesk.Revit.DB.DefinitionFile(key);
                sharedFilesI3b.Add(key, file);
            }
            return file;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public Autodesk.Revit.DB.CategorySet NewCategorySet() => new Autodesk.Revit.DB.CategorySet();
        public Autodesk.Revit.DB.InstanceBinding NewInstanceBinding(Autodesk.Revit.DB.CategorySet categories) => new Autodesk.Revit.DB.InstanceBinding(categories);
    }
}
