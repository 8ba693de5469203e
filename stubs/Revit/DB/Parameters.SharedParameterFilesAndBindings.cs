// A stand-in for Revit's API, written for this project's callers: shared parameter files and parameter bindings (001_CalreRen's BRIRODORCostHelper).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{


    public partial class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ParameterType type) : base(name) { ParameterType = type; GUID = Guid.NewGuid(); }
        public ParameterType ParameterType { get; }
    }

    public partial class BindingMap
    {
        public bool Contains(Definition definition) => Bound(document).Keys.Any(d => d.Name == definition.Name);
        public int Size => Bound(document).Count;
    }

    public partial class Element
    {
        /// <summary>The older by-name form of LookupParameter.</summary>
        public Parameter get_Parameter(string parameterName) => LookupParameter(parameterName);
    }
}
