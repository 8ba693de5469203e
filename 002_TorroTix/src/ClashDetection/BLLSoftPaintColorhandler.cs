/*
 * Paints nearby elements light red with a solid surface fill in the active view after the user
 * picks one element. The pick's box serves both as the search outline and as the source of a
 * mid-height test. All overrides are set inside one transaction, and a failure on a single element
 * is swallowed so the rest are still painted.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClashDetection
{
    /// <summary>
    /// Colours elements in the current active view. An element is coloured when its box meets the
    /// picked element's box grown by the soft distance (DTL.d) and its Z range spans that element's
    /// mid-height.
    /// </summary>
    class BLLSoftPaintColorhandler : IExternalEventHandler
    {
        public void Execute(UIApplication app)
        {
            try
            {
                UIDocument uidoc = app.ActiveUIDocument;
                Document doc = uidoc.Document;
                // 上层族
                Element elecheck = doc.GetElement(uidoc.Selection.PickObject(ObjectType.Element, "请选择碰撞族"));

                BoundingBoxXYZ boundingbox = new BoundingBoxXYZ();
                boundingbox = elecheck.get_BoundingBox(null);
                // Only the Z of this point is compared below; for example, a box from Z 0 to Z 3
                // gives a mid-height of 1.5.
                XYZ signablexyz = new XYZ((boundingbox.Min.X + boundingbox.Max.X) / 2, (boundingbox.Min.Y + boundingbox.Max.Y) / 2, boundingbox.Min.Z + (boundingbox.Max.Z - boundingbox.Min.Z) / 2);
                

                using (Transaction transaction = new Transaction(doc, "create3dview"))
                {
                    transaction.Start();
                    FilteredElementCollector collector44 = new FilteredElementCollector(doc);
                    collector44.WherePasses(new ExclusionFilter(new List<ElementId>() { elecheck.Id }));
                    // 外扩软碰撞距离，使间距内的碰撞对象也被着色
                    XYZ range = new XYZ(DTL.d, DTL.d, DTL.d);
                    // Growing each side by DTL.d widens the search; for example, an X range of 0
                    // to 10 with DTL.d of 1 becomes -1 to 11.
                    Outline oline44 = new Outline(boundingbox.Min - range, boundingbox.Max + range);
                    BoundingBoxIntersectsFilter bounding44 = new BoundingBoxIntersectsFilter(oline44);
                    FilteredElementCollector collector13 = collector44.WherePasses(bounding44).WhereElementIsNotElementType();

                    foreach (Element elewaijmor in collector13)
                    {
                        Autodesk.Revit.DB.BoundingBoxXYZ boundtest = elewaijmor.get_BoundingBox(null);
                        // The bottom may sit exactly at the mid-height but the top must be above
                        // it, so an element ending exactly at that height is left unpainted.
                        if (boundtest.Min.Z<= signablexyz.Z && boundtest.Max.Z > signablexyz.Z)
                        {

                        try
                        {
                            // When no solid fill pattern exists, the id falls back to
                            // InvalidElementId.
                            var solidFillPatternId = new FilteredElementCollector(doc)
                             .OfClass(typeof(FillPatternElement))
                             .Cast<FillPatternElement>()
                             .Where(m => m.GetFillPattern().IsSolidFill)
                             ?.FirstOrDefault()?.Id ?? ElementId.InvalidElementId;
                            OverrideGraphicSettings overrideGS1 = new OverrideGraphicSettings();
                            overrideGS1.SetSurfaceForegroundPatternId(solidFillPatternId);
                            // 设置表面颜色为浅红色 
                            overrideGS1.SetSurfaceForegroundPatternColor(new Autodesk.Revit.DB.Color(255, 175, 175));
                            overrideGS1.SetCutForegroundPatternColor(new Autodesk.Revit.DB.Color(255, 175, 175));
                            overrideGS1.SetProjectionLineColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            // Overrides go to the view that is active when the handler runs, not
                            // to a fixed clash view.
                            uidoc.ActiveView.SetElementOverrides(elewaijmor.Id, overrideGS1);
                        }
                        catch (Exception ex)
                        {

                        }
                        }
                    }

                    // Commit runs only when the loop finishes; an exception outside the inner try
                    // leaves the using block, which rolls the transaction back, and is then
                    // rethrown.
                    transaction.Commit();
                }


            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Return a string describing what the add-in does.
        /// </summary>
        /// <returns></returns>
        public string GetName() => "BLLSoftPaintColorhandler";
    }
}
