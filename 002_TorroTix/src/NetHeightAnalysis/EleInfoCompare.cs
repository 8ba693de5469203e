/*
 * Holds the per-element data shared by the analysis, grid, marking and screenshot code.
 * EleInfoCompare treats two EleInfo values as equal when their elements have the same name.
 * EleInfo carries the element, the transform for its bounding box, its heights, its grid label
 * and, after screenshots, the two picture paths. GridInfo describes one Revit grid either as a
 * straight line with direction and angle text or as an arc with its centre.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using NetHeightAnalysis;
using CalreRen.ActiveDirectory.DAO;

namespace NetHeightAnalysis
{
    public class EleInfoCompare : IEqualityComparer<EleInfo>//用于判断Dictionary的Key是否相等
    {

        /// <summary>
        /// Both entries must have a non-null Ele; the name comparison is ordinal and
        /// case-sensitive, so two distinct elements both named "Floor 1" count as one.
        /// </summary>
        public bool Equals(EleInfo x, EleInfo y)
        {
            // 比较对象中元素名称相等时返回相等
            return x.Ele.Name.Equals(y.Ele.Name);
        }

        public int GetHashCode(EleInfo obj)
        {
            // Hashes the same name Equals compares, so equal entries always share a hash code.
            return obj.Ele.Name.GetHashCode();
        }
    }

    public class EleInfo
    {
        public EleInfo(Element Ele,Transform eleTransform, double EleHeight,double MoveHeight,string EleGrid)
        {
            this.Ele = Ele;
            this.EleTransform = eleTransform;
            this.EleHeight = EleHeight;
            this.MoveHeight = MoveHeight;
            this.EleGrid = EleGrid;
        }

        /// <summary>
        /// Leaves every property null or zero for the caller to set.
        /// </summary>
        public EleInfo()
        {
        }

        /// <summary>
        /// The main constructor does not set these three.
        /// </summary>
        public ElementId Id { get; set; }
        public string Name { get; set; }
        public int CateId { get; set; }

        public Element Ele { get; set; }

        /// <summary>
        /// Maps the element's bounding box corners in BLLHeightScreenShoot.GetUnionBox.
        /// </summary>
        public Transform EleTransform { get; set; }
        public double EleHeight { get; set; }//该元素建造高度（相对于topography）
        public double MoveHeight { get; set; }//移动高度（相对于Level）
        public string EleGrid { get; set; }//元素在哪一个轴网

        /// <summary>
        /// Both paths are set by BLLHeightScreenShoot.ScreenShoot and read when the Word report is
        /// written.
        /// </summary>
        public string SectionPicturePath { get; set; }//截面图地址
        public string PlanePicturePath { get; set; }//平面图地址

    }

    public class GridInfo
    {
        /// <summary>
        /// A straight grid: the arc fields stay null, while the arc constructor below leaves the
        /// line, direction and angle fields null, so a caller can tell the two kinds apart by which
        /// fields are set.
        /// </summary>
        public GridInfo(Autodesk.Revit.DB.Grid grid,Line gridLine,XYZ direction, string angleStr)
        {
            this.grid = grid;
            this.gridLine = gridLine;
            this.direction = direction;
            this.angleStr = angleStr;
        }

        public GridInfo(Autodesk.Revit.DB.Grid grid, Arc gridArc, XYZ center,string centerStr)
        {
            this.grid = grid;
            this.gridArc = gridArc;
            this.center = center;
            this.centerStr = centerStr;
        }

        public Autodesk.Revit.DB.Grid grid { get; set; }
        public Autodesk.Revit.DB.Line gridLine { get; set; }
        public Autodesk.Revit.DB.XYZ direction { get; set; }
        public string angleStr { get; set; }

        public Autodesk.Revit.DB.Arc gridArc { get; set; }//有的轴网是弧
        public Autodesk.Revit.DB.XYZ center { get; set; }
        public string centerStr { get; set; }
    }
}
