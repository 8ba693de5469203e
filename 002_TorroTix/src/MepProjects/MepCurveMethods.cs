/*
 * Extension helpers for joining, splitting and querying MEP curves and their connectors in a Revit
 * document. Connect turns a list of connectors into a union, transition or elbow fitting, and
 * GetNearestConnector finds the connector on the other side of a joint. BreakAt replaces part of a
 * curve with new curves and reconnects their neighbours through Connect, and ConnectTo picks among
 * these paths for two curves. Connect and ConnectTo start a transaction only when the document is
 * not already modifiable. When they are reached from inside ConnectTo, the BreakAt and Connect
 * calls all run in its one transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// Connector集合扩展方法
    /// </summary>
    internal static partial class MepCurveMethods
    {
        /// <summary>
        /// 链接Connector集合
        /// </summary>
        /// <param name="connectors"></param>
        /// <returns></returns>
        public static bool Connect(this List<Connector> connectors)
        {
            // Needs at least two connectors: an empty list throws here, before the try, while a
            // one-item list fails inside the try and returns false.
            Document doc = connectors[0].Owner.Document;
            // A transaction is opened here only when none is active. Inside a caller's transaction
            // the fittings are created in that transaction, and any rollback is left to the
            // caller.
            bool isTransaction = !doc.IsModifiable;
            using (Transaction t = new Transaction(doc, "连接Connect"))
            {
                if (isTransaction)
                    t.Start();
                try
                {
                    // With three or more connectors, 0 and 1 get a union and 1 and 2 get a
                    // transition; connectors past index 2 are not used.
                    if (connectors.Count > 2)
                    {
                        doc.Create.NewUnionFitting(connectors[0], connectors[1]);
                        doc.Create.NewTransitionFitting(connectors[1], connectors[2]);
                    }
                    else
                    {
                        // With two connectors, two family-instance owners get a union. When
                        // exactly one owner is a family instance, its connector is passed first to
                        // the elbow call. Two MEP curves get a union if either cannot modify its
                        // connectors, otherwise an elbow.
                        if (connectors[0].Owner is FamilyInstance && connectors[1].Owner is FamilyInstance)
                        {
                            doc.Create.NewUnionFitting(connectors[0], connectors[1]);
                        }
                        else if (connectors[0].Owner is FamilyInstance)
                        {
                            doc.Create.NewElbowFitting(connectors[0], connectors[1]);
                        }
                        else if (connectors[1].Owner is FamilyInstance)
                        {
                            doc.Create.NewElbowFitting(connectors[1], connectors[0]);
                        }
                        else if (!((MEPCurve)connectors[0].Owner).CanModifyConnectors ||
                             !((MEPCurve)connectors[1].Owner).CanModifyConnectors)
                            doc.Create.NewUnionFitting(connectors[0], connectors[1]);
                        else
                            doc.Create.NewElbowFitting(connectors[0], connectors[1]);
                    }
                    if (isTransaction)
                        t.Commit();
                    return true;
                }
                catch
                {
                    if (isTransaction)
                        t.RollBack();
                    return false;
                }
            }
        }
        /// <summary>
        /// 获取Connector
        /// </summary>
        /// <param name="mep"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static Connector GetConnector(this MEPCurve mep, XYZ pt)
        {
            // Returns the first connector whose origin is almost equal to pt, or null when none
            // matches; the FamilyInstance overload below does the same through MEPModel.
            foreach (Connector c in mep.ConnectorManager.Connectors)
            {
                if (c.Origin.IsAlmostEqualTo(pt))
                {
                    return c;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取Connector
        /// </summary>
        /// <param name="ins"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static Connector GetConnector(this FamilyInstance ins, XYZ pt)
        {
            foreach (Connector c in ins.MEPModel.ConnectorManager.Connectors)
            {
                if (c.Origin.IsAlmostEqualTo(pt))
                {
                    return c;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取Connector
        /// </summary>
        /// <returns></returns>
        public static Connector GetConnector(this FamilyInstance ins,Func<Connector,bool> func)
        {
            // Returns the first connector the predicate accepts, in connector-manager order, or
            // null.
            foreach (Connector c in ins.MEPModel.ConnectorManager.Connectors)
            {
                if (func(c))
                {
                    return c;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取Connector面法线
        /// </summary>
        /// <param name="co"></param>
        /// <returns></returns>
        public static XYZ GetNormal(this Connector co)
        {
            // The Z axis of the connector's coordinate system, which ConnectTo compares to see
            // whether two connectors face the same way.
            return co.CoordinateSystem.BasisZ;
        }
        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="co"></param>
        /// <returns></returns>
        public static bool DisConnect(this Connector co)
        {
            if (co.IsConnected)
            {
                // Only the first entry of AllRefs is disconnected; the result tells whether the
                // connector was connected beforehand.
                co.DisconnectFrom(co.AllRefs.Cast<Connector>().ToList()[0]);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取管线线段
        /// </summary>
        /// <param name="pipe"></param>
        /// <returns></returns>
        public static Line GetLine(this MEPCurve pipe)
        {
          // Null when the location curve is not a straight Line.
          return   (pipe.Location as LocationCurve).Curve as Line;
        }
        /// <summary>
        /// 获取与Connector相连的Connector
        /// </summary>
        /// <param name="co"></param>
        /// <returns></returns>
        private static Connector GetNearestConnector(this Connector co)
        {
            // Not a distance search: returns the first referenced connector owned by a different
            // element, that is the connector on the other side of the joint, or null when nothing
            // else is attached.
            foreach (Connector c in co.AllRefs)
            {
                if (c.Owner.Id.IntegerValue != co.Owner.Id.IntegerValue)
                    return c;
            }
            return null;
        }
        /// <summary>
        /// 在点位打断管线
        /// </summary>
        /// <param name="oldMep"></param>
        /// <param name="breakPt"></param>
        /// <returns></returns>
        public static List<Connector> BreakAt(this MEPCurve oldMep,XYZ breakPt)
        {
            // Flex ducts are left alone and give an empty list.
            if(oldMep is FlexDuct)
            {
                return new List<Connector>();
            }
            Document doc = oldMep.Document;
            Line l = oldMep.GetLocation().Curve as Line;
            // Tessellating a straight line yields its two endpoints, so pts[0] and pts[1] are the
            // start and end, and the curve is split into start-to-break and break-to-end. breakPt
            // must lie away from both ends, since CreateBound rejects a too-short segment.
            List<XYZ> pts = l.Tessellate().ToList();
            Line l1 = Line.CreateBound(pts[0],breakPt);
            Line l2 = Line.CreateBound(breakPt, pts[1]);
            List<MEPCurve> list =MepCurveMethods.DuplicateMEPCurves(doc, oldMep, oldMep.GetTypeId().IntegerValue, new List<Line>{ l1,l2});
            // c1 and c2 are the first end connectors of the first and second returned curves.
            Connector c1 = list[0].ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Owner.Id.IntegerValue!=oldMep.Id.IntegerValue).ToList()[0];
            Connector c2 = list[1].ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Owner.Id.IntegerValue != oldMep.Id.IntegerValue).ToList()[0];
            List<Connector> cs = new List<Connector>();
            // The end connectors oldMep still has after the duplication; whether any remain
            // decides which reconnection path runs below.
            List<Connector> cs0 = oldMep.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Owner.Id.IntegerValue == oldMep.Id.IntegerValue).ToList();
            //一线连两个
            if (list.Count ==0)
            {
                if (cs0.Count > 0)
                {
                    Connector c0 = cs0[0];
                    List<Connector> connectors = new List<Connector>();
                    connectors.Add(c0);
                    if(c0.IsConnectedTo(c0.GetNearestConnector()))
                    {
                        c0.GetNearestConnector().Origin = c0.Origin;
                        connectors.Add(c0.GetNearestConnector());
                    }
                    connectors.Connect();
                    cs.Add(c0);
                }
                else
                {
                    return new List<Connector>();
                }
                
            }else
            {
                if(cs0.Count>0)
                {
                    // c0 is passed to Connect together with c1's partner. The connector then
                    // attached to c0 is given c0's origin and passed to Connect with c2's partner,
                    // and c0 and that connector are returned.
                    Connector c0 = cs0[0];
                    List<Connector> connectors = new List<Connector>();
                    connectors.Add(c0);
                    connectors.Add(c1.GetNearestConnector());
                    connectors.Connect();
                    c0.GetNearestConnector().Origin = c0.Origin;
                     connectors = new List<Connector>();
                      connectors.Add(c0.GetNearestConnector());
                    connectors.Add(c2.GetNearestConnector());
                    connectors.Connect();
                    cs.Add(c0);
                    cs.Add(c0.GetNearestConnector());
                }
                else
                {
                    // With no end connectors left on oldMep, the partners of c1 and c2 are
                    // connected to each other and an empty list is returned.
                    List<Connector> connectors = new List<Connector>();
                    connectors.Add(c1.GetNearestConnector());
                    connectors.Add(c2.GetNearestConnector());
                    connectors.Connect();
                }
               
            }
           
            // The result holds zero, one or two connectors, depending on the path taken.
            return cs;
        }
        /// <summary>
        /// 在两点打断管线创建较短管线
        /// </summary>
        /// <param name="oldMep"></param>
        /// <param name="breakPt1"></param>
        /// <param name="breakPt2"></param>
        /// <returns></returns>
        public static List<Connector> BreakAt(this MEPCurve oldMep, XYZ breakPt1,XYZ breakPt2)
        {
            if (oldMep is FlexDuct)
            {
                return new List<Connector>();
            }
            Document doc = oldMep.Document;
            Line l = oldMep.GetLocation().Curve as Line;
            List<XYZ> pts = l.Tessellate().ToList();
            // The two ends and both break points are ordered by Z, and the new curve runs between
            // the two highest. Ends at Z 0 and 10 with breaks at Z 3 and 6 give a curve from Z 6
            // to 10. OrderBy is stable, so on a level pipe, where every Z is equal, the order
            // stays start, end, breakPt1, breakPt2 and the curve runs from breakPt1 to breakPt2.
            List<XYZ> list =new List<XYZ> { pts[0], pts[1], breakPt1, breakPt2,};
            list=list.OrderBy(p => p.Z).ToList();
           Line l1 = Line.CreateBound(list[2],list[3]);
            List<MEPCurve> list1 = MepCurveMethods.DuplicateMEPCurves(doc, oldMep, oldMep.GetTypeId().IntegerValue, new List<Line> { l1 });
            // c1 and c2 are the two end connectors of the single new curve, in connector-manager
            // order.
            Connector c1 = list1[0].ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Owner.Id.IntegerValue != oldMep.Id.IntegerValue).ToList()[0];
            Connector c2 = list1[0].ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Owner.Id.IntegerValue != oldMep.Id.IntegerValue).ToList()[1];
            List<Connector> cs = new List<Connector>();
            List<Connector> cs0 = oldMep.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Owner.Id.IntegerValue == oldMep.Id.IntegerValue).ToList();
            //一线连两个
            if (list1.Count == 0)
            {
                if (cs0.Count > 0)
                {
                    Connector c0 = cs0[0];
                    List<Connector> connectors = new List<Connector>();
                    connectors.Add(c0);
                    connectors.Add(c0.GetNearestConnector());
                    connectors.Connect();
                    cs.Add(c0);
                }
                else
                {
                    return new List<Connector>();
                }

            }
            else
            {
                // Reconnection follows the same steps as the single-point overload. c0 is joined
                // through c1's partner, then its new partner is moved onto c0 and joined through
                // c2's partner.
                if (cs0.Count > 0)
                {
                    Connector c0 = cs0[0];
                    List<Connector> connectors = new List<Connector>();
                    connectors.Add(c0);
                    connectors.Add(c1.GetNearestConnector());
                    connectors.Connect();
                    c0.GetNearestConnector().Origin = c0.Origin;
                    connectors = new List<Connector>();
                    connectors.Add(c0.GetNearestConnector());
                    connectors.Add(c2.GetNearestConnector());
                    connectors.Connect();
                    cs.Add(c0);
                    cs.Add(c0.GetNearestConnector());
                }
                else
                {
                    List<Connector> connectors = new List<Connector>();
                    connectors.Add(c1.GetNearestConnector());
                    connectors.Add(c2.GetNearestConnector());
                    connectors.Connect();
                }

            }

            return cs;
        }
        /// <summary>
        /// 链接管线
        /// </summary>
        /// <param name="mep1"></param>
        /// <param name="mep2"></param>
        /// <returns></returns>
        public static bool ConnectTo(this MEPCurve mep1, MEPCurve mep2)
        {
            Document doc = mep1.Document;
            bool isTransaction =!doc.IsModifiable;
            List<Connector> connectors = new List<Connector>();
            // From each curve the end connector with the lowest Z is taken. At least one must
            // qualify on each side, because this runs before the try.
            connectors.Add(mep1.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && !(c.Owner.Id.IntegerValue == mep2.Id.IntegerValue))
                .OrderBy(c => c.Origin.Z).ToList()[0]);
            connectors.Add(mep2.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && !(c.Owner.Id.IntegerValue == mep1.Id.IntegerValue))
                .OrderBy(c => c.Origin.Z).ToList()[0]);
            Line l1 = mep1.GetLine();
            Line l2 = mep2.GetLine();
            using (Transaction t=new Transaction(doc,"链接"))
            {
                // Owns a transaction only when none is active. The BreakAt, Connect and
                // DuplicateMEPCurves calls below then run inside it, and Connect sees the document
                // as modifiable and opens none of its own.
                if(isTransaction)
                 t.Start();
                try
                {
                    // A bound line reports its start point as Origin, so this branch handles two
                    // curves that start at the same point.
                    if(l1.Origin.IsAlmostEqualTo(l2.Origin))
                    {
                        if(l1.Direction.IsAlmostEqualTo(l2.Direction))
                        {
                            // Same start and same direction: mep1 takes the larger of the two
                            // diameters, so 0.5 and 0.75 give 0.75. It also takes the larger
                            // height when it has a height parameter.
                            Parameter dp10 = mep1.get_Parameter(BuiltInParameter.RBS_PIPE_HEIGHT_PARAM);
                            Parameter dp20 = mep2.get_Parameter(BuiltInParameter.RBS_PIPE_HEIGHT_PARAM);
                            Parameter dp1 = mep1.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                            Parameter dp2 = mep2.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                            dp1.Set(Math.Max(dp1.AsDouble(), dp2.AsDouble()));
                            if(dp10!=null)
                            dp10.Set(Math.Max(dp10.AsDouble(), dp20.AsDouble()));
                            // The partners of the two lowest connectors bound a temporary line.
                            // Where each original line crosses the plane of the active view,
                            // GetIntersectWithPlane gives a point, or null when the line is
                            // parallel to it, and each point found is passed to Add with the line
                            // list.
                            Connector c1 = connectors.OrderBy(c => c.Origin.Z).ToList()[0].GetNearestConnector();
                            Connector c2 = connectors.OrderBy(c => c.Origin.Z).ToList()[1].GetNearestConnector();
                            List<Line> lines = new List<Line>();
                            lines.Add(Line.CreateBound(c1.Origin, c2.Origin));
                            XYZ center1 = l1.GetIntersectWithPlane(doc.ActiveView.Origin,doc.ActiveView.ViewDirection);
                            XYZ center2 = l2.GetIntersectWithPlane(doc.ActiveView.Origin, doc.ActiveView.ViewDirection);
                            if (center1 != null)
                            {
                                MepCurveMethods.Add(lines, center1);
                            }
                            if (center2 != null)
                            {
                                MepCurveMethods.Add(lines, center2);
                            }
                            // Temporary copies of mep1 are made along these lines. The first two
                            // connectors of the first copy that mep1 does not own are joined to
                            // the chosen end connectors, and then every copy is deleted.
                            List<MEPCurve> newmeps = MepCurveMethods.DuplicateMEPCurves(doc, mep1, mep1.GetTypeId().IntegerValue, lines);
                            newmeps[0].ConnectorManager.Connectors.OfType<Connector>().Where(c =>c.Owner.Id.IntegerValue != mep1.Id.IntegerValue).ToList()[0].ConnectTo(connectors[0]);
                            newmeps[0].ConnectorManager.Connectors.OfType<Connector>().Where(c =>c.Owner.Id.IntegerValue != mep1.Id.IntegerValue).ToList()[1].ConnectTo(connectors[1]);
                             foreach (Element item in newmeps)
                             {
                                doc.Delete(item.Id);
                             }

                            // The list is reused to hold the originals. mep1 is broken at the
                            // higher end of the longer line, and l2 wins a tie, so lengths 3 and 5
                            // pick l2. mep2's second connector not owned by mep1 is then joined to
                            // the second connector BreakAt returns.
                            newmeps[0] = mep1;
                            newmeps[1] = mep2;
                            Line l3 = Math.Max(l1.ApproximateLength, l2.ApproximateLength) == l2.ApproximateLength ? l2 : l1;
                            XYZ ppt =l3.GetEndPoint(0).Z>l3.GetEndPoint(1).Z? l3.GetEndPoint(0): l3.GetEndPoint(1);
                           List< Connector> cs= newmeps[0].BreakAt(ppt);
                            newmeps[1].ConnectorManager.Connectors.OfType<Connector>().Where(c =>c.Owner.Id.IntegerValue!= mep1.Id.IntegerValue).ToList()[1].ConnectTo(cs[1]);


                            if (isTransaction)
                                t.Commit();  
                            return true;
                        }
                        // Same start, different direction: when the two chosen connectors face the
                        // same way, the plane through the higher connector, with that facing as
                        // its normal, is intersected with each line.
                        if (connectors[0].GetNormal().IsAlmostEqualTo(connectors[1].GetNormal()))
                        {
                            Line l = connectors[0].Origin.Z< connectors[1].Origin.Z? Line.CreateBound(connectors[0].Origin, connectors[1].Origin):Line.CreateBound(connectors[1].Origin, connectors[0].Origin);
                            XYZ center1 = l1.GetIntersectWithPlane(l.GetEndPoint(1), connectors[0].GetNormal());
                            XYZ center2 = l2.GetIntersectWithPlane(l.GetEndPoint(1), connectors[0].GetNormal());
                            // If either line is parallel to that plane, each curve is broken at
                            // its chosen connector's origin, that connector is joined to an end
                            // connector of the curve found by origin, and the work is committed.
                            if (center1 == null||center2 == null)
                            {
                                mep1.BreakAt(connectors[0].Origin);
                                connectors[0].ConnectTo(mep1.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Origin.IsAlmostEqualTo(connectors[0].Origin)).ToList()[0]);
                                mep2.BreakAt(connectors[1].Origin);
                                connectors[1].ConnectTo(mep2.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Origin.IsAlmostEqualTo(connectors[0].Origin)).ToList()[0]);
                                if (isTransaction)
                                    t.Commit();
                                return true;
                            }
                            // Otherwise both curves are broken at whichever intersection lies
                            // closer to its own connector. The end connectors at that point lead
                            // to their partners; if either partner is missing, false is returned
                            // and an owned transaction is left uncommitted.
                            XYZ cc= center1.DistanceTo(connectors[0].Origin) < center2.DistanceTo(connectors[1].Origin) ? center1 : center2;
                                mep1.BreakAt(cc);
                                mep2.BreakAt(cc);
                                List<Connector> cs1 = mep1.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Origin.IsAlmostEqualTo(cc)).ToList();
                                List<Connector> cs2 = mep2.ConnectorManager.Connectors.OfType<Connector>().Where(c => c.ConnectorType == ConnectorType.End && c.Origin.IsAlmostEqualTo(cc)).ToList();
                               
                                if ( cs1[0].GetNearestConnector() == null || cs2[0].GetNearestConnector() == null) { return false; }
                            Connector c1 = cs1[0].GetNearestConnector(), c2 = cs2[0].GetNearestConnector();
                                // The same two pairs are joined in both branches; only the order
                                // changes, and the longer line's connector is joined first.
                                if(l1.ApproximateLength > l2.ApproximateLength)
                                {
                                    connectors[0].ConnectTo(c1);
                                    c2.ConnectTo(connectors[1]);
                                }
                                else
                                {
                                connectors[1].ConnectTo(c2);
                                c1.ConnectTo(connectors[0]);
                                 }
                             }
                         // Reached only when the starts coincide; if the connectors face different
                         // ways nothing has been changed, and true is returned.
                         if (isTransaction)
                                t.Commit();
                            return true;
                        }
                    // Curves with different start points get a fitting from Connect between the
                    // two lowest end connectors, and an owned transaction is committed or rolled
                    // back on that result.
                    bool connected = connectors.Connect();
                    if (isTransaction)
                    {
                        if (connected)
                            t.Commit();
                        else
                            t.RollBack();
                    }
                    return connected;
                }
                catch (Exception)
                {
                    // Any exception, including a failed index or fitting call, rolls back an owned
                    // transaction and returns false.
                    if (isTransaction)
                        t.RollBack();
                    return false;
                   
                }
            }
        }
    }
}
