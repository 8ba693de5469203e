/*
 * Empty class whose only constructor takes no arguments and does nothing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace NetHeightAnalysis
{
    class BLLJumpViews
    {
        public BLLJumpViews()
        {

        }
    }
}
