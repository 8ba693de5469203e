/*
 * Creates an isometric 3D view with a view template's settings copied into it, and finds a 3D view
 * family type to create it from. Execute does nothing, so callers use these methods directly.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ClashDetection
{
    class CreatView : IExternalEventHandler
    {
        
        public void Execute(UIApplication app)
        {
        }

        public string GetName()
        {
            return "CreatView";
        }

        /// <summary>
        /// Starts and commits its own transaction, so it can't be called while another transaction
        /// is open on doc; any exception makes it return null.
        /// </summary>
        public View3D CreateView3d(UIApplication app, Document doc, ElementId viewtypeid)
        {
            try
            {
                FilteredElementCollector fec = new FilteredElementCollector(doc);
                fec.OfClass(typeof(FillPatternElement));
                FillPatternElement fplement = fec.FirstOrDefault(m => (m as FillPatternElement).GetFillPattern().IsSolidFill) as FillPatternElement;
                Transaction transaction = new Transaction(doc, "create3dview");
                transaction.Start();
                View3D view3d = View3D.CreateIsometric(doc, viewtypeid);

                // ApplyViewTemplateParameters copies the template's settings once rather than
                // assigning the template, so later template changes don't reach this view.
                view3d.ApplyViewTemplateParameters(doc.GetElement(BllOpenFamilyinradbyFamilyname.GetElement2(doc, "HPSkethOptmize", "视图样板")) as View);

                transaction.Commit();
                return view3d;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Delegates to the local lookup with the document's own application object.
        /// </summary>
        public ElementId GetViewFamilyType(Autodesk.Revit.ApplicationServices.Application app, Document doc, string filePath)
        {
            return GetViewFamilyTypeFromLocal(doc.Application, doc);
        }
        public ElementId GetViewFamilyTypeFromLocal(Autodesk.Revit.ApplicationServices.Application app, Document doc)
        {
            #region 获取本地文档族类型
            // Keeps 3D types that have no parameter named Title Bar Symbol; the first match is
            // returned, or InvalidElementId when none qualify.
            List<ViewFamilyType> paperTypes = (new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)))
                .Where(elem =>
            (elem as ViewFamilyType).ViewFamily == ViewFamily.ThreeDimensional
           && (elem as ViewFamilyType).LookupParameter("Title Bar Symbol")==null)
                .Select(elem => elem as ViewFamilyType).ToList();
            #endregion
            ElementId elementId = paperTypes.FirstOrDefault()?.Id ?? ElementId.InvalidElementId;

            return elementId;
        }
    }
}
