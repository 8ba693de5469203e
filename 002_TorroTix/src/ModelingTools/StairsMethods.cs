/*
 * Collects solids from a stair's fine-detail geometry, with the type argument choosing whether the
 * stair's run count or its landing count decides what is gathered; FaceMethods concatenates the
 * StairsPath and StairsLanding results when it searches stair faces. In both branches the solids
 * come from the whole stair geometry, not from individual runs or landings, and no volume filter
 * is applied, so empty solids can appear.
 */
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB;
using System.Collections.Generic;


namespace ModelingTools
{
    /// <summary>
    /// Stateless; every call rebuilds the geometry from the element.
    /// </summary>
    internal static class StairsMethods
    {
        /// <summary>
        /// Returns the solids of the stairs for the parts of the given type
        /// </summary>
        /// <param name="stairs">stairs</param>
        /// <returns>solids</returns>

        public static List<Solid> GetStairsSolids<T>(this Stairs stairs) 
        {
            List<Solid> solids = new List<Solid>();
            Options options = new Options
            {
                DetailLevel = ViewDetailLevel.Fine
            };

            var geoEleStairs = stairs.get_Geometry(options);

            // Any type argument other than StairsPath or StairsLanding matches neither branch and
            // yields an empty list.
            if (typeof(T)== typeof(StairsPath))
            {
                ICollection<ElementId> eles = stairs.GetStairsRuns();

                // With more than one run, both top-level solids and solids inside each geometry
                // instance's symbol geometry are taken. With exactly one run, only instance symbol
                // geometry is read, so top-level solids are skipped. With zero runs, nothing is
                // added.
                if (eles.Count > 1)
                {
                    foreach (var item in geoEleStairs)
                    {
                        if (item is Solid)
                        {
                            solids.Add(item as Solid);
                        }
                        else if (item is GeometryInstance)
                        {
                            var geometryInstance = item as GeometryInstance;
                            // Symbol geometry is in the symbol's own coordinates without the
                            // instance transform, unlike GetInstanceGeometry in
                            // ElementMethds.GetSolids.
                            var geometryElement = geometryInstance.GetSymbolGeometry();

                            foreach (var item2 in geometryElement)
                                if (item2 is Solid)
                                    solids.Add(item2 as Solid);
                        }
                    }
                }

                else if (eles.Count == 1)
                {
                    foreach (var item in geoEleStairs)
                    {
                        if (item is GeometryInstance)
                        {
                            var geometryInstance = item as GeometryInstance;
                            // The SymbolGeometry property gives the same symbol-space geometry as
                            // GetSymbolGeometry above.
                            var geometryElement = geometryInstance.SymbolGeometry;
                            foreach (var item2 in geometryElement)
                                if (item2 is Solid)
                                    solids.Add(item2 as Solid);
                        }
                    }
                }
            }

            else if (typeof(T) == typeof(StairsLanding))
            {
                ICollection<ElementId> eles = stairs.GetStairsLandings();
                // This uses the same three-way split as the run branch, keyed on the landing
                // count; e.g. a stair with two runs and one landing takes top-level solids in the
                // path call but not in the landing call.
                if(eles.Count > 1)
                {
                    foreach (var item in geoEleStairs)
                    {
                        if (item is Solid)
                        {
                            solids.Add(item as Solid);

                        }
                        else if (item is GeometryInstance)
                        {
                            var geometryInstance = item as GeometryInstance;
                            var geometryElement = geometryInstance.GetSymbolGeometry();

                            foreach (var item2 in geometryElement)
                            {
                                if (item2 is Solid)
                                {
                                    solids.Add(item2 as Solid);

                                }

                            }
                        }


                    }

                }
                else if (eles.Count == 1)
                {
                    foreach (var item in geoEleStairs)
                    {
                        if (item is GeometryInstance)
                        {
                            var geometryInstance = item as GeometryInstance;
                            var geometryElement = geometryInstance.SymbolGeometry;
                            foreach (var item2 in geometryElement)
                                if (item2 is Solid)
                                    solids.Add(item2 as Solid);
                        }

                    }
                }
            }
            return solids;

        }

    }
}
