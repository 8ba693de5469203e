using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace CommonWay
{
    /// <summary>
    /// 洞口扩展存储：洞口记录其对应管线、宿主是否链接
    /// </summary>
    internal static class SchemaUtility
    {
        internal static readonly Guid HoleSchemaGuid = new Guid("6f1d3c2a-5b7e-4c11-9a0e-13c0a0d5e911");
        internal const string HoleGuid = "HoleGuid";
        internal const string HostIsLink = "HostIsLink";
        internal const string MepIsLink = "MepIsLink";
        internal const string MepElementId = "MepElementId";

        /// <summary>
        /// 洞口方案：已注册则取出，否则建立
        /// </summary>
        internal static Schema HoleGuidScheme
        {
            get
            {
                return Schema.Lookup(HoleSchemaGuid) ?? new SchemaBuilder(HoleSchemaGuid).SetSchemaName("HoleGuidScheme")
                    .AddSimpleField(HoleGuid, typeof(string)).AddSimpleField(HostIsLink, typeof(bool))
                    .AddSimpleField(MepIsLink, typeof(bool)).AddSimpleField(MepElementId, typeof(int)).Finish();
            }
        }

        /// <summary>
        /// 洞口宿主的名称；宿主不是所给类型时为 null
        /// </summary>
        internal static string GetHostName(Element hole, HostType hostType)
        {
            Element host = (hole as FamilyInstance)?.Host;
            if (host == null)
            {
                return null;
            }
            switch (hostType)
            {
                case HostType.Wall:
                    return host is Wall ? host.Name : null;
                case HostType.Floor:
                    return host is Floor ? host.Name : null;
                default:
                    return host.Category != null && host.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns ? host.Name : null;
            }
        }
    }
}
