namespace AutoSpotDimensionAddin.Algorithm.Octree
{
   /// <summary>
   /// A ray for BoundingBox.IntersectRay: hits farther than distance do not count.
   /// </summary>
   public struct Ray
   {
      public Point origin;
      public Point direction;
      public float distance;
   }
}
