/*
 * Holds the localized captions for beam alignment choices, which the constructor loads through RM
 * in the order of BeamAlignmentType's integer values. getOneAlignment maps an enum value to its
 * caption by position, and getAllAlignment hands out the whole list.
 */
using System;
using System.Collections.Generic;
using System.Text;

    public class BeamAlignment
    {
        //梁的对齐方式
        public List<string> mBeamAlignments;

        //初始化对齐方式
        private void setValue()
        {
            // The enum's members must be 0, 1, 2 and so on. A value that no case matches is
            // skipped, and that would misalign the positions of every caption after it.
            int intLen = Enum.GetNames(typeof(BeamAlignmentType)).Length;
            mBeamAlignments = new List<string>();
            for (int i = 0; i < intLen; i++)
            {
                switch ((BeamAlignmentType)i)
                {
                    //高程Z轴-Center(左/右)
                    case BeamAlignmentType.CenterLeftRight:
                        mBeamAlignments.Add(RM.GetString("BRIRODOR_RNKM_BeamAlignment_CenterLeftRight"));
                        break;
                    //高程Z轴-Center(前/后)
                    case BeamAlignmentType.CenterFrontBack:
                        mBeamAlignments.Add(RM.GetString("BRIRODOR_RNKM_BeamAlignment_CenterFrontBack"));
                        break;
                    //高程Z轴-Top
                    case BeamAlignmentType.Top:
                        mBeamAlignments.Add(RM.GetString("BRIRODOR_RNKM_BeamAlignment_Top"));
                        break;
                    //高程Z轴-Bottom
                    case BeamAlignmentType.Bottom:
                        mBeamAlignments.Add(RM.GetString("BRIRODOR_RNKM_BeamAlignment_Bottom"));
                        break;
                    default:
                        break;
                }
            }
        }

        public BeamAlignment()
        {
            setValue();
        }

        public string getOneAlignment(BeamAlignmentType alignType)
        {
            // Lookup is by position: with four captions loaded, any value of 4 or higher returns
            // an empty string.
            bool isContains = (int)alignType < mBeamAlignments.Count;

            if (isContains)
            {
                return mBeamAlignments[(int)alignType];
            }
            else
            {
                return "";
            }
        }

        public List<string> getAllAlignment()
        {
            // Returns the stored list itself, which is shared with the instance.
            bool isContains = (null == mBeamAlignments);

            if (isContains)
            {
                return new List<string>();
            }
            else
            {
                return mBeamAlignments;
            }
        }
    }
