/*
 * Extension methods over sequences: one picks the item whose score from a caller's function is
 * largest, one picks the item whose score is smallest, and one joins a string built from each
 * item. Each walks its enumerator once.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System;
using System.Collections.Generic;

namespace Dim
{
    public static class EnumerationExt
    {
        public static T MaxItem<T>(this IEnumerable<T> items, Func<T, double> func)
        {
            // The strict comparison keeps the first item when scores tie, and a NaN score is never
            // chosen. An empty sequence returns default(T), which is null for reference types. For
            // example, scores 3, 7, 7 return the second item.
            double num = double.MinValue;
            T result = default(T);
            using (IEnumerator<T> enumerator = items.GetEnumerator())
            {
                T current;
                while (enumerator.MoveNext())
                {
                    current = enumerator.Current;
                    double num2 = func(current);
                    if (num2 > num)
                    {
                        num = num2;
                        result = current;
                    }
                }
            }
            return result;
        }


        public static T MinItem<T>(this IEnumerable<T> items, Func<T, double> func)
        {
            // Same as MaxItem but mirrored: ties keep the earliest item, and an empty sequence
            // gives default(T).
            double num = double.MaxValue;
            T result = default(T);
            using (IEnumerator<T> enumerator = items.GetEnumerator())
            {
                T current;
                while (enumerator.MoveNext())
                {
                    current = enumerator.Current;
                    double num2 = func(current);
                    if (num2 < num)
                    {
                        num = num2;
                        result = current;
                    }
                }
            }
            return result;
        }

        public static string ShowFormat< T>(this IEnumerable<T> ts, Func<T, string> func)
        {
            string r = string.Empty;
            using (var item = ts.GetEnumerator())
            {
                while (item.MoveNext())
                {
                    // Pieces are appended with no separator, so a list with strings "a" and "b"
                    // gives "ab". An empty sequence gives an empty string.
                    r = $"{r}" + func(item.Current);
                }
            }
            return r ;
        }
    }
}
