/*
 * Runs as an external event that lets the user pick two elements, finds or creates a 3D view with
 * one fixed name, greys elements in it, and then makes it the active view linked to the view the
 * picks were made in. Execute does the picking, the view lookup and the check point. It calls
 * Create3Dview inside its open transaction because the overrides change the view. The static
 * linkViews field carries the view link from one run to the next, so each run stops the link it
 * finds before starting its own.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClashDetection
{
    class BLLHardshowviewhandler : IExternalEventHandler
    {
        /// <summary>
        /// Keeps the zoom of the view the pair was picked in and of the clash view in step; the
        /// previous pair's link is stopped when the next pair is shown.
        /// </summary>
        static LinkViews linkViews;

        /// <summary>
        /// Each PickObject throws when the user cancels the pick, and the catch rethrows, so the
        /// run stops there; a view created between the two picks is already committed and stays.
        /// </summary>
        public void Execute(UIApplication app)
        {
            try
            {
                UIDocument uidoc = app.ActiveUIDocument;
                Document doc = uidoc.Document;
                // pickView is read before the clash view is activated, so it is the view the user
                // picked in and becomes the first view of the link below.
                View pickView = uidoc.ActiveView;
                View3D view3d = null;
                // These stay empty when the matching parameter is missing; an empty checkelevalue
                // sends the check point to the box-centre branch.
                string checkelevalue="";
                string ellevalue = "";
                string xycoeelevalue = "";
                // 上层族
                Element loadelement1 = doc.GetElement(uidoc.Selection.PickObject(ObjectType.Element, "pick first element!"));
                Element elecheck = loadelement1;
                double heightcheck = 0;
                XYZ checkpoint = new XYZ();
                // 首先查找这个视图是否已经存在
                FilteredElementCollector col = new FilteredElementCollector(doc)
                    .OfClass(typeof(View3D));
                // The name must match exactly; if several 3D views carry it, the last one
                // enumerated is used.
                foreach (View3D vp in col)
                {
                    if (vp.Name == "Clash上层样例视图")
                    {
                        view3d = vp;
                    }
                }
                // 如果不存在则新建
                if (view3d == null)
                {
                    // Takes the first 3D view family type found; if the document has none, reading
                    // its Id throws and the catch rethrows.
                    ViewFamilyType viewfamilytype = (from v in new FilteredElementCollector(doc)
                        .OfClass(typeof(ViewFamilyType))
                                                     let type = v as ViewFamilyType
                                                     where type.ViewFamily == ViewFamily.ThreeDimensional
                                                     select v as ViewFamilyType).FirstOrDefault();
                    // Creating and naming the view is committed in its own transaction, so the
                    // view exists before the second transaction applies overrides and a template
                    // to it.
                    using (Transaction createTransaction = new Transaction(doc, "create3dview"))
                    {
                        createTransaction.Start();
                        view3d = View3D.CreateIsometric(doc, viewfamilytype.Id);
                        view3d.Name = "Clash上层样例视图";
                        createTransaction.Commit();
                    }
                }
                // 下层族
                Element loadelement2 = doc.GetElement(uidoc.Selection.PickObject(ObjectType.Element, "pick second element!"));
                Element eledetect = loadelement2;

                BoundingBoxXYZ boundingbox = new BoundingBoxXYZ();
                using (Transaction transaction = new Transaction(doc, "create3dview"))
                {
                    transaction.Start();
                    // get_Parameter returns null when the element has no such built-in parameter,
                    // which is why each read is guarded before AsValueString.
                    Parameter xco = elecheck.get_Parameter(BuiltInParameter.INSTANCE_HEAD_HEIGHT_PARAM);
                    if(xco != null)
                    {
                        checkelevalue = elecheck.get_Parameter(BuiltInParameter.INSTANCE_HEAD_HEIGHT_PARAM).AsValueString();

                    }
                    Parameter xco1 = eledetect.get_Parameter(BuiltInParameter.INSTANCE_HEAD_HEIGHT_PARAM);
                    if (xco1 != null)
                    {
                        ellevalue = eledetect.get_Parameter(BuiltInParameter.INSTANCE_HEAD_HEIGHT_PARAM).AsValueString();
                    }
                    Parameter xco2 = eledetect.get_Parameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM);
                    if (xco2 != null)
                    {
                        xycoeelevalue = eledetect.get_Parameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM).AsValueString();
                    }
                    // Without a head height on the first element, or head and sill heights on the
                    // second, the check point is the centre of the first element's box.
                    if (checkelevalue == null || checkelevalue == "" || xco1 == null || xco2 == null)
                    {
                        boundingbox = elecheck.get_BoundingBox(null);

                        heightcheck = boundingbox.Max.Z - boundingbox.Min.Z;

                        // For example, a box from Z 10 to Z 20 gives heightcheck 10 and a check
                        // point at Z 15.
                        checkpoint = new XYZ((boundingbox.Min.X + boundingbox.Max.X) / 2, (boundingbox.Min.Y + boundingbox.Max.Y) / 2, boundingbox.Min.Z + heightcheck / 2);
                    }
                    else
                    {
                        boundingbox = elecheck.get_BoundingBox(null);

                        heightcheck = boundingbox.Max.Z - boundingbox.Min.Z;


                        // Z is the box bottom plus first head × second sill ÷ second head, e.g.
                        // 2100 × 900 ÷ 2100 = 900. The values are read in internal units to match
                        // the box coordinates.
                        checkpoint = new XYZ((boundingbox.Min.X + boundingbox.Max.X) / 2, (boundingbox.Min.Y + boundingbox.Max.Y) / 2, boundingbox.Min.Z + (xco.AsDouble() * xco2.AsDouble() / xco1.AsDouble()));

                    }

                    // The first element's box is passed on, so the second greying pass in
                    // Create3Dview works on what meets that box.
                    BLLHardshowviewhandler.Create3Dview(uidoc, elecheck, eledetect, view3d,checkpoint, elecheck.get_BoundingBox(null));
                    // The lookup uses two fixed names, and only a non-null id from it is set as
                    // the view's template.
                    ElementId elementId = BllOpenFamilyinradbyFamilyname.GetElement2(doc, "HPSkethOptmize", "视图样板");
                    if (elementId!= null)
                    {
                        view3d.ViewTemplateId = elementId;
                    }
                    // Clearing the selection keeps the picked elements from showing as selected.
                    app.ActiveUIDocument.Selection.SetElementIds(new List<ElementId>()); 
                    transaction.Commit();
                    // The active view is switched only after Commit, since it can't be changed
                    // while a transaction is open.
                    app.ActiveUIDocument.ActiveView = view3d;
                }
                // On the first run linkViews is still null, so the null-conditional call skips
                // Stop.
                linkViews?.Stop(app);
                linkViews = new LinkViews(new List<View> { pickView, view3d });
                linkViews.Start(app);
                
                
            }
            catch (Exception ex)
            {

                // Any transaction left open by the exception has already been rolled back by its
                // using block when this rethrow runs.
                throw;
            }
        }

        /// <summary>
        /// Return a string describing what the add-in does.
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            // The handler's name is the class name as a fixed string.
            return "BLLHardshowviewhandler";
        }
        /// <summary>
        /// 生成三维视图
        /// </summary>
        /// <returns></returns>
        internal static void Create3Dview(UIDocument uidoc, Element elecheck, Element eledetect, View3D v3d, XYZ checkpoint, BoundingBoxXYZ bounding)
        {
            try
            {
                Document doc = uidoc.Document;

                // First pass: every non-type element except the second pick whose box meets an
                // outline of ±9999999 on each axis gets the grey, 70% transparent override. This
                // fades nearly the whole model around that element.
                FilteredElementCollector collector445 = new FilteredElementCollector(doc);
                collector445.WherePasses(new ExclusionFilter(new List<ElementId>() { eledetect.Id }));
                Outline oline445 = new Outline(new XYZ(double.Parse("-9999999"), double.Parse("-9999999"), double.Parse("-9999999")), new XYZ(double.Parse("9999999"), double.Parse("9999999"), double.Parse("9999999")));
                BoundingBoxIntersectsFilter bounding445 = new BoundingBoxIntersectsFilter(oline445);
                FilteredElementCollector collector130 = collector445.WherePasses(bounding445).WhereElementIsNotElementType();
                try
                {
                    foreach (Element elewaijmor in collector130)
                    {
                        // A failure on one element is swallowed, so the remaining elements still
                        // get their override.
                        try
                        {
                            OverrideGraphicSettings overrideGS1 = new OverrideGraphicSettings();
                            overrideGS1.SetProjectionLineColor(new Autodesk.Revit.DB.Color(220, 220, 220));

                            // 设置表面颜色为灰色 
                            overrideGS1.SetSurfaceForegroundPatternColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            overrideGS1.SetCutForegroundPatternColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            // 设置透明度为 70% 
                            overrideGS1.SetSurfaceTransparency(70);
                            overrideGS1.SetProjectionLineColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            v3d.SetElementOverrides(elewaijmor.Id, overrideGS1);

                        }
                        catch(Exception ex)
                        {

                        }
                    }
                }catch(Exception ex)
                {

                }


                // Second pass: the outline is the box passed in, so elements meeting it, other
                // than the first pick, get the same override. The second pick is included here
                // when its box meets that box.
                FilteredElementCollector collector44 = new FilteredElementCollector(doc);
                collector44.WherePasses(new ExclusionFilter(new List<ElementId>() { elecheck.Id }));
                Outline oline44 = new Outline(bounding.Min, bounding.Max);
                BoundingBoxIntersectsFilter bounding44 = new BoundingBoxIntersectsFilter(oline44);
                FilteredElementCollector collector13 = collector44.WherePasses(bounding44).WhereElementIsNotElementType();
                try
                {
                    foreach (Element elewaijmor in collector13)
                    {
                        try
                        {
                            OverrideGraphicSettings overrideGS1 = new OverrideGraphicSettings();
                            overrideGS1.SetProjectionLineColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            // 设置表面颜色为灰色 
                            overrideGS1.SetSurfaceForegroundPatternColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            overrideGS1.SetCutForegroundPatternColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            // 设置透明度为 70% 
                            overrideGS1.SetSurfaceTransparency(70);
                            overrideGS1.SetProjectionLineColor(new Autodesk.Revit.DB.Color(220, 220, 220));
                            v3d.SetElementOverrides(elewaijmor.Id, overrideGS1);
                        }
                        catch (Exception ex)
                        {
                            
                        }
                    }
                }catch(Exception ex)
                {

                }
                
            }
            catch (Exception ex)
            {

                throw;
            }
        }
    }
}
