/*
 * Draws electrical wires in the active view from polylines supplied as XML. CreateModel gathers
 * the electrical and lighting family instances on the view's level and caches an outline for each,
 * projected onto the view plane. It then reads every "Custom" element into a CurveObject, with
 * points converted from import coordinates. CreateWireModel creates one wire per curve, in its own
 * transaction, and joins each end to the connector that GetConnector finds on the nearest
 * instance. The outline cache is built only while it is null, so later calls on the same WireModel
 * reuse the instances found on the first call.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using CalreRenKM;
using SourceGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
namespace TorroTix
{
    public class CurveObject
    {
        public string Shape;
        public List<XYZ> Points;
    }
    public class WireModel
    {
        private Document m_doc;
        private LinkedDwgHelper m_linkdwgHelper;
        private List<CurveObject> m_CurveObjectList;
        /// <summary>
        /// Pairs of instance and projected outline; CreateModel fills the list once and
        /// GetConnector searches it.
        /// </summary>
        private List<Tuple<FamilyInstance, Outline>> m_familyOutlineList;
        public WireModel()
        {
        }
        public void CreateModel(UIApplication uiApp, object modelpara, out string strRet)
        {
            // The TextBox carries the DWG path in Tag and the XML curve list in Text. An empty
            // path returns with strRet empty and nothing drawn.
            System.Windows.Forms.TextBox progresscontrol = modelpara as System.Windows.Forms.TextBox;
            string txtDWGFile = progresscontrol.Tag.ToString();
            if (txtDWGFile == "")
            {
                strRet = "";
                return;
            }
            CGLSReaderWrap m_reader = new CGLSReaderWrap();
            CreateModelOperate.gUiApp = uiApp;
            UIApplication UiApp = CreateModelOperate.gUiApp;
            this.m_doc = UiApp.ActiveUIDocument.Document;
            WireType wiretype = UtilKm.GetWireType(UiApp.ActiveUIDocument.Document);
            WiringType token = WiringType.Arc;
            bool bLinkDevice = false;
            string tableFilePath = "C:/ProgramData/BrataVik/tableInfo.xml";
            if (!System.IO.File.Exists(tableFilePath))
            {
                CFileHelper.CopyIniFile("C:/ProgramData/BrataVik/RevitMep/tableInfo.BrataVik", "tableInfo.xml");
                tableFilePath = "C:/ProgramData/BrataVik/tableInfo.xml";
            }
            System.Xml.Linq.XDocument xDocument = System.Xml.Linq.XDocument.Load(tableFilePath);
            List<BuiltInCategory> list2 = new List<BuiltInCategory>();
            list2.Add(BuiltInCategory.OST_ElectricalFixtures);
            list2.Add(BuiltInCategory.OST_ElectricalEquipment);
            list2.Add(BuiltInCategory.OST_LightingFixtures);
            list2.Add(BuiltInCategory.OST_LightingDevices);
            ElementMulticategoryFilter elementMulticategoryFilter = new ElementMulticategoryFilter(list2);
            FilteredElementCollector filteredElementCollector1 = new FilteredElementCollector(this.m_doc);
            filteredElementCollector1 = filteredElementCollector1.WherePasses(elementMulticategoryFilter).OfClass(typeof(FamilyInstance));
            // Only instances on the active view's GenLevel that have an MEPModel are kept; a view
            // without a level keeps none.
            List<FamilyInstance> list3 = (from FamilyInstance f in filteredElementCollector1.ToList()
                                          where this.m_doc.ActiveView.GenLevel != null && f.LevelId == this.m_doc.ActiveView.GenLevel.Id && f.MEPModel != null
                                          select f).ToList();
            if (txtDWGFile.Trim() != "")
            {
                this.m_linkdwgHelper = new LinkedDwgHelper(this.m_doc, txtDWGFile);
            }
            Plane price = UtilKm.CreatePlane(UtilKm.viewDirection, UtilKm.viewRightDirection, UtilKm.origin);
            if (this.m_familyOutlineList == null)
            {
                this.m_familyOutlineList = new List<Tuple<FamilyInstance, Outline>>();
                foreach (FamilyInstance item in list3)
                {
                    BoundingBoxXYZ boundingBoxXYZ = item.get_BoundingBox(item.Document.ActiveView);
                    // When there is no usable box, a 2 by 2 box in internal units is made around
                    // the location point at Z = 0. Example: a point at (10, 5, 3) gives Min (9, 4,
                    // 0) and Max (11, 6, 0). Instances with neither a box nor a location point are
                    // left out.
                    if (boundingBoxXYZ == null || boundingBoxXYZ.Min.Z == -0.001 || boundingBoxXYZ.Min.Z == 0.001)
                    {
                        if (item.Location is LocationPoint)
                        {
                            LocationPoint locationPoint = item.Location as LocationPoint;
                            XYZ point = new XYZ(locationPoint.Point.X - 1.0, locationPoint.Point.Y - 1.0, 0.0);
                            XYZ point2 = new XYZ(locationPoint.Point.X + 1.0, locationPoint.Point.Y + 1.0, 0.0);
                            boundingBoxXYZ = new BoundingBoxXYZ
                            {
                                Min = point,
                                Max = point2
                            };
                        }
                    }
                    if (boundingBoxXYZ != null)
                    {
                        Outline item2 = new Outline(CalreRen.GeoHelper.ProjectOnto(price, boundingBoxXYZ.Min), CalreRen.GeoHelper.ProjectOnto(price, boundingBoxXYZ.Max));
                        this.m_familyOutlineList.Add(new Tuple<FamilyInstance, Outline>(item, item2));
                    }
                }
            }
            // The whole Text is parsed as XML. Each Custom element's first attribute holds
            // coordinates as "x;y;x;y", read with invariant culture. Example: "0;0;100;50;7" gives
            // the points (0,0) and (100,50), and the unpaired 7 is dropped. Curves with fewer than
            // two points are skipped.
            XDocument xDocument3 = XDocument.Parse(progresscontrol.Text);
            m_CurveObjectList = new List<CurveObject>();
            foreach (XElement current3 in xDocument3.Descendants("Custom"))
            {
                CurveObject curveObject = new CurveObject();
                curveObject.Points = new List<XYZ>();
                List<string> list4 = current3.Attributes().First().Value.Split(';').ToList();
                for (int k = 0; k + 1 < list4.Count; k += 2)
                {
                    // m_linkdwgHelper must have been set from the path above, since every point
                    // goes through its import instance.
                    XYZ imppt = UtilKm.CoorTranslateImportConversion(this.m_linkdwgHelper.GetImportinstance(), new XYZ(Convert.ToDouble(list4[k], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDouble(list4[k + 1], System.Globalization.CultureInfo.InvariantCulture), 0.0));
                    curveObject.Points.Add(imppt);
                }
                if (curveObject.Points.Count >= 2)
                {
                    m_CurveObjectList.Add(curveObject);
                }
            }
            this.CreateWireModel(progresscontrol, wiretype, token, bLinkDevice);
            // The first number counts parsed curves, not the wires actually created.
            strRet = m_CurveObjectList.Count + "/" + "0" + "/1";
        }
        /// <summary>
        /// Among the cached instances whose outline contains the projected point within tolerance,
        /// picks the one whose outline center is closest. It returns whichever of that instance's
        /// two connectors lies nearer the unprojected point, or pc on a tie. Returns null when no
        /// instance qualifies or UtilKm.GetConnectors fails.
        /// </summary>
        private Connector GetConnector(XYZ pt, double tolerance)
        {
            Plane plane = UtilKm.CreatePlane(UtilKm.viewDirection, UtilKm.viewRightDirection, UtilKm.origin);
            XYZ projectpt = CalreRen.GeoHelper.ProjectOnto(plane, pt);
            FamilyInstance item3 = m_familyOutlineList.Where(delegate (Tuple<FamilyInstance, Outline> item)
            {
                return item.Item2.Contains(projectpt, tolerance);
            }).OrderBy(delegate (Tuple<FamilyInstance, Outline> item)
            {
                Outline item2 = item.Item2;
                XYZ b = (item2.MinimumPoint + item2.MaximumPoint) * 0.5;

                return projectpt.DistanceTo(b);
            }).Select(item => item.Item1).FirstOrDefault();
            bool flag = item3 != null;
            Connector result = null;
            if (flag)
            {
                Connector pc = null;
                Connector pc2 = null;
                if (UtilKm.GetConnectors(item3, out pc, out pc2))
                {
                    if (pc2.Origin.DistanceTo(pt) < pc.Origin.DistanceTo(pt))
                    {
                        result = pc2;
                    }
                    else
                    {
                        result = pc;
                    }
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Each curve becomes a wire through its first point, its second point when there are more
        /// than two, and its last point. Example: the points p0, p1, p2 and p3 give the vertices
        /// p0, p1 and p3.
        /// </summary>
        private void CreateWireModel(System.Windows.Forms.TextBox progresscontrol, WireType wiretype, WiringType wiringType, bool bLinkDevice)
        {
            foreach (CurveObject current in m_CurveObjectList)
            {
                XYZ xYZ = current.Points.First();
                XYZ xYZ2 = current.Points.Last();
                var tolerance = 500;
                // Either connector may be null when no instance lies near that end.
                Connector connector = GetConnector(xYZ, tolerance);
                Connector connector2 = GetConnector(xYZ2, tolerance);
                Transaction transaction = new Transaction(this.m_doc);
                transaction.Start("Create Wire");
                FailureHandlingOptions failureHandlingOptions = transaction.GetFailureHandlingOptions();
                failureHandlingOptions.SetFailuresPreprocessor(new BRIRODORTransactionOperate());
                transaction.SetFailureHandlingOptions(failureHandlingOptions);
                try
                {
                    List<XYZ> list = new List<XYZ>();
                    list.Add(xYZ);
                    if (current.Points.Count > 2)
                    {
                        list.Add(current.Points[1]);
                    }
                    list.Add(xYZ2);
                    Wire wire = Wire.Create(this.m_doc, wiretype.Id, this.m_doc.ActiveView.Id, wiringType, list, connector, connector2);
                    transaction.Commit();
                }
                catch
                {
                    // A failed wire is rolled back on its own and the loop moves on to the next
                    // curve; wires already committed stay in place.
                    transaction.RollBack();
                }
            }
        }
    }
}
