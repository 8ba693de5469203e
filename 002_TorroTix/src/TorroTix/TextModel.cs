/*
 * Writes text from a DWG import into the active Revit document, all in one transaction.
 * CreateModel makes a centered, rotated text note for each TextNode. Guided by an XML settings
 * file, it then places model text at the first node containing "MQ" and resizes the model texts
 * that sit in rooms matching the node text. GetModelTextInstance supplies a model text by opening
 * a side project and copying its first one in; CreateModelText and CreateRoomTag work at positions
 * passed through CoorTranslateImportConversion. CreateModel sets m_doc and m_linkdwgHelper, and
 * every helper reads them, so the helpers only work once it has done so.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using CalreRenKM;
using SourceGrid;

namespace TorroTix
{
    /// <summary>
    /// A text item to place. CreateTextTag uses Position as given, while CreateModelText and
    /// CreateRoomTag convert it from import coordinates. Angle is the rotation in radians passed to
    /// RotateElement, and Height divided by 3 becomes the text size.
    /// </summary>
    public class TextNode
    {
        public string Layer;
        public string Text;
        public XYZ Position;
        public XYZ LeftTop;
        public double Height;
        public double Angle;
        public List<XYZ> BoundPoints;
    }
    public class TextModel
    {
        private Document m_doc;
        private LinkedDwgHelper m_linkdwgHelper;
        /// <summary>
        /// CreateModel iterates this list without a null check, so it must hold the nodes before
        /// CreateModel runs.
        /// </summary>
        private List<TextNode> m_textNodeList;
        /// <summary>
        /// May be null; CreateModel then stops after the first batch of text notes.
        /// </summary>
        private List<TextNode> m_textBHNodeList;
        public TextModel()
        {
        }
        /// <summary>
        /// modelpara must be a TextBox whose Tag holds the DWG path; its Text is replaced by a
        /// count summary at the end. strRet stays empty on early returns. Otherwise it holds the
        /// number of created model texts, rooms and matching model texts, followed by "/1".
        /// </summary>
        public void CreateModel(UIApplication uiApp, object modelpara, out string strRet)
        {
            System.Windows.Forms.TextBox progresscontrol = modelpara as System.Windows.Forms.TextBox;
            strRet = "";
            string txtDWGFile = progresscontrol.Tag.ToString();
            if (txtDWGFile == "")
            {
                return;
            }
            CGLSReaderWrap m_reader = new CGLSReaderWrap();
            CreateModelOperate.gUiApp = uiApp;
            UIApplication UiApp = CreateModelOperate.gUiApp;
            this.m_doc = UiApp.ActiveUIDocument.Document;
            // When the settings file is missing, it is first copied from the RevitMep template and
            // then loaded.
            string tableFilePath = "C:/ProgramData/Bratavik/tableInfo.xml";
            if (!File.Exists(tableFilePath))
            {
                CFileHelper.CopyIniFile("C:/ProgramData/Bratavik/RevitMep/tableInfo.BrataVik", "tableInfo.xml");
                tableFilePath = "C:/ProgramData/Bratavik/tableInfo.xml";
            }
            XDocument xDocument = XDocument.Load(tableFilePath);
            // A whitespace-only path leaves m_linkdwgHelper as it was, though CreateModelText and
            // CreateRoomTag read it.
            if (txtDWGFile.Trim() != "")
            {
                this.m_linkdwgHelper = new LinkedDwgHelper(this.m_doc, txtDWGFile);
            }
            ElementType textype = UtilKm.GetNoteType(this.m_doc);
            // All text notes and model text edits share this one transaction. It is committed
            // either at the early return below or at the end, and failures raised during it go to
            // the BRIRODORTransactionOperate preprocessor.
            Transaction transaction = new Transaction(this.m_doc);
            transaction.Start("更新房间标记");
            FailureHandlingOptions failureHandlingOptions = transaction.GetFailureHandlingOptions();
            failureHandlingOptions.SetFailuresPreprocessor(new BRIRODORTransactionOperate());
            transaction.SetFailureHandlingOptions(failureHandlingOptions);
            foreach (TextNode item in this.m_textNodeList)
            {
                this.CreateTextTag(item, textype);
            }
            if (m_textBHNodeList == null)
            {
                transaction.Commit();
                return;
            }
            foreach (TextNode item in this.m_textBHNodeList)
            {
                this.CreateTextTag(item, textype);
            }
            List<ModelText> m_ModelTextList = new List<ModelText>();
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(this.m_doc);
            List<XAttribute> xAttributes = new List<XAttribute>();
            TextNode textNodeMQ = null;

            // Only the first node containing "MQ" is used. It also loads the attributes of the
            // first settings element named 门窗编码文字描述, and First throws if there is none. Without
            // such a node, xAttributes stays empty, so no model text is made and modelText stays
            // null.
            for (int i = 0; i < m_textNodeList.Count; i++)
            {
                if (m_textNodeList[i].Text.Contains("MQ"))
                {
                    textNodeMQ = m_textNodeList[i];
                    xAttributes = xDocument.Descendants().Where(a => a.Name == "门窗编码文字描述").First().Attributes().ToList();

                    break;
                }
            }
            string modelTextTypeName = "GLS梁净高偏小值标注";
            bool flagModelText = false;
            ModelText modelText = null;
            // Each attribute adds at most one model text at the MQ node. "0" only clears
            // flagModelText, "1" uses an existing model text named modelTextTypeName when there is
            // one, and any other value is treated as a size.
            foreach (XAttribute item2 in xAttributes)
            {
                if (item2.Value == "0")
                {
                    flagModelText = false;
                }
                else if (item2.Value == "1")
                {
                    // A copy is made into m_doc first and kept only as the fallback; if an element
                    // with the type name exists, that element is used instead.
                    modelText = this.GetModelTextInstance();
                    modelText = filteredElementCollector.OfClass(typeof(ModelText)).Cast<ModelText>().ToList()
                        .Find(delegate (ModelText e)
                        {
                            return e.Name.Equals(modelTextTypeName);
                        }) ?? modelText;
                    this.CreateModelText(textNodeMQ, modelText);
                    if (modelText != null)
                    {
                        m_ModelTextList.Add(modelText);
                    }
                }
                else
                {
                    // Any value other than "0" or "1" is converted with ToCustomerValue and
                    // written as TextSize, or as TextSize4Y3U where the text has no TextSize.
                    modelText = this.GetModelTextInstance();
                    (modelText.LookupParameter("TextSize") ?? modelText.LookupParameter("TextSize4Y3U")).Set(item2.Value.ToCustomerValue());
                    this.CreateModelText(textNodeMQ, modelText);
                    if (modelText != null)
                    {
                        m_ModelTextList.Add(modelText);
                    }
                }
            }
            FilteredElementCollector filteredElementCollector2 = new FilteredElementCollector(this.m_doc);
            List<Room> list = filteredElementCollector2.WherePasses(new RoomFilter()).Cast<Room>().ToList();
            FilteredElementCollector filteredElementCollector3 = new FilteredElementCollector(this.m_doc);
            List<RoomTag> list2 = filteredElementCollector3.WherePasses(new RoomTagFilter()).Cast<RoomTag>()
                .ToList();
            // The same name filter as above, run after the new model texts exist, gives the
            // candidates that CreateRoomTag matches to rooms.
            List<ModelText> roomNameList = new FilteredElementCollector(this.m_doc).OfClass(typeof(ModelText)).Cast<ModelText>().ToList()
                .FindAll(delegate (ModelText e)
                {
                    return e.Name.Equals(modelTextTypeName);
                });
            bool flag2 = false;
            foreach (TextNode item3 in this.m_textNodeList)
            {
                this.CreateRoomTag(item3, textype, flag2, flagModelText, modelText, list, list2, roomNameList);
            }
            // m_textBHNodeList is non-null here because of the early return above.
            foreach (TextNode item3 in this.m_textBHNodeList)
            {
                this.CreateRoomTag(item3, textype, flag2, flagModelText, modelText, list, list2, roomNameList);
            }
            transaction.Commit();
            // Example: 2 model texts, 10 rooms and 4 named model texts give "2/10/4" in the box
            // and "2/10/4/1" in strRet.
            progresscontrol.Text = " 门窗开启面英语文字化描述：(" + m_ModelTextList.Count() + "/" + list.Count+ "/" + roomNameList.Count + ")";
            strRet = m_ModelTextList.Count + "/" + list.Count + "/" + roomNameList.Count + "/1";

        }
        /// <summary>
        /// Opens a project stored next to the current one and copies its first ModelText into m_doc
        /// without moving it. It then closes that project without saving and returns the copy. The
        /// copy needs the open transaction in m_doc, so this only runs inside CreateModel's
        /// transaction.
        /// </summary>
        private ModelText GetModelTextInstance()
        {
            string v1 = this.m_doc.PathName + "_内部构件";
            // Example: PathName "D:\p\Tower.rvt" gives the folder "D:\p\Tower.rvt_内部构件", whose
            // last segment, cut at the first '.', is "Tower". With a DWG path ending in
            // "\Plan.dwg", the file opened is "Tower_Plan.dwg_修改数据.rvt" inside that folder.
            string v2 = v1.Split('\\')[v1.Split('\\').Length - 1].Split('.')[0] + "_" + UtilKm.m_strDWGFilePathName.Split('\\')[UtilKm.m_strDWGFilePathName.Split('\\').Length - 1] + "_修改数据.rvt";
            Document document = this.m_doc.Application.OpenDocumentFile(v1 + "\\" + v2);
            // First throws if the side project has no ModelText.
            ModelText modelText = document.GetElement(new FilteredElementCollector(document).OfClass(typeof(ModelText)).First().Id) as ModelText;
            List<ElementId> list = new List<ElementId>();
            list.Add(modelText.Id);
            ICollection<ElementId> ids = ElementTransformUtils.CopyElements(document, list, this.m_doc, Transform.CreateTranslation(new XYZ(0.0, 0.0, 0.0)), new CopyPasteOptions());
            ModelText result = this.m_doc.GetElement(ids.First()) as ModelText;
            document.Close(false);
            return result;
        }
        /// <summary>
        /// Creates a center-aligned text note in the active view at Position and shifts it left and
        /// down by half its width and height. It then rotates the note by Angle about a vertical
        /// axis through its bounding-box minimum. Returns the exception message on failure,
        /// otherwise an empty string.
        /// </summary>
        private string CreateTextTag(TextNode item, ElementType textype)
        {
            try
            {
                TextNoteOptions textNoteOptions = new TextNoteOptions(textype.Id);
                textNoteOptions.HorizontalAlignment = HorizontalTextAlignment.Center;
                TextNote textNote = TextNote.Create(this.m_doc, this.m_doc.ActiveView.Id, item.Position, item.Text, textNoteOptions);
                textNote.Location.Move(new XYZ(0.0 - textNote.Width * 0.5, 0.0 - textNote.Height * 0.5, 0.0));
                BoundingBoxXYZ boundingBox = textNote.get_BoundingBox(this.m_doc.ActiveView);
                double num = item.Angle;
                ElementTransformUtils.RotateElement(this.m_doc, textNote.Id, Line.CreateBound(boundingBox.Min, boundingBox.Min + XYZ.BasisZ), num);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "";
        }
        /// <summary>
        /// Copies modelText into m_doc and sets the copy's text to the first line of the node text.
        /// It then turns the copy by Angle about its own point, sets its size and moves it to the
        /// converted position. Errors in these steps are swallowed. The return value is the Font of
        /// modelText itself, not of the copy, or "" when it has none. modelText must be non-null,
        /// since it is read again after the try block.
        /// </summary>
        private string CreateModelText(TextNode item, ModelText modelText)
        {
            try
            {
                List<ElementId> list = new List<ElementId>();
                list.Add(modelText.Id);
                ICollection<ElementId> ids = ElementTransformUtils.CopyElements(modelText.Document, list, this.m_doc, Transform.CreateTranslation(new XYZ(0.0, 0.0, 0.0)), new CopyPasteOptions());
                ModelText modelText2 = this.m_doc.GetElement(ids.First()) as ModelText;
                XYZ xYZ = UtilKm.CoorTranslateImportConversion(this.m_linkdwgHelper.GetImportinstance(), item.Position);
                XYZ point = ((LocationPoint)modelText2.Location).Point;
                Line line = Line.CreateBound(point, point + XYZ.BasisZ);
                // Example: "A1\nB2" becomes "A1".
                modelText2.Text = item.Text.Split('\n')[0];
                ElementTransformUtils.RotateElement(this.m_doc, modelText2.Id, line, item.Angle);
                Parameter parameter = modelText2.LookupParameter("TextSize");
                if (parameter != null)
                {
                    // The size is a third of the node height, so 0.9 gives 0.3; text types without
                    // TextSize use TextSize4Y3U.
                    parameter.Set(item.Height / 3.0);
                }
                else
                {
                    modelText2.LookupParameter("TextSize4Y3U").Set(item.Height / 3.0);
                }
                // Moves from the copy's location to the converted position in X and Y only, leaving
                // Z unchanged.
                ElementTransformUtils.MoveElement(this.m_doc, modelText2.Id, new XYZ(xYZ.X - point.X, xYZ.Y - point.Y, 0.0));
            }
            catch (Exception)
            {
            }
            Parameter parameter2 = modelText.LookupParameter("Font");
            if (parameter2 == null)
            {
                return "";
            }
            return parameter2.AsString();
        }
        /// <summary>
        /// Finds the first room containing the converted point. In it, it finds the first 3D name
        /// whose room 位置 value equals the node text with "3DNAME=" removed. It then copies
        /// modelText's font, when there is one, onto that 3D name and sets its size. Returns the
        /// exception message on failure.
        /// </summary>
        private string CreateRoomTag(TextNode item, ElementType textype, bool bCreateRoom, bool bCreate3DName,
    ModelText modelText, List<Room> roomList, List<RoomTag> roomTagList, List<ModelText> room3DNameList)
        {
            try
            {
                XYZ position = UtilKm.CoorTranslateImportConversion(this.m_linkdwgHelper.GetImportinstance(), item.Position);
                // Rooms are tested in list order and the first one containing the point is taken;
                // if that room has zero area, nothing is changed.
                Room room = roomList.Find(rm => rm.IsPointInRoom(position));

                if (room != null && room.Area > 0.0)
                {
                    ModelText modelText2 = room3DNameList.Find(r3d =>
                    {
                        XYZ xYZ2 = ((LocationPoint)r3d.Location).Point;
                        if (room.IsPointInRoom(xYZ2))
                        {
                            // Example: node text "3DNAME=A101" matches a model text inside a room
                            // whose 位置 value is "A101". A room without 位置 throws here, and the
                            // method returns the message.
                            string location = room.LookupParameter("位置").AsString();
                            string b = item.Text.Replace("3DNAME=", "");
                            if (location == b)
                            {
                                return true;
                            }
                        }
                        return false;
                    });
                    if (modelText2 != null)
                    {
                        if (modelText != null)
                        {
                            modelText2.LookupParameter("Font").Set(modelText.LookupParameter("Font").AsString());
                        }
                        (modelText2.LookupParameter("TextSize") ?? modelText2.LookupParameter("TextSize4Y3U")).Set(item.Height / 3.0);
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
