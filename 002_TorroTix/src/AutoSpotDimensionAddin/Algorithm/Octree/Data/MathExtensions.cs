/*
 * Returns value limited to the range from min to max: it checks the lower bound first and returns
 * the value unchanged when it already lies within the range.
 */
using System.Runtime.CompilerServices;

namespace AutoSpotDimensionAddin.Algorithm.Octree.Data
{
   public static class MathExtensions
   {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      public static float Clamp(float value, float min, float max)
      {
         if (value < min)
         {
            return min;
         }
         else if (value > max)
         {
            return max;
         }
         else
         {
            return value;
         }
      }
   }
}
