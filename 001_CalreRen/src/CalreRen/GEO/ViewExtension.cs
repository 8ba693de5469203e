/*
 * Builds a view's transform from the plane through its Origin with ViewDirection as the normal,
 * via BoundsInfoDictData.CreateTransform.
 */
using Autodesk.Revit.DB;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public static class ViewExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Transform GetTransform(this View view)
        {
            Transform transform = Transform.Identity;
            Plane plane = Plane.CreateByNormalAndOrigin(view.ViewDirection, view.Origin);
            Transform viewTransform = BoundsInfoDictData.CreateTransform(plane);
            return viewTransform;
        }
    }
}
