/*
 * Extension methods on a Revit Document. The transaction helpers start a named Transaction, run a
 * callback, commit it and return it. The collectors return non-type elements of a class,
 * optionally limited to a view or a category. Typed lookups work by id, reference or name. A
 * family-symbol lookup falls back to loading families from a library listed in an XML file. The
 * view, name and symbol lookups all go through the generic collector.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.CompilerServices;


namespace CalreRen.GEO
{
    public static class DocumentExtension
    {
        /// <summary>
        /// The transaction is returned already started, so the caller must commit it or roll it
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Transaction StartTransaction(this Document doc, string name)
        {
            Transaction trans = new Transaction(doc, name);
            trans.Start();
            return trans;
        }
        /// <summary>
        /// An exception from transAction propagates before any commit is attempted. A commit
        /// exception with the one HResult checked below is swallowed silently. Any other is printed
        /// to the console and also swallowed, so callers learn the outcome only from the returned
        /// transaction's status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Transaction ExecuteTransaction(this Document doc, string name, Action transAction)
        {
            Transaction trans = new Transaction(doc, name);
            trans.Start();
            transAction();
            try
            {
                trans.Commit();
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2127900664)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            return trans;
        }
        /// <summary>
        /// setTrans receives the transaction before Start. Unlike the overload above, a commit
        /// exception here is not caught and reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Transaction ExecuteTransaction(this Document doc, string name, Action transAction, Action<Transaction> setTrans)
        {
            Transaction trans = new Transaction(doc, name);
            //setTrans不能写在trans.start()的后面
            setTrans(trans);


            trans.Start();
            transAction();
            trans.Commit();
            return trans;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<View> GetViewTempLateList(this Document doc)
        {
            var collector = doc.GetFilteredElementCollector<View>();
            return collector.Where(v => (v as View).IsTemplate).Select(e => e as View).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<View> GetViewList(this Document doc)
        {
            var collector = doc.GetFilteredElementCollector<View>();
            return collector.Where(v => !(v as View).IsTemplate).Select(e => e as View).ToList();
        }

        /// <summary>
        /// WhereElementIsNotElementType means element types such as family symbols are never
        /// returned. The collector is lazy and can be filtered further by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FilteredElementCollector GetFilteredElementCollector<T>(this Document doc)
        {
            var coll = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfClass(typeof(T));
            return coll;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FilteredElementCollector GetFilteredElementCollector<T>(this Document doc, ElementId viewId)
        {
            var coll = new FilteredElementCollector(doc, viewId).WhereElementIsNotElementType().OfClass(typeof(T));
            return coll;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FilteredElementCollector GetFilteredElementCollector<T>(this Document doc, BuiltInCategory builtInCategory)
        {
            var coll = new FilteredElementCollector(doc).OfCategory(builtInCategory).WhereElementIsNotElementType().OfClass(typeof(T));
            return coll;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasId(this Document doc, ElementId id)
        {
            Element ele = doc.GetElement(id);
            if (ele is null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null both when nothing is found and when the element is not a T.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetElement<T>(this Document document, Reference reference) where T : Element
        {
            return document.GetElement(reference) as T;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetElement<T>(this Document document, ElementId elementId) where T : Element
        {
            return document.GetElement(elementId) as T;


        }

        /// <summary>
        /// Returns the first instance of T in collector order whose Name matches exactly, or null
        /// if none does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetElementByName<T>(this Document document, string name) where T : Element
        {
            return document.GetFilteredElementCollector<T>().Where(e => e.Name == name).FirstOrDefault() as T;
        }

        /// <summary>
        /// Returns the symbol named symbolName from the loaded Family named familyName, or null. If
        /// no such family is loaded, it reads LibConfig.xml in the folder named by the
        /// machine-level BRIRODORRevitFamilyCodeLib environment variable. It then tries LoadFamily
        /// on the FamilyLocation of each matching Family entry, in file order. The first family
        /// that loads ends the search, returning its matching symbol or null. LoadFamily changes
        /// the document, so that path needs an open transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FamilySymbol GetFamilySymbolByFamilyAndSymbolName(this Document doc, string familyName, string symbolName)
        {
            var family = doc.GetFilteredElementCollector<Family>();
            Family f = family.FirstOrDefault(ele => ele.Name == familyName) as Family;
            FamilySymbol symbol = null;
            if (f != null)
            {
                symbol = f.GetFamilySymbolIds().Select(id => doc.GetElement(id) as FamilySymbol).
                    Where(s => s.Name == symbolName).FirstOrDefault();
            }
            else
            {
                string BRIRODORRevitFamilyCodeLib = Environment.GetEnvironmentVariable("BRIRODORRevitFamilyCodeLib", EnvironmentVariableTarget.Machine);
                string BRIRODORRevitFamilyCodeLibconfigLocation = $@"{BRIRODORRevitFamilyCodeLib}/LibConfig.xml";
                XDocument document = XDocument.Load(BRIRODORRevitFamilyCodeLibconfigLocation);

                var eles = from ele in document.Element("Root").Descendants("Family") where (ele.Element("FamilyName").Value == familyName) select ele;
                foreach (XElement ele in eles)
                {
                    string file = ele.Element("FamilyLocation").Value;
                    if (doc.LoadFamily(file, new FamilyOption(), out f))
                    {
                        symbol = f.GetFamilySymbolIds().Select(id => doc.GetElement(id) as FamilySymbol).
                        Where(s => s.Name == symbolName).FirstOrDefault();
                        return symbol;
                    }
                    else { continue; }
                }
            }
            return symbol;
        }
    }
}
