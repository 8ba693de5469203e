using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace RenroNor
{
    /// <summary>
    /// Fills an instance parameter of the beams the user picks.
    /// </summary>
    public class SelectByMousePick
    {
        /// <summary>
        /// The user picks beams; each picked beam's instance parameter of the given name takes the value of its type's
        /// parameter of that name. Esc ends the pick and fills nothing.
        /// Must run inside a transaction.
        /// </summary>
        public void SelectMepBeamlLineAndInstanceParameterFill(UIDocument uidoc, string parameterName)
        {
            Document doc = uidoc.Document;
            IList<Reference> refs;
            try
            {
                refs = uidoc.Selection.PickObjects(ObjectType.Element, new BeamSelectionFilter(), "选择要填写“" + parameterName + "”的梁");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return;
            }
            foreach (Reference r in refs)
            {
                Element beam = doc.GetElement(r);
                Parameter instance = beam.LookupParameter(parameterName);
                Element type = doc.GetElement(beam.GetTypeId());
                Parameter source = type == null ? null : type.LookupParameter(parameterName);
                if (instance == null || instance.IsReadOnly || source == null || !source.HasValue)
                {
                    continue;
                }
                switch (source.StorageType)
                {
                    case StorageType.Double: instance.Set(source.AsDouble()); break;
                    case StorageType.Integer: instance.Set(source.AsInteger()); break;
                    case StorageType.ElementId: instance.Set(source.AsElementId()); break;
                    default: instance.Set(source.AsString()); break;
                }
            }
        }
    }
}
