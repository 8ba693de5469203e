// A stand-in for Revit's API, written for this project's callers: placing a family symbol at a point (elevation marks), symbol activation and turning a location about an axis.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilySymbol
    {
        public bool IsActive { get; internal set; }

        public void Activate()
        {
            Document?.EnsureTransaction();
            IsActive = true;
        }
    }

    public partial class Location
    {
        /// <summary>Turns the location about the axis line by the angle (radians, right-handed about the line's direction).</summary>
        public bool Rotate(Line axis, double angle)
        {
            var rotation = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.GetEndPoint(0));
            switch (this)
            {
                case LocationCurve lc:
                    lc.Curve = lc.Curve.CreateTransformed(rotation);
                    return true;
                case LocationPoint lp:
                    lp.Point = rotation.OfPoint(lp.Point);
                    if (axis.Direction.CrossProduct(XYZ.BasisZ).IsZeroLength())
                        lp.Rotation += axis.Direction.Z > 0 ? angle : -angle;
                    return true;
            }
            return false;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A free-standing instance of the symbol at the point, made inside a transaction. The stand-in knows a family's parameters only through its type, so the instance starts with a copy of the type's parameters.</summary>
        public Autodesk.Revit.DB.FamilyInstance NewFamilyInstance(Autodesk.Revit.DB.XYZ location, Autodesk.Revit.DB.FamilySymbol symbol, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            var instance = NewFamilyInstance(location, symbol, null, structuralType);
            symbol.CopyParametersTo(instance);
            return instance;
        }
    }
}
