// A stand-in for Revit's API, written for this project's callers: the family manager's parameter set (FormDWGFamilySource).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class FamilyManager
    {
        /// <summary>The family's parameters, as a set.</summary>
        public FamilyParameterSet Parameters => new FamilyParameterSet(GetParameters());
    }

    /// <summary>A set of family parameters that can be walked.</summary>
    public partial class FamilyParameterSet : IEnumerable
    {
        private readonly IList<FamilyParameter> parameters;

        internal FamilyParameterSet(IList<FamilyParameter> parameters)
        {
            this.parameters = parameters;
        }

        public IEnumerator GetEnumerator() => parameters.GetEnumerator();
    }
}
