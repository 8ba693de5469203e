/*
 * Returns the first solid in an element's geometry at medium detail, looking one level into
 * geometry instances, whose GetInstanceGeometry gives solids in model coordinates. It returns null
 * when no solid is found.
 */
using Autodesk.Revit.DB;

namespace LorroVel.ClipFloor.GetInformation
{
    /// <summary>
    /// 获取实体
    /// </summary>
    public class MySolid
    {
        public static Solid GetSolid(Element elem)
        {
            Solid solid = null;
            Options opt = new Options();
            opt.DetailLevel = ViewDetailLevel.Medium;
            // Computing references lets faces of the returned solid be used as references.
            opt.ComputeReferences = true;
            var ge = elem.get_Geometry(opt);
            foreach (GeometryObject obj in ge)
            {
                GeometryInstance geoIns = obj as GeometryInstance;
                if (null != geoIns)
                {
                    var insGe = geoIns.GetInstanceGeometry();

                    foreach (GeometryObject o in insGe)
                    {
                        solid = o as Solid;
                        // Any solid is returned as found, including one with no faces or volume.
                        if (null != solid)
                        {
                            return solid;
                        }
                    }
                }
                else
                {
                    solid = obj as Solid;
                    if (null != solid)
                    {
                        return solid;
                    }
                }

            }
            return null;
        }
    }
}
