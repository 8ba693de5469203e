/*
 * Plain holder that pairs a point with two Revit Grid fields, GridX and GridY, and a double named
 * XDirection.
 */
using Autodesk.Revit.DB;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public class GridNetPoint
    {
        public XYZ pt;
        public Autodesk.Revit.DB.Grid GridX;
        public Autodesk.Revit.DB.Grid GridY;
        public double XDirection;
    }
}
