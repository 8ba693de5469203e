/*
 * Declares an empty internal class named IComparer with no members.
 */
using System.Collections.Generic;

namespace Template2010CS
{
    internal class IComparer
    {
    }
}
