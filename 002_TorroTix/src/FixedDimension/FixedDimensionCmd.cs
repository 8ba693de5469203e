/*
 * Redraws chosen dimensions in the active view as detail geometry. For each dimension, or for each
 * of its segments when it has any, four detail lines and a text note carrying the value string are
 * created, and all of them are grouped. The dimensions come from the current selection or, when
 * nothing is selected, from a pick. A transaction group spans the whole run and each dimension
 * gets its own transaction. GetReferenceDirection, CreateVerticalline and CreateXielline set the
 * orientation of the pieces, and m_viewTransform must be set before any of them runs.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalreRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using LorraVia;
using FaceGenElement;
namespace FixedDimension
{
    [Transaction(TransactionMode.Manual)]
    public class FixedDimensionCmd : IExternalCommand
    {
        private View m_view;
        /// <summary>
        /// Inverse of the active view's crop-box transform, which maps model points into the crop
        /// box's own coordinates for GetReferenceDirection.
        /// </summary>
        private Transform m_viewTransform;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            DimensionSelectFilter dimFilter = new DimensionSelectFilter();
            List<ElementId> groupIds = new List<ElementId>();
            m_view = doc.ActiveView;
            m_viewTransform = m_view.CropBox.Transform.Inverse;
            TransactionGroup trg = null;
            Transaction tr = null;
            try
            {
                Selection sel = uidoc.Selection;
                // A non-empty selection is used as it is, without the filter, so the loop below
                // skips any element that is not a Dimension.
                if (sel.GetElementIds().Count == 0)
                {
                    // Pressing Esc during the pick makes Revit throw, and the catch turns that
                    // into Failed with the exception's message.
                    foreach (Reference reference in sel.PickObjects(ObjectType.Element, dimFilter, "请选择标注"))
                    {
                        groupIds.Add(reference.ElementId);
                    }
                }
                else
                {
                    groupIds = sel.GetElementIds().ToList();
                }
                trg = new TransactionGroup(doc, "修复尺寸标注");
                trg.Start();
                // The first text note type in the document is the fallback when no type is named
                // after the dimension's font.
                TextNoteType noteType = new FilteredElementCollector(doc).OfClass(typeof(TextNoteType))
                    .Cast<TextNoteType>()
                    .FirstOrDefault();
                Result result = Result.Succeeded;
                foreach (ElementId groupId in groupIds)
                {
                    Dimension dim = doc.GetElement(groupId) as Dimension;
                    if (dim == null || dim.ValueString == "") continue;
                    ElementId typeId = GetTextnoteTypeId(dim, noteType, doc);
                    // One transaction per dimension. An exception ends the command: the open
                    // transaction and the group are rolled back, and its message is returned with
                    // Failed.
                    tr = new Transaction(doc, "修复尺寸标注");
                    tr.Start();
                    DrawDimension(dim, doc, typeId);
                    tr.Commit();
                }
                trg.Commit();
                return result;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                if (tr != null && tr.GetStatus() == TransactionStatus.Started) tr.RollBack();
                if (trg != null && trg.GetStatus() == TransactionStatus.Started) trg.RollBack();
                return Result.Failed;
            }
        }
        private void DrawDimension(Dimension dim, Document doc, ElementId typeId)
        {
            List<ElementId> groupIds = new List<ElementId>();
            XYZ direction = GetReferenceDirection(dim, doc);
            XYZ lineDirection = (dim.Curve as Line).Direction;
            TextNoteOptions nm3TextNoteOptions1 = new TextNoteOptions(typeId);
            // The text is turned half a turn only when the reference direction points into the
            // quarter where both X and Y are negative.
            double rightAngle = 0.0;
            if (direction.Y < 0.0 && direction.X < 0)
            {
                rightAngle = Math.PI;
            }
            if (dim.Segments.Size == 0)
            {
                double length = dim.Value ?? 0.0;
                // The start lies half the value back from the text origin along the dimension
                // line, and a null Value counts as 0. Example: value 10 ft, origin (5, 0, 0) and a
                // line along X give start (0, 0, 0).
                XYZ origin = dim.Origin.Subtract(lineDirection.Multiply(length / 2.0));
                Draw(direction, origin, length, doc, dim, 0.0, nm3TextNoteOptions1, dim.Origin, dim.ValueString, rightAngle, ref groupIds);
            }
            else
            {
                foreach (DimensionSegment segment in dim.Segments)
                {
                    double length = segment.Value ?? 0.0;
                    XYZ origin = segment.Origin.Subtract(lineDirection.Multiply(length / 2.0));
                    Draw(direction, origin, length, doc, dim, 0.0, nm3TextNoteOptions1, segment.Origin, segment.ValueString, rightAngle, ref groupIds);
                }
            }
            // All curves and notes made for this dimension go into one group, and the dimension
            // itself stays in place.
            Group group = doc.Create.NewGroup(groupIds);
        }
        private void Draw(XYZ direction, XYZ origin, double length, Document doc, Dimension dim, double jxLenth, TextNoteOptions opt, XYZ textPt, string text, double rightAngle, ref List<ElementId> groupIds)
        {
            List<Line> lines = new List<Line>();
            // The tick size matches the length CreateXielline computes. jxLenth is passed as 0 at
            // every call, so xyz is the start point itself.
            double znum = 10.0 * Math.Sin(0.29670597283903605) / Math.Sin(0.7853981633974483);
            double num2 = 30.48;
            XYZ xyz = origin.Add(direction.Multiply(jxLenth));
            // The lines are drawn in order: a tick around the start, a line of the segment's
            // length along direction from the tick's end, a 5 mm (5/304.8 ft) extension, and a
            // slash centred on that extension's end.
            lines.Add(CreateVerticalline(xyz, direction, (dim.Curve as Line).Direction, znum));
            lines.Add(Line.CreateBound(lines.Last().GetEndPoint(1), lines.Last().GetEndPoint(1).Add(direction.Multiply(length))));
            lines.Add(Line.CreateBound(lines.Last().GetEndPoint(1), lines.Last().GetEndPoint(1).Add(direction.Normalize().Multiply(5 / 304.8))));
            lines.Add(CreateXielline(lines.Last().GetEndPoint(1), direction, doc.ActiveView));
            // The text sits 30.48 mm (0.1 ft) past the segment's text origin along direction.
            textPt = textPt.Add(direction.Normalize().Multiply(num2 / 304.8));
            opt.Rotation = rightAngle;
            TextNote textNote = TextNote.Create(doc, doc.ActiveView.Id, textPt, text, opt);
            AdditionalMethods.OffsetToCenter(doc, textNote);
            textNote.HorizontalAlignment = HorizontalTextAlignment.Center;
            foreach (Line item in lines)
            {
                ElementId curveId = doc.Create.NewDetailCurve(doc.ActiveView, item).Id;
                groupIds.Add(curveId);
            }
            groupIds.Add(textNote.Id);
        }
        private ElementId GetTextnoteTypeId(Dimension dim, TextNoteType oldNoteType, Document doc)
        {
            // Looks for a text note type whose name equals the dimension type's font string, and
            // otherwise falls back to the given type.
            DimensionType dimensionType = doc.GetElement(dim.GetTypeId()) as DimensionType;
            string font = dimensionType.get_Parameter(BuiltInParameter.TEXT_FONT).AsString();
            ElementType element = new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)).Cast<ElementType>().Where(e => e.Name == font).FirstOrDefault();
            return element == null ? oldNoteType.Id : element.Id;
        }
        private XYZ GetReferenceDirection(Dimension dim, Document doc)
        {
            Reference reference = dim.References.get_Item(0);
            ElementId elementId = reference.ElementId;
            Element element = doc.GetElement(elementId);
            bool isGrid = false;
            XYZ locspt;
            if (element is Grid)
            {
                Grid nm3Grid = (Grid)element;
                isGrid = true;
                locspt = nm3Grid.Curve.GetEndPoint(0).Add(nm3Grid.Curve.GetEndPoint(1)).Divide(2);
            }
            else
                locspt = GetLocationPoint(element);
            XYZ nm3XYZ = m_viewTransform.OfPoint(locspt);
            XYZ nm3XYZ2 = m_viewTransform.OfPoint(dim.Origin);
            // When a non-grid point and the dimension origin lie within 0.01 of each other in view
            // Y, the dimension line's direction is used; for example, 3.005 against 3.0 differs by
            // 0.005. Otherwise the direction runs from the reference point to the origin,
            // normalised.
            if (!isGrid && Math.Abs(nm3XYZ.Y - nm3XYZ2.Y) < 0.01)
            {
                return (dim.Curve as Line).Direction;
            }
            return dim.Origin.Subtract(locspt).Normalize();
        }
        private XYZ GetLocationPoint(Element ele)
        {
            // A curve-located element, such as a wall, gives its two end points to choose from.
            LocationCurve curve = ele.Location as LocationCurve;
            XYZ point = curve != null ? curve.Curve.GetEndPoint(0) : (ele.Location as LocationPoint).Point;
            XYZ point2 = curve != null ? curve.Curve.GetEndPoint(1) : (ele.Location as LocationPoint).Point;
            // The end point is chosen only when the start lies left of and above it. Example:
            // start (0, 5) with end (4, 1) returns (4, 1), while start (0, 0) with end (4, 1)
            // returns the start.
            if (point.X < point2.X && point.Y > point2.Y)
                return point2;
            else return point;
        }
        /// <summary>
        /// There are four diagonal end points at ±length around pt, keyed 0, π/2, π and 3π/2.
        /// Each lookup below takes the corner nearest its computed angle (Corner).
        /// </summary>
        private Line CreateVerticalline(XYZ pt, XYZ direction, XYZ refeDireaction, double length)
        {
            // The default keys run clockwise from the +X+Y corner: 0 is upper right, π/2 lower
            // right, π lower left and 3π/2 upper left.
            SortedDictionary<double, XYZ> keyValuePairs = new SortedDictionary<double, XYZ>
            {
                { 0.0, new XYZ(pt.X + length, pt.Y + length, pt.Z) },
                { Math.PI / 2.0, new XYZ(pt.X + length, pt.Y - length, pt.Z) },
                { Math.PI, new XYZ(pt.X - length, pt.Y - length, pt.Z) },
                { Math.PI * 3.0 / 2.0, new XYZ(pt.X - length, pt.Y + length, pt.Z) }
            };
            // Between 45° and 135° from Y, the keys shift one step so that 0 is upper left. Exact
            // X or Y alignment also gets the shifted map and snaps the direction onto that axis.
            // Only a direction within 45° of the Y axis, in either sense and not exactly on it,
            // keeps the default map.
            if (refeDireaction.Normalize().AngleTo(XYZ.BasisY) > Math.PI / 4.0 && refeDireaction.Normalize().AngleTo(XYZ.BasisY) < 3.0 * Math.PI / 4.0)
            {
                keyValuePairs.Clear();
                keyValuePairs.Add(0.0, new XYZ(pt.X - length, pt.Y + length, pt.Z));
                keyValuePairs.Add(Math.PI / 2.0, new XYZ(pt.X + length, pt.Y + length, pt.Z));
                keyValuePairs.Add(Math.PI, new XYZ(pt.X + length, pt.Y - length, pt.Z));
                keyValuePairs.Add(Math.PI * 3.0 / 2.0, new XYZ(pt.X - length, pt.Y - length, pt.Z));
            }
            if (refeDireaction.IsParallelTo(XYZ.BasisY))
            {
                keyValuePairs.Clear();
                keyValuePairs.Add(0.0, new XYZ(pt.X - length, pt.Y + length, pt.Z));
                keyValuePairs.Add(Math.PI / 2.0, new XYZ(pt.X + length, pt.Y + length, pt.Z));
                keyValuePairs.Add(Math.PI, new XYZ(pt.X + length, pt.Y - length, pt.Z));
                keyValuePairs.Add(Math.PI * 3.0 / 2.0, new XYZ(pt.X - length, pt.Y - length, pt.Z));
                refeDireaction = XYZ.BasisY;
            }
            if (refeDireaction.IsParallelTo(XYZ.BasisX))
            {
                keyValuePairs.Clear();
                keyValuePairs.Add(0.0, new XYZ(pt.X - length, pt.Y + length, pt.Z));
                keyValuePairs.Add(Math.PI / 2.0, new XYZ(pt.X + length, pt.Y + length, pt.Z));
                keyValuePairs.Add(Math.PI, new XYZ(pt.X + length, pt.Y - length, pt.Z));
                keyValuePairs.Add(Math.PI * 3.0 / 2.0, new XYZ(pt.X - length, pt.Y - length, pt.Z));
                refeDireaction = XYZ.BasisX;
            }
            if (direction.IsParallelTo(refeDireaction))
            {
                // Let θ be the angle between the two vectors. Both branches pick the corners keyed
                // 0 and π for θ = 0 and θ = π. Example: with θ = 0 this branch gives angles 2π and
                // 5π/4, and the other gives 9π/4 and 3π/4; both pairs round to keys 0 and π.
                if (Math.Abs(direction.CrossProduct(refeDireaction).AngleTo(XYZ.BasisY) + direction.AngleTo(refeDireaction) - Math.PI / 2) < Math.PI / 18)
                {
                    XYZ endPoint = Corner(keyValuePairs, 2.0 * Math.PI - refeDireaction.AngleTo(direction) * 2.0);
                    XYZ point = Corner(keyValuePairs, 2.0 * Math.PI - refeDireaction.AngleTo(direction) * 2.0 - 3.0 * Math.PI / 4.0);
                    return Line.CreateBound(endPoint, point);
                }
                else
                {
                    XYZ endPoint = Corner(keyValuePairs, 2 * Math.PI - refeDireaction.AngleTo(direction) * 2.0 + Math.PI / 4.0);
                    XYZ point = Corner(keyValuePairs, 2.0 * Math.PI - refeDireaction.AngleTo(direction) * 2.0 - 5.0 / 4.0 * Math.PI);
                    return Line.CreateBound(endPoint, point);
                }
            }
            // In the general case θ lies strictly between 0 and π. The first corner is keyed by 2π
            // − 2θ, and the second by that minus 3π/4, raised by 2π when not positive. Example: θ
            // = π/2 gives π and π/4, keys π and 0; θ = π/4 gives 3π/2 and 3π/4, keys 3π/2 and π.
            XYZ xyz = Corner(keyValuePairs, 2.0 * Math.PI - direction.Normalize().AngleTo(refeDireaction) * 2.0);
            XYZ xyz2 = Corner(keyValuePairs, ((2.0 * Math.PI - direction.Normalize().AngleTo(refeDireaction) * 2.0 - 3.0 * Math.PI / 4.0 <= 0.0) ? (2.0 * Math.PI - direction.Normalize().AngleTo(refeDireaction) * 2.0 - 3.0 * Math.PI / 4.0 + 2.0 * Math.PI) : (2.0 * Math.PI - direction.Normalize().AngleTo(refeDireaction) * 2.0 - 3.0 * Math.PI / 4.0)));
            return Line.CreateBound(xyz, xyz2);
        }
        /// <summary>
        /// The corner whose key is nearest the angle, taken round the circle; an angle halfway
        /// between two keys takes the even one, so the tick runs from corner to opposite corner.
        /// </summary>
        private static XYZ Corner(SortedDictionary<double, XYZ> corners, double angle)
        {
            double quarters = angle / (Math.PI / 2.0);
            // Float error is taken off first, so a halfway angle is exactly halfway.
            if (Math.Abs(quarters * 2.0 - Math.Round(quarters * 2.0)) < 1e-9) quarters = Math.Round(quarters * 2.0) / 2.0;
            // Ties go to the even quarter. Example: 5π/4 is 2.5 quarters, so the key is π;
            // 2.5000000001 is first snapped to 2.5 and gives π too, where it would otherwise round
            // up to 3.
            int quarter = (int)Math.Round(quarters, MidpointRounding.ToEven);
            // The double modulo maps negative quarters into 0 to 3, and the sorted values come in
            // ascending key order, so index k is the corner keyed kπ/2. Example: −2 maps to 2,
            // which is key π.
            return corners.Values.ElementAt((quarter % 4 + 4) % 4);
        }
        private Line CreateXielline(XYZ pt, XYZ direction, View view)
        {
            Transform transform = view.CropBox.Transform;
            double length = 10.0 * Math.Sin(0.29670597283903605) / Math.Sin(0.7853981633974483);
            // Four points lie at the tick length along model X and Y around pt. Either returned
            // line rises at 45° to the right, lying lower right or upper left of pt.
            XYZ xyz = new XYZ(pt.X + length, pt.Y, pt.Z);
            XYZ xyz2 = new XYZ(pt.X - length, pt.Y, pt.Z);
            XYZ xyz3 = new XYZ(pt.X, pt.Y - length, pt.Z);
            XYZ xyz4 = new XYZ(pt.X, pt.Y + length, pt.Z);
            // The lower-right slash is used when direction is parallel to the crop box's Y axis,
            // and the upper-left one otherwise.
            if (direction.IsParallelTo(transform.BasisY))
            {
                return Line.CreateBound(xyz, xyz3);
            }
            return Line.CreateBound(xyz4, xyz2);
        }
    }
}
