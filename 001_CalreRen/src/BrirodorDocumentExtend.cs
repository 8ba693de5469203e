using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using Autodesk.Revit.DB.ExtensibleStorage;

/// <summary>
/// Helpers that collect, filter, delete and load elements in a Document and its linked models.
/// </summary>
public static class BrirodorDocumentExtend
    {
        /// <summary>
        ///     获取 Document 中所有的 Element
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="isOnlyInstance">是否只获取实例</param>
        /// <returns></returns>
    public static List<Element> GetAllElements(this Document doc, bool isOnlyInstance = true)
    {
        // With isOnlyInstance the result holds only instances; otherwise it holds every element in
        // the document, types as well as instances.
        var collector = new FilteredElementCollector(doc);
        if (isOnlyInstance)
        {
            return collector.WhereElementIsNotElementType().ToList();
        }
        return collector.WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(false), new ElementIsElementTypeFilter(true))).ToList();
    }

        /// <summary>
        ///     获取所有链接图元
        /// </summary>
        /// <param name="allElem"></param>
        /// <returns></returns>
        public static List<Element> GetLinkElements(this IEnumerable<Element> allElem)
        {
            var list = new List<Element>();
            // FindAll keeps only RevitLinkInstance objects, so the cast below never yields null
            // for these items.
            var links = allElem.ToList().FindAll(p => p is RevitLinkInstance);
            foreach (var element in links)
            {
                var link = element as RevitLinkInstance;
                if (null != link)
                {
                    list.AddRange(link.GetLinkElements());
                }
            }
            return list;
        }

        /// <summary>
        ///     获取链接图元
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public static List<Element> GetLinkElements(this RevitLinkInstance link)
        {
            var list = new List<Element>();
            // The link document is null when it is not available, for example when the link is not
            // loaded. In that case an empty list is returned rather than throwing.
            var doc = link.GetLinkDocument();
            if (null == doc)
            {
                return list;
            }

            var elements = doc.GetAllElements(false);
            // Drops elements with no category and elements whose category equals the given
            // built-in category id. Both checks run before the list is returned.
            elements.RemoveAll(p => p.Category == null || p.Category.IsEqual((BuiltInCategory)(-2009609)));
            return elements;
        }
//尺寸类型
        /// <summary>
        ///     获取 Document 中所有的尺寸标注类型
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<DimensionType> GetDimensionTypes(this Document doc)
        {
            var list = new FilteredElementCollector(doc)
                .OfClass(typeof (DimensionType))
                .Cast<DimensionType>()// 解决卡玛2014FilteredElementCollector 需要linq的Cast方法强制转换问题 
                .ToList();
            return list;
        }

        /// <summary>
        ///      获取Document中指定类型的全部实例
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<T> GetElements<T>(this Document doc) where T : Element
        {
            // Returns an empty list when the document holds no element of class T.
            var list = new FilteredElementCollector(doc)
                .OfClass(typeof (T))
                .Cast<T>()// 解决卡玛2014FilteredElementCollector 需要linq的Cast方法强制转换问题 
                .ToList();
            return list;
        }

        /// <summary>
        ///     Filter In Document
        /// </summary>
        /// <typeparam name="T">Element Type</typeparam>
        /// <param name="doc"></param>
        /// <param name="filter">filter condition,if null,only the class filter is used</param>
        /// <returns></returns>
        public static List<T> FilterElements<T>(this Document doc, ElementFilter filter = null) where T : class
        {
            // Any supplied filter runs first, then the class filter. An element must pass both to
            // be returned.
            var collector = new FilteredElementCollector(doc);
            if (filter == null)
            {
                return collector.OfClass(typeof(T)).Cast<T>().ToList();
            }

            return collector.WherePasses(filter).OfClass(typeof(T)).Cast<T>().ToList();
        }

        /// <summary>
        ///     过滤视图中的图元
        /// </summary>
        /// <param name="view">视图</param>
        /// <param name="filter">选择过滤器</param>
        /// <returns></returns>
        public static List<Element> GetViewElements(this View view, ElementFilter filter = null)
        {
            // The collector is scoped to the view, so only elements visible in that view are
            // returned. The result is never null; it is empty when nothing passes.
            var collector = new FilteredElementCollector(view.Document, view.Id);
            List<Element> list = null;

            if (filter == null)
            {
                list = collector.ToList();
            }
            else
            {
                list = collector
                    .WherePasses(filter)
                    .ToList();
            }
            return list;
        }

        public static void Deletes(this Document doc, IEnumerable<Element> list)
        {
            // Any exception from Delete is passed on, so the caller learns when nothing was
            // deleted. Every element in list must be non-null for ToElementIds.
            try
            {
                doc.Delete(list.ToElementIds());
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        ///     获取 Document 当前活动视图，如果无视图则返回 Null
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static View GetActiveView(this Document doc)
        {
            // Wraps the document in a new UIDocument just to read its ActiveView.
            var uiDoc = new UIDocument(doc);
            return uiDoc.GetActiveView();
        }

        /// <summary>
        ///     获取 UIDocument 当前活动视图，如果无视图则返回 Null
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns></returns>
        public static View GetActiveView(this UIDocument uiDoc)
        {
            return uiDoc == null ? null : uiDoc.Document.ActiveView;
        }

        /// <summary>
        ///     加载族
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="path"></param>
        /// <param name="overWrite">是否覆盖同名族</param>
        /// <param name="newTransaction">是否需要重起事务</param>
        /// <returns></returns>
        public static Family LoadFamilyCheckExist(this Document doc, string path, bool overWrite, bool newTransaction) 
        {
            // The steps run in order: a direct load, then a lookup or load by file name, then a
            // lookup by name without extension, and finally a load inside a new transaction. The
            // first step that yields a family wins.
            Family family = null;
            try
            {
                string outFamilyName = "";
                if (doc.LoadFamily(path, out family))
                {
                    return family;
                }
                Family fm = doc.GetLoadedFamilyElseLoad(path);
                if (null != fm)
                {
                    return fm;
                }
                if (!path.Contains(@"\"))
                {
                    outFamilyName = path;
                }
                else
                {
                    
                    // For "C:\lib\Door.rfa" the last segment is "Door.rfa", and ".rfa" is removed
                    // to give "Door".
                    string[] pathSplit = path.Split(new string[1] { "\\" }, StringSplitOptions.None);
                    if (pathSplit.Length > 0)
                    {
                        var end = pathSplit.Last();
                        outFamilyName = end.Replace(".rfa", string.Empty);
                    }
                }
                
                IEnumerable<Element> doclist = new FilteredElementCollector(doc)
                              .OfClass(typeof(Family)).Cast<Family>().ToList();
                // An existing family with the same name is returned as is, so a family already in
                // the document is never reloaded here.
                foreach (var item in doclist)
                {
                    if (item.Name == outFamilyName)
                    {
                        return item as Family;
                    }
                }
                // 如果要载入的族已存在并同名，不会覆盖

                using (Transaction tx = new Transaction(doc))
                {
                   
                        tx.Start(@"载入族");
                    
                    doc.LoadFamily(path, out family);
                    
                    tx.Commit();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a dialog and null is returned, or whatever family an earlier
                // step assigned.
                BrirodorMessageShow.Write(ex);
            }
            return family;
        }


        /// <summary>
        ///     根据名称获取 Document 中已加载的 Family 名称中带有"fName"的一个
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="fName"></param>
        /// <returns></returns>
        public static Family GetLoadedFamilyElseLoad(this Document doc, string fName)
        {
            // Takes the text after the last backslash. For "C:\lib\Door.rfa" this is "Door.rfa",
            // and with ".rfa" removed, "Door" is compared with Family.Name.
            var nameSpilt = fName.Split('\\');
            var nameWithouPath = nameSpilt[nameSpilt.Length-1].Replace(".rfa", string.Empty); 

            var family = (from elem in new FilteredElementCollector(doc).OfClass(typeof(Family))
                where elem.Name == nameWithouPath
                select elem as Family)
                .FirstOrDefault(f => f != null);

            if (family != null)
                return family;
            // Starts and commits its own transaction, so doc must not already have an open
            // transaction when loading is needed.
            Transaction transLoaded=new Transaction(doc, "Load_Family");
            transLoaded.Start();
            doc.LoadFamily(fName,out family);
            transLoaded.Commit();
            return family;
        }
    }
