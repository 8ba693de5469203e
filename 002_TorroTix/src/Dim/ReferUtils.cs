/*
 * Helpers that build, compare and gather Revit References, mainly so that faces of linked or
 * family-instance geometry can be referenced from the host document. Conversion and comparison
 * both work through the references' stable representation strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BRIRODORRevit;

namespace Dim
{
    public static class ReferUtils
    {
        /// <summary>
        /// 将过来自一个文档的引用转换为自己当前Doc 的引用
        /// </summary>
        /// <remarks>不带转换信息的是不正确的</remarks>
        /// <param name="referInLink">需要转换的引用</param>
        /// <param name="revitLinkInstance">搜索的链接</param>
        /// <param name="curOpenDoc">转换到的文档</param>
        public static Reference ConvertRefFromLinkToCurDoc(Reference referInLink, RevitLinkInstance revitLinkInstance, Document curOpenDoc)
        {
            // The stable string is taken relative to the link document and split on ':'. Its
            // fourth and fifth fields are rejoined after the link instance's UniqueId and a 0,
            // then parsed in curOpenDoc. A string with fewer than five fields throws
            // ArgumentOutOfRangeException.
            var stableRepresentation = referInLink.ConvertToStableRepresentation(revitLinkInstance.GetLinkDocument());
            var linkedRepresentation = stableRepresentation.Split(':').ToList();
            var newFormatRefStr = $"{revitLinkInstance.UniqueId}:0:{linkedRepresentation[3]}:{linkedRepresentation[4]}";
            var r = Reference.ParseFromStableRepresentation(curOpenDoc, newFormatRefStr);
            return r;
        }
        /// <summary>
        /// 获取链接的构件UI界面构建的 Reference
        /// Revit 只打开某个文档时 refer 会只记录面
        /// </summary>
        public static Reference GetReferByInstanceFace(PlanarFace instanceFace, FamilyInstance instance)
        {
            var insTransform = instance.GetTransform();
            // Candidate faces come from the instance with its directional face options. The first
            // face that IsSameFace accepts under the instance transform supplies the Reference,
            // and null is returned when none matches.
            List<Face> facesInSameDir = instance.GetFaces(instance.GetDirectionalFaceOptions()).ToList();
            var symbolFace = facesInSameDir.FirstOrDefault(x => ReferUtils.IsSameFace(x, instanceFace, insTransform));
            return symbolFace?.Reference;
        }
        public static bool IsSameFace(Face symbolFace, PlanarFace insFace, Transform insTransform)
        {
            if (symbolFace is PlanarFace pF)
            {
                // Only planar faces can match. The candidate's normal and origin are transformed
                // by insTransform. It matches when the normal is parallel to insFace's normal and
                // its origin already lies on insFace's plane, meaning projection onto that plane
                // leaves it unchanged.
                var localNormal = insTransform.OfVector(pF.FaceNormal);
                var localOrigin = insTransform.OfPoint(pF.Origin);
                var isParallel = localNormal.IsParallel(insFace.FaceNormal);
                var isEqual = localOrigin.ProjectToPlane(insFace.Origin, insFace.FaceNormal).IsEqual(localOrigin);

                return isParallel && isEqual;
            }
            return false;
        }


        public static bool IsSame(this Reference reference, Reference other, Document doc)
        {
            // Two references count as the same when their stable strings in doc are equal, so both
            // must resolve in that document.
            var chars1 = reference.ConvertToStableRepresentation(doc);
            var chars2 = other.ConvertToStableRepresentation(doc);
            return chars1 == chars2;
        }

        /// <summary>
        /// ToRefsArray and ToReferArray both copy the sequence into a new ReferenceArray in
        /// enumeration order.
        /// </summary>
        public static ReferenceArray ToRefsArray(this IEnumerable<Reference> refers)
        {
            ReferenceArray referenceArray = new ReferenceArray();
            refers.ToList().ForEach(x => referenceArray.Append(x));
            return referenceArray;
        }
        /// <summary>
        ///     IEnumerable&lt;Reference&gt; 转为 ReferenceArray
        /// </summary>
        public static ReferenceArray ToReferArray(this IEnumerable<Reference> refers)
        {
            ReferenceArray referenceArray = new ReferenceArray();
            refers.ToList().ForEach(x => referenceArray.Append(x));
            return referenceArray;
        }
    }
}
