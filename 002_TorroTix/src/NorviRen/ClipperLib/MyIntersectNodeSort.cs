/*
 * Orders ClipperLib intersect nodes by descending Y of their points.
 */
using System;
using System.Collections.Generic;
using PvLogiciels.dotNetProtector.Runtime;
using IntersectNode = global::ClipperLib.IntersectNode;

namespace NorviRen.ClipperLib
{
    [Obfuscation(Feature = "Virtualization")]
    public class MyIntersectNodeSort : IComparer<IntersectNode> 
    { 
        [Obfuscation(Feature = "Total")]
        public int Compare(IntersectNode node1, IntersectNode node2) 
        {
            // Returning the sign rather than the difference keeps a large Int64 gap from being
            // narrowed to int. node1 Y 5 and node2 Y 8 give 1, so higher Y sorts first.
            Int64 i = node2.Pt.Y - node1.Pt.Y;
            if (i > 0) return 1;
            else if (i < 0) return -1;
            else return 0;
        } 
    }
}
