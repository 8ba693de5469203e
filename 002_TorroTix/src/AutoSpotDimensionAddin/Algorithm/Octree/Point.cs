using System;
using System.Runtime.Serialization;

namespace AutoSpotDimensionAddin.Algorithm.Octree
{
   /// <summary>
   /// A point or vector in float coordinates, as the octree and BoundingBox use it.
   /// </summary>
   [DataContract]
   public struct Point
   {
      [DataMember]
      public float x;

      [DataMember]
      public float y;

      [DataMember]
      public float z;

      public Point(float x, float y, float z)
      {
         this.x = x;
         this.y = y;
         this.z = z;
      }

      public Point Abs()
      {
         return new Point(Math.Abs(x), Math.Abs(y), Math.Abs(z));
      }

      public static Point Min(Point a, Point b)
      {
         return new Point(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
      }

      public static Point Max(Point a, Point b)
      {
         return new Point(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
      }

      public static Point operator +(Point a, Point b)
      {
         return new Point(a.x + b.x, a.y + b.y, a.z + b.z);
      }

      public static Point operator -(Point a, Point b)
      {
         return new Point(a.x - b.x, a.y - b.y, a.z - b.z);
      }

      public static Point operator *(Point a, float d)
      {
         return new Point(a.x * d, a.y * d, a.z * d);
      }

      public static bool operator ==(Point a, Point b)
      {
         return a.x == b.x && a.y == b.y && a.z == b.z;
      }

      public static bool operator !=(Point a, Point b)
      {
         return !(a == b);
      }

      public override bool Equals(object other)
      {
         return other is Point && this == (Point) other;
      }

      public override int GetHashCode()
      {
         unchecked
         {
            return (x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode();
         }
      }

      public string ToString(string format)
      {
         return "(" + x.ToString(format) + ", " + y.ToString(format) + ", " + z.ToString(format) + ")";
      }
   }
}
