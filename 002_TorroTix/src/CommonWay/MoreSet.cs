/*
 * Removes holes and casings created earlier and filters candidate host elements by their selected
 * types. DeleteCasingAndHole finds elements in the current document that carry the extensible
 * storage schema for the given guid. It keeps those with a recorded MEP reference and a matching
 * host kind, and, when a selection is given, only those whose recorded MEP element is in that
 * selection. It then deletes them in one call. The two GetHostByType overloads reduce a host
 * dictionary or an id list to the chosen types. Both return the input unchanged when no type is
 * chosen for a component host, and return null on null input or any exception.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CommonWay
{
    internal class MoreSet
    {
        //预删除洞口和套管、结构框架需要打的洞口，仅针对直线
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteCasingAndHole(Document doc, Document linkDoc, List<Reference> mepEleList, Guid guid, HostType hosttype)
        {
            //收集已存在洞口，防止重复
            ExtensibleStorageFilter memoryFilter = new ExtensibleStorageFilter(guid);
            // Only elements that carry data under the schema identified by guid are collected, so
            // holes placed by other means are never touched.
            List<Element> holeListReady = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(memoryFilter).ToList();
            // With nothing stored there is nothing to delete, so the method returns before any
            // Delete call.
            if (holeListReady.Count == 0)
            {
                return;
            }
            //开始,BimBase内置中标记为HBASE 的是洞口
            List<ElementId> deleId = new List<ElementId>();
            foreach (Element holeElement in holeListReady)
            {
                Entity entity = holeElement.GetEntity(SchemaUtility.HoleGuidScheme);
                // The HoleGuid string holds the MEP link; an empty value means the hole has no MEP
                // data and is kept.
                string valueString = entity.Get<string>(SchemaUtility.HoleGuid);
                //公制的洞口没有管道信息HBASE 为空
                if (valueString == "")
                {
                    continue;
                }
                //宿主不符合不生成
                if (SchemaUtility.GetHostName(holeElement, hosttype) == null)
                {
                    continue;
                }
                bool hostIsLink = entity.Get<bool>(SchemaUtility.HostIsLink);
                bool ismepLink = entity.Get<bool>(SchemaUtility.MepIsLink);
                // With a null selection every hole that passed the checks above is deleted; with a
                // list, only holes tied to a selected MEP element are.
                if (mepEleList != null)
                {
                    if (!ismepLink)
                    {
                        // For MEP in the current document, only references with no linked id are
                        // resolved in doc and matched on the stored MepElementId integer.
                        if (mepEleList.Where(i => i.LinkedElementId == ElementId.InvalidElementId).Select(i => doc.GetElement(i.ElementId)).Where(ele => ele.Id.IntegerValue.Equals(entity.Get<int>(SchemaUtility.MepElementId))).FirstOrDefault() == null)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // For linked MEP, only linked references are resolved in linkDoc by
                        // LinkedElementId, so linkDoc must be non-null when such holes exist. E.g.
                        // stored id 12345 matches a linked reference whose element id is 12345.
                        if (mepEleList.Where(i => i.LinkedElementId != ElementId.InvalidElementId).Select(i => linkDoc.GetElement(i.LinkedElementId)).Where(ele => ele.Id.IntegerValue.Equals(entity.Get<int>(SchemaUtility.MepElementId))).FirstOrDefault() == null)
                        {
                            continue;
                        }
                    }
                }
                deleId.Add(holeElement.Id);
            }
            if (deleId.Count != 0)
            {
                // All ids are deleted in one call, which Revit only allows inside an open
                // transaction.
                doc.Delete(deleId);
            }
            return;
        }
        //只在需要特定洞口类型时执行
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Dictionary<Element, Transform> GetHostByType(Dictionary<Element, Transform> hostList, HostType hostType, List<ElementType> selectHostTypeS, List<string> selectColumnTypeS)
        {
            if (hostList == null)
            {
                return null;
            }
            try
            {
                Dictionary<Element, Transform> filteredHostList = new Dictionary<Element, Transform>();
                // All returns true for an empty list too, so an empty selection counts as all
                // zero.
                bool allZero = selectHostTypeS.All(elemType => elemType.Id.IntegerValue == 0);
                //空类型判断类型是否过滤
                if (allZero == true)
                {
                    // The input dictionary itself is returned, not a copy, only for component
                    // hosts with no column types chosen.
                    if (hostType == HostType.Component && 0 == selectColumnTypeS.Count)
                    {
                        return hostList;
                    }
                }
                //遍历原始字典中的每一对键值对  
                foreach (var host in hostList)
                {
                    // A host is kept when its type id equals the id of any selected type; entries
                    // with no match are dropped.
                    IEnumerable<ElementType> typeS = selectHostTypeS.Where(thetype => thetype.Id.IntegerValue.Equals(host.Key.GetTypeId().IntegerValue));
                    if (typeS.Count() != 0)
                    {
                        // 将符合条件的键值对添加到筛选后的字典中  
                        filteredHostList.Add(host.Key, host.Value);
                    }
                    else
                    {
                        continue;
                    }
                }
                return filteredHostList;
            }
            catch (Exception ex)
            {
                // A null selectHostTypeS or selectColumnTypeS also ends here, since the LINQ calls
                // throw, giving null.
                Log.Error($"筛选宿主阶段：{ex.Message} ", nameof(GetHostByType), Log.Severity.Error);
                return null;
            }
        }
        //火警管线打洞时，使用single直接传入洞口list
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<ElementId> GetHostByType(Document doc, HostType hostType, List<ElementId> hostList, List<ElementType> selectHostTypeS, List<string> selectColumnTypeS)
        {
            //只在需要特定洞口类型时执行
            if (hostList == null)
            {
                return null;
            }
            try
            {
                List<ElementId> filteredHostList = new List<ElementId>();
                // Same empty-selection rule as the dictionary overload.
                bool allZero = selectHostTypeS.All(elemType => elemType.Id.IntegerValue == 0);
                //空类型判断类型是否过滤
                if (allZero == true)
                {
                    if (hostType == HostType.Component && 0 == selectColumnTypeS.Count)
                    {
                        // Returns the caller's list object unchanged.
                        return hostList;
                    }
                }
                Category HostCategory;
                if (hostType == HostType.Floor)
                {
                    HostCategory = Category.GetCategory(doc, BuiltInCategory.OST_Floors);
                }
                else if (hostType == HostType.Wall)
                {
                    HostCategory = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
                }
                else
                {
                    HostCategory = Category.GetCategory(doc, BuiltInCategory.OST_StructuralColumns);
                }
                //遍历原始字典中的每一对键值对  
                foreach (var hostId in hostList)
                {
                    Element elemHost = doc.GetElement(hostId);
                    // Component hosts are limited to structural columns; comparing the category id
                    // with the enum hash works because an int-based enum hashes to its value.
                    if (hostType == HostType.Component && elemHost.Category.Id.IntegerValue != BuiltInCategory.OST_StructuralColumns.GetHashCode())
                    {
                        continue;
                    }
                    // Unlike the dictionary overload, this matches by name, comparing each
                    // selected type's Name with the host element's Name.
                    IEnumerable<ElementType> typeS = selectHostTypeS.Where(thetype => ((Element)thetype).Name.Equals(elemHost.Name));
                    if (typeS.Count() != 0)
                    {
                        filteredHostList.Add(hostId);
                    }
                    else
                    {
                        continue;
                    }
                }
                return filteredHostList;
            }
            catch (Exception ex)
            {
                // A null element from GetElement or a missing category also lands here and yields
                // null for the whole list.
                Log.Error($"筛选主体阶段：{ex.Message} ", nameof(GetHostByType), Log.Severity.Error);
                return null;
            }
        }
    }
}
