using System.Collections.Generic;
using AutoSpotDimensionAddin.Algorithm.Octree.Data;

namespace AutoSpotDimensionAddin.Algorithm.Octree
{
   /// <summary>
   /// A loose octree of objects with bounding boxes. A node keeps its objects until it holds more
   /// than NumObjectsAllowed, then splits into eight children (down to minSize); an object goes to
   /// the child whose loose bounds hold it whole, else stays in the node. The root grows to take
   /// objects outside it.
   /// </summary>
   public class BoundsOctree<T>
   {
      private const int NumObjectsAllowed = 8;

      private readonly float looseness;
      private readonly float minSize;
      private Node rootNode;

      public BoundsOctree(float initialWorldSize, Point initialWorldPos, float minNodeSize, float loosenessVal)
      {
         looseness = loosenessVal < 1 ? 1 : loosenessVal > 2 ? 2 : loosenessVal;
         minSize = minNodeSize > initialWorldSize ? initialWorldSize : minNodeSize;
         rootNode = new Node(this, initialWorldSize, initialWorldPos);
      }

      public void Add(T obj, BoundingBox objBounds)
      {
         int grown = 0;
         while (!rootNode.Add(obj, objBounds))
         {
            Grow(objBounds.Center - rootNode.Center);
            if (++grown > 20)
            {
               return;
            }
         }
      }

      public IEnumerable<T> GetColliding(BoundingBox checkBounds)
      {
         List<T> result = new List<T>();
         rootNode.GetColliding(ref checkBounds, result);
         return result;
      }

      private void Grow(Point direction)
      {
         float xDir = direction.x >= 0 ? 1 : -1;
         float yDir = direction.y >= 0 ? 1 : -1;
         float zDir = direction.z >= 0 ? 1 : -1;
         Node oldRoot = rootNode;
         float half = oldRoot.BaseLength / 2;
         Point newCenter = oldRoot.Center + new Point(xDir * half, yDir * half, zDir * half);
         rootNode = new Node(this, oldRoot.BaseLength * 2, newCenter);
         rootNode.Adopt(oldRoot);
      }

      private class Node
      {
         private readonly BoundsOctree<T> tree;
         private readonly List<KeyValuePair<T, BoundingBox>> objects = new List<KeyValuePair<T, BoundingBox>>();
         private readonly BoundingBox bounds;
         private Node[] children;

         public Node(BoundsOctree<T> tree, float baseLength, Point center)
         {
            this.tree = tree;
            BaseLength = baseLength;
            Center = center;
            float size = tree.looseness * baseLength;
            bounds = new BoundingBox(center, new Point(size, size, size));
         }

         public float BaseLength { get; }

         public Point Center { get; }

         public bool Add(T obj, BoundingBox objBounds)
         {
            if (!Encapsulates(bounds, objBounds))
            {
               return false;
            }

            SubAdd(obj, objBounds);
            return true;
         }

         /// <summary>
         /// Puts the old root in as one of the eight children of this bigger node.
         /// </summary>
         public void Adopt(Node oldRoot)
         {
            Split();
            for (int i = 0; i < 8; i++)
            {
               if (children[i].Center == oldRoot.Center)
               {
                  children[i] = oldRoot;
               }
            }
         }

         public void GetColliding(ref BoundingBox checkBounds, List<T> result)
         {
            if (!bounds.Intersects(checkBounds))
            {
               return;
            }

            foreach (var item in objects)
            {
               if (item.Value.Intersects(checkBounds))
               {
                  result.Add(item.Key);
               }
            }

            if (children != null)
            {
               foreach (var child in children)
               {
                  child.GetColliding(ref checkBounds, result);
               }
            }
         }

         private void SubAdd(T obj, BoundingBox objBounds)
         {
            if (children == null)
            {
               if (objects.Count < NumObjectsAllowed || BaseLength / 2 < tree.minSize)
               {
                  objects.Add(new KeyValuePair<T, BoundingBox>(obj, objBounds));
                  return;
               }

               Split();
               List<KeyValuePair<T, BoundingBox>> held = new List<KeyValuePair<T, BoundingBox>>(objects);
               objects.Clear();
               foreach (var item in held)
               {
                  Place(item.Key, item.Value);
               }
            }

            Place(obj, objBounds);
         }

         private void Place(T obj, BoundingBox objBounds)
         {
            foreach (var child in children)
            {
               if (Encapsulates(child.bounds, objBounds))
               {
                  child.SubAdd(obj, objBounds);
                  return;
               }
            }

            objects.Add(new KeyValuePair<T, BoundingBox>(obj, objBounds));
         }

         private void Split()
         {
            float quarter = BaseLength / 4f;
            float newLength = BaseLength / 2;
            children = new Node[8];
            int i = 0;
            foreach (float dy in new[] { quarter, -quarter })
            {
               foreach (float dz in new[] { -quarter, quarter })
               {
                  foreach (float dx in new[] { -quarter, quarter })
                  {
                     children[i++] = new Node(tree, newLength, Center + new Point(dx, dy, dz));
                  }
               }
            }
         }

         private static bool Encapsulates(BoundingBox outerBounds, BoundingBox innerBounds)
         {
            return outerBounds.Contains(innerBounds.Min) && outerBounds.Contains(innerBounds.Max);
         }
      }
   }
}
