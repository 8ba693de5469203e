using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelingTools
{
    /// <summary>
    /// 集合扩展方法
    /// </summary>
    internal static class EnumerableMethods
    {
        /// <summary>
        /// The items whose value is the largest; all of them when several tie, none for an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<T> WhereMax<T>(this IEnumerable<T> items, Func<T, double> func)
        {
            List<T> list = items.ToList();
            if (list.Count == 0) return list;
            double max = list.Max(func);
            return list.Where(t => func(t) == max);
        }
    }
}
