/*
 * Chains each inner point list into its own open run of consecutive lines and collects every run
 * in one CurveArray. Runs are neither joined to each other nor closed, so lists of 3 and 2 points
 * give 2 + 1 = 3 lines.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public static class XYZListListExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CurveArray CreateCAByPoints(this List<List<XYZ>> points)
        {
            CurveArray ca = new CurveArray();
            foreach (var item in points)
            {
                List<XYZ> itemProfile = item;
                if (itemProfile.Count() == 2)
                {
                    var iLine = Line.CreateBound(itemProfile[0], itemProfile[1]);
                    ca.Append(iLine);
                    continue;
                }
                for (int i = 1; i < itemProfile.Count(); i++)
                {
                    Line iLine = Line.CreateBound(itemProfile[i - 1], itemProfile[i]);
                    ca.Append(iLine);
                }
            }
            return ca;
        }
    }
}
