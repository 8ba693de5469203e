using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ValraVo
{
    /// <summary>
    /// 锚点对齐：把元件移到与目标点同一水平线（水平对齐）、同一垂直线（垂直对齐），
    /// 或离目标给定距离（距离对齐）
    /// </summary>
    public class Align
    {
        private Document document;
        private List<ElementId> elementIds;
        private List<XYZ> movePoints;
        private List<ElementId> moveElementIds;
        private List<XYZ> moveVectors;

        public Align(Document document, List<ElementId> elementIds, List<XYZ> movePoints, List<ElementId> moveElementIds, List<XYZ> moveVectors)
        {
            this.document = document;
            this.elementIds = elementIds;
            this.movePoints = movePoints;
            this.moveElementIds = moveElementIds;
            this.moveVectors = moveVectors;
        }

        /// <summary>
        /// 水平对齐：锚点移到目标点的水平线上
        /// </summary>
        public void MoveElementHorizontal(XYZ anchor, XYZ target)
        {
            Move(elementIds, new XYZ(0, target.Y - anchor.Y, 0));
        }

        /// <summary>
        /// 垂直对齐：锚点移到目标点的垂直线上
        /// </summary>
        public void MoveElementVertical(XYZ anchor, XYZ target)
        {
            Move(elementIds, new XYZ(target.X - anchor.X, 0, 0));
        }

        /// <summary>
        /// 距离对齐：有逐个的移动向量时，每个元件沿其向量移到离目标distance处；否则全部元件沿锚点到目标的方向移到离目标distance处
        /// </summary>
        public void MoveElementDistance(double distance)
        {
            if (moveElementIds.Count > 0)
            {
                for (int i = 0; i < moveElementIds.Count; i++)
                {
                    Move(new List<ElementId> { moveElementIds[i] }, ToDistance(moveVectors[i], distance));
                }
            }
            else
            {
                Move(elementIds, ToDistance(movePoints[1] - movePoints[0], distance));
            }
        }

        /// <summary>
        /// 沿向量移动，使终点离向量的末端distance
        /// </summary>
        internal static XYZ ToDistance(XYZ vector, double distance)
        {
            return vector - vector.Normalize() * distance;
        }

        internal XYZ DistanceVector(double distance)
        {
            return ToDistance(movePoints[1] - movePoints[0], distance);
        }

        internal static void Move(Document document, ICollection<ElementId> ids, XYZ vector)
        {
            using (Transaction transaction = new Transaction(document, "锚點对齐"))
            {
                transaction.Start();
                ElementTransformUtils.MoveElements(document, ids, vector);
                transaction.Commit();
            }
        }

        private void Move(ICollection<ElementId> ids, XYZ vector)
        {
            Move(document, ids, vector);
        }
    }
}
