/*
 * Reads the text entities on one layer of a linked DWG and uses them to place room tags.
 * CreateModel exports the layer's TEXT entities to an XML file and converts each row into a
 * TextNode in model coordinates. It sorts the nodes by distance to the pick point and thins out
 * clusters. For each remaining node it calls CreateTextOrRoomTag, which tags the room containing
 * the point. CreateModel sets the shared document field before any tagging runs, and reports
 * problems through its out string instead of throwing from the tagging stage.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using MellaLia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace MellaLia
{
     /// <summary>
     /// Plain data holder, one per exported XML row, with Position already moved into model
     /// coordinates.
     /// </summary>
     public class TextNode
    {
        // 文字内容
        public string Text;

        // 坐标位置
        public XYZ Position;

        // 文字角度,弧度
        public double Angle;
    }

    public class TextModel
    {
        /// <summary>
        /// Set by CreateModel and then read by CreateTextOrRoomTag, so the latter only works after
        /// CreateModel has started.
        /// </summary>
        private Document m_doc;

        private LinkedDwgHelper m_linkdwgHelper;

        // TextNode 列表
        private List<TextNode> m_textNodeList;

        //标注文字
        private List<TextNode> m_textBHNodeList;

        /// <summary>
        /// Does nothing; every field is filled by CreateModel.
        /// </summary>
        public TextModel()
        {

        }

        /// <summary>
        /// 根据链接图纸图层中的文字生成房间标记
        /// </summary>
        public void CreateModel(UIApplication uiApp, ImportInstance importInstance, string layerName, XYZ pickPoint, out string strRet)
        {
            // Empty means success; ExportTable below also writes into this out value, and the
            // catch and no-type branches overwrite it with a message.
            strRet = "";
           m_doc = uiApp.ActiveUIDocument.Document;
           m_linkdwgHelper = new LinkedDwgHelper(uiApp, importInstance);

            string typename="";
          
            m_textNodeList = new List<TextNode> { };
          
                m_linkdwgHelper.UnSelectAll();
                m_linkdwgHelper.SelectLayer(layerName);

                // The XML export is written next to the DWG, at the DWG path with ".xml" appended,
                // and then read back.
                string strpath = m_linkdwgHelper.GetDWGFile_Path() + ".xml";

                // 304.8 mm per foot divided by the drawing scale. With scale 1, unit is 304.8, so
                // a coordinate of 3048 becomes 10 feet. With scale 2, unit is 152.4 and the same
                // coordinate becomes 20 feet.
                double unit = 304.8 / m_linkdwgHelper.GetDWGFile_Scale();

                // The requested column names are exactly the child element names read from each
                // XML row below.
                CGLSReaderWrap.ExportTable(m_linkdwgHelper.GetDWGFile_Path(), null, strpath, null, out strRet,
                    "TEXT", 5000, "COORD_X,COORD_Y,COORD_Z,ROTATION,TEXT_STRING");

                XDocument doc = XDocument.Load(strpath);
                TextNode item;
                foreach (var sub in doc.Root.Elements())
                {
                    item = new TextNode();

                    item.Text = sub.Element("TEXT_STRING").Value;
                    // This parsing is outside the try block, so a missing element or unparsable
                    // number throws out of CreateModel instead of setting strRet.
                    double pos_x = double.Parse(sub.Element("COORD_X").Value);
                    double pos_y = double.Parse(sub.Element("COORD_Y").Value);
                    double pos_z = double.Parse(sub.Element("COORD_Z").Value);
                    item.Angle = double.Parse(sub.Element("ROTATION").Value);

                    // 文字内容中的 图纸空间转换为 相对坐标空间; the drawing's placement then puts it in the model
                    item.Position = importInstance.GetTransform().OfPoint(new XYZ(pos_x / unit, pos_y / unit, pos_z / unit));

                    m_textNodeList.Add(item);
                }

                try
                {
                    FilteredElementCollector collector_type =
                    new FilteredElementCollector(m_doc).OfClass(typeof(RoomTagType));
                    // Without any room tag type loaded, the method stops here with a message and
                    // creates no tags.
                    Element firstele=collector_type.FirstElement();
                    if(firstele==null)
                    {
                        strRet = "没有获取到房间编码类型，请从族库载入一个编码类型！";
                        return;
                    }
                    typename = firstele.Name;
                    // Looks the type up again by the first element's name, so it resolves to the
                    // first type carrying that name.
                    ElementType textype = collector_type.Cast<ElementType>().FirstOrDefault<ElementType>(i => i.Name == typename);

                    // Nearest text to the pick point comes first.
                    m_textNodeList = m_textNodeList.OrderBy(ee => ee.Position.DistanceTo(pickPoint)).ToList();
                    var roomlist = new FilteredElementCollector(m_doc)
                        .OfCategory(BuiltInCategory.OST_Rooms)
                        .WhereElementIsNotElementType();
                    var roomTagList = new FilteredElementCollector(m_doc)
                        .OfCategory(BuiltInCategory.OST_RoomTags)
                        .WhereElementIsNotElementType();

                    // 创建 TextNote

                    uiApp.ActiveUIDocument.Document.Regenerate();
                    // The model is regenerated before tagging so room geometry used by
                    // IsPointInRoom is current.
                    uiApp.ActiveUIDocument.Document.RegenerateLoadedLinks(new ElementId(BuiltInCategory.OST_Levels), false);
                    TextNode pttem = null;
                    // Texts closer than 150 mm (150/304.8 feet) to the last text used are skipped,
                    // so a cluster yields one tag.
                    foreach (var item1 in m_textNodeList)
                    {
                        // 150/304.8 is about 0.49 ft. Texts at x = 0, 0.3 and 0.6 ft are handled
                        // like this: the first is used; the second is skipped (0.3 from the
                        // first); the third is used (0.6 from the first, which is still the last
                        // one used).
                        if (pttem != null && item1.Position.DistanceTo(pttem.Position)<150/304.8)
                        {
                            continue;
                        }
                        pttem = item1;
                        // bCreateRoom is true, so only the room-tag branch runs, and bRoomName
                        // false gives a default-type tag; the returned string is ignored.
                        CreateTextOrRoomTag(item1, textype, false, true, roomlist.Cast<Room>().ToList(), roomTagList.Cast<RoomTag>().ToList());
                    }

                }
                catch (Exception e1)
                {
                    // Any failure during tagging ends the loop, and the remaining texts are not
                    // processed.
                    strRet = "房间编码监测发生异常，请查看是否存在异常或从族库定义了相关的类型！";
                    return;
                }
        }

        /// <summary>
        /// Returns null on every non-exceptional path and a message string only when an exception
        /// is caught.
        /// </summary>
        private string CreateTextOrRoomTag(TextNode item,
            ElementType textype, 
            bool bRoomName ,
            bool bCreateRoom ,
            List<Room> roomList,
            List<RoomTag> roomTagList)
        {
           
 
            try
            {
                // The tag point keeps only X and Y; the text's Z is dropped.
                var uv = new UV(item.Position.X, item.Position.Y);
                // 创建文字对象
                if (bCreateRoom)
                {
                    XYZ position = item.Position;

                    // Uses the first room that contains the point; if none does, nothing is
                    // created and null is returned.
                    Room room = roomList.FirstOrDefault(rm => rm.IsPointInRoom(position));
                    if (room != null)
                    {
                        if(bRoomName==false)
                        {                         
                            RoomTag roomTag = m_doc.Create.NewRoomTag(new LinkElementId(room.Id), uv, null);
                            return null; 
                        }
                      
                        // With bRoomName true, the tag is switched to the given type whenever its
                        // name differs.
                        RoomTag roomtag = m_doc.Create.NewRoomTag(new LinkElementId(room.Id), uv, null);
                        if (textype != null)
                        {
                            if (roomtag.Name != textype.Name)
                            {
                                roomtag.ChangeTypeId(textype.Id);                              
                            }
                        }
                        // roomTagList was gathered before this tag was created, so the search
                        // finds a tag that existed earlier for the same room.
                        var tag = roomTagList.FirstOrDefault(rr => rr.Room != null && rr.Room.Id.Equals(room.Id));
                        if (tag != null)
                        {
                            XYZ ptroomTag = tag.TagHeadPosition;
                            m_doc.Regenerate();
                            // The move vector is the text position minus the old tag head, in XY
                            // only. Old head (10, 5) and text (12, 4) give a move of (2, -1).
                            ElementTransformUtils.MoveElement(m_doc, roomtag.Id, new XYZ(-(ptroomTag.X - position.X), -(ptroomTag.Y - position.Y), 0));
                        }
                        m_doc.Regenerate();
                    }
                    return null;
                }

                float TextSize = 3.0f;

                // Places the text at the node position in the active view, using size 3.0 and the
                // document's default text note type.
                var textNote = TextNote.Create(m_doc, m_doc.ActiveView.Id, item.Position, TextSize, item.Text, new TextNoteOptions
                {
                    TypeId = m_doc.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType),
                });

                return null;
            }
            catch (Exception exception)
            {
                // Exceptions are turned into a returned message instead of propagating.
                return "Fail to create text note" + exception.Message;
            }

        }
    }
}
