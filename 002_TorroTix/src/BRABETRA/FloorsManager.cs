/*
 * Reads model data for creating floors in Revit and builds floor boundary curves flattened to a
 * chosen height. The constructor stores the command data first, because Initialize reads the
 * active document through it. Initialize then loads the levels and the reference planes, and the
 * constructor collects the wall names that contain "P02". The properties expose these lists and
 * hold the floor type, level, offsets and options chosen on the form. addCurve and offSetCurve
 * append curves to a CurveArray the caller owns, getSolid collects solids from an element's
 * geometry, and the static helpers match points within a tolerance and compute perpendicular
 * points.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using ADWind = Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Objects = Autodesk.Revit.Creation.Application;
using Autodesk.Revit.UI.Events;

namespace BRABETRA
{
    /// <summary>
    /// Holds two kinds of state: lists read from the model when the object is built, and plain
    /// fields for the user's choices that are set later through properties with no validation.
    /// </summary>
    public class FloorsManager
    {
        public int cutWay = 1;
        ExternalCommandData commandData;
        List<Level> m_levels;
        public List<FloorType> m_floorTypes;
        List<string> m_floorTypesName;
        FloorType selected_floortype;
        Level selected_level;
        double floor_offset;
        double boundaryoffset;
        Transform m_transform;
        Selection m_selection;
        List<ReferencePlane> m_referencePlanes;
        List<string> m_wallTypeNames;
        List<string> m_wallTypeNeeded;
        bool wallcenter_radiobutton;
        bool beamcenter_radiobutton;
        bool is_structure_floor;
        int floor_thinkness;
        bool isColumnBoundary;
        /// <summary>
        /// Each read wraps the sorted level list in a new read-only view, so callers can't add or
        /// remove levels from it.
        /// </summary>
        public ReadOnlyCollection<Level> Levels { get { return new ReadOnlyCollection<Level>(m_levels); } }
        /// <summary>
        /// Walkouts returns this same list, so assigning a new list here changes what Walkouts
        /// returns too.
        /// </summary>
        public List<string> WallTypeNames { get { return m_wallTypeNames; } set { m_wallTypeNames = value; } }
        /// <summary>
        /// The outline walls that the split form offers: the "P02" walls found in the model.
        /// </summary>
        public List<string> Walkouts { get { return m_wallTypeNames; } }
        public List<string> WallTypeNeeded { get { return m_wallTypeNeeded; } set { m_wallTypeNeeded = value; } }
        public double Floor_Offset { get { return floor_offset; } set { floor_offset = value; } }

        public double Boundaryoffset { get { return boundaryoffset; } set { boundaryoffset = value; } }

        public ReadOnlyCollection<ReferencePlane> ReferencePlanes
        {
            get { return new ReadOnlyCollection<ReferencePlane>(m_referencePlanes); }
        }
        public List<string> FloorTypesName { get { return m_floorTypesName; } set { m_floorTypesName = value; } }
        
        public FloorType SelectedFloorType { get { return selected_floortype; } set { selected_floortype = value; } }
        public Level SelectedLevel { get { return selected_level; } set { selected_level = value; } }

        public bool WallCenter_RadioButton { get { return wallcenter_radiobutton; } set { wallcenter_radiobutton = value; } }
        public bool BeamCenter_RadioButton { get { return beamcenter_radiobutton; } set { beamcenter_radiobutton = value; } }
        public bool Is_Structure_Floor { get { return is_structure_floor; } set { is_structure_floor = value; } }
        public int Floor_thinkness { get { return floor_thinkness; } set {  floor_thinkness = value; } }
        public bool IsColumnBoundary { get { return isColumnBoundary; } set { isColumnBoundary = value; } }
        #region constructor
        public FloorsManager(ref ExternalCommandData commandData)
        {
            // This must be assigned before Initialize runs, because Initialize reads the active
            // document through this field.
            this.commandData = commandData;

            Document doc = commandData.Application.ActiveUIDocument.Document;

            Initialize();
            m_selection = commandData.Application.ActiveUIDocument.Selection;

            m_wallTypeNames = new List<string>();
            FilteredElementCollector wallcollector = new FilteredElementCollector(doc).OfClass(typeof(Wall));
            // The collector is already limited to Wall, so the cast in the foreach below holds for
            // every element.
            IList<Element> wallList = wallcollector.WherePasses(new ElementClassFilter(typeof(Wall), false)).ToElements();
            foreach (Wall w in wallList)
            {
                // The "P02" match is case-sensitive, and names already in the list are skipped, so
                // each name appears once, in the order the collector returns the walls.
                if (w.Name.Contains("P02") && !m_wallTypeNames.Contains(w.Name))
                {
                    m_wallTypeNames.Add(w.Name);
                }
            }
        }
        #endregion

        #region Initialize reference plane
        private void Initialize()
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            //-------------------Levels--------------------
            FilteredElementCollector collector = new FilteredElementCollector(doc).OfClass(typeof(Level));
            m_levels = collector.Cast<Level>().ToList();

            // Sorted by ascending ProjectElevation, so index 0 is the lowest level.
            m_levels = m_levels.OrderBy(e => e.ProjectElevation).ToList();
                //-------------------ReferencePlanes--------------------
            m_referencePlanes = new List<ReferencePlane>();
            FilteredElementCollector rpcollector = new FilteredElementCollector(doc).OfClass(typeof(ReferencePlane));
            //get specify reference plane
            foreach (ReferencePlane rp in rpcollector)
            {
                // Case-sensitive substring test: a plane is kept when its name contains a capital
                // G anywhere.
                if (rp.Name.Contains("G"))
                {
                    m_referencePlanes.Add(rp);
                }
            }
        }
        #endregion
        #region  create curve array

        /// <summary>
        /// Appends a copy of cur with its Z set to height_z. A Line becomes a line and any other
        /// curve becomes a three-point arc. The array is passed by ref and only grows.
        /// </summary>
        public void addCurve(Document doc, Curve cur, double height_z, ref CurveArray curveArr)
        {
            //I am curve
            bool isLine = cur is Line;

            if (isLine)
            {
                //get my original point
                if (cur.GetEndPoint(0).DistanceTo(cur.GetEndPoint(1)) > 0.001)
                {
                    XYZ xyz_1 = cur.GetEndPoint(0);
                    XYZ xyz_2 = cur.GetEndPoint(1);

                    XYZ xyz_4 = new XYZ(xyz_1.X, xyz_1.Y, height_z);
                    XYZ xyz_3 = new XYZ(xyz_2.X, xyz_2.Y, height_z);

                    // The new line runs from the old end point to the old start point. For
                    // example, (0,0,0)→(10,0,3) at height 5 is appended as (10,0,5)→(0,0,5).
                    curveArr.Append(Line.CreateBound(xyz_3, xyz_4));
                }
            }
            else
            {
                // Every curve that isn't a Line takes this branch and is rebuilt as a circular arc
                // through its two end points and its middle point.
                XYZ i = cur.GetEndPoint(0);
                XYZ i2 = cur.GetEndPoint(1);
                XYZ xyz_1_ = new XYZ(i.X, i.Y, height_z);
                XYZ xyz_2_ = new XYZ(i2.X, i2.Y, height_z);
                XYZ xyzmid = cur.Evaluate(0.5, true);
                Arc arc = Arc.Create(i, i2, xyzmid);
                // The arc runs through both end points moved to height_z and through the midpoint
                // at normalized parameter 0.5, also moved to height_z.
                curveArr.Append(Arc.Create(xyz_1_, xyz_2_, new XYZ(xyzmid.X, xyzmid.Y, height_z)));

            }
        }

        /// <summary>
        /// Appends cur moved offset units to the right of its direction and flattened to height_z.
        /// A negative offset moves it to the left.
        /// </summary>
        public void offSetCurve(Document doc, Curve cur, double offset, double height_z, ref CurveArray curveArr)
        {
            //I am curve
            bool isLine = cur is Line;

            if (isLine)
            {
                XYZ xyz_1 = cur.GetEndPoint(0);
                XYZ xyz_2 = cur.GetEndPoint(1);
                if(xyz_1.DistanceTo(xyz_2) > 0.001)
                {
                    //The direction of the wall
                    Line line_uni = Line.CreateUnbound(xyz_1, (xyz_2 - xyz_1).Normalize());
                    XYZ direction = line_uni.Direction;
                    // Rotating the direction 90° counter-clockwise about Z gives its left-hand
                    // normal, so subtracting it below moves the points to the right. For a
                    // direction of (1,0,0) and an offset of 0.5, the normal is (0,1,0) and the
                    // points move by (0,-0.5,0).
                    XYZ com_xyz1 = Transform.CreateRotationAtPoint(XYZ.BasisZ, 0.5 * Math.PI, new XYZ(0, 0, 0)).OfVector(direction);

                    XYZ xyz_5 = new XYZ(xyz_1.X, xyz_1.Y, height_z);
                    XYZ xyz_6 = new XYZ(xyz_2.X, xyz_2.Y, height_z);

                    XYZ xyz_2_ = xyz_5 + offset * -(com_xyz1);
                    XYZ xyz_1_ = xyz_6 + offset * -(com_xyz1);
                    // As in addCurve, the offset line is built from the moved end point back to
                    // the moved start point, so its direction is reversed.
                    curveArr.Append(Line.CreateBound(xyz_1_, xyz_2_));
                }
                
            }
            else
            {
                XYZ i = cur.GetEndPoint(0);
                XYZ i2 = cur.GetEndPoint(1);
                XYZ xyz_1_  = new XYZ(i.X, i.Y, height_z);
                XYZ xyz_2_ = new XYZ(i2.X, i2.Y, height_z);
                //The midpoint of the curve
                XYZ xyzmid = cur.Evaluate(0.5, true);

                // An arc is appended only when its flattened end points are more than 0.001 apart.
                // Otherwise the array is left unchanged.
                if (xyz_2_.DistanceTo(xyz_1_) > 0.001)
                {
                    //The direction of the curve's line  【curve-line】
                    Line arc_line = Line.CreateUnbound(i, i2);

                    //The direction of the midpoint【curve-mid】
                    Line arc_line_mid = Line.CreateUnbound(i2, xyzmid);

                    double arcline_length = Line.CreateUnbound(new XYZ(0, 0, 0), arc_line.Direction).Length;
                    XYZ direction_ = Line.CreateUnbound(new XYZ(0, 0, 0), Transform.CreateRotationAtPoint(XYZ.BasisZ, 0.5 * Math.PI, new XYZ(0, 0, 0)).OfVector(arc_line.Direction)).Direction;


                    double angleBetweenCurveLineAndDirection = Math.Acos(arcline_length * (direction_).Normalize().X);
                    XYZ curvexyzComPoint = new XYZ(arcline_length * Math.Cos(angleBetweenCurveLineAndDirection), arcline_length * Math.Sin(angleBetweenCurveLineAndDirection), 0);
                    if (cur.GetEndPoint(1).Y < 0)
                    {
                        curvexyzComPoint = new XYZ(curvexyzComPoint.X, -curvexyzComPoint.Y, height_z);
                    }

                    XYZ xyz_1 = i - curvexyzComPoint;

                    XYZ xyz_2 = i2 + curvexyzComPoint;

                    Arc exitarc = Arc.Create(xyz_1_, xyz_2_, xyzmid);
                    

                    // Both end points and the midpoint are shifted by the offset to the right of
                    // the curve's direction and moved to height_z.
                    Arc arc = Arc.Create(OffsetArcPoint(cur, 0.0, offset, height_z), OffsetArcPoint(cur, 1.0, offset, height_z), OffsetArcPoint(cur, 0.5, offset, height_z));
                    // The appended arc keeps the original start-to-end order, unlike the lines,
                    // which are reversed.
                    curveArr.Append(arc);
                }
            }
        }

        /// <summary>
        /// Returns the point at normalized parameter param moved offset units to the right of the
        /// curve's tangent, with Z replaced by height_z. The tangent is flattened to XY before it
        /// is rotated, so the shift stays horizontal even when the curve slopes.
        /// </summary>
        private static XYZ OffsetArcPoint(Curve cur, double param, double offset, double height_z)
        {
            XYZ p = cur.Evaluate(param, true);
            XYZ tangent = cur.ComputeDerivatives(param, true).BasisX;
            XYZ normal = Transform.CreateRotationAtPoint(XYZ.BasisZ, 0.5 * Math.PI, new XYZ(0, 0, 0)).OfVector(new XYZ(tangent.X, tangent.Y, 0).Normalize());
            XYZ q = p + offset * -(normal);
            return new XYZ(q.X, q.Y, height_z);
        }
        #endregion
        #region Get solid
        /// <summary>
        /// get a element's solid which in the solidlist
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="solidList"></param>
        public void getSolid(Element fi, ref List<Solid> solidList)
        {
            // References are computed and non-visible objects are included. The active view sets
            // the level of detail of the geometry returned.
            Options op = new Options();
            op.ComputeReferences = true;
            op.IncludeNonVisibleObjects = true;
            op.View = this.commandData.Application.ActiveUIDocument.Document.ActiveView;
            GeometryElement ge = fi.get_Geometry(op);

            if (null != ge)
            {
                foreach (GeometryObject gObj in ge)
                {
                    GeometryInstance gIns = gObj as GeometryInstance;
                    if (null != gIns)
                    {
                        // Symbol geometry is in the family's own coordinates and is not moved by
                        // the instance's transform.
                        GeometryElement gElems = gIns.GetSymbolGeometry();
                        if (gElems != null)
                        {
                            foreach (GeometryObject solidobj in gElems)
                            {
                                Solid solid = solidobj as Solid;
                                // Only solids with a positive surface area are taken from an
                                // instance, which drops empty solids.
                                if (null != solid && solid.SurfaceArea > 0)
                                {
                                    solidList.Add(solid);
                                }
                            }
                        }
                    }

                    //isolation
                    Solid solids = gObj as Solid;
                    if (null != solids && solids.Volume > 0 && solids.Faces.Size > 0)
                    { 
                        // A solid is dropped only when its first face is planar with a normal of
                        // exactly -1 in Z. If the first face is not planar, the null-conditional
                        // gives null, which is not equal to -1, so the solid is kept.
                        if ((solids.Faces.get_Item(0) as PlanarFace)?.FaceNormal.Z != -1)
                        {
                            solidList.Add(solids);
                        }
                    }
                }
            }
        }
        #endregion
        #region get double point in a doubleList
        /// <summary>
        /// Returns true when any point in the list is less than 0.001 from pt, and false for an
        /// empty list.
        /// </summary>
        public static bool ExistPoints(XYZ pt, IList<XYZ> list_xyz)
        {
            bool result = false;
            foreach (XYZ i in list_xyz)
            {
                if (pt.DistanceTo(i) < 0.001)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion
        #region get new point in xyz
        public static XYZ GetTransformPoint(XYZ origin, double length, bool left, XYZ vec_wall)
        {
            // The angle is the direction of vec_wall in the XY plane. A null vector counts as
            // pointing along -X (angle π).
            double num = (vec_wall is null) ? Math.PI : Math.Atan2(vec_wall.Y, vec_wall.X);
            double num2 = Math.PI / 2 + num;
            // The point moves along the perpendicular to vec_wall: to its left when left is true,
            // otherwise to its right. For vec_wall (1,0,0), length 2 and left true, the angle is
            // π/2, so the origin moves by (0,2). Z is kept unchanged.
            double num3 = left ? Math.Cos(num2) : (-Math.Cos(num2));
            double num4 = left ? Math.Sin(num2) : (-Math.Sin(num2));
            return new XYZ(origin.X + length * num3, origin.Y + length * num4, origin.Z);
        }
        #endregion
    }
}
