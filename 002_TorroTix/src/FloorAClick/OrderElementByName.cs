using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace FloorAClick
{
    /// <summary>
    /// Orders levels by name.
    /// </summary>
    public class OrderElementByName : IComparer<Level>
    {
        public int Compare(Level x, Level y)
        {
            return string.Compare(x.Name, y.Name, System.StringComparison.CurrentCulture);
        }
    }
}
