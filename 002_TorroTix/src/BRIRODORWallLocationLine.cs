/*
 * Builds a list of localized display names for the wall location line options when an instance is
 * constructed, one name per WallLocationLineType value in enum order. Callers read one name by
 * enum value or take the whole list, so each list index must equal the enum's integer value.
 */
using System;
using System.Collections.Generic;
using System.Text;

    public class BRIRODORWallLocationLine
    {
        //墙定位线
        public List<string> mWallLocationLines;

        private void setValue()
        {
            // The loop casts each integer from 0 to count-1 to the enum, so the members must be
            // numbered from zero with no gaps. A value that falls to default adds nothing and
            // moves every later name down one slot.
            int intLen = Enum.GetNames(typeof(WallLocationLineType)).Length;
            mWallLocationLines = new List<string>();
            for (int i = 0; i < intLen; i++)
            {
                switch ((WallLocationLineType)i)
                {
                    case WallLocationLineType.WallCenterline:
                        mWallLocationLines.Add(RM.GetString("BRIRODOR_RNKM_WallLocationLine_WallCenterline"));
                        break;
                    case WallLocationLineType.CoreCenterline:
                        mWallLocationLines.Add(RM.GetString("BRIRODOR_RNKM_WallLocationLine_CoreCenterline"));
                        break;
                    case WallLocationLineType.FinishFaceExterior:
                        mWallLocationLines.Add(RM.GetString("BRIRODOR_RNKM_WallLocationLine_FinishFaceExterior"));
                        break;
                    case WallLocationLineType.FinishFaceInterior:
                        mWallLocationLines.Add(RM.GetString("BRIRODOR_RNKM_WallLocationLine_FinishFaceInterior"));
                        break;
                    case WallLocationLineType.CoreExterior:
                        mWallLocationLines.Add(RM.GetString("BRIRODOR_RNKM_WallLocationLine_CoreExterior"));
                        break;
                    case WallLocationLineType.CoreInterior:
                        mWallLocationLines.Add(RM.GetString("BRIRODOR_RNKM_WallLocationLine_CoreInterior"));
                        break;
                    default:
                        break;

                }
            }
        }

        public BRIRODORWallLocationLine()
        {
            setValue();
        }

        public string getOneAlignment(WallLocationLineType alignType)
        {
            // An index at or beyond the count returns an empty string instead of throwing; with
            // six names loaded, index 6 is such a case.
            bool isContains = (int)alignType < mWallLocationLines.Count;

            if (isContains)
            {
                return mWallLocationLines[(int)alignType];
            }
            else
            {
                return "";
            }
        }

        public List<string> getAllAlignment()
        {
            // The field itself is returned, not a copy, so edits by the caller change later
            // lookups. Only a null field yields a fresh empty list.
            bool isContains = (null == mWallLocationLines);

            if (isContains)
            {
                return new List<string>();
            }
            else
            {
                return mWallLocationLines;
            }
        }
    }
