using Autodesk.Revit.DB;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// 文档扩展方法
    /// </summary>
    public static class DocumentMethods
    {
        /// <summary>
        /// 数据库单位: a length read from the model (database units, feet) as the length the
        /// model is built in; both are feet.
        /// </summary>
        public static double DBUToDB(this Document doc, double value)
        {
            return value;
        }

        /// <summary>
        /// 管件是否与管线相连: a connector of the fitting is connected to a connector of the curve.
        /// </summary>
        public static bool IsFamilyInstanceConnected(this Document doc, FamilyInstance fi, MEPCurve mep)
        {
            if (fi.MEPModel?.ConnectorManager == null) return false;
            return fi.MEPModel.ConnectorManager.Connectors.Cast<Connector>()
                .Any(c => c.AllRefs.Cast<Connector>().Any(r => r.Owner.Id == mep.Id));
        }
    }
}
