/*
 * Collects geometry utilities for Revit elements. It covers tolerance-based comparison of numbers,
 * points and planes; orientation tests for vectors, edges and faces; line and plane constructions;
 * axis-aligned outlines and curve loops from geometry objects, solids and elements; room boundary
 * loops; and polygon centroid and area by the shoelace formula. Most tolerance tests go through
 * IsZero with the absolute tolerance _eps, so Compare, IsEqual, IsParallel and the orientation
 * predicates share one notion of zero. The outline helpers build on each other: GetGeoOutLine
 * calls GetCurveOutLine, GetOutLineByExtrusion calls GetOutlineBySolid, and
 * GetBoundingIntersectsFilterByElement calls GetOutlineByElement. The class keeps no state beyond
 * its constants.
 */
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
		/// <summary>
		/// Absolute tolerance behind IsZero, IsEqual and Compare, and the value returned by Eps,
		/// MinLineLength and TolPointOnPlane, so changing it changes all of them at once.
		/// </summary>
		private const double _eps = 1.0E-09;

		public static double Eps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return _eps;
			}
		}

		/// <summary>
		/// Lower bound on the Z part of a unit vector in PointsUpwards. A value of 0.3 accepts
		/// vectors at least about 17.5 degrees above horizontal, since the arcsine of 0.3 is about
		/// 17.5 degrees.
		/// </summary>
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
			// The test is strict: with tolerance 1e-9, a value of exactly 1e-9 is not zero, while
			// 0.9e-9 is.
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
			// The tolerance is absolute, not relative, so 1e6 and 1e6 + 1e-8 are not equal even
			// though their relative difference is tiny.
			return IsZero(b - a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Compare(double a, double b)
		{
			// Values within _eps compare as 0, so equality here is not transitive. For example, 0
			// and 0.6e-9 compare equal, as do 0.6e-9 and 1.2e-9, yet 0 and 1.2e-9 do not.
			return IsEqual(a, b) ? 0 : (a < b ? -1 : 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Compare(XYZ p, XYZ q)
		{
			bool flag = Compare(p.X, q.X) != 0;
			bool isLess;
			if (flag) {
				isLess = (Compare(p.X, q.X) < 0);
			} else {
				flag = (Compare(p.Y, q.Y) != 0);
				if (flag) {
					isLess = (Compare(p.Y, q.Y) < 0);
				} else {
					flag = (Compare(p.Z, q.Z) != 0);
					if (flag) {
						isLess = (Compare(p.Z, q.Z) < 0);
					} else {
						isLess = false;
					}
				}
			}
			int result;
			if (isLess) {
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
			bool isLess;
			if (flag) {
				isLess = (Compare(a.XVec, b.XVec) < 0);
			} else {
				flag = (Compare(a.YVec, b.YVec) != 0);
				if (flag) {
					isLess = (Compare(a.YVec, b.YVec) < 0);
				} else {
					flag = (Compare(a.Origin, b.Origin) != 0);
					if (flag) {
						isLess = (Compare(a.Origin, b.Origin) < 0);
					} else {
						isLess = false;
					}
				}
			}
			int result;
			if (isLess) {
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
			// Equality is per coordinate within _eps, not by distance, so points 0.9e-9 apart on
			// each axis still count as equal.
			return Compare(p, q) == 0;
		}
		#endregion
		#region Boolean2 Logic

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool BoundingBoxXyzContains(BoundingBoxXYZ bb, XYZ p)
		{
			// Inclusive on every face and tested directly against Min and Max without
			// bb.Transform, so p must be given in the box's own coordinates.
			bool flag = bb.Min.X <= p.X && p.X <= bb.Max.X && bb.Min.Y <= p.Y && p.Y <= bb.Max.Y && bb.Min.Z <= p.Z;
			return flag && p.Z <= bb.Max.Z;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsPerpendicular(XYZ v, XYZ w)
		{
			// The vectors are not normalized, so the tolerance applies to the product of their
			// lengths and the cosine; long vectors must be closer to perpendicular to pass.
			double a = v.DotProduct(w);
			return IsZero(a, _eps);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsParallel(XYZ p, XYZ q)
		{
			// A zero cross product means the vectors point the same way or opposite ways, and a
			// zero-length vector counts as parallel to every vector. As in IsPerpendicular, the
			// lengths are not normalized.
			XYZ v = p.CrossProduct(q);
			return IsZero(v.GetLength());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsHorizontal(XYZ v)
		{
			// Only the Z component of the raw vector is tested against _eps.
			return IsZero(v.Z);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVertical(XYZ v)
		{
			// True when both horizontal components vanish within _eps; the zero vector also
			// passes.
			return IsZero(v.X) && IsZero(v.Y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVertical(XYZ v, double tolerance)
		{
			// Slope is rise over horizontal run. For v (1, 0, 2) it is 2, so a tolerance of 1
			// passes. A purely upward vector has run 0 and slope +infinity, which passes. Downward
			// vectors give a negative slope and fail for any non-negative tolerance, and the zero
			// vector gives NaN, which fails.
			double horizontalLength = Math.Sqrt(v.X * v.X + v.Y * v.Y);
			double slope = v.Z / horizontalLength;
			return slope >= tolerance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsHorizontal(Edge e)
		{
			// Only the two end points of the edge, taken along its first adjacent face, are
			// compared by height, so a curved edge whose ends share a Z value also counts as
			// horizontal.
			XYZ p = e.AsCurveFollowingFace(e.GetFace(0)).GetEndPoint(1);
			XYZ q = e.AsCurveFollowingFace(e.GetFace(0)).GetEndPoint(0);
			bool heightsDiffer = !GeoHelper.IsEqual(p.Z, q.Z);
			return !heightsDiffer;
		}

		/// <summary>
		/// A planar face is horizontal when its normal is vertical, and the IsVertical overload
		/// below uses the converse.
		/// </summary>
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
			// A cylindrical face counts as vertical when its axis is vertical within _eps.
			return IsVertical(f.Axis);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool PointsUpwards(XYZ v)
		{
			// Z divided by length is the cosine of the angle from +Z. Against _minimumSlope this
			// accepts (1, 0, 1), with cosine about 0.71, but rejects (1, 0, 0.2), with about
			// 0.196. A zero vector yields NaN and is rejected.
			double c = v.Z / v.GetLength();
			return c >= _minimumSlope;
		}
		#endregion
		#region Min and Max

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Max(double[] a)
		{
			// Needs at least one element, since a[0] is read before the length check; a
			// single-element array returns that element directly.
			double max = a[0];
			double result;
			if (a.Length == 1) {
				result = max;
			} else {
				for (int i = 1; i < a.Length; i++) {
					max = Math.Max(max, a[i]);
				}
				result = max;
			}
			return result;
		}
		#endregion
		#region Line-Related

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ Midpoint(XYZ p, XYZ q)
		{
			return new XYZ(0.5 * (p.X + q.X), 0.5 * (p.Y + q.Y), 0.5 * (p.Z + q.Z));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ Midpoint(Line line)
		{
			// Uses line.Origin as the start point; for a bound line this is end point 0.
			return GeoHelper.Midpoint(line.Origin, line.GetEndPoint(1));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ Normal(Line line)
		{
			// Turns the direction a quarter turn clockwise in the XY plane, mapping (dx, dy) to
			// (dy, -dx) and keeping dz; the result is not unit length. A line from (0,0,0) to
			// (2,0,0) gives (0, -2, 0), which points to its right when viewed from above.
			XYZ origin = line.Origin;
			XYZ endPoint = line.GetEndPoint(1);
			XYZ direction = endPoint.Subtract(origin);
			return new XYZ(direction.Y, -direction.X, direction.Z);
		}
		#endregion
		#region BoundingBoxXYZ Corners

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ[] GetBottomCorners(BoundingBoxXYZ b)
		{
			// Returns the four corners at Min.Z in counterclockwise order seen from above,
			// starting at (Min.X, Min.Y); the box Transform is not applied.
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
			// Treats both curves as the infinite lines through their end points, so the point
			// found may lie outside either segment, and curved geometry is reduced to its chord.
			XYZ origin = c1.GetEndPoint(0);
			XYZ endPoint = c1.GetEndPoint(1);
			XYZ direction = endPoint - origin;
			XYZ origin2 = c2.GetEndPoint(0);
			XYZ endPoint2 = c2.GetEndPoint(1);
			XYZ direction2 = endPoint2 - origin2;
			XYZ normal = direction.CrossProduct(direction2);
			XYZ result;
			// Nearly parallel lines, whose cross product is shorter than _eps, have no single
			// intersection and give null.
			if (normal.GetLength() < _eps) {
				result = null;
			} else {
				// v is perpendicular to both the second line and the common normal. t therefore
				// places the point of the first line on the plane that contains the second line
				// and that normal. This is the true intersection for crossing lines, or the first
				// line's closest point for skew ones. Example: c1 from (0,0,0) to (2,0,0) and c2
				// from (1,-1,0) to (1,1,0) give v (8,0,0), t = 8/16 = 0.5, and the point (1,0,0).
				XYZ v = direction2.CrossProduct(normal);
				double t = (origin2 - origin).DotProduct(v) / direction.DotProduct(v);
				result = origin + t * direction;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double SignedDistanceTo(Plane plane, XYZ p)
		{
			// Positive on the side the normal points to and negative on the other.
			XYZ offset = p - plane.Origin;
			return plane.Normal.DotProduct(offset);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ ProjectOnto(Plane plane, XYZ p)
		{
			double d = GeoHelper.SignedDistanceTo(plane, p);
			// Moves p back along the normal by its signed distance, giving the foot of the
			// perpendicular on the plane.
			return p - d * plane.Normal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UV ProjectInto(Plane plane, XYZ p)
		{
			// Expresses the projected point in the plane's own 2D frame: u along XVec and v along
			// YVec, both measured from the origin.
			XYZ projection = GeoHelper.ProjectOnto(plane, p);
			XYZ offset = projection - plane.Origin;
			double u = plane.XVec.DotProduct(offset);
			double v = plane.YVec.DotProduct(offset);
			return new UV(u, v);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetGeoEndPoints(GeometryObject obj, out XYZ st, out XYZ ed)
		{
			// Both outputs start null and stay null for geometry that is neither a PolyLine nor a
			// Curve, and for a PolyLine without coordinates.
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
					// The outline is seeded with the first point and grown by every point,
					// including the first again, which leaves it unchanged.
					Outline outline = new Outline(coordinates[0], coordinates[0]);
					using (IEnumerator<XYZ> enumerator = coordinates.GetEnumerator()) {
						while (enumerator.MoveNext()) {
							XYZ point = enumerator.Current;
							outline.AddPoint(point);
						}
					}
					result = outline;
				} else {
					result = null;
				}
			} else {
				if (obj is Curve) {
					Curve curve = (Curve)obj;
					// Curves other than lines and arcs give null from GetCurveOutLine.
					result = GeoHelper.GetCurveOutLine(curve);
				} else {
					if (obj is GeometryInstance) {
						GeometryInstance geometryInstance = (GeometryInstance)obj;
						// The box comes from the symbol geometry without applying the instance
						// Transform, unlike GetGeoCurveLoop, so it is expressed in the symbol's
						// coordinates.
						GeometryElement symbolGeometry = geometryInstance.GetSymbolGeometry();
						if (symbolGeometry != null) {
							BoundingBoxXYZ boundingBox = symbolGeometry.GetBoundingBox();
							if (boundingBox != null) {
								Outline outline = new Outline(boundingBox.Min, boundingBox.Max);
								result = outline;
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
					// n points yield n - 1 segments joined end to start. No closing segment is
					// added, so the loop closes only when the last coordinate repeats the first.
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
					Curve curve = (Curve)obj;
					// A single curve becomes a loop holding only that curve.
					CurveLoop curveLoop = new CurveLoop();
					curveLoop.Append(curve);
					result = curveLoop;
				} else {
					if (obj is GeometryInstance) {
						GeometryInstance geometryInstance = (GeometryInstance)obj;
						GeometryElement symbolGeometry = geometryInstance.GetSymbolGeometry();
						if (symbolGeometry != null) {
							BoundingBoxXYZ boundingBox = symbolGeometry.GetBoundingBox();
							if (boundingBox != null) {
								// Here the instance Transform is applied. The four bottom corners
								// of the symbol box at Min.Z are mapped into model coordinates and
								// joined as a closed rectangle, each side starting where the
								// previous one ends, as CurveLoop.Append requires.
								Transform transform = geometryInstance.Transform;
								XYZ minXMinY = transform.OfPoint(boundingBox.Min);
								XYZ minXMaxY = transform.OfPoint(new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Min.Z));
								XYZ maxXMaxY = transform.OfPoint(new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Min.Z));
								XYZ maxXMinY = transform.OfPoint(new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Min.Z));
								Curve sideMinX = Line.CreateBound(minXMinY, minXMaxY);
								Curve sideMaxY = Line.CreateBound(minXMaxY, maxXMaxY);
								Curve sideMaxX = Line.CreateBound(maxXMaxY, maxXMinY);
								Curve sideMinY = Line.CreateBound(maxXMinY, minXMinY);
								CurveLoop curveLoop = new CurveLoop();
								curveLoop.Append(sideMinX);
								curveLoop.Append(sideMaxY);
								curveLoop.Append(sideMaxX);
								curveLoop.Append(sideMinY);
								result = curveLoop;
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
			// Lines are bounded by their two end points, and arcs by the points from Tessellate,
			// which bounds the sampled points rather than the exact arc. Every other curve type
			// gives null, which callers treat as no outline.
			if (curve is Line) {
				Line line = (Line)curve;
				Outline outline = new Outline(line.Origin, line.Origin);
				outline.AddPoint(line.GetEndPoint(1));
				result = outline;
			} else {
				if (curve is Arc) {
					IList<XYZ> tessellateCurvePoints = curve.Tessellate();
					if (tessellateCurvePoints != null) {
						Outline outline = new Outline(tessellateCurvePoints[0], tessellateCurvePoints[0]);
						using (IEnumerator<XYZ> enumerator = tessellateCurvePoints.GetEnumerator()) {
							while (enumerator.MoveNext()) {
								XYZ point = enumerator.Current;
								outline.AddPoint(point);
							}
						}
						result = outline;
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
			// Sentinels of plus and minus 1e100 let the first point processed replace them on
			// every axis. If no curve contributes a point, the outline is built from these
			// sentinels, with its minimum above its maximum.
			double minX = 1E+100;
			double maxX = -1E+100;
			double minY = 1E+100;
			double maxY = -1E+100;
			double minZ = 1E+100;
			double maxZ = -1E+100;
			Outline result;
			if (listLoop == null || direction == null) {
				result = null;
			} else {
				XYZ extrusion;
				// A zero distance means a flat profile. The outline is then the box of all points
				// of all loops, taken from line end points or from tessellated arcs, ellipses and
				// NURB splines. Other curve types are skipped, and direction is used only in the
				// null check.
				if (extDist == 0.0) {
					IEnumerator<CurveLoop> loopEnumerator = listLoop.GetEnumerator();
					try {
						while (loopEnumerator.MoveNext()) {
							CurveLoop curveLoop = loopEnumerator.Current;
							IEnumerator<Curve> curveEnumerator = curveLoop.GetEnumerator();
							try {
								while (curveEnumerator.MoveNext()) {
									Curve curve = curveEnumerator.Current;
									if (curve is Line) {
										Line line = (Line)curve;
										XYZ origin = line.Origin;
										XYZ endPoint = line.GetEndPoint(1);
										if (origin.X < minX) {
											minX = origin.X;
										}
										if (origin.X > maxX) {
											maxX = origin.X;
										}
										if (origin.Y < minY) {
											minY = origin.Y;
										}
										if (origin.Y > maxY) {
											maxY = origin.Y;
										}
										if (origin.Z < minZ) {
											minZ = origin.Z;
										}
										if (origin.Z > maxZ) {
											maxZ = origin.Z;
										}
										if (endPoint.X < minX) {
											minX = endPoint.X;
										}
										if (endPoint.X > maxX) {
											maxX = endPoint.X;
										}
										if (endPoint.Y < minY) {
											minY = endPoint.Y;
										}
										if (endPoint.Y > maxY) {
											maxY = endPoint.Y;
										}
										if (endPoint.Z < minZ) {
											minZ = endPoint.Z;
										}
										if (endPoint.Z > maxZ) {
											maxZ = endPoint.Z;
										}
									} else {
										if (curve is Arc) {
											IList<XYZ> tessellateCurvePoints = curve.Tessellate();
											using (IEnumerator<XYZ> pointEnumerator = tessellateCurvePoints.GetEnumerator()) {
												while (pointEnumerator.MoveNext()) {
													XYZ point = pointEnumerator.Current;
													if (point.X < minX) {
														minX = point.X;
													}
													if (point.X > maxX) {
														maxX = point.X;
													}
													if (point.Y < minY) {
														minY = point.Y;
													}
													if (point.Y > maxY) {
														maxY = point.Y;
													}
													if (point.Z < minZ) {
														minZ = point.Z;
													}
													if (point.Z > maxZ) {
														maxZ = point.Z;
													}
												}
											}
										} else {
											if (curve is Ellipse) {
												IList<XYZ> tessellateCurvePoints = curve.Tessellate();
												using (IEnumerator<XYZ> pointEnumerator = tessellateCurvePoints.GetEnumerator()) {
													while (pointEnumerator.MoveNext()) {
														XYZ point = pointEnumerator.Current;
														if (point.X < minX) {
															minX = point.X;
														}
														if (point.X > maxX) {
															maxX = point.X;
														}
														if (point.Y < minY) {
															minY = point.Y;
														}
														if (point.Y > maxY) {
															maxY = point.Y;
														}
														if (point.Z < minZ) {
															minZ = point.Z;
														}
														if (point.Z > maxZ) {
															maxZ = point.Z;
														}
													}
												}
											} else {
												if (curve is NurbSpline) {
													IList<XYZ> tessellateCurvePoints = curve.Tessellate();
													using (IEnumerator<XYZ> pointEnumerator = tessellateCurvePoints.GetEnumerator()) {
														while (pointEnumerator.MoveNext()) {
															XYZ point = pointEnumerator.Current;
															if (point.X < minX) {
																minX = point.X;
															}
															if (point.X > maxX) {
																maxX = point.X;
															}
															if (point.Y < minY) {
																minY = point.Y;
															}
															if (point.Y > maxY) {
																maxY = point.Y;
															}
															if (point.Z < minZ) {
																minZ = point.Z;
															}
															if (point.Z > maxZ) {
																maxZ = point.Z;
															}
														}
													}
												}
											}
										}
									}
								}
							} finally {
								if (curveEnumerator != null) {
									curveEnumerator.Dispose();
								}
							}
						}
					} finally {
						if (loopEnumerator != null) {
							loopEnumerator.Dispose();
						}
					}
					XYZ max = new XYZ(maxX, maxY, maxZ);
					XYZ min = new XYZ(minX, minY, minZ);
					Outline outline = new Outline(min, max);
					result = outline;
				} else {
					// Otherwise only the first loop is extruded, along the reverse of direction,
					// and the outline comes from the solid's box.
					extrusion = direction.Normalize().Multiply(extDist);
					Solid solid = null;
					try {
						IList<CurveLoop> profile = new List<CurveLoop>();
						profile.Add(listLoop[0]);
						solid = GeometryCreationUtilities.CreateExtrusionGeometry(profile, -extrusion, extDist);
					}
					catch {
						// A failed extrusion returns GetOutlineByElement(null), which is null.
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
				// A solid's box may carry a Transform; when it does, all eight corners are mapped
				// through it and their axis-aligned envelope is taken. Example: a box from (0,0,0)
				// to (1,1,1) rotated 90 degrees about Z gives corners with X from -1 to 0, so the
				// outline runs from (-1,0,0) to (0,1,1).
				BoundingBoxXYZ boundingBox = solid.GetBoundingBox();
				if (boundingBox == null) {
					result = null;
				} else if (boundingBox.Transform == null) {
					Outline outline = new Outline(boundingBox.Min, boundingBox.Max);
					result = outline;
				} else {
					XYZ min = boundingBox.Min;
					XYZ minXMinYMaxZ = new XYZ(boundingBox.Min.X, boundingBox.Min.Y, boundingBox.Max.Z);
					XYZ minXMaxYMaxZ = new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Max.Z);
					XYZ minXMaxYMinZ = new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Min.Z);
					XYZ maxXMinYMinZ = new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Min.Z);
					XYZ maxXMinYMaxZ = new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Max.Z);
					XYZ maxXMaxYMinZ = new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Min.Z);
					XYZ max = boundingBox.Max;
					List<XYZ> corners = new List<XYZ>();
					corners.Add(min);
					corners.Add(minXMinYMaxZ);
					corners.Add(minXMaxYMaxZ);
					corners.Add(minXMaxYMinZ);
					corners.Add(maxXMinYMinZ);
					corners.Add(maxXMinYMaxZ);
					corners.Add(maxXMaxYMinZ);
					corners.Add(max);
					Transform transform = boundingBox.Transform;
					List<XYZ> transformedCorners = new List<XYZ>();
					corners.ForEach(delegate(XYZ p)
					{
						transformedCorners.Add(transform.OfPoint(p));
					});
					XYZ transformedMax = null;
					XYZ transformedMin = null;
					foreach (XYZ transformedCorner in transformedCorners) {
						// The first corner seeds both extremes, and later corners widen them one
						// coordinate at a time.
						if (transformedMax == null || transformedMin == null) {
							transformedMin = transformedCorner;
							transformedMax = transformedCorner;
						} else {
							if (transformedMax.X < transformedCorner.X) {
								transformedMax = new XYZ(transformedCorner.X, transformedMax.Y, transformedMax.Z);
							}
							if (transformedMax.Y < transformedCorner.Y) {
								transformedMax = new XYZ(transformedMax.X, transformedCorner.Y, transformedMax.Z);
							}
							if (transformedMax.Z < transformedCorner.Z) {
								transformedMax = new XYZ(transformedMax.X, transformedMax.Y, transformedCorner.Z);
							}
							if (transformedMin.X > transformedCorner.X) {
								transformedMin = new XYZ(transformedCorner.X, transformedMin.Y, transformedMin.Z);
							}
							if (transformedMin.Y > transformedCorner.Y) {
								transformedMin = new XYZ(transformedMin.X, transformedCorner.Y, transformedMin.Z);
							}
							if (transformedMin.Z > transformedCorner.Z) {
								transformedMin = new XYZ(transformedMin.X, transformedMin.Y, transformedCorner.Z);
							}
						}
					}
					if (transformedMax == null || transformedMin == null) {
						result = boundingBox.ToOutline();
					} else {
						result = new Outline(transformedMin, transformedMax);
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
				// get_BoundingBox(null) returns the model-space box. Without one, the result is
				// null whether or not reading the geometry throws.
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
					XYZ minXMinYMaxZ = new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Max.Z);
					XYZ minXMaxYMaxZ = new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Max.Z);
					XYZ minXMaxYMinZ = new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z);
					XYZ maxXMinYMinZ = new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Min.Z);
					XYZ maxXMinYMaxZ = new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Max.Z);
					XYZ maxXMaxYMinZ = new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z);
					XYZ max = boundingBoxXYZ.Max;
					List<XYZ> corners = new List<XYZ>();
					corners.Add(min);
					corners.Add(minXMinYMaxZ);
					corners.Add(minXMaxYMaxZ);
					corners.Add(minXMaxYMinZ);
					corners.Add(maxXMinYMinZ);
					corners.Add(maxXMinYMaxZ);
					corners.Add(maxXMaxYMinZ);
					corners.Add(max);
					// The inverse of the identity is the identity, so the corners pass through
					// unchanged and the outline matches the box's Min and Max.
					Transform transform = Transform.Identity.Inverse;
					List<XYZ> transformedCorners = new List<XYZ>();
					corners.ForEach(delegate(XYZ p)
					{
						transformedCorners.Add(transform.OfPoint(p));
					});
					XYZ transformedMax = null;
					XYZ transformedMin = null;
					foreach (XYZ transformedCorner in transformedCorners) {
						if (transformedMax == null || transformedMin == null) {
							transformedMin = transformedCorner;
							transformedMax = transformedCorner;
						} else {
							if (transformedMax.X < transformedCorner.X) {
								transformedMax = new XYZ(transformedCorner.X, transformedMax.Y, transformedMax.Z);
							}
							if (transformedMax.Y < transformedCorner.Y) {
								transformedMax = new XYZ(transformedMax.X, transformedCorner.Y, transformedMax.Z);
							}
							if (transformedMax.Z < transformedCorner.Z) {
								transformedMax = new XYZ(transformedMax.X, transformedMax.Y, transformedCorner.Z);
							}
							if (transformedMin.X > transformedCorner.X) {
								transformedMin = new XYZ(transformedCorner.X, transformedMin.Y, transformedMin.Z);
							}
							if (transformedMin.Y > transformedCorner.Y) {
								transformedMin = new XYZ(transformedMin.X, transformedCorner.Y, transformedMin.Z);
							}
							if (transformedMin.Z > transformedCorner.Z) {
								transformedMin = new XYZ(transformedMin.X, transformedMin.Y, transformedCorner.Z);
							}
						}
					}
					if (transformedMax == null || transformedMin == null) {
						result = boundingBoxXYZ.ToOutline();
					} else {
						result = new Outline(transformedMin, transformedMax);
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
					// Grows the outline by 1.0 in internal units on each side of every axis, so
					// the filter also matches elements near the element without touching it. A box
					// from (0,0,0) to (2,2,2) becomes (-1,-1,-1) to (3,3,3).
					Outline enlargedOutline = new Outline(new XYZ(outline.MinimumPoint.X - 1.0, outline.MinimumPoint.Y - 1.0, outline.MinimumPoint.Z - 1.0), new XYZ(outline.MaximumPoint.X + 1.0, outline.MaximumPoint.Y + 1.0, outline.MaximumPoint.Z + 1.0));
					BoundingBoxIntersectsFilter boundingBoxIntersectsFilter = new BoundingBoxIntersectsFilter(enlargedOutline);
					result = boundingBoxIntersectsFilter;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<XYZ> InterSectCuveCurveLoop(Curve curve, CurveLoop loop)
		{
			// Returns an empty list for null input, for a curve that is not a line or arc, or when
			// the total number of hit points is not two; otherwise it returns those two points in
			// loop order.
			List<XYZ> list = new List<XYZ>();
			List<XYZ> result;
			if (curve == null || loop == null) {
				result = list;
			} else {
				Outline curveOutLine = GeoHelper.GetCurveOutLine(curve);
				if (curveOutLine == null) {
					result = list;
				} else {
					List<XYZ> intersectionPoints = new List<XYZ>();
					IEnumerator<Curve> enumerator = loop.GetEnumerator();
					try {
						while (enumerator.MoveNext()) {
							Curve loopCurve = enumerator.Current;
							Outline loopCurveOutLine = GeoHelper.GetCurveOutLine(loopCurve);
							if (loopCurveOutLine != null) {
								// The cheap outline overlap test runs first, so Curve.Intersect is
								// called only for loop curves whose boxes meet the curve's box.
								// Loop curves that are neither lines nor arcs have no outline and
								// are skipped.
								if (curveOutLine.Intersects(loopCurveOutLine, 0.0)) {
									IntersectionResultArray intersectionResultArray;
									SetComparisonResult setComparisonResult = curve.Intersect(loopCurve, out intersectionResultArray);
									if (setComparisonResult == SetComparisonResult.Overlap) {
										if (intersectionResultArray != null) {
											if (intersectionResultArray.Size > 0) {
												IEnumerator intersectionEnumerator = intersectionResultArray.GetEnumerator();
												try {
													while (intersectionEnumerator.MoveNext()) {
														object current = intersectionEnumerator.Current;
														IntersectionResult intersectionResult = (IntersectionResult)current;
														if (intersectionResult != null) {
															intersectionPoints.Add(intersectionResult.XYZPoint);
														}
													}
												} finally {
													IDisposable disposable = intersectionEnumerator as IDisposable;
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
					// A line crossing a rectangular loop through two sides yields exactly two
					// points. A crossing through a vertex is reported once for each edge meeting
					// there, which changes the count.
					if (intersectionPoints.Count == 2) {
						XYZ firstPoint = intersectionPoints[0];
						XYZ secondPoint = intersectionPoints[1];
						list.Add(firstPoint);
						list.Add(secondPoint);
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
				// Boundaries are taken at the finish faces, without free boundary faces, and each
				// non-empty segment list becomes one CurveLoop. A null element gives null, while
				// an element with no segments gives an empty list.
				SpatialElementBoundaryOptions spatialElementBoundaryOptions = new SpatialElementBoundaryOptions();
				spatialElementBoundaryOptions.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish;
				spatialElementBoundaryOptions.StoreFreeBoundaryFaces = false;
				IList<CurveLoop> loops = new List<CurveLoop>();
				IList<IList<BoundarySegment>> boundarySegments = ele.GetBoundarySegments(spatialElementBoundaryOptions);
				if (boundarySegments != null) {
					foreach (IList<BoundarySegment> segments in boundarySegments) {
						if (segments != null) {
							List<Curve> curves = (from bs in segments
							select bs.GetCurve()).ToList<Curve>();
							if (curves.Count > 0) {
								CurveLoop loop = CurveLoop.Create(curves);
								loops.Add(loop);
							}
						}
					}
				}
				result = loops;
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
				// ExtractClosedPlanarLoops groups the loops, and the method takes the first loop
				// of the last group. The count check looks at the input loops, not the groups.
				IList<IList<CurveLoop>> closedPlanarLoops = CurveLoop.ExtractClosedPlanarLoops(boundarys);
				if (closedPlanarLoops == null) {
					result = null;
				} else {
					int count = boundarys.Count;
					if (count <= 0) {
						result = null;
					} else {
						CurveLoop curveLoop = closedPlanarLoops[closedPlanarLoops.Count - 1][0];
						result = curveLoop;
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XYZ FindCentroid(List<Curve> polygon)
		{
			// Tessellates every curve in order. Neighbouring curves share end points, and the next
			// loop removes the duplicates.
			List<XYZ> pts = new List<XYZ>();
			foreach (Curve curve in polygon) {
				pts.AddRange(curve.Tessellate());
			}

			int i;
			for (i = 0; i < pts.Count; i++) {
				XYZ point = pts[i];
				// Keeps only the first occurrence of each point under IsAlmostEqualTo. After a
				// removal, i steps back so the element shifted into slot i is checked too.
				int firstIndex = pts.FindIndex(z => z.IsAlmostEqualTo(point));
				if (firstIndex != i) {
					pts.RemoveAt(i);
					i--;
				}
			}
			int lastIndex = pts.Count - 1;
			XYZ result;
			if (lastIndex < 0) {
				result = null;
			} else {
				double weightedXSum = 0.0;
				double weightedYSum = 0.0;
				double zSum = 0.0;
				double twiceArea = 0.0;
				// A single point is returned as it is and two points give their midpoint, since
				// the area formula needs at least three vertices.
				if (pts.Count == 1) {
					result = pts[0];
				} else {
					if (pts.Count == 2) {
						result = new XYZ((pts[0].X + pts[1].X) / 2.0, (pts[0].Y + pts[1].Y) / 2.0, (pts[0].Z + pts[1].Z) / 2.0);
					} else {
						// Computes the shoelace centroid in XY over the points in boundary order,
						// dividing by 3 times twice the area, which is 6 times the area. For the
						// unit square (0,0), (1,0), (1,1), (0,1), the crosses are 0, 1, 1 and 0,
						// giving twiceArea 2 and weightedXSum 3, so X is 3 / 6 = 0.5. Z is the
						// mean of the edge midpoint heights, which equals the mean vertex height.
						for (int j = 0; j < pts.Count; j++) {
							double x = pts[j].X;
							double y = pts[j].Y;
							XYZ next = j == lastIndex ? pts[0] : pts[j + 1];
							double nextX = next.X;
							double nextY = next.Y;
							double cross = x * nextY - y * nextX;
							twiceArea += cross;
							weightedXSum += (x + nextX) * cross;
							weightedYSum += (y + nextY) * cross;
							zSum += (pts[j].Z + next.Z) / 2.0;
						}
						// Reversing the point order flips the signs of both sums and of the area
						// together, so the centroid does not depend on orientation.
						result = new XYZ(weightedXSum / (3.0 * twiceArea), weightedYSum / (3.0 * twiceArea), zSum / pts.Count);
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetPolygonArea(List<XYZ> pts)
		{
			// Shoelace area of the polygon projected on XY, ignoring Z and made positive by
			// Math.Abs. A square with side 2 gives twiceArea 8 and area 4. Empty and single-point
			// lists give 0.
			int lastIndex = pts.Count - 1;
			double result;
			if (lastIndex < 0) {
				result = 0.0;
			} else {
				double twiceArea = 0.0;
				for (int i = 0; i < pts.Count; i++) {
					double x = pts[i].X;
					double y = pts[i].Y;
					XYZ next = i == lastIndex ? pts[0] : pts[i + 1];
					double nextX = next.X;
					double nextY = next.Y;
					double cross = x * nextY - y * nextX;
					twiceArea += cross;
				}
				result = Math.Abs(twiceArea / 2.0);
			}
			return result;
		}
		#endregion
	}
}
