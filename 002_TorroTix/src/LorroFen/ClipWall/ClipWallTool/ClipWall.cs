/*
 * Splits a Revit wall into several walls that follow new location curves. A subclass supplies the
 * curves through CreateNewLocationCurves. Execute stores them in newLCList, and CreateNewWalls
 * then builds one wall per curve, copying the original's type, base level, flip state and top
 * settings. Execute deletes the original once more than one wall was made. The link state from
 * WallLinkWall is read in the constructor, in Execute and again in CreateNewWalls, and walls are
 * only built when it is MailWallOrNoLink. Execute creates and deletes elements, so it must run
 * inside an open Revit transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using LorroFen.ClipWall.SelectionFilter;
using PvLogiciels.dotNetProtector.Runtime;

namespace LorroFen.ClipWall.ClipWallTool
{
    /// <summary>
    /// Base for the cutting tools: the single abstract member decides where the cuts fall, and the
    /// wall building and deletion are shared.
    /// </summary>
    public abstract class ClipWall
    {
        /// <summary>
        /// Set by the constructor from the wall passed in; mydoc is always that wall's own
        /// Document.
        /// </summary>
        public Document mydoc = null;
        public Wall mywall = null;
        /// <summary>
        /// Holds the curves from the last Execute call. CreateNewWalls reads only this list, so it
        /// builds nothing if called before Execute has filled it.
        /// </summary>
        private List<Curve> newLCList = new List<Curve>();

        /// <summary>
        /// Returns the location curves for the new walls; null is allowed, and Execute treats it as
        /// no curves.
        /// </summary>
        public abstract List<Curve> CreateNewLocationCurves();
        
        public ClipWall(Wall wall) 
        {
            mywall = wall;
            mydoc = wall.Document;
            // For any other link state a message box asks for a normal, unlinked wall. The fields
            // are already assigned by then, so the object still exists, and CreateNewWalls builds
            // nothing while that state holds.
            if (WallLinkWall.WallIsLink(wall) != WallLinkWall.LinkState.MailWallOrNoLink)
            {
                MessageBox.Show("目标墙是主墙，请选择正常未关联的墙后再进行操作！");
                return;
            }
            
        }

        [Obfuscation(Feature = "{ 8F65432C-E3AF-4CE3-82A3-1006200BEB98 }")]
        public void Execute()
        {
            // The ?? turns the null that subclasses return for a non-straight location into an
            // empty list, so CreateNewWalls can read Count.
            newLCList = CreateNewLocationCurves() ?? new List<Curve>();
            List<Wall> jjwalls = CreateNewWalls();
            // Collects the walls tied to this one: for OtherWall the ids from GetLinkMailWallsId,
            // for MailWall those from GetLinkOtherWallsId. Ids that do not resolve to a Wall are
            // skipped, and other states leave relWalls empty.
            WallLinkWall.LinkState relType = WallLinkWall.WallIsLink(mywall);
            List<Wall> relWalls = new List<Wall>();
            if (relType == WallLinkWall.LinkState.OtherWall)
            {
                ICollection<ElementId> ids = WallLinkWall.GetLinkMailWallsId(mywall);
                foreach (ElementId id in ids)
                {
                    Wall mailWall = mydoc.GetElement(id) as Wall;
                    if (mailWall != null)
                    {
                        relWalls.Add(mailWall);
                    }
                }
            }
            else if(relType == WallLinkWall.LinkState.MailWall)
            {
                ICollection<ElementId> ids = WallLinkWall.GetLinkOtherWallsId(mywall);
                foreach (ElementId id in ids)
                {
                    Wall OtherWall = mydoc.GetElement(id) as Wall;
                    if (OtherWall != null)
                    {
                        relWalls.Add(OtherWall);
                    }
                }
            }
            // When CreateNewWalls returns zero or one wall, for example because the link state is
            // not MailWallOrNoLink, the original wall is kept.
            if(jjwalls.Count>1)
            {
                mydoc.Delete(this.mywall.Id);
            }
            
        }
        /// <summary>
        /// Builds one wall per entry of newLCList and returns them in that order; returns an empty
        /// list when newLCList is empty.
        /// </summary>
        [Obfuscation(Feature = "{ 2F730357-B9C2-41F7-B0F5-2B1F081AD98B }")]
        public List<Wall> CreateNewWalls()
        {
            List<Wall> rslList = new List<Wall>();
            WallLinkWall.LinkState linkType = WallLinkWall.WallIsLink(mywall);
            int n = this.newLCList.Count;
            // Walls are only built in the MailWallOrNoLink state, the same state the constructor
            // asks for.
            if (linkType == WallLinkWall.LinkState.MailWallOrNoLink)
            {
                for (int i = 0; i < n; i++)
                {
                    // The base level and the top constraint are read again for each curve. upWall
                    // is null unless the top constraint element is a wall.
                    ElementId leftId = mywall.LookupParameter("底部限制条件").AsElementId();
                    Wall upWall = mywall.Document.GetElement(mywall.LookupParameter("顶部约束").AsElementId()) as Wall;

                    double upOffset = mywall.LookupParameter("顶部偏移").AsDouble();
                    // topExten is the unconnected height plus the base offset in internal feet,
                    // e.g. 10 and 0.5 give 10.5.
                    double topExten = mywall.LookupParameter("无连接高度").AsDouble() + mywall.LookupParameter("底部偏移").AsDouble();
                    // When GroupUtils.GetGroupMembers returns a list, only its first id is
                    // checked. If that element is a Group whose GroupType name contains "Mail",
                    // the top settings are recalculated below.
                    IList<ElementId> imembers = GroupUtils.GetGroupMembers(mydoc, mywall);
                    if (imembers != null)
                    {
                        Element group=mydoc.GetElement(imembers[0]);
                        if(mydoc.GetElement(group.GetTypeId()) is GroupType)
                        {
                            if(group is Group)
                            {

                                if(mydoc.GetElement(group.GetTypeId()).Name.Contains("Mail"))
                                {
                                    if (upWall != null)
                                    {
                                        // Adds the difference of absolute values to the wall's own
                                        // top offset: own -2 and upWall 3 give -2 + (3 - 2) = -1.
                                        // Without a wall as top constraint, upOffset stays as
                                        // read.
                                        upOffset = mywall.LookupParameter("顶部偏移").AsDouble()+(Math.Abs(upWall.LookupParameter("顶部偏移").AsDouble()) - Math.Abs(upOffset));
                                    }
                                    // In that group case no top extension is added.
                                    topExten = 0;
                                }
                                
                            }
                        }
                        
                    }
                    // Each piece keeps the original's type and base level, gets base offset 0, is
                    // not flipped at creation and is created as structural; the height argument is
                    // the wall type's width.
                    Wall newWall = Wall.Create(mydoc, this.newLCList[i], mywall.GetTypeId(), mywall.Document.GetElement(leftId).Id, mywall.WallType.Width, 0, false, true);

                    WallExtensionUtils.AddTopExtension(newWall, this.mydoc, mydoc.GetElement(mywall.LookupParameter("顶部约束").AsElementId()), topExten);
                    LocationCurve lc = newWall.Location as LocationCurve;

                    // Copy the original's flip state onto the new wall.
                    if (newWall.Flipped != mywall.Flipped)
                    {
                        newWall.Flip();
                    }

                    // If the new curve runs against the original's Orientation, the wall is moved
                    // by its own start-to-end vector and flipped again. Example: curve
                    // (0,0,0)-(4,0,0) with Orientation (-1,0,0) gives 4 * -1 = -4 < 0, so it moves
                    // by (4,0,0).
                    if ((lc.Curve.GetEndPoint(1) - lc.Curve.GetEndPoint(0)).DotProduct(mywall.Orientation) < 0)
                    {
                        newWall.Location.Move(lc.Curve.GetEndPoint(1) - lc.Curve.GetEndPoint(0));
                        newWall.Flip();
                    }

                    // The top offset is written last, after creation, extension and flips, as read
                    // or as recalculated for a "Mail" group.
                    newWall.LookupParameter("顶部偏移").Set(upOffset);

                    // FindInserts(true, false, false, false) lists the inserts hosted by the new
                    // wall, including rectangular openings, but not shadows, embedded walls or
                    // shared embedded inserts.
                    IList<ElementId> openningIds = newWall.FindInserts(true, false, false, false);
                    foreach (ElementId id in openningIds)
                    {
                        Opening opening = mydoc.GetElement(id) as Opening;
                        if (opening != null)
                        {
                            // Only Opening elements that are not rectangle-bounded are looked at.
                            // For those, offset is derived only when the original's top constraint
                            // is a ReferencePlane.
                            if (!opening.IsRectBounder)
                            {
                                XYZ dir = mywall.Orientation;
                                bool flag = false;
                                double offset = 0.0;
                                Element e = mydoc.GetElement(mywall.LookupParameter("顶部约束").AsElementId());
                                if (e is ReferencePlane)
                                {
                                    flag = true;
                                    // pp is the plane's bubble-to-free-end direction flattened to
                                    // z = 0 and normalized, e.g. (3,4,5) becomes (0.6,0.8,0).
                                    XYZ pp = (e as ReferencePlane).FreeEnd - (e as ReferencePlane).BubbleEnd;
                                    pp = new XYZ(pp.X, pp.Y, 0.0);
                                    pp = pp.Normalize();
                                    // Scales the height above the base (unconnected height plus
                                    // base offset) by the absolute Y component of Orientation ×
                                    // pp.
                                    offset = (mywall.LookupParameter("无连接高度").AsDouble() + mywall.LookupParameter("底部偏移").AsDouble()) * Math.Abs(dir.Normalize().CrossProduct(pp).Y);
                                }
                            }
                        }
                    }

                    rslList.Add(newWall);
                }
            }
            return rslList;
        }
    }
}
