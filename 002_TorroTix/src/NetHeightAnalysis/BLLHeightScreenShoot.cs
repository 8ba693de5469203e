/*
 * Runs as a Revit external event that turns the host-to-element map into pictures and Word
 * reports. After the user confirms the view angle, it creates a new isometric 3D view and walks
 * mapRoomIdToALLElementId. For each element it crops the view to the union box of host and
 * element, exports a picture from the current angle and one looking straight down, and stamps both
 * with the element name and grid. It then writes one .docx per element with Novacode DocX, with a
 * table of level, grid and heights beside the two pictures. The caller must set the public
 * properties before raising the event, and tip.isOK is set only when both phases finish without an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using drawing = System.Drawing;
using CalreRen;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace NetHeightAnalysis
{
    public class BLLHeightScreenShoot : IExternalEventHandler
    {
        public System.Windows.Forms.Form form { get; set; }
        /// <summary>
        /// Its isOK flag is set true only at the very end of Execute, so it stays unset if the user
        /// cancels or either phase throws.
        /// </summary>
        public FormResultTip tip { get; set; }

        public Document hostDoc { get; set; }
        /// <summary>
        /// Applied to the bounding box of every host in GetUnionBox; the same transform is used for
        /// all hosts.
        /// </summary>
        public Transform hostTransform { get; set; }
        /// <summary>
        /// Keyed by host element id; each list holds the elements pictured for that host, and
        /// ScreenShoot writes the picture paths back into these same EleInfo objects for WriteWord
        /// to read.
        /// </summary>
        public Dictionary<ElementId, List<EleInfo>> mapRoomIdToALLElementId { get; set; }
        public Level level { get; set; }
        /// <summary>
        /// Printed in every report table as the check height; it is not used in any geometry here.
        /// </summary>
        public double useHeight { get; set; }
        /// <summary>
        /// Used two ways: picture names are appended to it directly with no separator, and Word
        /// files go into a subfolder of it named after the model file.
        /// </summary>
        public string docPath { get; set; }
        public string checker { get; set; }

        public void Execute(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            View view = doc.ActiveView;
            UIDocument uiDoc = app.ActiveUIDocument;

            // 1.创建 3D view
            List<ViewFamilyType> viewFamilyTypes = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewFamilyType))
                .Cast<ViewFamilyType>()
                .Where(e => e.ViewFamily == ViewFamily.ThreeDimensional)
                .ToList();
            // First throws InvalidOperationException when the document has no 3D view family type,
            // which ends the event before the dialog is shown.
            ViewFamilyType viewFamilyType3d = viewFamilyTypes.First();

            TaskDialog td = new TaskDialog("信息");
            td.MainInstruction = "请确认是否完成视角切换,点击确定开始截图";
            td.MainContent = "如果取消截图,切换视角后您可以重新使用此功能,软件将自动保留切换过的视角";
            td.CommonButtons = TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel;
            TaskDialogResult result = td.Show();

            bool ok = result == TaskDialogResult.Ok;
            // Cancelling returns before any transaction, so no view is created and nothing is
            // changed.
            if (!ok)
            {
                return;
            }

            View3D view3D = null;
            using (Transaction trans = new Transaction(doc))
            {
                trans.Start("创建视图");
                // A new view is created on every run; when the active view is 3D its orientation
                // is copied, so the pictures use the angle the user set up before confirming.
                view3D = View3D.CreateIsometric(doc, viewFamilyType3d.Id);
                if (view is View3D)
                {
                    view3D.SetOrientation((view as View3D).GetOrientation());
                }
                // The section box must be active so the SetSectionBox calls in ScreenShoot crop
                // the view to each union box.
                view3D.IsSectionBoxActive = true;
                trans.Commit();
            }

            // Picture numbering starts at the number of hosts, not at zero, and grows by one per
            // picture: with 3 hosts the first element gets sec1-3 and sec2-4.
            int count = mapRoomIdToALLElementId.Count;

            // 2.图片生成
            try
            {
                // An exception from any screenshot ends the whole run here: pictures already
                // written stay on disk, no Word files are written, and tip is not marked.
                foreach (KeyValuePair<ElementId, List<EleInfo>> item in mapRoomIdToALLElementId)
                {
                    Element o = doc.GetElement(item.Key);
                    // Hosts whose id no longer resolves in this document are skipped, so their
                    // elements get no picture paths.
                    if (o == null)
                    {
                        continue;
                    }
                    ScreenShoot(uiDoc, doc, o, view3D, item.Value, docPath, ref count);
                }
            }
            catch (Exception ex)
            {
                TaskDialog.Show("截图异常", ex.Message);
                return;
            }
            TaskDialog.Show("信息", "正在生成图片,请稍等");

            // 3.生成word
            try
            {
                // Runs only after every picture has been exported, because WriteWord reads the
                // SectionPicturePath and PlanePicturePath set by ScreenShoot.
                WriteWord(app.Application.Language, doc, useHeight, mapRoomIdToALLElementId, count);
            }
            catch (Exception ex)
            {
                TaskDialog.Show("生成文档错误，请尝试重新打开文档再进行截图", ex.StackTrace + "\r\n" + ex.Message);
                return;
            }

            tip.isOK = true;
        }

        /// <summary>
        /// 写word
        /// </summary>
        /// <param name="languageType"></param>
        /// <param name="doc"></param>
        /// <param name="useHeight"></param>
        /// <param name="mapIdToALLElementId"></param>
        /// <param name="count"></param>
        private void WriteWord(Autodesk.Revit.ApplicationServices.LanguageType languageType, Document doc, double useHeight
            , Dictionary<ElementId, List<EleInfo>> mapIdToALLElementId, int count)
        {
            // With an empty map a message box is shown and nothing is written; Execute still marks
            // tip afterwards.
            if (mapIdToALLElementId.Count == 0)
            {
                System.Windows.Forms.MessageBoxButtons messButton = System.Windows.Forms.MessageBoxButtons.OK;
                System.Windows.Forms.MessageBox.Show("该所选项目、楼层或者房间内无元素", "提示", messButton);
                return;
            }

            // 1.collect 标题栏族实例
            Element titleBlockInstance = new FilteredElementCollector(doc)
                .OfCategory(BuiltInCategory.OST_TitleBlocks).FirstElement();

            // 2.解析docpath
            Dictionary<Novacode.DocX, string> wordDoc_RoomID = new Dictionary<Novacode.DocX, string>();

            // One document per element, at docPath/<model file name without extension>/<host
            // id>-<index from 1>.docx; host 1234 with two elements gives 1234-1.docx and
            // 1234-2.docx.
            foreach (var each in mapIdToALLElementId)
            {
                for (int i = 0; i < each.Value.Count; i++)
                {
                    string pfile = System.IO.Path.Combine(docPath, System.IO.Path.GetFileNameWithoutExtension(doc.PathName),
                        each.Key.IntegerValue + "-" + (i + 1) + ".docx");
                    string pDir = System.IO.Path.GetDirectoryName(pfile);
                    if (!Directory.Exists(pDir))
                    {
                        Directory.CreateDirectory(pDir);
                    }
                    Novacode.DocX wordDocument = null;
                    // An existing file is loaded rather than replaced, so the tables added below
                    // come after whatever it already holds.
                    if (File.Exists(pfile))
                    {
                        wordDocument = Novacode.DocX.Load(pfile);
                    }
                    else
                    {
                        wordDocument = Novacode.DocX.Create(pfile);
                    }

                    // 插入文档属性
                    {
                        // Each bookmark must already exist: First throws on a missing one, the
                        // empty catch swallows it, and the bookmarks after it are then left
                        // unfilled, as in a newly created blank file.
                        try
                        {
                            Novacode.Bookmark curbookmark1 = wordDocument.Bookmarks.Where(e => e.Name == "documentName").First();
                            curbookmark1.SetText(doc.PathName);
                            Novacode.Bookmark curbookmark2 = wordDocument.Bookmarks.Where(e => e.Name == "checker").First();
                            // When the checker text contains '#', its first character is dropped,
                            // so "#abc" is written as "abc".
                            if (checker.Contains("#"))
                            {
                                curbookmark2.SetText(checker.Substring(1));
                            }
                            else
                            {
                                curbookmark2.SetText(checker);
                            }
                            Novacode.Bookmark curbookmark3 = wordDocument.Bookmarks.Where(e => e.Name == "datatime").First();
                            curbookmark3.SetText(DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                        }
                        catch { }
                    }

                    // The host id is stored as a string and parsed back below to find that host's
                    // element list.
                    wordDoc_RoomID.Add(wordDocument, each.Key.IntegerValue.ToString());
                }
            }

            // 3.将图片和标高高度写入到word
            string levelName = level == null ? "" : level.Name;
            // Every document of a host receives a table for each of that host's elements, not only
            // its own, so for a host with two elements both 1234-1.docx and 1234-2.docx get two
            // tables.
            foreach (var ids in wordDoc_RoomID)
            {
                Novacode.DocX document = ids.Key;
                int roomId = int.Parse(ids.Value);

                // ElementId compares by value, so an id rebuilt from the integer finds the
                // original key.
                foreach (EleInfo eleInfo in mapIdToALLElementId[new ElementId(roomId)])
                {
                    // One row of two cells: the left holds the text and the section picture, the
                    // right holds the plan picture.
                    Novacode.Table table_SectionPlaneTale = document.AddTable(1, 2);
                    table_SectionPlaneTale.Alignment = Novacode.Alignment.center;

                    // 截面图
                    Novacode.Paragraph sectionCell = table_SectionPlaneTale.Rows[0].Cells[0].Paragraphs.First();
                    // A Simplified Chinese Revit gets Chinese labels; every other language gets
                    // the English ones.
                    if (languageType == Autodesk.Revit.ApplicationServices.LanguageType.Chinese_Simplified)
                    {
                        sectionCell.InsertText("标高:" + levelName + "\r\n"
                            + "轴网:" + eleInfo.EleGrid + "\r\n"
                            + "高度:" + eleInfo.EleHeight + "m\r\n"
                            + "复核高度:" + useHeight + "m");
                    }
                    else
                    {
                        sectionCell.InsertText("Level:" + levelName + "\r\n"
                            + "Grid:" + eleInfo.EleGrid + "\r\n"
                            + "Height:" + eleInfo.EleHeight + "m\r\n"
                            + "CheckRange:" + useHeight + "m");
                    }
                    string sectionPicPath = eleInfo.SectionPicturePath;
                    Novacode.Image sectionImage = document.AddImage(sectionPicPath);
                    // Both pictures are placed at 200 by 286 whatever size the export produced.
                    Novacode.Picture sectionPicture = sectionImage.CreatePicture(200, 286);
                    sectionCell.AppendPicture(sectionPicture);

                    // 平面图
                    Novacode.Paragraph planCell = table_SectionPlaneTale.Rows[0].Cells[1].Paragraphs.First();
                    string planPicPath = eleInfo.PlanePicturePath;
                    Novacode.Image planImage = document.AddImage(planPicPath);
                    Novacode.Picture planPicture = planImage.CreatePicture(200, 286);
                    planCell.AppendPicture(planPicture);

                    document.InsertTable(table_SectionPlaneTale);
                    // The empty paragraph keeps consecutive tables apart.
                    document.InsertParagraph("");
                }
            }

            // 保存输出
            foreach (var v in wordDoc_RoomID)
            {
                // Landscape is set on each document just before Save, which writes it back to the
                // path it was created or loaded from.
                v.Key.PageLayout.Orientation = Novacode.Orientation.Landscape;
                v.Key.Save();
            }
        }

        /// <summary>
        /// 房间截图
        /// </summary>
        /// <param name="uiDoc">当前UI文档</param>
        /// <param name="doc">当前文档</param>
        /// <param name="host">房间能构件实例</param>
        /// <param name="view">3D视图</param>
        /// <param name="eleInfoList">需截图的元素</param>
        /// <param name="filePath">图片保存位置</param>
        /// <param name="count">图片序号</param>
        private void ScreenShoot(UIDocument uiDoc, Document doc, Element host, View3D view
            ,List<EleInfo> eleInfoList, string filePath, ref int count)
        {
            // Set view's graphic override
            Autodesk.Revit.DB.OverrideGraphicSettings settings = new Autodesk.Revit.DB.OverrideGraphicSettings();
            // Shared by every override below: surrounding elements are drawn 50% transparent while
            // the pictured element keeps its normal look.
            settings.SetSurfaceTransparency(50);

            // When the 3D view is not open in a window it is made the active view so the exports
            // show it.
            UIView uiView = uiDoc.GetOpenUIViews().Where(e => e.ViewId.IntegerValue.Equals(view.Id.IntegerValue)).FirstOrDefault();
            if (uiView == null)
            {
                uiDoc.ActiveView = view;
            }

            // Per element: crop and override in one transaction, export the section picture, turn
            // to a top view, export the plan picture, then restore overrides and orientation.
            foreach (EleInfo v in eleInfoList)
            {
                Element cur = v.Ele;
                // Entries without an element are skipped and keep empty picture paths.
                if (cur == null)
                {
                    continue;
                }

                List<Element> eleInList = new List<Element>();
                List<ElementId> ids = new List<ElementId>();
                using (Transaction t = new Transaction(doc, "截图"))
                {
                    t.Start();

                    // Get bounding box of host element merged with neighbor
                    BoundingBoxXYZ unionBox = GetUnionBox(host, hostTransform, cur, v.EleTransform);

                    BoundingBoxIntersectsFilter bbFilter = new BoundingBoxIntersectsFilter(
                        new Outline(unionBox.Min, unionBox.Max));

                    // collect elements that can be view in section
                    foreach (Element ele in new FilteredElementCollector(doc)
                        .WhereElementIsNotElementType()
                        .WherePasses(bbFilter))
                    {
                        // Elements with no category, materials, rooms and the host itself (matched
                        // by UniqueId) are not overridden or counted.
                        if (ele.Category == null
                            || ele.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Materials
                            || ele.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Rooms
                            || ele.UniqueId == host.UniqueId)
                        {
                            continue;
                        }
                        eleInList.Add(ele);
                        ids.Add(ele.Id);
                    }

                    // The crop is changed for each element; later elements replace the box set by
                    // earlier ones.
                    view.SetSectionBox(unionBox);

                    var gp_cate = from e in eleInList
                                  group e by e.Category.Id.IntegerValue into g
                                  select g;

                    // Each category present in the box is unhidden when the view allows it, so
                    // view-level category hiding cannot drop these elements from the picture.
                    foreach (var g in gp_cate)
                    {
                        Category cate = g.First().Category;
                        if (view.CanCategoryBeHidden(cate.Id))
                        {
                            view.SetCategoryHidden(cate.Id, false);
                        }
                    }

                    // The pictured element keeps its normal graphics; every other collected
                    // element gets the transparency override.
                    foreach (ElementId id in ids)
                    {
                        if (id != cur.Id)
                        {
                            view.SetElementOverrides(id, settings);
                        }
                    }
                    t.Commit();
                }

                // 3. screen shoot
                string note = cur.Name + " " + v.EleGrid;

                // The prefix and name are joined directly: with count 5 the name ends in
                // "sec1-5.png".
                string picFilePath = filePath + "sec1-" + count.ToString() + ".png";
                v.SectionPicturePath = picFilePath;
                try
                {
                    // The exported file is then reopened and overwritten with the label drawn on
                    // it.
                    CreateViewImage(doc, uiView, v.SectionPicturePath);
                    WritePicture(picFilePath, note);
                }
                catch (Exception ex)
                {
                    TaskDialog.Show("截图出错", ex.Message);
                    // Rethrown after the dialog so Execute stops the whole run and shows its own
                    // message.
                    throw;
                }
                // The count rises after each picture, so one element's two pictures get
                // consecutive numbers, for example sec1-5 and sec2-6.
                count++;

                // The plan picture looks straight down on the section box; the previous
                // orientation is restored afterwards.
                ViewOrientation3D sectionOrientation = view.GetOrientation();
                using (Transaction t = new Transaction(doc, "平面视角"))
                {
                    t.Start();
                    BoundingBoxXYZ box = view.GetSectionBox();
                    // The box corners are in the box's own frame; its Transform maps the midpoint
                    // into model coordinates.
                    XYZ center = box.Transform.OfPoint((box.Min + box.Max) / 2);
                    // Eye at the box centre, up along Y, looking along -Z: a top-down view of the
                    // cropped area.
                    view.SetOrientation(new ViewOrientation3D(center, XYZ.BasisY, -XYZ.BasisZ));
                    t.Commit();
                }
                // The window is refreshed so the following export shows the new orientation.
                uiDoc.RefreshActiveView();

                picFilePath = filePath + "sec2-" + count.ToString() + ".png";
                v.PlanePicturePath = picFilePath;
                try
                {
                    CreateViewImage(doc, uiView, v.PlanePicturePath);
                    WritePicture(picFilePath, note);
                }
                catch (Exception ex)
                {
                    TaskDialog.Show("截图出错", ex.Message);
                    throw;
                }
                count++;

                // Only overrides and orientation are undone; the section box and category
                // visibility stay as set until the next element sets its own.
                using (Transaction t = new Transaction(doc, "恢复视图"))
                {
                    t.Start();
                    foreach (ElementId id in ids)
                    {
                        view.SetElementOverrides(id, new OverrideGraphicSettings());
                    }
                    view.SetOrientation(sectionOrientation);
                    t.Commit();
                }
            }
        }

        /// <summary>
        /// Exports the visible region of the current view as a PNG to filePath; it does not read
        /// the UIView argument.
        /// </summary>
        private void CreateViewImage(Document doc, UIView uiview, string filePath)
        {
            ImageExportOptions imgExportOpt = new ImageExportOptions();
            imgExportOpt.ExportRange = ExportRange.VisibleRegionOfCurrentView;
            imgExportOpt.HLRandWFViewsFileType = ImageFileType.PNG;
            imgExportOpt.ShadowViewsFileType = ImageFileType.PNG;
            imgExportOpt.FilePath = filePath;
            doc.ExportImage(imgExportOpt);
        }

        /// <summary>
        /// 剖面图的文字内容输出为图片
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="str"></param>
        private void WritePicture(string filePath, string str)
        {
            // The source bitmap is copied into a new one of the same size and pixel format and
            // disposed before saving, because GDI+ keeps a file locked while a Bitmap loaded from
            // it is open, and Save could not overwrite the same path.
            drawing.Bitmap bit = new drawing.Bitmap(filePath);
            drawing.Bitmap newBit = new drawing.Bitmap(bit.Width, bit.Height, bit.PixelFormat);
            drawing.Graphics graphics = drawing.Graphics.FromImage(newBit);
            drawing.Font font = new drawing.Font("微软雅黑", 25);
            graphics.DrawImage(bit, 0, 0, bit.Width, bit.Height);
            bit.Dispose();
            try
            {
                // An empty or null label leaves the picture unchanged apart from being re-saved.
                if (!string.IsNullOrEmpty(str))
                {
                    drawing.Brush brush = new drawing.SolidBrush(drawing.Color.Red);
                    // The label is drawn in red, 25-point, starting 60 pixels down from the
                    // top-left corner.
                    drawing.Point point = new drawing.Point(0, 60);
                    graphics.DrawString(str, font, brush, point);
                }

                graphics.Flush();
                newBit.Save(filePath);
            }
            catch (System.Exception ex)
            {
                throw (ex);
            }
            finally
            {
                graphics.Dispose();
                newBit.Dispose();
            }
        }

        /// <summary>
        /// 找到判断包围盒为
        /// </summary>
        /// <param name="host"></param>
        /// <param name="hostTransform"></param>
        /// <param name="ele"></param>
        /// <param name="eleTransform"></param>
        /// <returns></returns>
        private BoundingBoxXYZ GetIntersectBox(Element host, Transform hostTransform, Element ele, Transform eleTransform)
        {
            // Each box is taken in its own document's coordinates and mapped by its transform
            // before the boxes are compared.
            BoundingBoxXYZ hostBox = host.get_BoundingBox(null);
            BoundingBoxXYZ eleBox = ele.get_BoundingBox(null);
            Outline outlineOfHost = new Outline(hostTransform.OfPoint(hostBox.Min), hostTransform.OfPoint(hostBox.Max));
            Outline outlineOfEle = new Outline(eleTransform.OfPoint(eleBox.Min), eleTransform.OfPoint(eleBox.Max));

            List<double> maxminList = new List<double>();
            maxminList.Add(outlineOfHost.MaximumPoint.X);
            maxminList.Add(outlineOfHost.MaximumPoint.Y);
            maxminList.Add(outlineOfHost.MaximumPoint.Z);
            maxminList.Add(outlineOfEle.MaximumPoint.X);
            maxminList.Add(outlineOfEle.MaximumPoint.Y);
            maxminList.Add(outlineOfEle.MaximumPoint.Z);

            List<double> minmaxList = new List<double>();
            minmaxList.Add(outlineOfHost.MinimumPoint.X);
            minmaxList.Add(outlineOfHost.MinimumPoint.Y);
            minmaxList.Add(outlineOfHost.MinimumPoint.Z);
            minmaxList.Add(outlineOfEle.MinimumPoint.X);
            minmaxList.Add(outlineOfEle.MinimumPoint.Y);
            minmaxList.Add(outlineOfEle.MinimumPoint.Z);

            // Per axis the overlap is the larger minimum and the smaller maximum: host X 0..10 and
            // element X 5..15 give X 5..10; boxes that do not overlap give a minimum above the
            // maximum.
            XYZ max = new XYZ(Math.Min(maxminList[0], maxminList[3]), Math.Min(maxminList[1], maxminList[4]), Math.Min(maxminList[2], maxminList[5]));
            XYZ min = new XYZ(Math.Max(minmaxList[0], minmaxList[3]), Math.Max(minmaxList[1], minmaxList[4]), Math.Max(minmaxList[2], minmaxList[5]));

            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            bbox.Max = max;
            bbox.Min = min;

            return bbox;
        }

        /// <summary>
        /// Both boxes are mapped by their transforms before combining, so host and element can come
        /// from documents with different coordinates.
        /// </summary>
        private BoundingBoxXYZ GetUnionBox(Element host, Transform hostTransform, Element ele, Transform eleTransform)
        {
            BoundingBoxXYZ hostBox = host.get_BoundingBox(null);
            BoundingBoxXYZ eleBox = ele.get_BoundingBox(null);
            Outline outlineOfHost = new Outline(hostTransform.OfPoint(hostBox.Min), hostTransform.OfPoint(hostBox.Max));
            Outline outlineOfEle = new Outline(eleTransform.OfPoint(eleBox.Min), eleTransform.OfPoint(eleBox.Max));

            List<double> maxminList = new List<double>();
            maxminList.Add(outlineOfHost.MaximumPoint.X);
            maxminList.Add(outlineOfHost.MaximumPoint.Y);
            maxminList.Add(outlineOfHost.MaximumPoint.Z);
            maxminList.Add(outlineOfEle.MaximumPoint.X);
            maxminList.Add(outlineOfEle.MaximumPoint.Y);
            maxminList.Add(outlineOfEle.MaximumPoint.Z);

            List<double> minmaxList = new List<double>();
            minmaxList.Add(outlineOfHost.MinimumPoint.X);
            minmaxList.Add(outlineOfHost.MinimumPoint.Y);
            minmaxList.Add(outlineOfHost.MinimumPoint.Z);
            minmaxList.Add(outlineOfEle.MinimumPoint.X);
            minmaxList.Add(outlineOfEle.MinimumPoint.Y);
            minmaxList.Add(outlineOfEle.MinimumPoint.Z);

            // X and Y take the outer bounds of both boxes while Z keeps the host's range: host X
            // 0..10, Z 0..3 and element X 8..12, Z 2..6 give X 0..12, Z 0..3.
            XYZ max = new XYZ(Math.Max(maxminList[0], maxminList[3]), Math.Max(maxminList[1], maxminList[4]), outlineOfHost.MaximumPoint.Z);
            XYZ min = new XYZ(Math.Min(minmaxList[0], minmaxList[3]), Math.Min(minmaxList[1], minmaxList[4]), outlineOfHost.MinimumPoint.Z);
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            bbox.Max = max;
            bbox.Min = min;

            return bbox;
        }
        /// <summary>
        /// Name Revit reports for this external event handler.
        /// </summary>
        public string GetName()
        {
            return "截图";
        }
    }
}
