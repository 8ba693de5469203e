/*
 * Holds a Document and level-choice settings as plain fields; no code here checks them.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace MiviRel
{
    class HoleCTUtils
    {
        internal bool isSelectLevel;
        //用于孔洞布局的标高
        internal Level selectLevel;
        internal bool heightRelative0;
        internal Document doc;
    }
}
