using System.Collections.Generic;
using Autodesk.Revit.DB;
using NetTopologySuite.Geometries;
using Point = AutoSpotDimensionAddin.Algorithm.Octree.Point;
using AutoSpotDimensionAddin.Algorithm.Octree.Data;

namespace AutoSpotDimensionAddin.Algorithm
{
   /// <summary>
   /// An item of the spatial searches: the points it stands for and the box grown over them
   /// (OutBBox.Merge). Aabb is that box in plan, as the quadtree takes it.
   /// </summary>
   public class Aabbdata
   {
      public Aabbdata(IEnumerable<XYZ> points)
      {
         ThisPoints = points;
         OutBBox = new PointsBox();
      }

      public IEnumerable<XYZ> ThisPoints { get; }

      public int UsePointIndex { get; set; }

      public PointsBox OutBBox { get; }

      public Envelope Aabb
      {
         get { return new Envelope(OutBBox.Min.X, OutBBox.Max.X, OutBBox.Min.Y, OutBBox.Max.Y); }
      }
   }

   /// <summary>
   /// The same item for the octree: Aabb is the box in 3D.
   /// </summary>
   public class AabbdataThreeD : Aabbdata
   {
      public AabbdataThreeD(IEnumerable<XYZ> points)
         : base(points)
      {
      }

      public new BoundingBox Aabb
      {
         get
         {
            BoundingBox box = new BoundingBox();
            box.SetMinMax(new Point((float) OutBBox.Min.X, (float) OutBBox.Min.Y, (float) OutBBox.Min.Z),
               new Point((float) OutBBox.Max.X, (float) OutBBox.Max.Y, (float) OutBBox.Max.Z));
            return box;
         }
      }
   }

   /// <summary>
   /// An axis-aligned box grown point by point; empty until the first Merge.
   /// </summary>
   public class PointsBox
   {
      public XYZ Min { get; private set; }

      public XYZ Max { get; private set; }

      public void Merge(XYZ point)
      {
         if (Min == null)
         {
            Min = point;
            Max = point;
            return;
         }

         Min = new XYZ(System.Math.Min(Min.X, point.X), System.Math.Min(Min.Y, point.Y), System.Math.Min(Min.Z, point.Z));
         Max = new XYZ(System.Math.Max(Max.X, point.X), System.Math.Max(Max.Y, point.Y), System.Math.Max(Max.Z, point.Z));
      }
   }
}
