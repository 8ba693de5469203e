/*
 * Represents an axis-aligned box by its center and half-size extents, from which Size, Min and Max
 * are computed on each read. Setting Min or Max goes through SetMinMax, which rebuilds center and
 * extents from both corners, so the other corner stays where it was. Encapsulate grows the box to
 * cover points or other boxes, and Expand widens it. Contains, Intersects and IntersectRay test
 * points, boxes and rays, and points on a face count as inside. Equality and hashing use only
 * Center and Extents.
 */
using System.Runtime.Serialization;

namespace AutoSpotDimensionAddin.Algorithm.Octree.Data
{
   [DataContract]
   public struct BoundingBox
   {
      [DataMember]
      public Point Center { get; set; }

      [DataMember]
      public Point Extents { get; set; }

      public Point Size
      {
         // Extents are half sizes, so a size of (4, 2, 6) is stored as extents (2, 1, 3).
         get { return this.Extents * 2.0f; }
         set { this.Extents = value * 0.5f; }
      }
      public Point Min
      {
         get { return new Point(this.Center.x - this.Extents.x, this.Center.y - this.Extents.y, this.Center.z - this.Extents.z); }
         set { SetMinMax(value, this.Max); }
      }
      public Point Max
      {
         get { return new Point(this.Center.x + this.Extents.x, this.Center.y + this.Extents.y, this.Center.z + this.Extents.z); }
         set { SetMinMax(this.Min, value); }
      }
      public BoundingBox(Point center, Point size)
      {
         Center = center;
         Extents = size * 0.5f;
      }

      /// <summary>
      /// Halving max minus min gives the extents, and adding them to min gives the center: min
      /// (0,0,0) and max (4,2,2) give extents (2,1,1) and center (2,1,1).
      /// </summary>
      public void SetMinMax(Point min, Point max)
      {
         this.Extents = (max - min) * 0.5f;
         this.Center = min + this.Extents;
      }

      public void Encapsulate(Point point)
      {
         this.SetMinMax(Point.Min(this.Min, point), Point.Max(this.Max, point));
      }

      /// <summary>
      /// Covering the other box's two opposite corners is enough, because both boxes are
      /// axis-aligned.
      /// </summary>
      public void Encapsulate(BoundingBox box)
      {
         this.Encapsulate(box.Center - box.Extents);
         this.Encapsulate(box.Center + box.Extents);
      }

      /// <summary>
      /// The amount is the total growth per axis, split across both sides: Expand(2) adds 1 to
      /// every extent and 2 to every size.
      /// </summary>
      public void Expand(float amount)
      {
         amount *= 0.5f;
         this.Extents += new Point(amount, amount, amount);
      }

      public void Expand(Point amount)
      {
         this.Extents += amount * 0.5f;
      }

      public bool Contains(Point point)
      {
         // A point is inside when its distance from the center on every axis is within the extent,
         // so points on a face are accepted.
         Point dist = (point - Center).Abs();
         return dist.x <= Extents.x && dist.y <= Extents.y && dist.z <= Extents.z;
      }

      public bool Intersects(BoundingBox box)
      {
         // Two boxes overlap when, on every axis, the distance between their centers is at most
         // the sum of their extents, so boxes that only touch still intersect.
         Point distance = (box.Center - Center).Abs();
         Point range = box.Extents + Extents;

         return distance.x <= range.x && distance.y <= range.y && distance.z <= range.z;
      }

      public bool IntersectRay(Ray ray)
      {
         return IntersectRay(ray, out _);
      }

      /// <summary>
      /// Uses the slab method: for each axis, the entry and exit distances along the ray come from
      /// the near and far planes, picked by the sign of the direction, and the shared interval is
      /// narrowed axis by axis until it is empty or ends. For a box centered at the origin with
      /// extents 1 and a ray from (-5,0,0) along +x, tmin is 4 and tmax is 6. The zero y and z
      /// components divide to infinities, which leave that interval unchanged.
      /// </summary>
      public bool IntersectRay(Ray ray, out float distance)
      {
         float tmin;
         float tmax;
         float tymin;
         float tymax;
         float tzmin;
         float tzmax;

         Point bounds = this.Min;

         if (ray.direction.x >= 0)
         {
            tmin = (bounds.x - ray.origin.x) / ray.direction.x;
            tmax = (bounds.x + Size.x - ray.origin.x) / ray.direction.x;
         }
         else
         {
            tmin = (bounds.x + Size.x - ray.origin.x) / ray.direction.x;
            tmax = (bounds.x - ray.origin.x) / ray.direction.x;

         }

         if (ray.direction.y >= 0)
         {
            tymin = (bounds.y - ray.origin.y) / ray.direction.y;
            tymax = (bounds.y + Size.y - ray.origin.y) / ray.direction.y;
         }
         else
         {
            tymin = (bounds.y + Size.y - ray.origin.y) / ray.direction.y;
            tymax = (bounds.y - ray.origin.y) / ray.direction.y;
         }

         // With no shared interval on x and y, the ray passes beside the box.
         if (tmin > tymax || tymin > tmax)
         {
            distance = -1;
            return false;
         }

         if (tymin > tmin)
         {
            tmin = tymin;
         }

         if (tymax < tmax)
         {
            tmax = tymax;
         }

         if (ray.direction.z >= 0)
         {
            tzmin = (bounds.z - ray.origin.z) / ray.direction.z;
            tzmax = (bounds.z + Size.z - ray.origin.z) / ray.direction.z;
         }
         else
         {
            tzmin = (bounds.z + Size.z - ray.origin.z) / ray.direction.z;
            tzmax = (bounds.z - ray.origin.z) / ray.direction.z;
         }

         if (tmin > tzmax || tzmin > tmax)
         {
            distance = -1;
            return false;
         }
         if (tzmin > tmin)
         {
            tmin = tzmin;
         }

         if (tzmax < tmax)
         {
            tmax = tzmax;
         }
         // A hit counts only when the entry lies below the ray's own distance limit. When the
         // origin is inside the box, tmin is negative, so a hit reports a negative distance.
         if (tmin < ray.distance)
         {
            // The sample point is moved a tiny step past the entry distance, so rounding does not
            // leave it just outside the box before the Contains check.
            Point intersectionPoint = new Point(ray.origin.x + ray.direction.x * (tmin + 0.000001f), ray.origin.y + ray.direction.y * (tmin + 0.000001f), ray.origin.z + ray.direction.z * (tmin + 0.000001f));
            if (Contains(intersectionPoint))
            {
               distance = tmin;
               return true;
            }
         }

         distance = -1;
         return false;
      }

      public override int GetHashCode()
      {
         unchecked
         {
            return (Center.GetHashCode() * 397) ^ Extents.GetHashCode();
         }
      }

      public override bool Equals(object other)
      {
         if (!(other is BoundingBox))
         {
            return false;
         }

         var rhs = (BoundingBox) other;
         return Center == rhs.Center && Extents == rhs.Extents;
      }

      public override string ToString()
      {
         return ToString(null);
      }

      /// <summary>
      /// A null format falls back to fixed-point with two decimals.
      /// </summary>
      public string ToString(string format)
      {
         if (format == null)
         {
            format = "F2";
         }

         return string.Format("Center: " + Center.ToString(format) + ", Extents: " + Extents.ToString(format));
      }

      public static bool operator ==(BoundingBox lhs, BoundingBox rhs)
      {
         return lhs.Center == rhs.Center && lhs.Extents == rhs.Extents;
      }

      public static bool operator !=(BoundingBox lhs, BoundingBox rhs)
      {
         return !(lhs == rhs);
      }
   }
}
