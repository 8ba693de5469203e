/*
 * Wraps one imported DWG instance along with the document it belongs to. The constructor reads the
 * DWG's geometry and keeps the transform of its first nested geometry instance for later
 * coordinate conversion. Subscribers to the event can handle each newly placed family instance.
 */
using Autodesk.Revit.DB;
using RevitAPIUI_ValdeLinModel;
using System.Collections.Generic;

namespace MellaLia
{
    /// <summary>
    /// 识别CAD图纸的块转化成具有构件属性的族实例
    /// </summary>
    public partial class LinkedDwgHelper
    {
        Document m_doc;//当前项目文件
        ImportInstance m_linkedDwginst;//当前处理的DWG实例
        GeometryElement m_symbolGeoElem;
        Transform m_dwgdeftogeoinst;//控制坐标转换使用的
        Transform m_Rotatetr;
        double m_angle;
        string m_strTransName;
        View3D m_view3D;
        Autodesk.Revit.DB.FamilyPlacementType m_FamilyPlacementType;
        int m_HostType;
        List<ElementId> m_AllModelElementIds;//项目文件里所有模型图元
        BuiltInCategory m_SearchCatId;
        ReferenceIntersector m_referenceIntersector;//寻找最近图元
        static string BRIRODOR_DWGSchemaName;
        static string BRIRODOR_DWGSchemaGuid;
        static string BRIRODOR_DWGFieldName;
        //建构函数
        public LinkedDwgHelper(ImportInstance linkedDwginst)
        {
            this.m_linkedDwginst = linkedDwginst;
            this.m_doc = linkedDwginst.Document;
            Options op = new Options();
            // Default Options are used, so no view or detail level is set on the geometry request.
            this.m_symbolGeoElem = linkedDwginst.get_Geometry(op);
            GeometryInstance tempgeokk = null;
            // Only the first GeometryInstance found is used; any later ones are ignored.
            foreach (GeometryObject geoobj in this.m_symbolGeoElem)
            {
                if (geoobj is GeometryInstance)
                {
                    tempgeokk = geoobj as GeometryInstance;
                    break;
                }
            }
            Transform trans = tempgeokk.Transform;
            // This transform maps the DWG definition's own coordinates into the import instance's
            // geometry.
            this.m_dwgdeftogeoinst = trans;
        }
        /// <summary>
        /// Handlers receive the new instance, the ray-hit context and the source CAD block, and
        /// return a string.
        /// </summary>
        public delegate string LastedNewInstanceCommit(FamilyInstance newInst, ReferenceWithContext result, CADBlockEntity blockInst);
        public event LastedNewInstanceCommit LastedNewInstanceCommitHandle;
    }
}
