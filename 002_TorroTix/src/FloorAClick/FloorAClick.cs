/*
 * Defines half-edge records for a planar subdivision. Each dEdge knows its origin, its opposite
 * twin, the next and previous edges around its face, and that face. A dFace keeps one outer
 * boundary edge and a list of inner ones.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Events;

namespace FloorAClick
{
	class dEdge
	{
		internal XYZ origin { get; set; }
		/// <summary>
		/// The end point is read from the twin, so Twin must be set before this or getDirection is
		/// used.
		/// </summary>
		internal XYZ endPoint { get { return Twin.origin; } }
		internal dEdge Twin { get; set; }
		internal dEdge Next { get; set; }
		internal dEdge Prev { get; set; }
		internal dFace IncidentFace { get; set; }

		internal ElementId dEdgeElementID { get; set; }

		public bool Equals(dEdge obj)
		{
			//use revit's ElementId comparator
			return dEdgeElementID == obj.dEdgeElementID;
		}
		public override int GetHashCode()
		{
			string hashPoint = origin.X.ToString() + origin.Y.ToString() + origin.Z.ToString();

			return hashPoint.GetHashCode();
		}

		public XYZ getDirection()
		{
			Line line = Line.CreateBound(origin, Twin.origin);

			return line.Direction;
		}

	}

	class dFace
	{
		internal dEdge OuterComponent { get; set; }

		internal List<dEdge> InnerComponents { get; set; }
	}
}
