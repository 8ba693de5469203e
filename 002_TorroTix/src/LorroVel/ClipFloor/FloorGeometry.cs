/*
 * Reads the geometry of one floor: the first geometry object as a solid, the first face of that
 * solid whose normal points up, that face's edges and one start point per edge. Each method calls
 * the one before it, so GetPoint runs the whole chain. GetEdge and GetPoint append to lists held
 * by the instance, so repeated calls on one instance return repeated entries.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace LorroVel.ClipFloor
{
    /// <summary>
    /// 边处理
    /// </summary>
    public class FloorGeometry
    {
        private Autodesk.Revit.DB.Floor floor;
        private Autodesk.Revit.DB.Solid solid;
        private Autodesk.Revit.DB.Face face;
        private List<Edge> edgeList = new List<Edge>();
        private List<XYZ> pointList = new List<XYZ>();


        public FloorGeometry(Floor f)
        {
            floor = f;
        }
        /// <summary>
        /// 获取实体
        /// </summary>
        public Solid GetSolid()
        {
            var gopt = new Options();
            GeometryElement ge = floor.get_Geometry(gopt);
            foreach (var obj in ge)
            {
                // Only the first object is examined; if it is not a Solid the result is null, and
                // GetFace then throws on s.Faces.
                Solid s = obj as Solid;
                return s;
            }
            return null;
        }
        /// <summary>
        /// 获取面
        /// </summary>
        public Face GetFace()
        {
            Solid s = GetSolid();
            foreach (object obj in s.Faces)
            {
                Face face = obj as Face;
                // The normal is taken at UV (0,0) and compared with +Z to 0.0001, so the first
                // face pointing straight up is chosen; a sloped or downward face never matches.
                if (face.ComputeNormal(new UV()).IsAlmostEqualTo(XYZ.BasisZ, 0.0001))
                    return face;
            }
            return null;
        }
        /// <summary>
        /// 获取底边
        /// </summary>
        public List<Edge> GetEdge()
        {
            Face face = GetFace();
            EdgeArrayArray eaa = face.EdgeLoops;
            // Every loop is flattened into one list, outer boundary and holes alike.
            eaa.Cast<EdgeArray>().ToList().ForEach(ea => ea.Cast<Edge>().ToList().ForEach(l => edgeList.Add(l)));
            return edgeList;
        }

        /// <summary>
        /// 获取底板计算边顶点
        /// </summary>
        public List<XYZ> GetPoint()
        {
            // Parameter 0 gives the start of each edge, one point per edge.
            GetEdge().ForEach(e => pointList.Add(e.Evaluate(0)));
            return pointList;
        }
    }
}
