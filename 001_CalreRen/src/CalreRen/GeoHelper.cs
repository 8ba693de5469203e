using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
namespace CalreRen
{
	public class GeoHelper
	{
		#region Tolerance
		private const double _eps = 1.0E-09;

		public static double Eps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return _eps;
			}
		}

		private const double _minimumSlope = 0.3;

		public static double MinLineLength
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return _eps;
			}
		}

		public static double TolPointOnPlane
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return _eps;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsZero(double a, double tolerance)
		{
			return tolerance > Math.Abs(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsZero(double a)
		{
			return IsZero(a, _eps);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEqual(double a, double b)
		{
			return IsZero(b - a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Compare(double a, double b)
		{
			int result = IsEqual(a, b) ? 0 : (a < b ? -1 : 1);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Compare(XYZ p, XYZ q)
		{
			bool flag = Compare(p.X, q.X) != 0;
			bool flag2;
			if (flag) {
				flag2 = (Compare(p.X, q.X) < 0);
			} else {
				flag = (Compare(p.Y, q.Y) != 0);
				if (flag) {
					flag2 = (Compare(p.Y, q.Y) < 0);
				} else {
					flag = (Compare(p.Z, q.Z) != 0);
					if (flag) {
						flag2 = (Compare(p.Z, q.Z) < 0);
					} else {
						flag2 = false;
					}
				}
			}
			int result;
			if (flag2) {
				result = -1;
			} else {
				flag = (Compare(p.X, q.X) == 0 && Compare(p.Y, q.Y) == 0 && Compare(p.Z, q.Z) == 0);
				if (flag) {
					result = 0;
				} else {
					result = 1;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Compare(Plane a, Plane b)
		{
			bool flag = Compare(a.XVec, b.XVec) != 0;
			bool flag2;
			if (flag) {
				flag2 = (Compare(a.XVec, b.XVec) < 0);
			} else {
				flag = (Compare(a.YVec, b.YVec) != 0);
				if (flag) {
					flag2 = (Compare(a.YVec, b.YVec) < 0);
				} else {
					flag = (Compare(a.Origin, b.Origin) != 0);
					if (flag) {
						flag2 = (Compare(a.Origin, b.Origin) < 0);
					} else {
						flag2 = false;
					}
				}
			}
			int result;
			if (flag2) {
				result = -1;
			} else {
				flag = (Compare(a.XVec, b.XVec) == 0 && Compare(a.YVec, b.YVec) == 0 && Compare(a.Origin, b.Origin) == 0);
				if (flag) {
					result = 0;
				} else {
					result = 1;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEqual(XYZ p, XYZ q)
		{
			return Compare(p, q) == 0;
		}
		#endregion
		#region Boolean2 Logic

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool BoundingBoxXyzContains(BoundingBoxXYZ bb, XYZ p)
		{
			bool flag = bb.Min.X <= p.X && p.X <= bb.Max.X && bb.Min.Y <= p.Y && p.Y <= bb.Max.Y && bb.Min.Z <= p.Z;
			return flag && p.Z <= bb.Max.Z;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsPerpendicular(XYZ v, XYZ w)
		{
			double a = v.DotProduct(w);
			return IsZero(a, _eps);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsParallel(XYZ p, XYZ q)
		{
			XYZ v = p.CrossProduct(q);
			return IsZero(v.GetLength());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsHorizontal(XYZ v)
		{
			return IsZero(v.Z);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVertical(XYZ v)
		{
			return IsZero(v.X) && IsZero(v.Y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVertical(XYZ v, double tolerance)
		{
			double num = Math.Sqrt(v.X * v.X + v.Y * v.Y);
			double num2 = v.Z / num;
			return num2 >= tolerance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsHorizontal(Edge e)
		{
			XYZ p = e.AsCurveFollowingFace(e.GetFace(0)).GetEndPoint(1);
			XYZ q = e.AsCurveFollowingFace(e.GetFace(0)).GetEndPoint(0);
			bool flag = !GeoHelper.IsEqual(p.Z, q.Z);
			return !flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsHorizontal(PlanarFace f)
		{
			return IsVertical(f.FaceNormal);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVertical(PlanarFace f)
		{
			return IsHorizontal(f.FaceNormal);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVertical(CylindricalFace f)
		{
			return IsVertical(f.Axis);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool PointsUpwards(XYZ v)
		{
			double c = v.Z / v.GetLength();
			return c >= _minimumSlope;
		}
		#endregion
		#region Min and Max

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Max(double[] a)
		{
			double num = a[0];
			double result;
			if (a.Length == 1) {
				result = num;
			} else {
				for (int i = 1; i < a.Length; i++) {
					num = Math.Max(num, a[i]);
				}
				result = num;
			}
			return result;
		}
		#endregion
		#region Line-Related

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ Midpoint(XYZ p, XYZ q)
		{
			XYZ result = new XYZ(0.5 * (p.X + q.X), 0.5 * (p.Y + q.Y), 0.5 * (p.Z + q.Z));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ Midpoint(Line line)
		{
			XYZ result = GeoHelper.Midpoint(line.Origin, line.GetEndPoint(1));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ Normal(Line line)
		{
			XYZ origin = line.Origin;
			XYZ endPoint = line.GetEndPoint(1);
			XYZ xyz = endPoint.Subtract(origin);
			XYZ result = new XYZ(xyz.Y, -xyz.X, xyz.Z);
			return result;
		}
		#endregion
		#region BoundingBoxXYZ Corners

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ[] GetBottomCorners(BoundingBoxXYZ b)
		{
			double z = b.Min.Z;
			XYZ[] array = new XYZ[]
			{
				new XYZ(b.Min.X, b.Min.Y, z),
				new XYZ(b.Max.X, b.Min.Y, z),
				new XYZ(b.Max.X, b.Max.Y, z),
				new XYZ(b.Min.X, b.Max.Y, z)
			};
			return array;
		}
		#endregion
		#region Intersection Geometry

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ Intersection(Curve c1, Curve c2)
		{
			XYZ origin = c1.GetEndPoint(0);
			XYZ endPoint = c1.GetEndPoint(1);
			XYZ xyz = endPoint - origin;
			XYZ origin2 = c2.GetEndPoint(0);
			XYZ endPoint2 = c2.GetEndPoint(1);
			XYZ xyz2 = endPoint2 - origin2;
			XYZ xyz3 = xyz.CrossProduct(xyz2);
			XYZ result;
			if (xyz3.GetLength() < _eps) {
				result = null;
			} else {
				XYZ v = xyz2.CrossProduct(xyz3);
				double t = (origin2 - origin).DotProduct(v) / xyz.DotProduct(v);
				result = origin + t * xyz;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double SignedDistanceTo(Plane plane, XYZ p)
		{
			XYZ xyz = p - plane.Origin;
			double result = plane.Normal.DotProduct(xyz);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ ProjectOnto(Plane plane, XYZ p)
		{
			double d = GeoHelper.SignedDistanceTo(plane, p);
			XYZ result = p - d * plane.Normal;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UV ProjectInto(Plane plane, XYZ p)
		{
			XYZ v = GeoHelper.ProjectOnto(plane, p);
			XYZ xyz = v - plane.Origin;
			double u = plane.XVec.DotProduct(xyz);
			double v2 = plane.YVec.DotProduct(xyz);
			UV result = new UV(u, v2);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetGeoEndPoints(GeometryObject obj, out XYZ st, out XYZ ed)
		{
			st = null;
			ed = null;
			if (obj is PolyLine) {
				PolyLine polyLine = (PolyLine)obj;
				IList<XYZ> coordinates = polyLine.GetCoordinates();
				if (coordinates != null && coordinates.Count > 0) {
					st = coordinates.FirstOrDefault<XYZ>();
					ed = coordinates.LastOrDefault<XYZ>();
				}
			} else {
				if (obj is Curve) {
					Curve curve = (Curve)obj;
					st = curve.GetEndPoint(0);
					ed = curve.GetEndPoint(1);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Outline GetGeoOutLine(GeometryObject obj)
		{
			Outline result;
			if (obj is PolyLine) {
				PolyLine polyLine = (PolyLine)obj;
				IList<XYZ> coordinates = polyLine.GetCoordinates();
				if (coordinates != null && coordinates.Count > 0) {
					Outline outline = new Outline(coordinates[0], coordinates[0]);
					using (IEnumerator<XYZ> enumerator = coordinates.GetEnumerator()) {
						while (enumerator.MoveNext()) {
							XYZ xyz = enumerator.Current;
							outline.AddPoint(xyz);
						}
					}
					result = outline;
				} else {
					result = null;
				}
			} else {
				if (obj is Curve) {
					Curve curve = (Curve)obj;
					result = GeoHelper.GetCurveOutLine(curve);
				} else {
					if (obj is GeometryInstance) {
						GeometryInstance geometryInstance = (GeometryInstance)obj;
						GeometryElement symbolGeometry = geometryInstance.GetSymbolGeometry();
						if (symbolGeometry != null) {
							BoundingBoxXYZ boundingBox = symbolGeometry.GetBoundingBox();
							if (boundingBox != null) {
								Outline outline2 = new Outline(boundingBox.Min, boundingBox.Max);
								result = outline2;
							} else {
								result = null;
							}
						} else {
							result = null;
						}
					} else {
						result = null;
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CurveLoop GetGeoCurveLoop(GeometryObject obj)
		{
			CurveLoop result;
			if (obj is PolyLine) {
				PolyLine polyLine = (PolyLine)obj;
				IList<XYZ> coordinates = polyLine.GetCoordinates();
				if (coordinates != null && coordinates.Count > 0) {
					CurveLoop curveLoop = new CurveLoop();
					for (int i = 0; i < coordinates.Count - 1; i++) {
						Curve curve = Line.CreateBound(coordinates[i], coordinates[i + 1]);
						curveLoop.Append(curve);
					}
					result = curveLoop;
				} else {
					result = null;
				}
			} else {
				if (obj is Curve) {
					Curve curve2 = (Curve)obj;
					CurveLoop curveLoop2 = new CurveLoop();
					curveLoop2.Append(curve2);
					result = curveLoop2;
				} else {
					if (obj is GeometryInstance) {
						GeometryInstance geometryInstance = (GeometryInstance)obj;
						GeometryElement symbolGeometry = geometryInstance.GetSymbolGeometry();
						if (symbolGeometry != null) {
							BoundingBoxXYZ boundingBox = symbolGeometry.GetBoundingBox();
							if (boundingBox != null) {
								Transform transform = geometryInstance.Transform;
								XYZ xyz = transform.OfPoint(boundingBox.Min);
								XYZ xyz2 = transform.OfPoint(new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Min.Z));
								XYZ xyz3 = transform.OfPoint(new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Min.Z));
								XYZ xyz4 = transform.OfPoint(new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Min.Z));
								Curve curve3 = Line.CreateBound(xyz, xyz2);
								Curve curve4 = Line.CreateBound(xyz2, xyz3);
								Curve curve5 = Line.CreateBound(xyz3, xyz4);
								Curve curve6 = Line.CreateBound(xyz4, xyz);
								CurveLoop curveLoop3 = new CurveLoop();
								curveLoop3.Append(curve3);
								curveLoop3.Append(curve4);
								curveLoop3.Append(curve5);
								curveLoop3.Append(curve6);
								result = curveLoop3;
							} else {
								result = null;
							}
						} else {
							result = null;
						}
					} else {
						result = null;
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Outline GetCurveOutLine(Curve curve)
		{
			Outline result;
			if (curve is Line) {
				Line line = (Line)curve;
				Outline outline = new Outline(line.Origin, line.Origin);
				outline.AddPoint(line.GetEndPoint(1));
				result = outline;
			} else {
				if (curve is Arc) {
					IList<XYZ> tessellateCurvePoints = curve.Tessellate();
					if (tessellateCurvePoints != null) {
						Outline outline2 = new Outline(tessellateCurvePoints[0], tessellateCurvePoints[0]);
						using (IEnumerator<XYZ> enumerator = tessellateCurvePoints.GetEnumerator()) {
							while (enumerator.MoveNext()) {
								XYZ xyz = enumerator.Current;
								outline2.AddPoint(xyz);
							}
						}
						result = outline2;
					} else {
						result = null;
					}
				} else {
					result = null;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Outline GetOutLineByExtrusion(IList<CurveLoop> listLoop, XYZ direction, double extDist)
		{
			double num = 1E+100;
			double num2 = -1E+100;
			double num3 = 1E+100;
			double num4 = -1E+100;
			double num5 = 1E+100;
			double num6 = -1E+100;
			Outline result;
			if (listLoop == null || direction == null) {
				result = null;
			} else {
				XYZ a;
				if (extDist == 0.0) {
					IEnumerator<CurveLoop> enumerator = listLoop.GetEnumerator();
					try {
						while (enumerator.MoveNext()) {
							CurveLoop curveLoop = enumerator.Current;
							IEnumerator<Curve> enumerator2 = curveLoop.GetEnumerator();
							try {
								while (enumerator2.MoveNext()) {
									Curve curve = enumerator2.Current;
									if (curve is Line) {
										Line line = (Line)curve;
										XYZ origin = line.Origin;
										XYZ endPoint = line.GetEndPoint(1);
										if (origin.X < num) {
											num = origin.X;
										}
										if (origin.X > num2) {
											num2 = origin.X;
										}
										if (origin.Y < num3) {
											num3 = origin.Y;
										}
										if (origin.Y > num4) {
											num4 = origin.Y;
										}
										if (origin.Z < num5) {
											num5 = origin.Z;
										}
										if (origin.Z > num6) {
											num6 = origin.Z;
										}
										if (endPoint.X < num) {
											num = endPoint.X;
										}
										if (endPoint.X > num2) {
											num2 = endPoint.X;
										}
										if (endPoint.Y < num3) {
											num3 = endPoint.Y;
										}
										if (endPoint.Y > num4) {
											num4 = endPoint.Y;
										}
										if (endPoint.Z < num5) {
											num5 = endPoint.Z;
										}
										if (endPoint.Z > num6) {
											num6 = endPoint.Z;
										}
									} else {
										if (curve is Arc) {
											IList<XYZ> tessellateCurvePoints = curve.Tessellate();
											using (IEnumerator<XYZ> enumerator3 = tessellateCurvePoints.GetEnumerator()) {
												while (enumerator3.MoveNext()) {
													XYZ xyz = enumerator3.Current;
													if (xyz.X < num) {
														num = xyz.X;
													}
													if (xyz.X > num2) {
														num2 = xyz.X;
													}
													if (xyz.Y < num3) {
														num3 = xyz.Y;
													}
													if (xyz.Y > num4) {
														num4 = xyz.Y;
													}
													if (xyz.Z < num5) {
														num5 = xyz.Z;
													}
													if (xyz.Z > num6) {
														num6 = xyz.Z;
													}
												}
											}
										} else {
											if (curve is Ellipse) {
												IList<XYZ> tessellateCurvePoints2 = curve.Tessellate();
												using (IEnumerator<XYZ> enumerator4 = tessellateCurvePoints2.GetEnumerator()) {
													while (enumerator4.MoveNext()) {
														XYZ xyz = enumerator4.Current;
														if (xyz.X < num) {
															num = xyz.X;
														}
														if (xyz.X > num2) {
															num2 = xyz.X;
														}
														if (xyz.Y < num3) {
															num3 = xyz.Y;
														}
														if (xyz.Y > num4) {
															num4 = xyz.Y;
														}
														if (xyz.Z < num5) {
															num5 = xyz.Z;
														}
														if (xyz.Z > num6) {
															num6 = xyz.Z;
														}
													}
												}
											} else {
												if (curve is NurbSpline) {
													IList<XYZ> tessellateCurvePoints3 = curve.Tessellate();
													using (IEnumerator<XYZ> enumerator5 = tessellateCurvePoints3.GetEnumerator()) {
														while (enumerator5.MoveNext()) {
															XYZ xyz = enumerator5.Current;
															if (xyz.X < num) {
																num = xyz.X;
															}
															if (xyz.X > num2) {
																num2 = xyz.X;
															}
															if (xyz.Y < num3) {
																num3 = xyz.Y;
															}
															if (xyz.Y > num4) {
																num4 = xyz.Y;
															}
															if (xyz.Z < num5) {
																num5 = xyz.Z;
															}
															if (xyz.Z > num6) {
																num6 = xyz.Z;
															}
														}
													}
												}
											}
										}
									}
								}
							} finally {
								if (enumerator2 != null) {
									enumerator2.Dispose();
								}
							}
						}
					} finally {
						if (enumerator != null) {
							enumerator.Dispose();
						}
					}
					XYZ max = new XYZ(num2, num4, num6);
					XYZ min = new XYZ(num, num3, num5);
					Outline outline = new Outline(min, max);
					result = outline;
				} else {
					a = direction.Normalize().Multiply(extDist);
					Solid solid = null;
					try {
						IList<CurveLoop> list = new List<CurveLoop>();
						list.Add(listLoop[0]);
						solid = GeometryCreationUtilities.CreateExtrusionGeometry(list, -a, extDist);
					}
					catch {
						result = GeoHelper.GetOutlineByElement(null);
						return result;
					}
					if (solid != null) {
						result = GeoHelper.GetOutlineBySolid(solid);
					} else {
						result = null;
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Outline GetOutlineBySolid(Solid solid)
		{
			Outline result;
			if (solid == null) {
				result = null;
			} else {
				BoundingBoxXYZ boundingBox = solid.GetBoundingBox();
				if (boundingBox == null) {
					result = null;
				} else if (boundingBox.Transform == null) {
					Outline outline = new Outline(boundingBox.Min, boundingBox.Max);
					result = outline;
				} else {
					XYZ min = boundingBox.Min;
					XYZ xyz = new XYZ(boundingBox.Min.X, boundingBox.Min.Y, boundingBox.Max.Z);
					XYZ xyz2 = new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Max.Z);
					XYZ xyz3 = new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Min.Z);
					XYZ xyz4 = new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Min.Z);
					XYZ xyz5 = new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Max.Z);
					XYZ xyz6 = new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Min.Z);
					XYZ max = boundingBox.Max;
					List<XYZ> list = new List<XYZ>();
					list.Add(min);
					list.Add(xyz);
					list.Add(xyz2);
					list.Add(xyz3);
					list.Add(xyz4);
					list.Add(xyz5);
					list.Add(xyz6);
					list.Add(max);
					Transform transform = boundingBox.Transform;
					List<XYZ> list2 = new List<XYZ>();
					list.ForEach(delegate(XYZ p)
					{
						list2.Add(transform.OfPoint(p));
					});
					XYZ xyz7 = null;
					XYZ xyz8 = null;
					foreach (XYZ xyz9 in list2) {
						if (xyz7 == null || xyz8 == null) {
							xyz8 = xyz9;
							xyz7 = xyz9;
						} else {
							if (xyz7.X < xyz9.X) {
								xyz7 = new XYZ(xyz9.X, xyz7.Y, xyz7.Z);
							}
							if (xyz7.Y < xyz9.Y) {
								xyz7 = new XYZ(xyz7.X, xyz9.Y, xyz7.Z);
							}
							if (xyz7.Z < xyz9.Z) {
								xyz7 = new XYZ(xyz7.X, xyz7.Y, xyz9.Z);
							}
							if (xyz8.X > xyz9.X) {
								xyz8 = new XYZ(xyz9.X, xyz8.Y, xyz8.Z);
							}
							if (xyz8.Y > xyz9.Y) {
								xyz8 = new XYZ(xyz8.X, xyz9.Y, xyz8.Z);
							}
							if (xyz8.Z > xyz9.Z) {
								xyz8 = new XYZ(xyz8.X, xyz8.Y, xyz9.Z);
							}
						}
					}
					if (xyz7 == null || xyz8 == null) {
						result = boundingBox.ToOutline();
					} else {
						result = new Outline(xyz8, xyz7);
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Outline GetOutlineByElement(Element elem)
		{
			Outline result;
			if (elem == null) {
				result = null;
			} else {
				BoundingBoxXYZ boundingBoxXYZ = elem.get_BoundingBox(null);
				if (boundingBoxXYZ == null) {
					try {
						elem.get_Geometry(new Options());
					}
					catch (Exception) {
						Outline outline = null;
						result = outline;
						return result;
					}
					result = null;
				} else {
					XYZ min = boundingBoxXYZ.Min;
					XYZ xyz = new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Max.Z);
					XYZ xyz2 = new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Max.Z);
					XYZ xyz3 = new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z);
					XYZ xyz4 = new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Min.Z);
					XYZ xyz5 = new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Max.Z);
					XYZ xyz6 = new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z);
					XYZ max = boundingBoxXYZ.Max;
					List<XYZ> list = new List<XYZ>();
					list.Add(min);
					list.Add(xyz);
					list.Add(xyz2);
					list.Add(xyz3);
					list.Add(xyz4);
					list.Add(xyz5);
					list.Add(xyz6);
					list.Add(max);
					Transform transform = Transform.Identity.Inverse;
					List<XYZ> list2 = new List<XYZ>();
					list.ForEach(delegate(XYZ p)
					{
						list2.Add(transform.OfPoint(p));
					});
					XYZ xyz7 = null;
					XYZ xyz8 = null;
					foreach (XYZ xyz9 in list2) {
						if (xyz7 == null || xyz8 == null) {
							xyz8 = xyz9;
							xyz7 = xyz9;
						} else {
							if (xyz7.X < xyz9.X) {
								xyz7 = new XYZ(xyz9.X, xyz7.Y, xyz7.Z);
							}
							if (xyz7.Y < xyz9.Y) {
								xyz7 = new XYZ(xyz7.X, xyz9.Y, xyz7.Z);
							}
							if (xyz7.Z < xyz9.Z) {
								xyz7 = new XYZ(xyz7.X, xyz7.Y, xyz9.Z);
							}
							if (xyz8.X > xyz9.X) {
								xyz8 = new XYZ(xyz9.X, xyz8.Y, xyz8.Z);
							}
							if (xyz8.Y > xyz9.Y) {
								xyz8 = new XYZ(xyz8.X, xyz9.Y, xyz8.Z);
							}
							if (xyz8.Z > xyz9.Z) {
								xyz8 = new XYZ(xyz8.X, xyz8.Y, xyz9.Z);
							}
						}
					}
					if (xyz7 == null || xyz8 == null) {
						result = boundingBoxXYZ.ToOutline();
					} else {
						result = new Outline(xyz8, xyz7);
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BoundingBoxIntersectsFilter GetBoundingIntersectsFilterByElement(Element elem)
		{
			BoundingBoxIntersectsFilter result;
			if (elem == null) {
				result = null;
			} else {
				Outline outline;
				try {
					outline = GeoHelper.GetOutlineByElement(elem);
				}
				catch (Exception) {
					BoundingBoxIntersectsFilter boundingBoxIntersectsFilter = null;
					result = boundingBoxIntersectsFilter;
					return result;
				}
				if (outline == null) {
					result = null;
				} else {
					Outline outline2 = new Outline(new XYZ(outline.MinimumPoint.X - 1.0, outline.MinimumPoint.Y - 1.0, outline.MinimumPoint.Z - 1.0), new XYZ(outline.MaximumPoint.X + 1.0, outline.MaximumPoint.Y + 1.0, outline.MaximumPoint.Z + 1.0));
					BoundingBoxIntersectsFilter boundingBoxIntersectsFilter2 = new BoundingBoxIntersectsFilter(outline2);
					result = boundingBoxIntersectsFilter2;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<XYZ> InterSectCuveCurveLoop(Curve curve, CurveLoop loop)
		{
			List<XYZ> list = new List<XYZ>();
			List<XYZ> result;
			if (curve == null || loop == null) {
				result = list;
			} else {
				Outline curveOutLine = GeoHelper.GetCurveOutLine(curve);
				if (curveOutLine == null) {
					result = list;
				} else {
					List<XYZ> list2 = new List<XYZ>();
					IEnumerator<Curve> enumerator = loop.GetEnumerator();
					try {
						while (enumerator.MoveNext()) {
							Curve curve2 = enumerator.Current;
							Outline curveOutLine2 = GeoHelper.GetCurveOutLine(curve2);
							if (curveOutLine2 != null) {
								if (curveOutLine.Intersects(curveOutLine2, 0.0)) {
									IntersectionResultArray intersectionResultArray;
									SetComparisonResult setComparisonResult = curve.Intersect(curve2, out intersectionResultArray);
									if (setComparisonResult == SetComparisonResult.Overlap) {
										if (intersectionResultArray != null) {
											if (intersectionResultArray.Size > 0) {
												IEnumerator enumerator2 = intersectionResultArray.GetEnumerator();
												try {
													while (enumerator2.MoveNext()) {
														object obj = enumerator2.Current;
														IntersectionResult intersectionResult = (IntersectionResult)obj;
														if (intersectionResult != null) {
															list2.Add(intersectionResult.XYZPoint);
														}
													}
												} finally {
													IDisposable disposable = enumerator2 as IDisposable;
													if (disposable != null) {
														disposable.Dispose();
													}
												}
											}
										}
									}
								}
							}
						}
					} finally {
						IDisposable disposable = enumerator;
						if (disposable != null) {
							disposable.Dispose();
						}
					}
					if (list2.Count == 2) {
						XYZ item = list2[0];
						XYZ item2 = list2[1];
						list.Add(item);
						list.Add(item2);
					}
					result = list;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IList<CurveLoop> GetBoundarys(SpatialElement ele)
		{
			IList<CurveLoop> result;
			if (ele == null) {
				result = null;
			} else {
				SpatialElementBoundaryOptions spatialElementBoundaryOptions = new SpatialElementBoundaryOptions();
				spatialElementBoundaryOptions.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish;
				spatialElementBoundaryOptions.StoreFreeBoundaryFaces = false;
				IList<CurveLoop> list = new List<CurveLoop>();
				IList<IList<BoundarySegment>> boundarySegments = ele.GetBoundarySegments(spatialElementBoundaryOptions);
				if (boundarySegments != null) {
					foreach (IList<BoundarySegment> list2 in boundarySegments) {
						if (list2 != null) {
							List<Curve> list3 = (from bs in list2
							select bs.GetCurve()).ToList<Curve>();
							if (list3.Count > 0) {
								CurveLoop item = CurveLoop.Create(list3);
								list.Add(item);
							}
						}
					}
				}
				result = list;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CurveLoop GetMostOutSideBoundary(SpatialElement ele)
		{
			IList<CurveLoop> boundarys = GeoHelper.GetBoundarys(ele);
			CurveLoop result;
			if (boundarys == null) {
				result = null;
			} else {
				IList<IList<CurveLoop>> list = CurveLoop.ExtractClosedPlanarLoops(boundarys);
				if (list == null) {
					result = null;
				} else {
					int count = boundarys.Count;
					if (count <= 0) {
						result = null;
					} else {
						CurveLoop curveLoop = list[list.Count - 1][0];
						result = curveLoop;
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ FindCentroid(List<Curve> polygon)
		{
			List<XYZ> pts = new List<XYZ>();
			foreach (Curve curve in polygon) {
				pts.AddRange(curve.Tessellate());
			}

			int i;
			for (i = 0; i < pts.Count; i++) {
				XYZ point = pts[i];
				int num = pts.FindIndex(z => z.IsAlmostEqualTo(point));
				if (num != i) {
					pts.RemoveAt(i);
					i--;
				}
			}
			int num2 = pts.Count - 1;
			XYZ result;
			if (num2 < 0) {
				result = null;
			} else {
				double num3 = 0.0;
				double num4 = 0.0;
				double num5 = 0.0;
				double num6 = 0.0;
				if (pts.Count == 1) {
					result = pts[0];
				} else {
					if (pts.Count == 2) {
						result = new XYZ((pts[0].X + pts[1].X) / 2.0, (pts[0].Y + pts[1].Y) / 2.0, (pts[0].Z + pts[1].Z) / 2.0);
					} else {
						for (int j = 0; j < pts.Count; j++) {
							double x = pts[j].X;
							double y = pts[j].Y;
							XYZ xyz = j == num2 ? pts[0] : pts[j + 1];
							double x2 = xyz.X;
							double y2 = xyz.Y;
							double num7 = x * y2 - y * x2;
							num6 += num7;
							num3 += (x + x2) * num7;
							num4 += (y + y2) * num7;
							num5 += (pts[j].Z + xyz.Z) / 2.0;
						}
						result = new XYZ(num3 / (3.0 * num6), num4 / (3.0 * num6), num5 / pts.Count);
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetPolygonArea(List<XYZ> pts)
		{
			int num = pts.Count - 1;
			double result;
			if (num < 0) {
				result = 0.0;
			} else {
				double num3 = 0.0;
				for (int i = 0; i < pts.Count; i++) {
					double x = pts[i].X;
					double y = pts[i].Y;
					XYZ xyz = i == num ? pts[0] : pts[i + 1];
					double x2 = xyz.X;
					double y2 = xyz.Y;
					double num4 = x * y2 - y * x2;
					num3 += num4;
				}
				result = Math.Abs(num3 / 2.0);
			}
			return result;
		}
		#endregion
	}
}
