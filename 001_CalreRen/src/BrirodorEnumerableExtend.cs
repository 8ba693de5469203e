/*
 * Non-generic sequence helpers, plus a conversion from elements to their ids. GetCount and ToList
 * treat a null sequence as empty, giving 0 and an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

#region

#endregion

public static class BrirodorEnumerableExtend
    {
        /// <summary>
        ///     To Judge whether the IEnumerable is Null
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool IsNullOrEmptyExt(this IEnumerable items)
        {
            // Only null yields true; an empty collection yields false.
            var isNullEmptyExt = items == null;
            return isNullEmptyExt;
        }

        public static bool IsNotNullEmptyExt(this IEnumerable items)
        {
            return items != null;
        }

        public static int GetCount(this IEnumerable items)
        {
            if (!items.IsNullOrEmptyExt())
            {
                var enumerator = items.GetEnumerator();
                try
                {
                    var result = 0;
                    while (enumerator.MoveNext())
                        result++;
                    return result;
                }
                finally
                {
                    // The non-generic IEnumerator does not itself implement IDisposable, so the
                    // enumerator is disposed only when its runtime type does.
                    var disposable = enumerator as IDisposable;
                    disposable?.Dispose();
                }
            }
            return 0;
        }

        public static List<T> ToList<T>(this IEnumerable items)
        {
            var result = new List<T>();
            if (items.IsNullOrEmptyExt()) return result;
            var enumerator = items.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    // An item of another type makes this cast throw InvalidCastException, so the
                    // caller gets no partial list.
                    result.Add((T) item);
                }
            }
            finally
            {
                var disposable = enumerator as IDisposable;
                disposable?.Dispose();
            }
            return result;
        }

        public static ICollection<ElementId> ToElementIds(this IEnumerable<Element> elements)
        {
            // Projects each element to its Id in input order; a null element inside the sequence
            // fails here.
            var ids = elements.Select(element => element.Id).ToList();
            return ids;
        }
    }
