/*
 * Flattens a Clipper polygon tree into groups of contours, each group an outer ring followed by
 * its direct holes.
 */
using System.Collections.Generic;

namespace NorviRen.ClipperLibExpand
{
	public class GetPolyTree
	{
		public static void GetLoopsFromPolyTree(global::ClipperLib.PolyNode pyNode, List<List<List<global::ClipperLib.IntPoint>>> pygsList)
		{
			List<List<global::ClipperLib.IntPoint>> lilpList = new List<List<global::ClipperLib.IntPoint>>();
			if (!pyNode.IsOpen)
			{
				lilpList.Add(pyNode.Contour);
				foreach (global::ClipperLib.PolyNode pnode in pyNode.Childs)
				{
					lilpList.Add(pnode.Contour);
					foreach (global::ClipperLib.PolyNode polynode in pnode.Childs)
					{
						GetLoopsFromPolyTree(polynode, pygsList);
					}
				}
				// Recursion runs first, so inner groups come before outer ones: outer A with hole
				// B holding island C yields [C], then [A, B]. An open node adds nothing, and its
				// subtree is skipped.
				pygsList.Add(lilpList);
			}
		}
	}
}
