/*
 * Supplies localized names for the wall alignment options. The constructor fills them once by
 * stepping through WallAlignmentType's integer values and asking RM for each name. Lookups by enum
 * value depend on list positions matching those integers.
 */
using System;
using System.Collections.Generic;
using System.Text;

    public class WallAlignment
    {
        //墙的对齐方式
        public List<string> mWallAlignments;

        //初始化对齐方式
        private void setValue()
        {
            // Enum members must run from zero without gaps. An unmatched value falls to default
            // and adds no entry.
            int intLen = Enum.GetNames(typeof(WallAlignmentType)).Length;
            mWallAlignments = new List<string>();
            for (int i = 0; i < intLen; i++)
            {
                switch ((WallAlignmentType)i)
                {
                    case WallAlignmentType.Aligned:
                        mWallAlignments.Add(RM.GetString("BRIRODOR_RNKM_WallAlignment_Aligned"));
                        break;
                    case WallAlignmentType.Cut:
                        mWallAlignments.Add(RM.GetString("BRIRODOR_RNKM_WallAlignment_Cut"));
                        break;
                    case WallAlignmentType.Projected:
                        mWallAlignments.Add(RM.GetString("BRIRODOR_RNKM_WallAlignment_Projected"));
                        break;
                    case WallAlignmentType.Split:
                        mWallAlignments.Add(RM.GetString("BRIRODOR_RNKM_WallAlignment_Split"));
                        break;
                    default:
                        break;

                }
            }
        }

        public WallAlignment()
        {
            setValue();
        }

        public string getOneAlignment(WallAlignmentType alignType)
        {
            // Out-of-range values give an empty string. A negative cast value passes this check
            // and makes the indexer throw.
            bool isContains = (int)alignType < mWallAlignments.Count;

            if (isContains)
            {
                return mWallAlignments[(int)alignType];
            }
            else
            {
                return "";
            }
        }

        public List<string> getAllAlignment()
        {
            // Hands back the same list instance each time, or a new empty list only when the field
            // was set to null.
            bool isContains = (null == mWallAlignments);

            if (isContains)
            {
                return new List<string>();
            }
            else
            {
                return mWallAlignments;
            }
        }
    }
