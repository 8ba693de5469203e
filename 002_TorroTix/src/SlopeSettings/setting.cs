/*
 * Lets the user pick a pipe and then either moves it up or down so one end reaches a level-based
 * height, or redraws it with a percentage slope. Function holds the option flags given to its
 * constructor. pipeSlope picks the pipe through DateFilter, computes new end points from the pick
 * side, the up flag and the form's drop, and then uses getAllConnectPipes and FindRefConnector to
 * collect connected elements with integer counters. Each edit runs in a Transaction whose failures
 * go through MyPreProcessor3. uidoc and doc must be set before pipeSlope runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;

namespace SlopeSettings
{
    /// <summary>
    /// Selection filter for PickObject: it accepts every element except those whose category name
    /// is exactly "管件", and it accepts every reference.
    /// </summary>
    class DateFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (elem.Category.Name != "管件")
                return true;
            else
                return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }

    /// <summary>
    /// Holds the user's adjustment options and the counters that are filled while connected
    /// elements are traversed. pipeSlope checks withPipeLevel first, so withuserDefinedSlope only
    /// takes effect when withPipeLevel is false.
    /// </summary>
    public class Function
    {
        bool up;
        bool down;
        bool withPipeLevel;
        bool userDifinedLevel;
        bool userprojectLevel;
        double textLevelNumber;
        double projectLevel;
        bool withuniformSlope;
        bool withuserDefinedSlope;
        double textSlopeNumber;
        public List<Tuple<string, string>> Dates;
        /// <summary>
        /// pipeCount counts entries of the connection dictionary with a non-zero counter, and
        /// fainCount counts those with zero. Both are set only in the constructor, so they keep
        /// adding up across pipeSlope calls on the same instance.
        /// </summary>
        public int pipeCount;
        public int fainCount;
        /// <summary>
        /// Records elements found by getAllConnectPipes that are not straight-line curves, plus
        /// other non-pipe owners. Each element is stored with 0 when it is first seen and gains 1
        /// for each repeat. Matching is by element Id, because the Element objects themselves may
        /// differ.
        /// </summary>
        public Dictionary<Element, int> pipeCountDic;
        public int pipeConSize;
        public int fainConSize;

        /// <summary>
        /// Assigned only in the downward, far-pick cases of pipeSlope.
        /// </summary>
        XYZ newEnd;
        XYZ newStart;

        /// <summary>
        /// Must be assigned before pipeSlope is called: uidoc is used for picking and doc for
        /// element lookup and transactions.
        /// </summary>
        public UIDocument uidoc { get; set; }
        public Document doc { get; set; }

        /// <summary>
        /// The parameter order differs from the field order: plevel goes to projectLevel, upLevel
        /// to userprojectLevel, wpLevel to withPipeLevel and udLevel to userDifinedLevel. All
        /// counters start at zero and pipeCountDic starts empty.
        /// </summary>
        public Function(bool cUp, bool cDown, double plevel, bool upLevel, bool wpLevel, bool udLevel, double tNumber, bool wuSlope, bool wdSlope, double tsNumber, List<Tuple<string, string>> pipeDates)
        {
            this.up = cUp;
            this.down = cDown;
            this.withPipeLevel = wpLevel;
            this.userDifinedLevel = udLevel;
            this.userprojectLevel = upLevel;
            this.textLevelNumber = tNumber;
            this.projectLevel = plevel;
            this.withuniformSlope = wuSlope;
            this.withuserDefinedSlope = wdSlope;
            this.textSlopeNumber = tsNumber;
            this.Dates = pipeDates;
            this.pipeCount = 0;
            this.fainCount = 0;
            this.pipeConSize = 0;
            this.fainConSize = 0;
            this.pipeCountDic = new Dictionary<Element, int>();
        }

        /// <summary>
        /// 管道坡度调整
        /// </summary>
        /// <param name="form">窗体数据</param>
        public void pipeSlope(slopeAjustment form)
        {
            // Any exception after the pick that is not caught by an inner handler ends here, and
            // only its stack trace is shown in a dialog.
            try
            {
                Reference reference;

                XYZ pickPoint;
                MEPCurve pickElement = null;
                // PickObject throws when the user cancels the pick, and this catch then leaves the
                // method without changing anything.
                try
                {
                    DateFilter pipeSlopeFilter = new DateFilter();
                    reference = uidoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, pipeSlopeFilter, "请选择目标管道");
                    pickPoint = reference.GlobalPoint;
                    pickElement = doc.GetElement(reference.ElementId) as MEPCurve;
                }
                catch(Exception e)
                {
                    return;
                }

                Pipe pipe = pickElement as Pipe;
                //根据坡度和高程偏差确定管道高度
                LocationCurve lc = pipe.Location as LocationCurve;
                // The normalized parameter 0.5 is the curve's midpoint. A pick within 0.25 ft
                // (76.2 mm) of it selects the start point; any other pick selects the end.
                double distance = lc.Curve.Evaluate(0.5, true).DistanceTo(pickPoint);
                XYZ xYZ1 = distance < 0.25 ? lc.Curve.GetEndPoint(0) : lc.Curve.GetEndPoint(1);
                // drop is added to or subtracted from Z without conversion, so it is taken in
                // Revit's internal length unit, feet.
                double drop = Convert.ToDouble(form.drop);

                Dictionary<Element, int> pipeDic = new Dictionary<Element, int>();
                Line realLine = lc.Curve as Line;
                XYZ start = new XYZ();
                XYZ end = new XYZ();
                XYZ newXyz1 = new XYZ();
                //先保证管道走向的方向不变
                //判断倾斜方向
                if (up)
                {
                    if (xYZ1.DistanceTo(realLine.Origin) < 0.5)
                    {
                        if (realLine.Origin.X < realLine.GetEndPoint(1).X)
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z + drop);
                        }
                        else if (realLine.Origin.X > realLine.GetEndPoint(1).X)
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z - drop);
                        }
                        else if (realLine.Origin.Y < realLine.GetEndPoint(1).Y)
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z + drop);
                        }
                        else
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z - drop);
                        }
                        // Only the end's XY is kept. Its Z is replaced so that start and end share
                        // the shifted height.
                        XYZ xy1 = new XYZ(realLine.GetEndPoint(1).X, realLine.GetEndPoint(1).Y, newXyz1.Z);
                        start = newXyz1;
                        end = xy1;
                    }
                    else
                    {
                        XYZ xyzEnd = realLine.GetEndPoint(1);
                        if (realLine.GetEndPoint(0).Z > realLine.GetEndPoint(1).Z)
                        {
                            LocationCurve locationCurve = pipe.Location as LocationCurve;
                            realLine = locationCurve.Curve as Line;

                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z + drop);

                            start = newXyz1;
                            end = xyzEnd;
                        }
                        else
                        {
                            LocationCurve locationCurve = pipe.Location as LocationCurve;
                            realLine = locationCurve.Curve as Line;
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z - drop);
                            start = newXyz1;
                            end = xyzEnd;
                        }
                    }
                }
                else
                {
                    if (xYZ1.DistanceTo(realLine.Origin) < 0.5)
                    {
                        if (realLine.Origin.X < realLine.GetEndPoint(1).X)
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z - drop);
                        }
                        else if (realLine.Origin.X > realLine.GetEndPoint(1).X)
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z + drop);
                        }
                        else if (realLine.Origin.Y < realLine.GetEndPoint(1).Y)
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z - drop);
                        }
                        else
                        {
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z + drop);
                        }
                        XYZ xy1 = new XYZ(realLine.GetEndPoint(1).X, realLine.GetEndPoint(1).Y, newXyz1.Z);
                        start = newXyz1;
                        end = xy1;
                    }
                    else
                    {
                        XYZ xyzEnd = realLine.GetEndPoint(1);
                        // Example: start Z 12, end Z 10, drop 1 gives a new start Z of 11 while
                        // the end stays at 10.
                        if (realLine.GetEndPoint(0).Z > realLine.GetEndPoint(1).Z)
                        {
                            LocationCurve locationCurve = pipe.Location as LocationCurve;
                            realLine = locationCurve.Curve as Line;


                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z - drop);
                            end = xyzEnd;
                            newEnd = xyzEnd;
                            newStart = newXyz1;
                            start = newXyz1;
                        }
                        else
                        {
                            LocationCurve locationCurve = pipe.Location as LocationCurve;
                            realLine = locationCurve.Curve as Line;
                            newXyz1 = new XYZ(realLine.Origin.X, realLine.Origin.Y, realLine.Origin.Z + drop);

                            start = new XYZ(newXyz1.X, newXyz1.Y, newXyz1.Z);
                            end = new XYZ(xyzEnd.X, xyzEnd.Y, xyzEnd.Z);
                            newEnd = xyzEnd;
                            newStart = newXyz1;
                        }
                    }
                }


                //管道是否连接到其他管道
                getAllConnectPipes(pipe, pickPoint, ref pipeDic);
                //如果勾选了【重置所选管道到指定高度】
                if (withPipeLevel)
                {
                    Level parameterId = null;
                    //获取最低水平面的标高
                    if (pipeDic.Count == 0)
                    {
                        if (userDifinedLevel)
                        {
                            parameterId = doc.GetElement(pipe.ReferenceLevel.Id) as Level;
                        }
                        else
                        {
                            parameterId = doc.ActiveView.GenLevel;
                        }
                    }
                    else
                    {
                        // Takes the first dictionary entry whose counter equals the largest
                        // counter. Example: {A:0, B:2, C:2} gives B. Max is evaluated again for
                        // every entry.
                        Element element = (from ele in pipeDic
                                           where ele.Value == pipeDic.Max((KeyValuePair<Element, int> n) => n.Value)
                                           select ele.Key).ToList()[0];
                        // A "管件" element supplies the level named by its LevelId, and any other
                        // element supplies its ReferenceLevel as an MEPCurve.
                        parameterId = ((!element.Category.Name.Equals("管件")) ? (element as MEPCurve).ReferenceLevel : doc.GetElement(element.LevelId) as Level);
                    }
                    // userprojectLevel overrides both choices above with the picked pipe's
                    // reference level.
                    if (userprojectLevel)
                    {
                        parameterId = doc.GetElement(pipe.ReferenceLevel.Id) as Level;
                    }
                    //从标高构造XYZ对象
                    double num = Convert.ToDouble(textLevelNumber) / 304.8;
                    // textLevelNumber is in millimetres and becomes feet (÷304.8). The target Z is
                    // projectLevel plus that offset when the level lies at or below projectLevel,
                    // otherwise projectLevel minus it. E.g. 3000 mm gives 9.843 ft.
                    XYZ p = parameterId.ProjectElevation <= projectLevel ? new XYZ(0.0, 0.0, projectLevel + num) : new XYZ(0.0, 0.0, projectLevel - num);
                    parameterId = null;
                    // Counts the collected neighbours by counter: non-zero goes to pipeCount, zero
                    // goes to fainCount.
                    foreach (KeyValuePair<Element, int> keyValuePair in pipeDic)
                    {
                        if (keyValuePair.Value != 0)
                        {
                            pipeCount++;
                        }
                        else
                        {
                            fainCount++;
                        }
                    }

                    // MyPreProcessor3 decides commit or rollback whenever failures are posted.
                    // SetClearAfterRollback(true) discards the pending failures once a rollback
                    // happens.
                    Transaction transaction = new Transaction(doc, "调整管道坡度");
                    var failOpt = transaction.GetFailureHandlingOptions();
                    MyPreProcessor3 mp = new MyPreProcessor3();
                    failOpt.SetFailuresPreprocessor(mp);
                    failOpt.SetClearAfterRollback(true);
                    transaction.SetFailureHandlingOptions(failOpt);
                    try
                    {

                        transaction.Start();
                        //调整目标管道
                        //根据勾选来确定调整的方向
                        XYZ offset = down ? new XYZ(0.0, 0.0, p.Z - end.Z) : new XYZ(0.0, 0.0, p.Z - start.Z);
                        // Assigning the curve moves the pipe and needs the open transaction. start
                        // and end are the computed points from above, so the drop shift and the
                        // offset are applied together.
                        lc.Curve = Line.CreateBound(start + offset, end + offset);
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Rolling back undoes the curve change, and the full exception text is
                        // then shown.
                        transaction.RollBack();
                        TaskDialog.Show("Error", ex.ToString());
                    }
                }
                else if (withuserDefinedSlope)
                {
                    Transaction transaction = new Transaction(this.doc, "调整管道坡度");
                    var failOpt = transaction.GetFailureHandlingOptions();
                    MyPreProcessor3 mp = new MyPreProcessor3();
                    failOpt.SetFailuresPreprocessor(mp);
                    failOpt.SetClearAfterRollback(true);
                    transaction.SetFailureHandlingOptions(failOpt);
                    try
                    {
                        transaction.Start();
                        //修改目标管道
                        double slope = Convert.ToDouble(textSlopeNumber) / 100.0;
                        double rise = start.DistanceTo(new XYZ(end.X, end.Y, start.Z)) * slope;
                        lc.Curve = Line.CreateBound(start, new XYZ(end.X, end.Y, up ? start.Z + rise : start.Z - rise));
                        transaction.Commit();
                        TaskDialog.Show("完成", "Success");
                    }
                    catch (Exception ex2)
                    {
                        transaction.RollBack();
                        TaskDialog.Show("Error", ex2.ToString());
                    }
                }



            }
            catch (Exception ex3)
            {
                TaskDialog.Show("Error", ex3.StackTrace);
            }
        }


        /// <summary>
        /// 递归找到以e为开头与他连接并且坡度相同的所有管道
        /// </summary>
        /// <param name="e">目标管道</param>
        /// <param name="selPoint">选取点</param>
        /// <param name="connectElements">连接列表</param>
        /// <returns></returns>
        public bool getAllConnectPipes(Element e, XYZ selPoint, ref Dictionary<Element, int> connectElements)
        {
            if (connectElements.Any(ele => (ele.Key.Id == e.Id)))
            {
                return true;
            }

            ConnectorSet connectorSet = null;
            bool currentIsPipe = false;
            int num22 = 0;
            // Sentinel point that is replaced only in the "结构连接件" branch. On the connector-set
            // path it keeps this initial value.
            XYZ nottoConnectPiont = new XYZ(10000.0, 10000.0, 10000.0);
            bool isFamilyInstance = false;
            //如果是管道则获取两端点，如果是管件则获取端口集合
            if (e is MEPCurve)
            {
                MEPCurve mEPCurve = e as MEPCurve;
                if (mEPCurve != null)
                {
                    currentIsPipe = true;
                    LocationCurve locationCurve = mEPCurve.Location as LocationCurve;
                    Line realLine = locationCurve.Curve as Line;
                    if (realLine != null)
                    {
                        // num22 holds how many connectors the later code may visit. It is 2 for a
                        // straight pipe and 0 otherwise, and only a non-zero value lets the
                        // connector-set path run.
                        num22 = 2;
                    }
                    else
                    {
                        num22 = 0;
                    }
                }
                else
                {
                    num22 = 0;
                    TaskDialog.Show("Error", "id为" + e.Id + "的地方是" + e.GetType().ToString());
                }
            }
            else if (e.GetType().ToString().Contains("FamilyInstance"))
            {
                //FamilyInstance比较特别，只有MEPModel有ConnectorManager
                if (e.Category.Name.Equals("结构连接件"))
                {
                    FamilyInstance fi = e as FamilyInstance;
                    MEPModel mmodel = fi.MEPModel;
                    if (mmodel.ConnectorManager != null)
                    {
                        ConnectorSetIterator csi = mmodel.ConnectorManager.Connectors.ForwardIterator();
                        while (csi.MoveNext())
                        {
                            Connector connector = csi.Current as Connector;
                            // 1.0/304.8 ft is 1 mm, the tolerance used throughout this method for
                            // treating points as coincident.
                            if (selPoint.DistanceTo(connector.Origin) < 1.0 / 304.8)
                            {
                                nottoConnectPiont = connector.Origin;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    FamilyInstance fi = e as FamilyInstance;
                    MEPModel mmodel = fi.MEPModel;
                    if (mmodel.ConnectorManager != null)
                    {
                        connectorSet = fi.MEPModel.ConnectorManager.Connectors;
                    }
                    // For an ordinary fitting, num22 becomes its connector count and
                    // isFamilyInstance marks it for the connector-set path.
                    num22 = connectorSet.Size;
                    isFamilyInstance = true;
                }
            }
            else if (e.GetType().ToString().Contains("FabricationPart"))
            {
                TaskDialog.Show("错误", "管段为制造件，不适用此程序");
                return false;
            }
            else if (e.GetType().ToString().Contains("FaceWall"))
            {
                TaskDialog.Show("错误", "管段为形状创建，不适用此程序");
                return false;
            }
            else
            {
                TaskDialog.Show("错误", "管段为未知管段");
                return false;
            }
            //如果是管道
            if (currentIsPipe)
            {
                MEPCurve mEPCurve = e as MEPCurve;
                MEPCurve mEPCurve2 = null;
                LocationCurve locationCurve = mEPCurve.Location as LocationCurve;
                Line realLine = locationCurve.Curve as Line;
                XYZ startPoint = (locationCurve.Curve as Line).GetEndPoint(0);
                XYZ endPoint = (locationCurve.Curve as Line).GetEndPoint(1);
                int i = 0;
                //遍历两个端点
                while (i < 2)
                {
                    Connector connector = i == 0 ? FindRefConnector(mEPCurve.ConnectorManager.Lookup(0)) : FindRefConnector(mEPCurve.ConnectorManager.Lookup(1));
                    if (connector != null)
                    {
                        if (connector.IsConnected)
                        {
                            //遍历与这个端点连接的所有管件
                            foreach (Connector connserver in connector.AllRefs)
                            {
                                Element owner = connserver.Owner;
                                //找到不与当前连接的对方端口
                                if (!e.Id.Equals(owner.Id))
                                {
                                    // Piping, HVAC and cable tray refs are handled alike. A
                                    // straight-line owner is treated as a pipe, and any other
                                    // owner is counted in pipeCountDic.
                                    if (connserver.Domain == Domain.DomainPiping || connserver.Domain == Domain.DomainHvac || connserver.Domain == Domain.DomainCableTrayConduit)//连接件是管道时
                                    {
                                        mEPCurve2 = owner as MEPCurve;
                                        LocationCurve locationCurve2 = mEPCurve2 != null ? mEPCurve2.Location as LocationCurve : null;
                                        Line realLine2 = locationCurve2 != null ? locationCurve2.Curve as Line : null;

                                        //连接件管道的底部高度也与当前管道的底部相等
                                        if (realLine2 != null)
                                        {
                                            // A pipe seen before gains 1. A new pipe is added with
                                            // 0, but only when one of its ends lies within 1 mm of
                                            // one of e's ends.
                                            if (connectElements.Any(ele => (owner.Id == (ele.Key.Id))))
                                            {
                                                Element known = connectElements.Keys.First(a => a.Id == owner.Id);
                                                connectElements[known] += 1;
                                            }
                                            else
                                            {
                                                //判断连接管道的首端终端
                                                XYZ startPoint2 = (locationCurve2.Curve as Line).GetEndPoint(0);
                                                XYZ endPoint2 = (locationCurve2.Curve as Line).GetEndPoint(1);

                                                if (startPoint.DistanceTo(startPoint2) < 1.0 / 304.8 || startPoint.DistanceTo(endPoint2) < 1.0 / 304.8)
                                                {
                                                    connectElements.Add(mEPCurve2, 0);
                                                }
                                                else if (endPoint.DistanceTo(startPoint2) < 1.0 / 304.8 || endPoint.DistanceTo(endPoint2) < 1.0 / 304.8)
                                                {
                                                    connectElements.Add(mEPCurve2, 0);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Element known = pipeCountDic.Keys.FirstOrDefault(a => a.Id == owner.Id);
                                            if (known != null)
                                            {
                                                pipeCountDic[known] += 1;
                                            }
                                            else
                                            {
                                                pipeCountDic.Add(owner, 0);
                                            }
                                        }
                                    }
                                    else if (owner.GetType().ToString().Contains("Mechanical"))
                                    {
                                        Element known = pipeCountDic.Keys.FirstOrDefault(a => a.Id == owner.Id);
                                        if (known != null)
                                        {
                                            pipeCountDic[known] += 1;
                                        }
                                        else
                                        {
                                            pipeCountDic.Add(owner, 0);
                                        }
                                    }
                                    else
                                    {
                                        // isFamilyInstance is always false on the pipe path, so
                                        // the owner is always recorded here. The break then stops
                                        // scanning the rest of this connector's refs.
                                        if (!isFamilyInstance)
                                        {
                                            Element known = pipeCountDic.Keys.FirstOrDefault(a => a.Id == owner.Id);
                                            if (known != null)
                                            {
                                                pipeCountDic[known] += 1;
                                            }
                                            else
                                            {
                                                pipeCountDic.Add(owner, 0);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
            }
            else if (num22 > 0)
            {
                int i2 = 0;
                //遍历所有端口
                ConnectorSetIterator connectorSetIterator = connectorSet.ForwardIterator();
                while (connectorSetIterator.MoveNext())
                {
                    Connector connector = FindRefConnector(connectorSetIterator.Current as Connector);
                    if (connector != null)
                    {
                        bool isConnected = connector.IsConnected;
                        if (isConnected)
                        {
                            //找到所有与目前端口连接的管件和管道
                            foreach (Connector connserver in connector.AllRefs)
                            {
                                Element owner = connserver.Owner;
                                //不是当前连接的对方端口
                                if (!owner.Id.Equals(e.Id))
                                {
                                    if (connserver.Domain == Domain.DomainPiping || connserver.Domain == Domain.DomainHvac || connserver.Domain == Domain.DomainCableTrayConduit)
                                    {
                                        // When an owner is already in pipeCountDic, a dialog is
                                        // shown and the scan of this connector's refs stops.
                                        if (pipeCountDic.Keys.Any(a => a.Id == owner.Id))
                                        {
                                            TaskDialog.Show("注意，正在调整的族不是管，而是配件族", "");
                                            break;
                                        }
                                        MEPCurve mEPCurve = owner as MEPCurve;
                                        if (mEPCurve != null)
                                        {
                                            // The recursive call gets a fresh dictionary and
                                            // always takes the pipe path, which does not recurse,
                                            // so recursion is only one level deep. The pipe is
                                            // added only when that call found no straight
                                            // neighbours.
                                            Dictionary<Element, int> connectElementsSon = new Dictionary<Element, int>();
                                            this.getAllConnectPipes(mEPCurve, selPoint, ref connectElementsSon);
                                            LocationCurve locationCurve = mEPCurve.Location as LocationCurve;
                                            Line realLine = locationCurve.Curve as Line;
                                            int count = connectElementsSon.Count;
                                            if (count < 1)
                                            {
                                                XYZ startPoint = (locationCurve.Curve as Line).GetEndPoint(0);
                                                XYZ endPoint = (locationCurve.Curve as Line).GetEndPoint(1);
                                                // The counter depends on which end of the pipe lies
                                                // within 0.5 ft of the pick, compared against
                                                // nottoConnectPiont. Because that point keeps its
                                                // initial value here, a pick near the start usually
                                                // stores 1 and a pick near the end usually stores 0.
                                                if (selPoint.DistanceTo(startPoint) < 0.5)
                                                {
                                                    if (selPoint.DistanceTo(nottoConnectPiont) < 1.0 / 304.8)
                                                    {
                                                        connectElements.Add(mEPCurve, 0);
                                                    }
                                                    else
                                                    {
                                                        connectElements.Add(mEPCurve, 1);
                                                    }
                                                }
                                                else if (selPoint.DistanceTo(endPoint) < 0.5)
                                                {
                                                    if (selPoint.DistanceTo(nottoConnectPiont) < 1.0 / 304.8)
                                                    {
                                                        connectElements.Add(mEPCurve, 1);
                                                    }
                                                    else
                                                    {
                                                        connectElements.Add(mEPCurve, 0);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (pipeCountDic.Keys.Any(a => a.Id == owner.Id))
                                        {
                                            TaskDialog.Show("注意，正在调整的族不是管，而是配件族", "");
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    i2++;
                }
            }
            return true;
        }

        /// <summary>
        /// 用来容错
        /// </summary>
        /// <param name="baseConnector"></param>
        /// <returns></returns>
        public Connector FindRefConnector(Connector baseConnector)
        {
            bool isConnected = baseConnector.IsConnected;
            Connector result;
            if (isConnected)
            {
                foreach (Connector connector in baseConnector.AllRefs)
                {
                    if (connector.Origin.DistanceTo(baseConnector.Origin) < 0.5 && connector.Owner.Id.IntegerValue != baseConnector.Owner.Id.IntegerValue)
                    {
                        result = connector;
                        return result;
                    }
                }
            }
            result = null;
            return result;
        }

    }

    public class MyPreProcessor3 : IFailuresPreprocessor
    {
        /// <summary> 处理模型警告</summary>
        /// <returns>ProceedWithRollBack</returns>
        FailureProcessingResult IFailuresPreprocessor.PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failures = failuresAccessor.GetFailureMessages();
            // With no failure messages, processing continues normally.
            if (0 == failures.Count)
            {
                return FailureProcessingResult.Continue;
            }
            foreach (FailureMessageAccessor a in failures)
            {
                // The severity is read from the accessor as a whole, not from each message, so the
                // same test holds for every message. Warnings are deleted one by one and then
                // committed, while any other severity rolls back at the first message.
                FailureSeverity severity = failuresAccessor.GetSeverity();
                if (FailureSeverity.Warning == severity)
                {
                    failuresAccessor.DeleteWarning(a);
                }
                else
                {
                    return FailureProcessingResult.ProceedWithRollBack;
                }
            }
            return FailureProcessingResult.ProceedWithCommit;
        }
    }
}
