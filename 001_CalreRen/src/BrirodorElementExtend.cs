/*
 * Extension helpers for Revit elements: identity comparisons by integer id, a guarded delete, and
 * a shortcut to built-in parameters. The comparisons return false whenever either side is null, so
 * two nulls never count as equal.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System;

#region

#endregion

public static class BrirodorElementExtend
    {
        public static bool IsEqual(this Element elem1, Element elem2)
        {
            return (elem1 == null || elem2 == null) ? false : elem1.Id.IntegerValue == elem2.Id.IntegerValue;
        }

        /// <summary>
        /// Matches a category against a built-in category by comparing its id with the enum's
        /// integer value.
        /// </summary>
        public static bool IsEqual(this Category cat, BuiltInCategory bic)
        {
            return null == cat ? false : cat.Id.IntegerValue == (int) bic;
        }

        public static bool IsEqual(this ElementId elemId1, ElementId elemId2)
        {
            return null == elemId1 || null == elemId2 ? false : elemId1.IntegerValue == elemId2.IntegerValue;
        }

        /// <summary>
        ///     Extend the Element.Delete
        /// </summary>
        /// <param name="elem"></param>
        /// <returns>An array containing the ElementId of the type and all of the elements deleted.</returns>
        public static ICollection<ElementId> DeleteExt(this Element elem)
        {
            var temp = new List<ElementId> {elem.Id};
            // Because of the modifiable check, the call must sit inside an open transaction;
            // otherwise an InvalidOperationException is thrown before Delete is tried.
            if (null != elem.Document)
            {
                if (!elem.Document.IsModifiable)
                {
                    throw new InvalidOperationException(
                        "Doc must be modifiable on calling BrirodorElementExtend.DeleteExt method");
                }
            }
            return elem.Document.Delete(temp);
        }

        /// <summary>
        ///     获取实例参数
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="parameterId"></param>
        /// <returns></returns>
        public static Parameter GetParameter(this Element elem, BuiltInParameter parameterId)
        {
            return elem.get_Parameter(parameterId);
        }
    }
