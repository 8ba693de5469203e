using System.Collections.Generic;

namespace BRABETRA.FloorSplit
{
    /// <summary>
    /// The floor split: SplitFloorParameterForm writes its choices here for the split to read.
    /// </summary>
    public static class Floor
    {
        public static class SplitFloorParameters
        {
            /// <summary>The names of the ticked outline walls.</summary>
            public static List<string> NameList = new List<string>();
            public static bool hasOffSet;
            public static double FloorMarkOffSet;
            public static double DTABOffSet;
            public static double LocDtOffSet;
        }
    }
}
