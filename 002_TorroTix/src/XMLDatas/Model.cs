/*
 * Root object of the XML export: each List property becomes a child element holding one item
 * element per entry, and SourceFile, Version and status become attributes of the root.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;


namespace XMLDatas
{
    /// <summary>
    /// XML数据导出类
    /// </summary>
    public class Model
    {
        #region XML文件格式

        /// <summary>
        /// A property left null is left out of the output.
        /// </summary>
        public InsertPoint InsertPoint { get; set; }

        public List<WallType> WallTypes { get; set; }

        public List<Wall> Walls { get; set; }

        public List<ColumnType> ColumnTypes { get; set; }

        public List<Column> Columns { get; set; }

        /// <summary>
        /// BoundingTypes and Boundings reuse ColumnType and Column, so they carry the same
        /// attribute set.
        /// </summary>
        public List<ColumnType> BoundingTypes { get; set; }

        public List<Column> Boundings { get; set; }

        public List<OpeningType> OpeningTypes { get; set; }

        public List<Opening> Openings { get; set; }

        public List<Grid> Grids { get; set; }

        public List<RoomName> Rooms { get; set; }

        /// <summary>
        /// ClosedArea has no XmlAttribute, so it is written as a child element.
        /// </summary>
        public string ClosedArea { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string SourceFile { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Version { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string status { get; set; }

        #endregion
    }
}
