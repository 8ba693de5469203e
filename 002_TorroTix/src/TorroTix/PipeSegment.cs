/*
 * Holds one pipe segment of a Revit model: its element ids, end points, arc point, size, offset,
 * geometry and the indices of linked segments. Link fields use -1 for "no link". The two methods
 * read those fields to count a segment's connections and to build a key string from the linked
 * indices.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TorroTix
{
    public class PipeSegment
    {
        public ElementId PipeId;
        public List<ElementId> SplitSegIds;
        public int Type;
        public XYZ StartPt;
        public XYZ EndPt;
        public XYZ PointOnArc;
        public bool StartCanConnect;
        public bool EndCanConnnect;
        public int Index;
        /// <summary>
        /// UpIndex1 and UpIndex3 act as one link pair: both methods count or add them together when
        /// either is set.
        /// </summary>
        public int UpIndex1;
        public int UpIndex2;
        public int UpIndex3;
        public int DownIndex1;
        public int DownIndex2;
        public int DownIndex3;
        public double Width;
        public double Height;
        public double Diameter;
        public double Offset;
        public string FittingBH;
        public Solid Solid;
        public Sweep Sweep;

        public PipeSegment()
        {

        }

        /// <summary>
        /// Counts the set links, counting the UpIndex1/UpIndex3 pair once; with UpIndex1=5,
        /// UpIndex3=7, DownIndex1=2 and all others -1, it returns 2.
        /// </summary>
        public int GetConnectCount(bool bstart )
        {
            int up = 0;
            if (bstart)
            {
                if ((UpIndex1 != -1)||(UpIndex3 != -1))
                { up += 1; }
                if (UpIndex2 != -1)
                { up += 1; }
                if (DownIndex1 != -1)
                { up += 1; }
                if (DownIndex2 != -1)
                { up += 1; }
            }
            else
            {
                if ((UpIndex1 != -1) || (UpIndex3 != -1))
                { up += 1; }
                if (UpIndex2 != -1)
                { up += 1; }
                if (DownIndex1 != -1)
                { up += 1; }
                if (DownIndex2 != -1)
                { up += 1; }
            }
            return up;
        }

        /// <summary>
        /// Needs at least one link other than -1, because the last list item is read after the loop
        /// and an empty list has none.
        /// </summary>
        public string GetFittingBH(bool bstart)
        {
            if (bstart)
            {
                List<int> up = new List<int>();
                if ((UpIndex1 != -1) || (UpIndex3 != -1))
                {
                    // Both pair values are added even when only one is set, so -1 can appear in
                    // the key.
                    up.Add(UpIndex1); 
                    up.Add(UpIndex3); 
                }
                if (UpIndex2 != -1)
                { up.Add(UpIndex2); }
                if (DownIndex1 != -1)
                { up.Add(DownIndex1); }
                if (DownIndex2 != -1)
                { up.Add(DownIndex2); }
                // Sorting ascending makes the key independent of which field held each index.
                up.Sort(delegate(int i,int j){return i.CompareTo(j);});
                string str = "";
                for (int i = 0; i < up.Count - 1; i++)
                {
                    str = str + up[i] + "_";
                }
                // The last index is appended without a separator; with UpIndex1=5, UpIndex3=7 and
                // DownIndex1=2 the key is "2_5_7".
                str = str + up[up.Count - 1];
                return str;
            }
            else
            {
                List<int> up = new List<int>();
                if ((UpIndex1 != -1) || (UpIndex3 != -1))
                {
                    up.Add(UpIndex1);
                    up.Add(UpIndex3);
                }
                if (UpIndex2 != -1)
                { up.Add(UpIndex2); }
                if (DownIndex1 != -1)
                { up.Add(DownIndex1); }
                if (DownIndex2 != -1)
                { up.Add(DownIndex2); }
                up.Sort(delegate(int i,int j){return i.CompareTo(j);});
                string str = "";
                for(int i=0;i<up.Count-1;i++)
                {
                    str = str + up[i]+"_";
                }
                str = str + up[up.Count - 1];
                return str;
            }
        }
    }
}
