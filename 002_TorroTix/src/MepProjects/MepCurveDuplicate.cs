using Autodesk.Revit.DB;
using MepProjects.Constructors;
using System.Collections.Generic;

namespace MepProjects
{
    internal static partial class MepCurveMethods
    {
        /// <summary>
        /// 获取管线定位线
        /// </summary>
        public static LocationCurve GetLocation(this MEPCurve mep)
        {
            return mep.Location as LocationCurve;
        }

        /// <summary>
        /// 复制管线: one copy of mep per line, each of the type typeId, in list order.
        /// </summary>
        public static List<MEPCurve> DuplicateMEPCurves(Document doc, MEPCurve mep, int typeId, List<Line> lines)
        {
            List<MEPCurve> meps = new List<MEPCurve>();
            foreach (Line line in lines)
            {
                MEPCurve newMep = MepCreater.NewMep(doc, line, mep) as MEPCurve;
                if (newMep.GetTypeId().IntegerValue != typeId)
                {
                    newMep.ChangeTypeId(new ElementId(typeId));
                }
                meps.Add(newMep);
            }
            return meps;
        }

        /// <summary>
        /// 在点位打断线段: the line that the point lies inside is replaced by its two parts.
        /// </summary>
        public static void Add(List<Line> lines, XYZ pt)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                XYZ p0 = lines[i].GetEndPoint(0);
                XYZ p1 = lines[i].GetEndPoint(1);
                if (p0.IsAlmostEqualTo(pt) || p1.IsAlmostEqualTo(pt)) return;
                if (System.Math.Abs(p0.DistanceTo(pt) + pt.DistanceTo(p1) - p0.DistanceTo(p1)) < 1e-6)
                {
                    lines[i] = Line.CreateBound(p0, pt);
                    lines.Insert(i + 1, Line.CreateBound(pt, p1));
                    return;
                }
            }
        }
    }
}
