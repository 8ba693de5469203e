/*
 * Declares PathHelper in this namespace; the class has no members or state.
 */
using System.Windows.Forms;
using CalreRen.Utility;
using System.Runtime.CompilerServices;

namespace ClassLibrary1.AlmeTo
{
    class PathHelper
    {
    }
}
