/*
 * Looks up a family type in a Revit document by family name and type name. It returns the first
 * match, or null after telling the user through a message box. FindFamilyType takes the element
 * class from the caller and reports any exception. The door variant is fixed to FamilySymbol and
 * lets exceptions propagate.
 */
using GalaSoft.MvvmLight.Messaging;
using BRIRODOR.DataDAC;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODOR.Families;

public class FindElement
{
    /// <summary>
    /// 在Revit的项目文档中找到指定的族类型
    /// </summary>
    /// <param name="rvtDoc">当前打开的Revit文档</param>
    /// <param name="targetType">要查找的族所属的类型</param>
    /// <param name="targetFamilyName">族名</param>
    /// <param name="targetTypeName">族类型名</param>
    /// <param name="targetCategory">族的类别</param>
    public static Element FindFamilyType(Document rvtDoc, Type targetType,
      string targetFamilyName, string targetTypeName, BuiltInCategory? targetCategory)
    {
        try
        {
            //创建过滤器
            FilteredElementCollector collector = new FilteredElementCollector(rvtDoc);
            // Both names must match exactly, since String.Equals is ordinal and case-sensitive.
            // The family name is read from SYMBOL_FAMILY_NAME_PARAM on each element of targetType.
            IEnumerable<Element> collection = from element in collector.OfClass(targetType)
                                              where element.Name.Equals(targetTypeName) && element.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString().Equals(targetFamilyName)
                                              select element;
            IList<Element> list = collection.ToList();
            if (list.Count == 0)
            {
                System.Windows.MessageBox.Show(string.Format("不存在族类型‘{0}:{1}', 族类型的文件可能已经被删除",
                  targetFamilyName, targetTypeName));
                return null;
            }
            else
            {
                // When several elements match, the first in collector order wins.
                return list[0];
            }
        }
        catch (Exception msg)
        {
			System.Windows.MessageBox.Show(msg.ToString());
            return null;
        }
    }


    public static Element FindFamilyType_Door_v1(Document doc, string doorFamilyName, string doorTypeName)
    {

        FilteredElementCollector collector = new FilteredElementCollector(doc);
        // Uses the same filter as FindFamilyType but without a try block, so a failure inside the
        // query reaches the caller.
        IEnumerable<Element> collection =
          from element in collector.OfClass(typeof(FamilySymbol))
          where element.Name.Equals(doorTypeName) && element.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString().Equals(doorFamilyName)
          select element;

        IList<Element> list = collection.ToList();
        if (list.Count == 0)
        {
            System.Windows.MessageBox.Show(string.Format("不存在族类型‘{0}:{1}', 族类型的文件可能已经被删除",
              doorFamilyName, doorTypeName));
            return null;
        }
        return list[0];
    }
}
