/*
 * Moves Revit elements so an anchor lines up with a target, and lays out a selection by its plan
 * bounding boxes. The constructor keeps the caller's five lists themselves, not copies, so each
 * call reads their current contents. Every move goes through the static Move, which wraps
 * ElementTransformUtils.MoveElements in its own named transaction. Each element or group moved is
 * therefore a separate committed transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ValraVo
{
    /// <summary>
    /// 锚点对齐：把元件移到与目标点同一水平线（水平对齐）、同一垂直线（垂直对齐），
    /// 或离目标给定距离（距离对齐）；以及窗体按钮的对齐、分布与打散
    /// </summary>
    public class Align
    {
        private Document document;
        private List<ElementId> elementIds;
        /// <summary>
        /// Anchor pair: index 0 is the point on the moving element and index 1 is the target.
        /// MoveElementDistance and DistanceVector read both entries.
        /// </summary>
        private List<XYZ> movePoints;
        /// <summary>
        /// This list runs parallel to moveVectors: moveVectors[i] is the vector for
        /// moveElementIds[i], and the distance loop indexes both with the same i.
        /// </summary>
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
            // Only Y changes. Example: anchor (3,2) and target (8,5) give the vector (0,3,0), so
            // every element moves up 3 and the anchor lands on y=5.
            Move(elementIds, new XYZ(0, target.Y - anchor.Y, 0));
        }

        /// <summary>
        /// 垂直对齐：锚点移到目标点的垂直线上
        /// </summary>
        public void MoveElementVertical(XYZ anchor, XYZ target)
        {
            // Only X changes. Example: anchor (3,2) and target (8,5) give (5,0,0), which puts the
            // anchor on x=8.
            Move(elementIds, new XYZ(target.X - anchor.X, 0, 0));
        }

        /// <summary>
        /// 距离对齐：有逐个的移动向量时，每个元件沿其向量移到离目标distance处；否则全部元件沿锚点到目标的方向移到离目标distance处
        /// </summary>
        public void MoveElementDistance(double distance)
        {
            // A non-empty per-element list takes precedence over the anchor pair, and each element
            // is moved in its own transaction.
            if (moveElementIds.Count > 0)
            {
                for (int i = 0; i < moveElementIds.Count; i++)
                {
                    Move(new List<ElementId> { moveElementIds[i] }, ToDistance(moveVectors[i], distance));
                }
            }
            else
            {
                // Example: anchor (0,0) and target (10,0) with distance 4 give (10,0) − (1,0)·4 =
                // (6,0), so the anchor stops 4 short of the target.
                Move(elementIds, ToDistance(movePoints[1] - movePoints[0], distance));
            }
        }

        /// <summary>
        /// 窗体的对齐（按平面范围）：有参照元件时对齐到它的边或中线并偏移，否则对齐到全部元件最外的边或总范围的中线；
        /// 分布：按位置排序，相邻元件间距为给定间距（勾选时）或首末之间平均；打散：依次挪开与前一元件重叠的元件
        /// </summary>
        public void AlignSelection(AlignType type, Element reference, UIData data)
        {
            // Up, Down, Middle and the vertical distribute and untangle types work on Y; every
            // other type works on X. Positions below are the dot products of box corners with that
            // axis.
            bool alongY = type == AlignType.Up || type == AlignType.Down || type == AlignType.Middle
                || type == AlignType.Vertically || type == AlignType.UntangleVertically;
            XYZ axis = alongY ? XYZ.BasisY : XYZ.BasisX;
            // Elements that have no bounding box or are missing from the document drop out. The
            // rest are sorted by their low edge, which fixes the order that distributing and
            // untangling walk through.
            List<KeyValuePair<ElementId, BoundingBoxXYZ>> boxes = elementIds
                .Select(id => new KeyValuePair<ElementId, BoundingBoxXYZ>(id, document.GetElement(id)?.get_BoundingBox(null)))
                .Where(pair => pair.Value != null)
                .OrderBy(pair => pair.Value.Min.DotProduct(axis)).ToList();
            if (boxes.Count == 0)
            {
                return;
            }
            // low is the lowest min edge and high is the highest max edge over all boxes, so
            // together they give the extent of the whole selection on the axis.
            double low = boxes.Min(pair => pair.Value.Min.DotProduct(axis));
            double high = boxes.Max(pair => pair.Value.Max.DotProduct(axis));
            if (type == AlignType.Horizontally || type == AlignType.Vertically || type == AlignType.UntangleHorizontally || type == AlignType.UntangleVertically)
            {
                bool untangle = type == AlignType.UntangleHorizontally || type == AlignType.UntangleVertically;
                // With IsSelectElement set, the gap is EvenDistance converted from millimetres.
                // Otherwise the free space is shared: boxes 2 and 3 long spanning 0 to 11 give (11
                // − 0 − 5) / (2 − 1) = 6. Max(1, count − 1) keeps a single box from dividing by
                // zero.
                double gap = data.IsSelectElement
                    ? UnitUtils.ConvertToInternalUnits(data.EvenDistance, UnitTypeId.Millimeters)
                    : (high - low - boxes.Sum(pair => (pair.Value.Max - pair.Value.Min).DotProduct(axis))) / System.Math.Max(1, boxes.Count - 1);
                // position is where the next box's low edge should go. It starts at the first
                // box's own low edge, so that box never moves.
                double position = low;
                foreach (KeyValuePair<ElementId, BoundingBoxXYZ> pair in boxes)
                {
                    double start = pair.Value.Min.DotProduct(axis);
                    // Untangling only pushes forward. A box already past position keeps its place
                    // (shift 0), and a box overlapping the previous one is moved to touch it.
                    double shift = untangle ? System.Math.Max(0, position - start) : position - start;
                    Move(new List<ElementId> { pair.Key }, axis * shift);
                    // The next position is this box's new high edge, plus the gap when
                    // distributing. Untangling adds no gap, so untangled boxes end up edge to
                    // edge.
                    position = start + shift + (pair.Value.Max - pair.Value.Min).DotProduct(axis) + (untangle ? 0 : gap);
                }
                return;
            }
            // Without a reference, the target is the selection's own edge or midpoint. With one,
            // it is the reference's edge or midpoint plus AlignOffsetDistance converted from
            // millimetres.
            BoundingBoxXYZ referenceBox = reference?.get_BoundingBox(null);
            double target = referenceBox == null ? Edge(type, low, high)
                : Edge(type, referenceBox.Min.DotProduct(axis), referenceBox.Max.DotProduct(axis)) + UnitUtils.ConvertToInternalUnits(data.AlignOffsetDistance, UnitTypeId.Millimeters);
            // The reference itself is skipped so it stays fixed. Every other box moves until its
            // matching edge or midpoint reaches target.
            foreach (KeyValuePair<ElementId, BoundingBoxXYZ> pair in boxes.Where(pair => reference == null || pair.Key != reference.Id))
            {
                Move(new List<ElementId> { pair.Key }, axis * (target - Edge(type, pair.Value.Min.DotProduct(axis), pair.Value.Max.DotProduct(axis))));
            }
        }

        /// <summary>
        /// Up and Right take the high edge, Down and Left take the low edge, and any other type
        /// takes the midpoint. For example, low 2 and high 6 give 4 for Center.
        /// </summary>
        private static double Edge(AlignType type, double low, double high)
        {
            return type == AlignType.Up || type == AlignType.Right ? high : type == AlignType.Down || type == AlignType.Left ? low : (low + high) / 2;
        }

        /// <summary>
        /// 沿向量移动，使终点离向量的末端distance
        /// </summary>
        internal static XYZ ToDistance(XYZ vector, double distance)
        {
            // Shortens the vector by distance along its own direction: (0,10,0) with distance 3
            // gives (0,7,0). With distance 12 the result is (0,−2,0), pointing back past the
            // start.
            return vector - vector.Normalize() * distance;
        }

        /// <summary>
        /// This is the same anchor-pair vector as the all-elements branch of MoveElementDistance,
        /// made available for moving a single element.
        /// </summary>
        internal XYZ DistanceVector(double distance)
        {
            return ToDistance(movePoints[1] - movePoints[0], distance);
        }

        /// <summary>
        /// Each call opens and commits its own named transaction, so several calls are recorded as
        /// separate transactions, not as one.
        /// </summary>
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
