/*
 * Holds one MEP element together with its host, two points, an insertion point and a line, plus
 * equality comparers used to drop duplicates. CompareElement treats elements as equal by Name, and
 * CompareMepInfor treats records as equal when their three points match in order under CompareXYZ.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CommonWay
{
    public class CompareElement : IEqualityComparer<Element>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Element x, Element y)
        {
            bool result = false;
            // Two elements whose names are both null also compare equal, because string == accepts
            // nulls.
            if (x.Name == y.Name)
            {
                result = true;
            }
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(Element obj)
        {
            // A null name hashes to 0, which matches the null-equals-null rule in Equals.
            return obj.Name?.GetHashCode() ?? 0;
        }
    }
    public class CompareMepInfor : IEqualityComparer<MepInfor>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(MepInfor x, MepInfor y)
        {
            // Compares pt1, pt2 and ptInsert pairwise in that fixed order, so the same points in a
            // different order are not equal.
            return x.GetXYZS().SequenceEqual(y.GetXYZS(), new CompareXYZ());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(MepInfor obj)
        {
            // GetXYZS always returns three points, so every record hashes to 3 and Equals alone
            // separates them.
            return obj.GetXYZS().Count();
        }
    }

    public class MepInfor
    {
        internal Element mep { get; set; }
        internal Element host { get; set; }
        internal XYZ pt1 { get; set; }
        internal XYZ pt2 { get; set; }
        internal XYZ ptInsert { get; set; }
        internal Line mepLine { get; set; }
        /// <summary>
        /// Marks whether the host element comes from a linked model rather than the current
        /// document.
        /// </summary>
        internal bool hostIsLink { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MepInfor(Element mep, Element host, bool hostIsLink, XYZ pt1, XYZ pt2, XYZ ptInsert, Line mepLine)
        {
            this.mep = mep;
            this.host = host;
            this.pt1 = pt1;
            this.pt2 = pt2;
            this.ptInsert = ptInsert;
            this.mepLine = mepLine;
            this.hostIsLink = hostIsLink;
        }

        internal IEnumerable<XYZ> GetXYZS()
        {
            // The order pt1, pt2, ptInsert is what CompareMepInfor depends on.
            return new List<XYZ> { pt1, pt2, ptInsert };
        }
    }
}
