/*
 * Rewrites point coordinates in an XML document string. For each Wall, Grid, Beam or BeamTextLine
 * child of the root, each point goes through GeoFuncUtilities.getRotatedPt three times in order,
 * with steps 0, 1 and 2 and the root as context. Only X and Y are written back, with two decimals.
 * Any failure while parsing or converting makes the whole result an empty string.
 */
using Autodesk.Revit.DB;
using BRIRODORRevit;
using BRIRODORRevit.CommonUtility;
using BRIRODORRevit.Structure;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Point3d = GeoLib.Point3d;

namespace TorroTix
{
    public class StruModel
	{
		private Document m_doc;

		private LinkedDwgHelper m_linkdwgHelper;

		public StruModel()
		{
		}

		/// <summary>
		/// Returns the reserialized document, or string.Empty if any exception occurs; result is
		/// assigned only after every element is processed, so a partly rewritten document is never
		/// returned.
		/// </summary>
		private string RotatePts(string strXML)
		{
			string result;
			try
			{
				XDocument xdocument = XDocument.Parse(strXML);
				IEnumerable<XElement> enumerable = from e in xdocument.Root.Elements()
												   where e.Name == "Wall" || e.Name == "Grid" || e.Name == "Beam" || e.Name == "BeamTextLine"
												   select e;
				foreach (XElement xelement in enumerable)
				{
					// An element with neither SPt nor EPt is treated as a single point, and only
					// its Center attribute is rewritten. An element with either one instead has
					// the Pos attribute of each direct child rewritten.
					if (xelement.Attribute("SPt") == null && xelement.Attribute("EPt") == null)
					{
						if (xelement.Attribute("Center") != null)
						{
							string[] array = xelement.Attribute("Center").Value.Split(new char[]
							{
								','
							});
							// Center is expected as "x,y"; a value without a second
							// comma-separated part throws here and empties the result.
							double num = Conversions.ToDouble(array[0]);
							double num2 = Conversions.ToDouble(array[1]);
							Point3d point3d = GeoFuncUtilities.getRotatedPt(xdocument.Root, new Point3d(num, num2, 0.0), 0);
							Point3d point3d2 = GeoFuncUtilities.getRotatedPt(xdocument.Root, point3d, 1);
							Point3d point3d3 = GeoFuncUtilities.getRotatedPt(xdocument.Root, point3d2, 2);
							// Example: a final point of (12.3456, 6.7) is written as "12.35,6.70",
							// and any Z value is dropped.
							xelement.Attribute("Center").Value = point3d3.X.ToString("0.00") + "," + point3d3.Y.ToString("0.00");
						}
					}
					else
					{
						IEnumerable<XElement> enumerable2 = from e in xelement.Elements()
															where e.Attribute("Pos") != null
															select e;
						foreach (XElement xelement2 in enumerable2)
						{
							string[] array2 = xelement2.Attribute("Pos").Value.Split(new char[]
							{
								','
							});
							double num3 = Conversions.ToDouble(array2[0]);
							double num4 = Conversions.ToDouble(array2[1]);
							// This is the same three-step chain as for Center, with each step
							// taking the previous step's output.
							Point3d point3d4 = GeoFuncUtilities.getRotatedPt(xdocument.Root, new Point3d(num3, num4, 0.0), 0);
							Point3d point3d5 = GeoFuncUtilities.getRotatedPt(xdocument.Root, point3d4, 1);
							Point3d point3d6 = GeoFuncUtilities.getRotatedPt(xdocument.Root, point3d5, 2);
							xelement2.Attribute("Pos").Value = point3d6.X.ToString("0.00") + "," + point3d6.Y.ToString("0.00");
						}
						IEnumerable<XElement> enumerable3 = from e in xelement.Elements()
															where e.Attribute("Pos") != null && !enumerable2.Contains(e)
															select e;
                        foreach (XElement xe in enumerable3)
						{
							string[] posArray = xe.Attribute("Pos").Value.Split(new char[]
							{
								','
							});
							double posX = Conversions.ToDouble(posArray[0]);
							double posY = Conversions.ToDouble(posArray[1]);
							xe.SetAttributeValue("Pos",
								string.Concat(
									GeoFuncUtilities.getRotatedPt(xdocument.Root, GeoFuncUtilities.getRotatedPt(xdocument.Root, GeoFuncUtilities.getRotatedPt(xdocument.Root, new Point3d(posX, posY, 0.0), 0), 1), 2).X.ToString("0.00"),
								"," +
									GeoFuncUtilities.getRotatedPt(xdocument.Root, GeoFuncUtilities.getRotatedPt(xdocument.Root, GeoFuncUtilities.getRotatedPt(xdocument.Root, new Point3d(posX, posY, 0.0), 0), 1), 2).Y.ToString("0.00")));
						}
					}
				}
				result = xdocument.ToString();
			}
			catch (Exception)
			{
				result = string.Empty;
			}
			return result;
		}
	}
}
