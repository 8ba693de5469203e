/*
 * Static helpers for Revit grids, with no shared state: parsing grid names into a prefix and a
 * one- or two-digit number, finding grids whose names rank above a given one, looking grids and
 * grid types up by name, and turning crossings into sorted normalized parameters along a grid.
 * GetSortedIntersectingPoints, which relies on GetIntersectingGrids over the whole document, feeds
 * FindCloseAndFarIntersections, CalculateGridSegments and CalculateGridSegmentsWindow; the
 * Selection variants do the same over a caller-supplied list. CalculateGridSegments cuts a grid
 * into lines, chords and an offset arc according to a CurveDriveInsertMode. Everything reads the
 * document through FilteredElementCollector; only CreateGridType changes it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace CalreRen.GEO
{
	/// <summary>
	/// 轴网处理类
	/// </summary>
	public class GridUtils
	{
		/// <summary>
		/// 判断轴号是否数字结尾，并获取前缀，指出此轴号是单轴号(1G)还是双轴号(XXAA)
		/// </summary>
		/// <param name="gridName"></param>
		/// <param name="prefix"></param>
		/// <param name="surfix"></param>
		/// <returns></returns>
		public static bool HasNumberSufix(string gridName, out string prefix, out int surfix)
		{
			// Two passes decide the result. First, a name whose last two characters are both
			// digits is flagged as having a suffix. Second, the run of trailing digits is
			// measured; only a run of one or two digits is parsed into surfix and cut off, and the
			// remainder with every '-' removed becomes prefix. Examples: "1-12" gives prefix "1",
			// surfix 12, true; "A5" gives "A", 5, true; "AB" gives "AB", 0, false. A null name
			// throws at ToCharArray.
			bool hasSufix = false;
			int gridNumber = 0;
			string gridPrefix = gridName;
			char[] gridChars = gridName.ToCharArray();

			//尝试按XXAA模式解析
			if (gridChars.Length > 1)
			{
				var lastChar = gridChars[gridChars.Length - 1];
				var penultimateChar = gridChars[gridChars.Length - 2];
				if (Int32.TryParse(lastChar.ToString(), out gridNumber) &&
					Int32.TryParse(penultimateChar.ToString(), out gridNumber))
				{
					hasSufix = true;
				}
			}

			//将最后一个数字作为轴号解析
			int pos = gridName.Length - 1;
			// Walks back from the last character while characters are digits; pos ends on the last
			// non-digit, or -1 when the whole name is digits, so "A12" leaves pos at 0 and numLen
			// 2.
			while (pos >= 0)
			{
				char c = gridName[pos];
				if (!char.IsDigit(c))
					break;
				--pos;
			}
			int numLen = gridName.Length - 1 - pos;
			// Only one- or two-digit endings count; with three or more trailing digits prefix
			// stays the full original name, hyphens included.
			if (numLen > 0 && numLen < 3)
			{
				int n = int.Parse(gridName.Substring(pos + 1));
				gridNumber = n;

				// Remove(pos + 1) drops the digits, and hyphens are stripped from what remains, so
				// "A-3" and "A3" share the prefix "A".
				gridName = gridName.Remove(pos + 1);

				gridPrefix = gridName.Replace("-", "");

				hasSufix = true;
			}

			prefix = gridPrefix;
			surfix = gridNumber;
			return hasSufix;
		}

		/// <summary>
		/// 返回比当前大的轴网
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="prefix"></param>
		/// <param name="gridNumber"></param>
		/// <param name="topName"></param>
		/// <returns></returns>
		public static List<Grid> RetrieveGreaterGrid(Document doc, string prefix, int gridNumber, out string topName)
		{
			//获取文档内所有的GRID，找出比已知轴号大的轴号
			FilteredElementCollector collector = new FilteredElementCollector(doc);
			// Scans every grid in the document; a grid qualifies when its parsed prefix equals
			// prefix exactly and its parsed number is larger, whether or not HasNumberSufix
			// reported a suffix.
			ICollection<Element> GridCollector = collector.OfClass(typeof(Autodesk.Revit.DB.Grid)).ToElements();
			List<Grid> gGrids = new List<Grid>();
			int topNumber = 0; //大于画线轴号的轴中最小的数字的轴号名称
			foreach (Element elementGrid in GridCollector)
			{
				Grid grid = elementGrid as Grid;
				string curPrefix;
				int curGridNumber;
				bool hasSufix = GridUtils.HasNumberSufix(grid.Name, out curPrefix, out curGridNumber);
				if (curPrefix == prefix && curGridNumber > gridNumber) //与选中的轴号前缀相同
				{
					// The first match seeds topNumber and later smaller ones replace it, so
					// topNumber ends as the minimum qualifying number. Example: prefix "A",
					// gridNumber 2, grids A1, A3, A5 return A3 and A5 in collector order with
					// topName "A3".
					if (gGrids.Count == 0)
					{
						topNumber = curGridNumber;
					}
					if (topNumber > curGridNumber)
					{
						topNumber = curGridNumber;
					}
					gGrids.Add(grid);
				}
			}
			// With no match topNumber stays 0, so topName is prefix followed by "0".
			topName = prefix + topNumber.ToString();
			return gGrids;
		}

		/// <summary>
		/// 返回比当前大的轴网
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="gridName"></param>
		/// <param name="topName"></param>
		/// <returns></returns>
		public static List<Grid> RetrieveGreaterGrid(Document doc, string gridName, out string topName)
		{
			//获取文档内所有的GRID，找出比已知轴号大的轴号
			FilteredElementCollector collector = new FilteredElementCollector(doc);
			ICollection<Element> GridCollector = collector.OfClass(typeof(Autodesk.Revit.DB.Grid)).ToElements();
			List<Grid> gGrids = new List<Grid>();
			string topNumber = gridName;
			char[] currChars = gridName.ToCharArray();
			foreach (Element elementGrid in GridCollector)
			{
				var grid = elementGrid as Grid;
				char[] gridChars = grid.Name.ToCharArray();
				// Only names of the same length as gridName, other than gridName itself, are
				// compared.
				if (gridChars.Length == currChars.Length && grid.Name != gridName)
				{
					int i = 0;
					for (; i < gridChars.Length; i++)
					{
						// The loop runs to the end only if, at every position, a non-digit
						// character equals gridName's and a digit character is strictly greater
						// than gridName's. Example with gridName "A12": "A23" passes, "A22" stops
						// at the equal '2', "B23" stops at the differing letter.
						if (gridChars[i] < currChars[i] || gridChars[i] != currChars[i] && !Char.IsDigit(gridChars[i]) || gridChars[i] == currChars[i] && Char.IsDigit(gridChars[i]))
						{
							break;
						}
					}

					if (i == gridChars.Length)
					{
						// Byte-wise ASCII recheck: any position where the candidate's byte is
						// below gridName's rejects the candidate.
						byte[] ba1 = System.Text.ASCIIEncoding.ASCII.GetBytes(grid.Name.ToString());
						byte[] ba2 = System.Text.ASCIIEncoding.ASCII.GetBytes(gridName.ToString());
						int j = 0;
						for (; j < ba1.Length; j++)
						{
							if (ba1[j] < ba2[j])
							{
								break;
							}
						}
						if (j == ba1.Length)
						{
							// topNumber ends as the byte-wise smallest accepted name: the first
							// acceptance seeds it, and a later one replaces it when its first
							// differing byte is lower. With gridName "A12", accepting "A34" then
							// "A23" leaves topName "A23".
							if (gGrids.Count == 0)
							{
								topNumber = grid.Name;
							}
							else
							{
								byte[] ba3 = System.Text.ASCIIEncoding.ASCII.GetBytes(grid.Name.ToString());
								byte[] ba4 = System.Text.ASCIIEncoding.ASCII.GetBytes(topNumber);
								int k = 0;
								for (; k < ba3.Length; k++)
								{
									if (ba3[k] > ba4[k])
									{
										break;
									}
									if (ba3[k] < ba4[k])
									{
										topNumber = grid.Name;
										break;
									}
								}
							}
							gGrids.Add(grid);
						}
					}
				}
			}
			// If nothing qualifies, topName is gridName itself.
			topName = topNumber;
			return gGrids;
		}

		/// <summary>
		/// 判断远端轴网是否存在
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="gridName"></param>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static bool HasThisGrid(Document doc, string gridName, out Grid grid)
		{
			grid = null;
		    bool result = false;

		    // Matches grids in the Grids category whose DATUM_TEXT parameter equals gridName; the
		    // final false argument makes the string comparison case-insensitive, unlike
		    // GetGridByName.
		    Autodesk.Revit.DB.ParameterValueProvider pvp = new Autodesk.Revit.DB.ParameterValueProvider(new Autodesk.Revit.DB.ElementId((int)Autodesk.Revit.DB.BuiltInParameter.DATUM_TEXT));
		    Autodesk.Revit.DB.FilterStringRuleEvaluator fsr = new Autodesk.Revit.DB.FilterStringEquals();
		    Autodesk.Revit.DB.FilterStringRule rule = new Autodesk.Revit.DB.FilterStringRule(pvp, fsr, gridName, false);
		    Autodesk.Revit.DB.ElementParameterFilter epf = new Autodesk.Revit.DB.ElementParameterFilter(rule);
		    Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
		    ICollection<Autodesk.Revit.DB.Element> GridCollector = collector.OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_Grids).WherePasses(epf).ToElements();

			// Only the first match is returned; with none, grid stays null and the result is
			// false.
			foreach (Element elementGrid in GridCollector)
			{
				grid = elementGrid as Grid;
				result = true;
				break;
			}

			return result;
		}


		/// <summary>
		/// 求SpanExtre的外端和单跨大轴网的交点
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="grid"></param>
		/// <param name="pt"></param>
		/// <returns></returns>
		public static List<PointOnGrid> FindCloseAndFarIntersections(Document doc, Grid grid, XYZ pt, ref bool axisExtend)
		{
			//求出组合轴网内的所有交点
			//求出pt和grid的交点，近端交点
			List<PointOnGrid> plist = new List<PointOnGrid>();
			// The projection of pt onto the grid curve becomes the first entry, carrying the grid
			// itself and a normalized parameter along it.
			PointOnGrid closeParam = new PointOnGrid();
			closeParam.Grid = grid;
			Curve gridCurve = grid.Curve;
			IntersectionResult insResult = gridCurve.Project(pt);
			if (insResult != null)
			{
				XYZ closeResultPt = insResult.XYZPoint;
				closeParam.Parameter = gridCurve.ComputeNormalizedParameter(gridCurve.Project(closeResultPt).Parameter);
				plist.Add(closeParam);
			}

			//求和组合轴网的交点，分近端交点和远端交点
			List<PointOnGrid> hlist = GetSortedIntersectingPoints(doc, grid);
			bool containClosePoint = false;
			bool hasCloseIntersection = false;
			// hlist is ascending by parameter and null when no grid crosses, so the returned list
			// holds the projection followed by the crossings that lie before it on the curve, in
			// ascending order.
			if (hlist != null)
			{
				foreach (PointOnGrid param in hlist)
				{

					//求除CloseParam外的，最近和最远交点
					if (Math.Abs(param.Parameter - closeParam.Parameter) < 0.0001)
					{
						containClosePoint = true;
						continue;
					}
					else
					{
						if (param.Parameter < closeParam.Parameter)
						{
							hasCloseIntersection = true;
							plist.Add(param);
						}
					}
				}
			}

			//近端无交点的情况下，轴号应该从单跨大轴网各端的第一个轴网开始计数
			if (hasCloseIntersection == false && containClosePoint == true)
			{
				// axisExtend is set only when pt sits on a crossing and no crossing precedes it;
				// every other case clears it.
				axisExtend = true;
			}
			else
			{
				axisExtend = false;
			}


			return plist;
		}


		/// <summary>
		/// 获取对组合轴线的远端交点
		/// </summary>
		/// <param name="grids"></param>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static List<PointOnGrid> FindFarIntersections(IList<Grid> grids, Grid grid)
		{
			// Copies the ascending result of GetSortedIntersectingPointsSelection into a new list;
			// only the supplied grids are considered, not the whole document.
			List<PointOnGrid> plist = new List<PointOnGrid>();
			//获取和远端轴网的交点
			List<PointOnGrid> hlist = GetSortedIntersectingPointsSelection(grids, grid);
			foreach (PointOnGrid param in hlist)
			{
				plist.Add(param);
			}
			return plist;
		}


		/// <summary>
		/// 求Grid和其相交的轴网的Intersection参数并排序
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static List<PointOnGrid> GetSortedIntersectingPoints(Document doc, Grid grid)
		{
			// Passing true skips line-line pairs, so for a straight grid only crossings with
			// curved grids are counted. Returns null, not an empty list, when no grid crosses;
			// callers test for both.
			List<Grid> grids = GetIntersectingGrids(doc, grid, true);
			if (grids == null || grids.Count == 0)
			{
				return null;
			}
			Curve gridCurve = grid.Curve;
			List<PointOnGrid> ret = new List<PointOnGrid>();

			foreach (Grid itemGrid in grids)
			{
				Curve otherCurve = itemGrid.Curve;
				IntersectionResultArray interarray;
				SetComparisonResult result = gridCurve.Intersect(otherCurve, out interarray);
				if (result != SetComparisonResult.Disjoint)
				{
					if (interarray != null)
					{
						foreach (IntersectionResult insRes in interarray)
						{
							PointOnGrid ptparam = new PointOnGrid();
							ptparam.Grid = itemGrid;
							// Each intersection point is projected back onto this grid to get a
							// normalized parameter in 0..1; a crossing at the midpoint of a
							// straight grid gives 0.5.
							ptparam.Parameter = gridCurve.ComputeNormalizedParameter(gridCurve.Project(insRes.XYZPoint).Parameter);
							ret.Add(ptparam);
						}
					}
				}
			}
			// Callers rely on ascending order to treat the first and last entries as the extreme
			// crossings.
			ret.Sort(delegate (PointOnGrid p1, PointOnGrid p2)
			{
				return p1.Parameter.CompareTo(p2.Parameter);
			});
			return ret;
		}

		/// <summary>
		/// 求Grid和其相交的轴网交点
		/// </summary>
		/// <param name="grids"></param>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static List<PointOnGrid> GetSortedIntersectingPointsSelection(IList<Grid> grids, Grid grid)
		{
			// Same computation as GetSortedIntersectingPoints, but over the caller's list with no
			// exclusion of line-line pairs or of grid itself, and it returns an empty list rather
			// than null.
			Curve gridCurve = grid.Curve;
			List<PointOnGrid> ret = new List<PointOnGrid>();

			foreach (Grid itemGrid in grids)
			{
				Curve otherCurve = itemGrid.Curve;
				IntersectionResultArray interarray;
				SetComparisonResult result = gridCurve.Intersect(otherCurve, out interarray);
				if (result != SetComparisonResult.Disjoint)
				{
					if (interarray != null)
					{
						foreach (IntersectionResult insRes in interarray)
						{
							PointOnGrid ptparam = new PointOnGrid();
							ptparam.Grid = itemGrid;
							ptparam.Parameter = gridCurve.ComputeNormalizedParameter(gridCurve.Project(insRes.XYZPoint).Parameter);
							ret.Add(ptparam);
						}
					}
				}
			}
			ret.Sort(delegate (PointOnGrid p1, PointOnGrid p2)
			{
				return p1.Parameter.CompareTo(p2.Parameter);
			});
			return ret;
		}




		/// <summary>
		/// 求出模型内所有的斜轴网交点
		/// </summary>
		/// <param name="grids"></param>
		/// <returns></returns>
		public static List<GridNetPoint> GetIntersectingPointsofNetGrid(IList<Element> grids)
		{
			List<GridNetPoint> gnetpoints = new List<GridNetPoint>();
			// Each unordered pair is tested once because j starts at i + 1, so n grids give
			// n(n-1)/2 tests; elements that are not grids are skipped.
			for (int i = 0; i < grids.Count; i++)
			{
				Grid grid = grids[i] as Grid;
				if (grid == null || grid == default(Grid))
				{
					continue;
				}

				for (int j = i + 1; j < grids.Count; j++)
				{
					Grid otherGrid = grids[j] as Grid;
					if (otherGrid == null || otherGrid == default(Grid))
					{
						continue;
					}

					IntersectionResultArray resultArray;
					SetComparisonResult result = grid.Curve.Intersect(otherGrid.Curve, out resultArray);
					if (result == SetComparisonResult.Disjoint)
					{
						continue;
					}

					foreach (IntersectionResult item in resultArray)
					{
						// One entry per intersection point, recording the earlier grid in the list
						// as GridX and the later one as GridY.
						GridNetPoint gp = new GridNetPoint();
						gp.pt = item.XYZPoint;
						gp.GridX = grid;
						gp.GridY = otherGrid;
						gnetpoints.Add(gp);
					}
				}
			}

			return gnetpoints;
		}





		/// <summary>
		/// 求出Grid的包含最小范围的相连轴网
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static List<Grid> GetIntersectingGrids(Document doc, Grid grid, bool IsLine)
		{
			//find grids intersecting with this grid.
			List<ElementId> intersectGridIds = new List<ElementId>();
			FilteredElementCollector gridcollector = new FilteredElementCollector(doc);
			Curve gridCurve = grid.Curve;
			// Every grid in the document except grid itself is tested against its curve.
			foreach (Element ele in gridcollector.OfClass(typeof(Grid)))
			{
				Grid otherGrid = ele as Grid;
				if (otherGrid == null || otherGrid.Id.Equals(grid.Id))
				{
					continue;
				}

				Curve otherCurve = otherGrid.Curve;
				SetComparisonResult result = gridCurve.Intersect(otherCurve);
				if (result != SetComparisonResult.Disjoint)
				{
					SetComparisonResult result2 = gridCurve.Intersect(otherCurve);
					// When IsLine is true, a crossing between two straight grids is skipped,
					// leaving only crossings that involve an arc or another curve type.
					if (result2 != SetComparisonResult.Disjoint && IsLine && (gridCurve as Line) != null && (otherCurve as Line) != null)
					{
						continue;
					}
					intersectGridIds.Add(otherGrid.Id);
				}
			}

			List<Grid> grids = new List<Grid>();
			// Ids are collected first and resolved back to Grid elements afterwards.
			foreach (ElementId id in intersectGridIds)
			{
				grids.Add(doc.GetElement(id) as Grid);
			}
			return grids;
		}


		/// <summary>
		/// 求出区域范围内的相交轴网
		/// </summary>
		/// <param name="grids"></param>
		/// <param name="grid"></param>
		/// <returns></returns>
		public static List<Grid> GetIntersectingGridsInSelection(IList<Grid> grids, Grid grid, bool IsLine)
		{
			//find grids intersecting with this grid.
			List<ElementId> intersectGridIds = new List<ElementId>();

			Curve gridCurve = grid.Curve;
			foreach (Grid otherGrid in grids)
			{
				if (otherGrid == null || otherGrid.Id.Equals(grid.Id))
				{
					continue;
				}
				Curve otherCurve = otherGrid.Curve;
				SetComparisonResult result = gridCurve.Intersect(otherCurve);
				if (result != SetComparisonResult.Disjoint)
				{
					SetComparisonResult result2 = gridCurve.Intersect(otherCurve);
					if (result2 != SetComparisonResult.Disjoint && IsLine && (gridCurve as Line) != null && (otherCurve as Line) != null)
					{
						continue;
					}
					intersectGridIds.Add(otherGrid.Id);
				}
			}

			List<Grid> resultGrids = new List<Grid>();
			// Results keep the order of the input list; a grid listed twice in the input appears
			// twice.
			foreach (Grid dGrid in grids)
			{
				foreach (ElementId id in intersectGridIds)
				{
					if (id.IntegerValue == dGrid.Id.IntegerValue)
					{
						resultGrids.Add(dGrid);
					}
				}
			}

			return resultGrids;
		}


		/// <summary>
		/// 求出一段轴网的几何段
		/// </summary>
		/// <param name="insertGridMode"></param>
		/// <param name="doc"></param>
		/// <param name="grid"></param>
		/// <param name="pt"></param>
		/// <param name="elementOffset"></param>
		/// <returns></returns>
		public static List<Curve> CalculateGridSegments(CurveDriveInsertMode insertGridMode, Document doc, Grid grid, XYZ pt, double elementOffset)
		{
			// start, end and the crossing list are shared by all modes; when no grid crosses,
			// every mode returns an empty list.
			XYZ start = grid.Curve.GetEndPoint(0);
			XYZ end = grid.Curve.GetEndPoint(1);
			XYZ curveCenterPt = (start + end) / 2;

			double offset = elementOffset;
			List<Curve> driveCurves = new List<Curve>();
			List<PointOnGrid> pgs = GetSortedIntersectingPoints(doc, grid);
			if (pgs == null || pgs.Count == 0)
			{
				return driveCurves;
			}

			//轴网按单线/线段显示
			if (insertGridMode == CurveDriveInsertMode.ByEntireAxis || insertGridMode == CurveDriveInsertMode.ByExtireNet)
			{
				//直线轴网，直接画
				Line line = grid.Curve as Line;
				if (line != null)
				{
					driveCurves.Add(line.Clone());
					return driveCurves;
				}
				//弧线轴网，按两端取两端偏移点画线段
				Arc arc = grid.Curve as Arc;
				if (arc != null)
				{
					XYZ p0 = arc.Evaluate(0, false);
					XYZ p1 = arc.Evaluate(0.5, false);
					XYZ p2 = arc.Evaluate(1, false);

					// r is the unit normal of the plane through three arc points at raw parameters
					// 0, 0.5 and 1, and its Z sign decides whether offset grows or shrinks the
					// radius. For an arc in a horizontal plane r.Z is 1 or -1, so radius 10 with
					// offset 0.5 becomes 10.5 or 9.5.
					XYZ r = (p0 - p1).CrossProduct(p2 - p1).Normalize();
					double radius = arc.Radius + r.Z * offset;
					Plane plane = Plane.CreateByNormalAndOrigin(arc.Normal, arc.Center);
					// The offset arc shares the original arc's normal and center and reuses its
					// end parameters.
					Arc offsetArc = Arc.Create(plane, radius, arc.GetEndParameter(0), arc.GetEndParameter(1));


					// Each original end point is joined to the matching offset-arc end; if that
					// connector crosses the offset arc, it is split there into two lines.
					XYZ arcStart = offsetArc.GetEndPoint(0);
					XYZ arcEnd = offsetArc.GetEndPoint(1);
					Line ls = Line.CreateBound(start, arcStart);
					Line le = Line.CreateBound(end, arcEnd);
					XYZ ptInResltStart;
					XYZ ptIntResltEnd;
					if (!GetArcLineIntersectPt(offsetArc, ls, arcStart, out ptInResltStart))
					{
						driveCurves.Add(Line.CreateBound(start, arcStart));
					}
					else
					{
						driveCurves.Add(Line.CreateBound(start, ptInResltStart));
						driveCurves.Add(Line.CreateBound(ptInResltStart, arcStart));
					}

					if (!GetArcLineIntersectPt(offsetArc, le, arcEnd, out ptIntResltEnd))
					{
						driveCurves.Add(Line.CreateBound(arcEnd, end));
					}
					else
					{
						driveCurves.Add(Line.CreateBound(arcEnd, ptIntResltEnd));
						driveCurves.Add(Line.CreateBound(ptIntResltEnd, end));
					}


					// The offset arc is appended last, after the connectors.
					driveCurves.Add(offsetArc.Clone());
					return driveCurves;
				}

				// Grids that are neither lines nor arcs yield an empty list in this mode.
				return driveCurves;
			}

			//轴网按分段显示
			if (insertGridMode == CurveDriveInsertMode.ByDividedSegments || insertGridMode == CurveDriveInsertMode.ByDividedNet)
			{
				Line line = grid.Curve as Line;
				if (line != null)
				{
					XYZ currStart = line.GetEndPoint(0);
					XYZ currEnd = line.GetEndPoint(1);
					// Walks the crossings in ascending parameter order, emitting a line from the
					// previous point to each crossing. Example: a line from 0 to 8 crossed at
					// parameters 0.25 and 0.75 yields 0–2, 2–6 and 6–8.
					foreach (PointOnGrid pg in pgs)
					{
						XYZ itemPt = grid.Curve.Evaluate(pg.Parameter, true);
						if (itemPt == null)
						{
							continue;
						}
						currEnd = itemPt;
						Curve currCurve = Line.CreateBound(currStart, currEnd).Clone();
						driveCurves.Add(currCurve.Clone());
						currStart = currEnd;
					}
					//单跨大轴网的AxisExtend的终点
					currEnd = line.GetEndPoint(1);
					driveCurves.Add(Line.CreateBound(currStart, currEnd).Clone());
					return driveCurves;
				}

				Arc arc = grid.Curve as Arc;
				if (arc != null)
				{

					XYZ p0 = arc.Evaluate(0, false);
					XYZ p1 = arc.Evaluate(0.5, false);
					XYZ p2 = arc.Evaluate(1, false);
					XYZ r = (p0 - p1).CrossProduct(p2 - p1).Normalize();
					double radius = arc.Radius + r.Z * offset;
					Plane plane = Plane.CreateByNormalAndOrigin(arc.Normal, arc.Center);
					Arc offsetArc = Arc.Create(plane, radius, arc.GetEndParameter(0), arc.GetEndParameter(1));

					List<XYZ> startPoints = new List<XYZ>();
					startPoints.Add(offsetArc.GetEndPoint(0));
					List<XYZ> endPoints = new List<XYZ>();
					// Only crossings strictly inside (0, 1) split the arc. startPoints gets the
					// offset-arc start and then each crossing, while endPoints gets each crossing
					// and then the offset-arc end, so both lists have the same length and pair up
					// by index.
					for (int i = 0; i < pgs.Count; i++)
					{
						PointOnGrid pg = pgs[i];
						if (pg.Parameter <= 0)
						{
							continue;
						}
						if (pg.Parameter >= 1)
						{
							continue;
						}
						XYZ itemPt = grid.Curve.Evaluate(pg.Parameter, true);
						if (itemPt == null)
						{
							continue;
						}
						endPoints.Add(itemPt);
						startPoints.Add(itemPt);
					}
					endPoints.Add(offsetArc.GetEndPoint(1));

					// The first pass emits only the connector from the grid start to the
					// offset-arc start, split where it meets the offset arc. Middle passes emit
					// chords between consecutive crossings. The last pass joins the final crossing
					// to the grid end, split where the end connector meets the offset arc.
					for (int i = 0; i < startPoints.Count; i++)
					{
						XYZ s0 = startPoints[i];
						XYZ e0 = endPoints[i];
						Line ls = Line.CreateBound(start, s0);
						Line le = Line.CreateBound(end, e0);
						XYZ ptInResltStart;
						XYZ ptIntResltEnd;
						// 通过弧线和直线求交点
						if (driveCurves.Count == 0)
						{
							if (!GetArcLineIntersectPt(offsetArc, ls, s0, out ptInResltStart))
							{
								driveCurves.Add(Line.CreateBound(start, s0));
							}
							else
							{
								driveCurves.Add(Line.CreateBound(start, ptInResltStart));
								driveCurves.Add(Line.CreateBound(ptInResltStart, s0));
							}
						}
						else if (i == startPoints.Count - 1)
						{
							if (!GetArcLineIntersectPt(offsetArc, le, e0, out ptIntResltEnd))
							{
								driveCurves.Add(Line.CreateBound(s0, end));
							}
							else
							{
								driveCurves.Add(Line.CreateBound(s0, ptIntResltEnd));
								driveCurves.Add(Line.CreateBound(ptIntResltEnd, end));
							}
						}
						else
						{
							driveCurves.Add(Line.CreateBound(s0, e0));
						}


					}
					driveCurves.Add(offsetArc.Clone());
					return driveCurves;
				}

				return driveCurves;
			}

			// In this mode a straight grid is returned whole, and an arc is replaced by chords
			// through its extreme crossings.
			if (insertGridMode == CurveDriveInsertMode.ByCurrentSegment)
			{
				//根据轴线上点的个数，分成不同的分段
				//直线：分1段，去除与左右轴线的相交
				//弧线：
				//（1）两侧不完整分2段，接在最边缘的轴线后；
				//（2）一侧，一个交点，分2段，前一段接立轴线，后一段画到右侧的轴线
				//（3）两个交点，分3段，左段到前一轴，中间段，后一段

				Line line = grid.Curve as Line;
				if (line != null)
				{
					Line lineClone = line.Clone() as Line;
					driveCurves.Add(lineClone.Clone());
					return driveCurves;
				}
				Arc arc = grid.Curve as Arc;
				if (arc != null)
				{
					// One crossing gives two chords, start to crossing and crossing to end; two or
					// more give three chords through the first and last crossings only, ignoring
					// those in between.
					if (pgs.Count == 1)
					{
						XYZ start3 = grid.Curve.Evaluate(pgs[0].Parameter, true);
						if (start3 != null)
						{
							driveCurves.Add(Line.CreateBound(start, start3));
							driveCurves.Add(Line.CreateBound(start3, end));
							return driveCurves;
						}
					}

					if (pgs.Count >= 2)
					{
						XYZ start1 = grid.Curve.Evaluate(pgs[0].Parameter, true);
						XYZ end1 = grid.Curve.Evaluate(pgs[pgs.Count - 1].Parameter, true);
						if (start1 != null && end1 != null)
						{
							driveCurves.Add(Line.CreateBound(start, start1));
							driveCurves.Add(Line.CreateBound(start1, end1));
							driveCurves.Add(Line.CreateBound(end1, end));
							return driveCurves;
						}
					}
				}
			}
			// Reached for ByNone, for curves other than lines and arcs, or when an arc's crossings
			// cannot be evaluated; callers get null here but an empty list when there are no
			// crossings.
			return null;

		}

		/// <summary>
		/// 求出一段轴网的添加到Window中的分段
		/// </summary>
		/// <param name="insertGridMode"></param>
		/// <param name="doc"></param>
		/// <param name="grids"></param>
		/// <returns></returns>
		public static List<Curve> CalculateGridSegmentsWindow(CurveDriveInsertMode insertGridMode, Document doc, IList<Grid> grids)
		{
			List<Curve> driveCurves = new List<Curve>();
			// Only a single grid is handled; any other count returns an empty list.
			if (grids.Count == 1)
			{
				Grid grid = grids[0];
				XYZ start = grid.Curve.GetEndPoint(0);
				XYZ end = grid.Curve.GetEndPoint(1);

				//直线：分1段，去除与左右轴线的相交
				//弧线：
				//（1）两侧不完整分2段，接在最边缘的轴线后；
				//（2）一侧，一个交点，分2段，前一段接立轴线，后一段画到右侧的轴线
				//（3）两个交点，分3段，左段到前一轴，中间段，后一段

				Line line = grid.Curve as Line;
				if (line != null)
				{
					List<PointOnGrid> pgs = GetSortedIntersectingPoints(doc, grid);

					// Because GetSortedIntersectingPoints skips line-line crossings, a straight
					// grid is split into three lines only when at least two crossings with curved
					// grids exist; otherwise it is returned whole.
					if (pgs != null && pgs.Count >= 2)
					{
						XYZ start2 = grid.Curve.Evaluate(pgs[0].Parameter, true);       //按理说pgs.Count应该等于2
						XYZ end2 = grid.Curve.Evaluate(pgs[pgs.Count - 1].Parameter, true);
						if (start2 != null && end2 != null)
						{
							Line lineClone = line.Clone() as Line;
							driveCurves.Add(Line.CreateBound(lineClone.GetEndPoint(0), start2));
							driveCurves.Add(Line.CreateBound(start2, end2));
							driveCurves.Add(Line.CreateBound(end2, lineClone.GetEndPoint(1)));
						}
						else
						{
							Line lineClone = line.Clone() as Line;
							driveCurves.Add(lineClone.Clone());
						}
					}
					else
					{
						Line lineClone = line.Clone() as Line;
						driveCurves.Add(lineClone.Clone());
					}

					return driveCurves;
				}

				Arc arc = grid.Curve as Arc;
				if (arc != null)
				{
					List<PointOnGrid> pgs = GetSortedIntersectingPoints(doc, grid);
					if (pgs == null)
					{
						return driveCurves;
					}
					if (pgs.Count == 1)
					{
						XYZ start3 = grid.Curve.Evaluate(pgs[0].Parameter, true);
						if (start3 != null)
						{
							// For arcs the unmodified arc comes first, followed by the chords;
							// with no crossings nothing is returned.
							driveCurves.Add(arc.Clone());
							driveCurves.Add(Line.CreateBound(start, start3));
							driveCurves.Add(Line.CreateBound(start3, end));
							return driveCurves;
						}
					}

					if (pgs.Count >= 2)
					{
						XYZ start4 = grid.Curve.Evaluate(pgs[0].Parameter, true);
						XYZ end4 = grid.Curve.Evaluate(pgs[pgs.Count - 1].Parameter, true);
						if (start4 != null && end4 != null)
						{
							driveCurves.Add(arc.Clone());
							driveCurves.Add(Line.CreateBound(start, start4));
							driveCurves.Add(Line.CreateBound(start4, end4));
							driveCurves.Add(Line.CreateBound(end4, end));
						}
					}
				}
				return driveCurves;
			}
			else
			{
				return driveCurves;
			}
		}

		// 沿直线的垂直方向偏移基点
		public XYZ OffsetPointAlongLine(Line line, XYZ basePoint, XYZ pt, double offset)
		{
			// Moves basePoint by offset perpendicular to the line, toward the side where pt lies,
			// because (d × v) × d is the part of v = pt − basePoint normal to d. Example: line
			// along X, basePoint at the origin, pt (5,3,0) and offset 2 give (0,2,0). If pt lies
			// along the line direction from basePoint, basePoint is returned unchanged. Unlike the
			// other members, this is an instance method.
			XYZ line0 = line.Direction.Normalize();

			XYZ vec = pt - basePoint;
			XYZ vec2 = line0.CrossProduct(vec);

			if (vec2.IsAlmostEqualTo(XYZ.Zero, CalreRen.GeoHelper.Eps))
			{
				return basePoint;
			}
			XYZ r = vec2.CrossProduct(line0).Normalize();

			return basePoint + r * offset;
		}

		// 弧线和直接相交
		public static bool GetArcLineIntersectPt(Arc offsetArc, Curve line, XYZ ptClosePt, out XYZ resultPt)
		{
			// resultPt defaults to ptClosePt, so callers get a usable point even on false; only
			// the first intersection in the array is used.
			resultPt = ptClosePt;
			IntersectionResultArray resultArrayStart;
			SetComparisonResult result0 = offsetArc.Intersect(line, out resultArrayStart);
			if (resultArrayStart != null && resultArrayStart.Size > 0)
			{
				var result = resultArrayStart.get_Item(0);
				if (result != null)
				{
					resultPt = result.XYZPoint;
					return true;
				}
			}
			return false;
		}

		public static Grid GetGridByName(Document doc, string name)
		{
			if (doc == null)
			{
				return null;
			}

			FilteredElementCollector collector = new FilteredElementCollector(doc);
			// Exact, case-sensitive match on Element.Name; the first grid found wins, and null
			// means no match or no document.
			IEnumerable<Element> gridCollector = collector.OfClass(typeof(Grid)).Where(elem => elem.Name == name);
			foreach (Element elem in gridCollector)
			{
				Grid grid = elem as Grid;
				if (grid == null)
				{
					continue;
				}
				return grid;
			}

			return null;
		}
		//通过轴网格式名称获取轴网类型
		public static Autodesk.Revit.DB.GridType GetGridTypeByName(Document doc, string name)
		{
			if (doc == null)
			{
				return null;
			}
			FilteredElementCollector collector = new FilteredElementCollector(doc);
			// The same lookup for grid types: the first exact-name match, or null.
			IEnumerable<Element> gridTypeCollector = collector.OfClass(typeof(Autodesk.Revit.DB.GridType)).Where(elem => elem.Name == name);

			if (null == gridTypeCollector || gridTypeCollector.Count() == 0)
			{
				return null;
			}

			foreach (Element elem in gridTypeCollector)
			{
				GridType gridType = elem as GridType;
				if (gridType == null)
				{
					continue;
				}
				return gridType;
			}
			return null;
		}

		/// <summary>
		/// 创建新的轴网格式
		/// </summary>
		/// <param name="doc">doc</param>
		/// <param name="sourceType">源类型</param>
		/// <param name="typeName">新类型名称</param>
		/// <returns></returns>
		public static GridType CreateGridType(Document doc, GridType sourceType, string typeName)
		{
			// Duplicate adds a new type to the document, so this has to run inside an open
			// transaction; the copy is returned cast to GridType.
			GridType duplicatedType = sourceType.Duplicate(typeName) as GridType;

			return duplicatedType;
		}


		// 返回所有的轴号后缀字符串
		public static List<string> GetAllBubbleSuffix()
		{
			List<string> strList = new List<string>();
			// Loops over seven values although BubbleSuffix names only four; C# allows the casts,
			// so all seven letters of GetBubbleSuffix's table are returned in table order.
			for (int i = 0; i < 7; i++)
			{
				string itemStr = GetBubbleSuffix((BubbleSuffix)i);
				strList.Add(itemStr);
			}
			return strList;
		}

		// 根据轴号后缀类型枚举，返回轴号后缀字符串
		public static string GetBubbleSuffix(BubbleSuffix type)
		{
			List<string> bubbleSuffixList = (new string[] { "F", "M", "G", "L", "Q", "B", "W" }).ToList();
			// The enum's integer value indexes the table, so BubbleSuffix.End (2) gives "G";
			// values below 0 or above 6 throw ArgumentOutOfRangeException.
			string suffixStr = bubbleSuffixList[(int)type];
			return suffixStr;
		}
	}
}
