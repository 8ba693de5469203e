/*
 * Collects corner points for Revit views and appends them to ExecuteStatus.uiviewDic under each
 * view. Fit handles either the single active view or, when the first stored view is a plan and the
 * active view is 3D, every given view. For each view it stores either a box around the view origin
 * plus the zoom corners, or a sheet start point plus two points from GetBoxPoint. The other
 * methods are geometry helpers: a Clipper intersection in view projection space, line, plane and
 * face intersections, and TestPoint, which draws small marker solids.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using ClipperLib;
using BRIRODORRevit;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace ViewSynOpen
{
    public class ZoomFit
    {
        /// <summary>
        /// Returns false only in the single-active-view case when the view reports no dimensions.
        /// Every other path returns true, including after an exception, which is shown in a message
        /// box instead of propagating. ExecuteStatus.uiviewDic must already hold a list for each
        /// view passed in, since points are appended through the indexer.
        /// </summary>
        public bool Fit(Document doc, IList<UIView> uiViewList)
        {
            // Scratch lists filled by GetBoxPoint: after one call minList holds the left and back
            // projections of the box minimum, and maxList the right and front ones.
            List<XYZ> maxList = new List<XYZ>();
            List<XYZ> minList = new List<XYZ>();

            // A lone view that is the document's active view is handled here and returns before
            // the multi-view path.
            if (uiViewList.Count == 1 && uiViewList[0].ViewId.Equals(doc.ActiveView.Id))
            {
                View view = uiViewList[0].ActiveView;
                UIView uiView = uiViewList[0];
                try
                {
                    // With no dimensions the view's visible rectangle is rebuilt around its
                    // origin; otherwise the points come from the sheet-based helpers.
                    if (!view.GetDimensions().Any())
                    {
                        XYZ minOrigin = view.Origin;//中心点
                        XYZ right = view.RightDirection;//向右方向向量
                        XYZ up = view.UpDirection;//向上方向向量
                        double halfWidthInFeet;
                        double halfHeightInFeet;
                        if (uiView is UIView)
                        {
                            // Both half sizes are straight-line distances from the origin to the
                            // first and second zoom corners respectively.
                            halfWidthInFeet = uiView.GetZoomCorners()[0].DistanceTo(minOrigin);
                            halfHeightInFeet = uiView.GetZoomCorners()[1].DistanceTo(minOrigin);
                        }
                        else
                        {
                            halfWidthInFeet = view.GetSheetSize().X / 2.0;
                            halfHeightInFeet = view.GetSheetSize().Y / 2.0;
                        }
                        // The box spans origin ± half sizes in X and Y at the origin's Z; e.g.
                        // origin (10, 5, 0) with halves 3 and 2 gives Min (7, 3, 0) and Max (13,
                        // 7, 0).
                        XYZ oldMaxpt1 = new XYZ(minOrigin.X - halfWidthInFeet, minOrigin.Y - halfHeightInFeet, minOrigin.Z);
                        
                        BoundingBoxXYZ maxbox = new BoundingBoxXYZ();
                        maxbox.Min = oldMaxpt1;
                        maxbox.Max = new XYZ(minOrigin.X + halfWidthInFeet, minOrigin.Y + halfHeightInFeet, minOrigin.Z);
                        maxbox.Transform = view.CreateTransform();
                        // Four points are appended in this order: box Min, box Max, then the zoom
                        // corners read again from the UI view.
                        ExecuteStatus.uiviewDic[uiView].Add(maxbox.Min);
                        ExecuteStatus.uiviewDic[uiView].Add(maxbox.Max);
                        GetBoxPoint(maxbox, ref minList, ref maxList);
                        XYZ minStartPoint;
                        XYZ maxEndPoint;
                        uiView.GetZoomCorners(out minStartPoint, out maxEndPoint);
                        ExecuteStatus.uiviewDic[uiView].Add(minStartPoint);
                        ExecuteStatus.uiviewDic[uiView].Add(maxEndPoint);
                        return false;
                    }
                    else
                    {
                        // Orientation picks which two projected points follow the sheet start
                        // point: landscape or square (X >= Y) takes the right and front
                        // projections of the box minimum, portrait takes the back then the left
                        // one.
                        if (view.GetSheetSize().X >= view.GetSheetSize().Y)
                        {
                            // This branch appends three points per view, against four in the
                            // no-dimension branch, so readers of the list cannot rely on a fixed
                            // count.
                            ExecuteStatus.uiviewDic[uiView].Add(view.GetSheetFlyMinPt());
                            GetBoxPoint(view.GetSheetFlyBox(), ref minList, ref maxList);
                            ExecuteStatus.uiviewDic[uiView].Add(maxList[0]);
                            ExecuteStatus.uiviewDic[uiView].Add(maxList[1]);
                        }
                        else
                        {
                            ExecuteStatus.uiviewDic[uiView].Add(view.GetSheetFlyMinPt());
                            GetBoxPoint(view.GetSheetFlyBox(), ref minList, ref maxList);
                            ExecuteStatus.uiviewDic[uiView].Add(minList[1]);
                            ExecuteStatus.uiviewDic[uiView].Add(minList[0]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the Revit calls are reported to the user and swallowed; control
                    // still reaches the return true below.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                return true;
            }

            if (ExecuteStatus.uiviewDic == null)
            {
                ExecuteStatus.uiviewDic = new Dictionary<UIView, IList<XYZ>>();
            }
            // The mode comes from the first stored view against the active view; only kind 1
            // (stored plan, active 3D) appends anything, other kinds return true untouched.
            int kind = GetKind(ExecuteStatus.uiviewDic.FirstOrDefault().Key.ActiveView, doc.ActiveView);
            if (kind == 1)
            {
                foreach (var uiView in uiViewList)
                {
                    // Cleared per view so the index reads below refer to this view's projections,
                    // not to an earlier view's.
                    minList.Clear();
                    maxList.Clear();
                    View view = uiView.ActiveView;
                    if (!view.GetDimensions().Any())
                    {
                        XYZ minOrigin = view.Origin;//中心点
                        XYZ right = view.RightDirection;//向右方向向量
                        XYZ up = view.UpDirection;//向上方向向量
                        double halfWidthInFeet;
                        double halfHeightInFeet;
                        if (uiView is UIView)
                        {
                            halfWidthInFeet = uiView.GetZoomCorners()[0].DistanceTo(minOrigin);
                            halfHeightInFeet = uiView.GetZoomCorners()[1].DistanceTo(minOrigin);
                        }
                        else
                        {
                            halfWidthInFeet = view.GetSheetSize().X / 2.0;
                            halfHeightInFeet = view.GetSheetSize().Y / 2.0;
                        }
                        XYZ oldMaxpt1 = new XYZ(minOrigin.X - halfWidthInFeet, minOrigin.Y - halfHeightInFeet, minOrigin.Z);
                        BoundingBoxXYZ maxbox = new BoundingBoxXYZ();
                        maxbox.Min = oldMaxpt1;
                        maxbox.Max = new XYZ(minOrigin.X + halfWidthInFeet, minOrigin.Y + halfHeightInFeet, minOrigin.Z);
                        maxbox.Transform = view.CreateTransform();
                        ExecuteStatus.uiviewDic[uiView].Add(maxbox.Min);
                        ExecuteStatus.uiviewDic[uiView].Add(maxbox.Max);
                        GetBoxPoint(maxbox, ref minList, ref maxList);
                        XYZ minStartPoint;
                        XYZ maxEndPoint;
                        uiView.GetZoomCorners(out minStartPoint, out maxEndPoint);
                        ExecuteStatus.uiviewDic[uiView].Add(minStartPoint);
                        ExecuteStatus.uiviewDic[uiView].Add(maxEndPoint);
                        continue;
                    }
                    else
                    {
                        if (view.GetSheetSize().X >= view.GetSheetSize().Y)
                        {
                            ExecuteStatus.uiviewDic[uiView].Add(view.GetSheetFlyMinPt());
                            GetBoxPoint(view.GetSheetFlyBox(), ref minList, ref maxList);
                            ExecuteStatus.uiviewDic[uiView].Add(maxList[0]);
                            ExecuteStatus.uiviewDic[uiView].Add(maxList[1]);
                        }
                        else
                        {
                            ExecuteStatus.uiviewDic[uiView].Add(view.GetSheetFlyMinPt());
                            GetBoxPoint(view.GetSheetFlyBox(), ref minList, ref maxList);
                            ExecuteStatus.uiviewDic[uiView].Add(minList[1]);
                            ExecuteStatus.uiviewDic[uiView].Add(minList[0]);
                        }
                    }
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Returns 1 for a plan then 3D pair, 2 for 3D then plan, and -1 for any other pairing,
        /// including null views, since the type checks fail on null.
        /// </summary>
        public int GetKind(View highlightV, View theView)
        {
            if (highlightV is ViewPlan && theView is View3D)
                return 1;
            else if (highlightV is View3D && theView is ViewPlan)
                return 2;
            return -1;
        }


        /// <summary>
        /// Reads box.Min and box.Max as stored, without applying box.Transform, and projects them
        /// onto four planes: normal X through Min (left), normal X through Max (right), normal Y
        /// through Min (back), normal Y through Max (front). Only the four projections of Min are
        /// appended, so callers index minList as [left, back] and maxList as [right, front]. The
        /// lists are appended to, never cleared here.
        /// </summary>
        public void GetBoxPoint(BoundingBoxXYZ box, ref List<XYZ> minList, ref List<XYZ> maxList)
        {
            XYZ minPt = box.Min;
            XYZ maxPt = box.Max;
            //重新生成一个box，使得每个面都是垂直于坐标系的面
            Transform transform1 = Transform.Identity;
            transform1.BasisY = new XYZ(0, 0, 1);
            transform1.BasisZ = new XYZ(1, 0, 0);
            transform1.BasisX = new XYZ(0, -1, 0);
            transform1.Origin = XYZ.Zero;

            Plane leftPL = Plane.CreateByNormalAndOrigin(XYZ.BasisX, minPt);
            XYZ pt100 = GetPointProjectPlane(leftPL, minPt);
            XYZ pt111 = GetPointProjectPlane(leftPL, maxPt);
            Plane rightPL = Plane.CreateByNormalAndOrigin(XYZ.BasisX, maxPt);
            XYZ pt200 = GetPointProjectPlane(rightPL, minPt);
            XYZ pt222 = GetPointProjectPlane(rightPL, maxPt);
            Plane backPL = Plane.CreateByNormalAndOrigin(XYZ.BasisY, minPt);
            XYZ pt300 = GetPointProjectPlane(backPL, minPt);
            XYZ pt333 = GetPointProjectPlane(backPL, maxPt);
            Plane frontPL = Plane.CreateByNormalAndOrigin(XYZ.BasisY, maxPt);
            XYZ pt400 = GetPointProjectPlane(frontPL, minPt);
            XYZ pt444 = GetPointProjectPlane(frontPL, maxPt);
            //数组的前两个点一起组成投影外接框左边，后两个组成右边
            minList.Add(pt100);
            minList.Add(pt300);
            maxList.Add(pt200);
            maxList.Add(pt400);
        }

        /// <summary>
        /// Maps segments pt100–pt200 and pt300–pt400 through the view's first model-to-projection
        /// transform and intersects them with Clipper. Each hit's projected offset from pt100,
        /// divided by the projected span pt100→pt110, scales the model span per axis; e.g. an X
        /// offset of 50 over a span of 200 gives 0.25, so pt111.X = pt100.X + 0.25·(pt110.X −
        /// pt100.X). pt222 is built the same way from pt200 toward pt220. Z comes from pt100 and
        /// pt200. With several hits the last one wins; with none, the ref arguments stay as passed.
        /// </summary>
        public void GetIntersectPoint(View theView, XYZ pt100, XYZ pt200, XYZ pt300, XYZ pt400, XYZ pt110, XYZ pt220, XYZ pt330, XYZ pt440, ref XYZ pt111, ref XYZ pt222)
        {
            //获取模型转换局部坐标系的矩阵
            Transform toModelTransform = theView.GetModelToProjectionTransforms()[0];
            List<IntPoint> points100 = new List<IntPoint>() { GetIntPoint(toModelTransform, pt100), GetIntPoint(toModelTransform, pt200) };
            List<IntPoint> points200 = new List<IntPoint>() { GetIntPoint(toModelTransform, pt300), GetIntPoint(toModelTransform, pt400) };
            List<List<IntPoint>> pointList = new List<List<IntPoint>>()
            {
                points100,points200
            };
            Clipper cp = new Clipper();
            bool bl = cp.AddPaths(pointList, PolyType.ptClip, false);
            //定义相交点
            double xdis = 0, ydis = 0, xdis1 = 0, ydis1 = 0;
            double xres = 0, yres = 0, xres1 = 0, yres1 = 0;
            foreach (var path in cp.Execute(ClipType.ctIntersection))
            {
                foreach (IntPoint it in path)
                {
                    xdis = it.X - GetIntPoint(toModelTransform, pt100).X;
                    ydis = it.Y - GetIntPoint(toModelTransform, pt100).Y;
                    xdis1 = it.X - GetIntPoint(toModelTransform, pt200).X;
                    ydis1 = it.Y - GetIntPoint(toModelTransform, pt200).Y;
                    xres = GetIntPoint(toModelTransform, pt110).X - GetIntPoint(toModelTransform, pt100).X;
                    yres = GetIntPoint(toModelTransform, pt110).Y - GetIntPoint(toModelTransform, pt100).Y;
                    xres1 = GetIntPoint(toModelTransform, pt220).X - GetIntPoint(toModelTransform, pt200).X;
                    yres1 = GetIntPoint(toModelTransform, pt220).Y - GetIntPoint(toModelTransform, pt200).Y;
                    pt111 = new XYZ(xdis / xres * (pt110.X - pt100.X) + pt100.X, ydis / yres * (pt110.Y - pt100.Y) + pt100.Y, pt100.Z);
                    pt222 = new XYZ(xdis1 / xres1 * (pt220.X - pt200.X) + pt200.X, ydis1 / yres1 * (pt220.Y - pt200.Y) + pt200.Y, pt200.Z);
                }
            }
        }


        /// <summary>
        /// Applies the transform, keeps only X and Y and rounds each to four decimals before
        /// building Clipper's point, so projection depth is dropped.
        /// </summary>
        public IntPoint GetIntPoint(Transform transform, XYZ point)
        {
            XYZ backPoint = transform.OfPoint(point);
            IntPoint intPoint = new IntPoint(Math.Round(backPoint.X, 4), Math.Round(backPoint.Y, 4));

            return intPoint;
        }

        /// <summary>
        /// Builds a point at Z zero; inverting the identity transform leaves it unchanged, so the
        /// result is just (X, Y, 0).
        /// </summary>
        public XYZ GetXYZPoint(Transform transform, IntPoint intPoint)
        {
            XYZ p = new XYZ(intPoint.X, intPoint.Y, 0);
            XYZ backPoint = Transform.Identity.Inverse.OfPoint(p);
            return backPoint;
        }

        /// <summary>
        /// Returns the first intersection point when Revit reports Overlap; any other comparison
        /// result gives null.
        /// </summary>
        public XYZ GetLineInterset(Line line1, Line line2)
        {
            IntersectionResultArray interArray;
            if (SetComparisonResult.Overlap == line1.Intersect(line2, out interArray))
            {
                return interArray.get_Item(0).XYZPoint;
            }
            return null;
        }
        /// <summary>
        /// Projects the point via CameraHelper using the plane's origin and X and Y vectors, then
        /// remaps axes: transform1 sends (x, y, z) to (z, −x, y), e.g. (1, 2, 3) becomes (3, −1,
        /// 2).
        /// </summary>
        public XYZ GetPointProjectPlane(Plane plane, XYZ pt10)
        {
            Transform transform1 = Transform.Identity;
            transform1.BasisY = new XYZ(0, 0, 1);
            transform1.BasisZ = new XYZ(1, 0, 0);
            transform1.BasisX = new XYZ(0, -1, 0);
            transform1.Origin = XYZ.Zero;
            XYZ xyz = CameraHelper.GetProjectionLocation(pt10, plane.Origin, plane.XVec, plane.YVec, XYZ.Zero);
            XYZ pt1019 = transform1.OfPoint(xyz);
            return pt1019;
        }
        /// <summary>
        /// Projects both endpoints as GetPointProjectPlane does, joins them into a new bound line
        /// and returns its first crossing with the original line, or null without an Overlap
        /// result. Line.CreateBound throws if the projected endpoints coincide or nearly so.
        /// </summary>
        public XYZ GetLineProjectPlane(Line line, Plane plane)
        {
            XYZ interPoint = null;
            Transform transform1 = Transform.Identity;
            transform1.BasisY = new XYZ(0, 0, 1);
            transform1.BasisZ = new XYZ(1, 0, 0);
            transform1.BasisX = new XYZ(0, -1, 0);
            transform1.Origin = XYZ.Zero;
            XYZ xyz = CameraHelper.GetProjectionLocation(line.GetEndPoint(0), plane.Origin, plane.XVec, plane.YVec, XYZ.Zero);
            XYZ xyz1 = CameraHelper.GetProjectionLocation(line.GetEndPoint(1), plane.Origin, plane.XVec, plane.YVec, XYZ.Zero);
            XYZ pt1019 = transform1.OfPoint(xyz);
            XYZ pt1018 = transform1.OfPoint(xyz1);
            Line line1 = Line.CreateBound(pt1019, pt1018);
            IntersectionResultArray interArray;
            if (SetComparisonResult.Overlap == line1.Intersect(line, out interArray))
            {
                interPoint = interArray.get_Item(0).XYZPoint;
            }
            return interPoint;
        }
        /// <summary>
        /// Builds a unit circle on the plane from two half arcs, extrudes it 1,000,000 feet along
        /// the normal, and returns the first planar face whose normal matches the plane's, which is
        /// the far end cap, not the starting face. Returns null if none matches or face iteration
        /// throws; an exception from the extrusion itself is not caught.
        /// </summary>
        public PlanarFace GetFace(Plane plane)
        {
            Arc arc = Arc.Create(plane, 1, Math.PI, Math.PI * 2);
            Arc arc1 = Arc.Create(plane, 1, 0, Math.PI);
            CurveLoop curveLoop = CurveLoop.Create(new List<Curve>() { arc, arc1 });
            Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop>() { curveLoop }, plane.Normal, 1000000);
            PlanarFace resultPF = null;
            try
            {
                foreach (Face face in solid.Faces)
                {
                    if (null != face as PlanarFace)
                    {
                        PlanarFace pf = face as PlanarFace;
                        if (pf.FaceNormal.IsAlmostEqualTo(plane.Normal))
                        {
                            return pf;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return resultPF;

        }
        /// <summary>
        /// Returns the first point where the line meets the face when Revit reports Overlap,
        /// otherwise null.
        /// </summary>
        public XYZ GetLineProjectFace(Line line, PlanarFace pf)
        {
            IntersectionResultArray interArray;
            if (SetComparisonResult.Overlap == pf.Intersect(line, out interArray))
            {
                return interArray.get_Item(0).XYZPoint;
            }
            return null;
        }

        /// <summary>
        /// Draws a marker: a circle of radius 0.1 on the plane spanned by X and Z, extruded 0.1
        /// along the plane's X vector, stored as a Site-category DirectShape in its own committed
        /// transaction.
        /// </summary>
        public void TestPoint(Document doc, XYZ point)
        {
            using (Transaction trans = new Transaction(doc, "ViewModelExtents test messageXYZ"))
            {
                trans.Start();
                Plane plane = Plane.CreateByOriginAndBasis(point, XYZ.BasisX, XYZ.BasisZ);
                Arc arc = Arc.Create(plane, 0.1, Math.PI, Math.PI * 2);
                Arc arc1 = Arc.Create(plane, 0.1, 0, Math.PI);
                CurveLoop curveLoop = CurveLoop.Create(new List<Curve>() { arc, arc1 });
                Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop>() { curveLoop }, plane.XVec, 0.1);
                ElementId categoryId =
                     new ElementId(BuiltInCategory.OST_Site);
                DirectShape ds =
                    DirectShape.CreateElement(doc, categoryId);
                ds.SetShape(new GeometryObject[] { solid });
                trans.Commit();
            }

        }

        /// <summary>
        /// Same marker per point, but all share one transaction, so if any point throws, the using
        /// block disposes the uncommitted transaction and no markers are kept.
        /// </summary>
        public void TestPoint(Document doc, List<XYZ> points)
        {
            using (Transaction trans = new Transaction(doc, "ViewModelExtents test messageXYZ"))
            {
                trans.Start();
                foreach (var point in points)
                {
                    Plane plane = Plane.CreateByOriginAndBasis(point, XYZ.BasisX, XYZ.BasisZ);
                    Arc arc = Arc.Create(plane, 0.1, Math.PI, Math.PI * 2);
                    Arc arc1 = Arc.Create(plane, 0.1, 0, Math.PI);
                    CurveLoop curveLoop = CurveLoop.Create(new List<Curve>() { arc, arc1 });
                    Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop>() { curveLoop }, plane.XVec, 0.1);
                    ElementId categoryId =
                         new ElementId(BuiltInCategory.OST_Site);
                    DirectShape ds =
                        DirectShape.CreateElement(doc, categoryId);
                    ds.SetShape(new GeometryObject[] { solid });
                }
                trans.Commit();
            }

        }
    }
}
