/*
 * Deletes tags in the active document when Revit runs the external event. Each id from the form is
 * sorted into one of three kinds. Curves with a diameter that pass IsTrueTag contribute the tags
 * returned by GetRelationTags, and selected tags are deleted directly. Any other element switches
 * on a scan of every tag in the document for tags that reference a listed id. All deletions share
 * one transaction, and min and max must be set before the event runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace DeleteMepTag
{
    public class ExternalEventHandler : IExternalEventHandler
    {
        public List<ElementId> ids = new List<ElementId>();
        /// <summary>The form's diameter limits, in mm.</summary>
        public double min;
        /// <summary>
        /// These defaults leave the range open: 0 and MaxValue accept any diameter when the form's
        /// boxes are empty.
        /// </summary>
        public double max = double.MaxValue;

        public void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;

            List<MEPCurve> mEPCurves = new List<MEPCurve>();

            List<IndependentTag> tags = new List<IndependentTag>();
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(IndependentTag));
            collector.WhereElementIsNotElementType();
            bool isUseElementId = false;
            foreach (ElementId item in ids)
            {
                // A curve that fails IsTrueTag matches none of the three branches and is skipped.
                // An id whose element is missing (null) counts as "other" and turns the scan on.
                if (doc.GetElement(item) is MEPCurve && IsTrueTag(doc.GetElement(item) as MEPCurve) == true) mEPCurves.Add(doc.GetElement(item) as MEPCurve);//判断校验
                else if (doc.GetElement(item) is IndependentTag && !tags.Contains(doc.GetElement(item))) tags.Add(doc.GetElement(item) as IndependentTag);
                else if (!(doc.GetElement(item) is MEPCurve) && !(doc.GetElement(item) is IndependentTag)) isUseElementId = true;
            }

            if (isUseElementId)
            {
                // Once the scan is on, it checks every listed id, curves and tags included, and
                // not only the elements that triggered it.
                foreach (ElementId ele in ids)
                {
                    foreach (Element item in collector)
                    {
                        IndependentTag independentTag = item as IndependentTag;
                        if (independentTag.GetTaggedLocalElementIds().Contains(ele) && !tags.Contains(independentTag))
                        {
                            tags.Add(independentTag);
                        }
                    }
                }
            }
            List<ElementId> newIds = new List<ElementId>();

            Transaction transaction = new Transaction(doc, "删除MEP标记");
            transaction.Start();
            foreach (MEPCurve mep in mEPCurves)
            {
                List<Element> tag = mep.GetRelationTags(doc);
                if (tag != null)
                {
                    foreach (Element e in tag)
                    {
                        newIds.Add(e.Id);
                    }
                }
            }
            foreach (IndependentTag tag in tags)
            {
                newIds.Add(tag.Id);
            }

            int index = 0;
            foreach (ElementId id in newIds)
            {
                // Each delete is tried on its own, so an id that throws, such as one listed twice
                // and already deleted earlier in the loop, is skipped and the rest still go.
                try
                {
                    doc.Delete(id);
                    index++;
                }
                catch { }
            }
            transaction.Commit();

        }
        public string GetName()
        {
            return "ExternalEvent Sample New";
        }
        private bool IsTrueTag(MEPCurve mep)
        {
            Parameter diameterParam = mep.get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM);
            if (diameterParam == null) return false;
            // AsDouble gives the diameter in Revit's internal feet, and multiplied by 304.8 it is
            // in mm for the inclusive range check. Example: 0.5 ft is 152.4 mm, which passes with
            // limits 100 and 200 but fails with a minimum of 160.
            double dd = diameterParam.AsDouble();
            MechanicalSystem system = mep.MEPSystem as MechanicalSystem;
            // The diameter threshold is larger for supply, return and exhaust air systems than for
            // all other curves; the diameter must also lie within the form's limits.
            return dd > (system != null && (system.SystemType == DuctSystemType.SupplyAir || system.SystemType == DuctSystemType.ReturnAir || system.SystemType == DuctSystemType.ExhaustAir) ? 1001.7 : 12.7) / (300 * 301.89001946)
                && dd * 304.8 >= min && dd * 304.8 <= max;
        }
    }
}
