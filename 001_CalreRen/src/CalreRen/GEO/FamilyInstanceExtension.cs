using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
    public static class FamilyInstanceExtension
    {
        /// <summary>
        /// 取族实例的数值参数（先实例参数，后类型参数）；都没有时为 0
        /// </summary>
        public static double getPara(this FamilyInstance familyInstance, string paraName)
        {
            Parameter para = FindPara(familyInstance, paraName);
            // AsDouble returns internal units, such as feet for lengths, without any conversion.
            return para == null ? 0 : para.AsDouble();
        }

        /// <summary>
        /// 取第一个存在的参数 paraName，没有时取 otherParaName
        /// </summary>
        public static double getPara(this FamilyInstance familyInstance, string paraName, string otherParaName)
        {
            // otherParaName is tried only when paraName exists on neither the instance nor its
            // type.
            Parameter para = FindPara(familyInstance, paraName) ?? FindPara(familyInstance, otherParaName);
            return para == null ? 0 : para.AsDouble();
        }

        private static Parameter FindPara(FamilyInstance familyInstance, string paraName)
        {
            // An instance parameter wins over a type parameter of the same name; a null Symbol
            // gives null.
            return familyInstance.LookupParameter(paraName) ?? familyInstance.Symbol?.LookupParameter(paraName);
        }
    }
}
