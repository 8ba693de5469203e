/*
 * Builds a neighbour map that gives each input item the other items whose bounding boxes overlap
 * its own. One version uses a 2D quadtree and the other a 3D octree. Both insert every item before
 * any query, so each query sees the full set.
 */
using System.Collections.Generic;
using NetTopologySuite.Index.Quadtree;
using AutoSpotDimensionAddin.Algorithm.Octree;

namespace AutoSpotDimensionAddin.Algorithm
{
   public static class TreeSearchUtility
   {
      public static Dictionary<T, List<T>> NearSearch<T>(List<T> input) where T:Aabbdata
      {
         Quadtree<T> index = new Quadtree<T>();
         Dictionary<T, List<T>> result = new Dictionary<T, List<T>>();

         foreach (var rectangle in input)
         {
            index.Insert(rectangle.Aabb, rectangle);
         }

         foreach (var rectangle in input)
         {
            // Adding to the dictionary throws when the same item appears twice in the input.
            result.Add(rectangle, new List<T>());
            // The quadtree query returns candidates by envelope, so the list can hold items whose
            // boxes do not actually overlap.
            var intersect = index.Query(rectangle.Aabb);
            foreach (var item in intersect)
            {
               if (rectangle != item)
               {
                  result[rectangle].Add(item);
               }
            }
         }

         return result;
      }

      public static Dictionary<T, List<T>> NearSearchOctree<T>(List<T> input) where T:AabbdataThreeD
      {
         Dictionary<T, List<T>> result = new Dictionary<T, List<T>>();
         var boundsOctree = new BoundsOctree<T>(2, new Point(0, 0, 0), 0.5f, 1.0f);

         foreach (var rectangle in input)
         {
            boundsOctree.Add(rectangle, rectangle.Aabb);
         }

         foreach (var rectangle in input)
         {
            result.Add(rectangle, new List<T>());
            var intersect = boundsOctree.GetColliding(rectangle.Aabb);
            foreach (var item in intersect)
            {
               if (rectangle != item)
               {
                  result[rectangle].Add(item);
               }
            }
         }

         return result;
      }
   }
}
