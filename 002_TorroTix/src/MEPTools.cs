/*
 * Helper queries for Revit MEP pipes. One finds a pipe connector at a given point. The others
 * collect the nominal diameters a pipe type allows through its routing preference segment rules.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

public class MEPTools
{
    /// <summary>
    /// 从某管段上查找距离连接点最近的链接件并返回
    /// </summary>
    /// <param name="pipe"></param>
    /// <param name="conXYZ"></param>
    /// <returns></returns>
    public static Connector FindPipeConnector(Pipe pipe, XYZ conXYZ)
    {
        ConnectorSet cs = pipe.ConnectorManager.Connectors;

        // Returns the first connector whose origin equals conXYZ within Revit's default tolerance.
        // There is no nearest-point search, so a point away from every connector gives null.
        foreach (Connector c in cs)
        {
            if (c.Origin.IsAlmostEqualTo(conXYZ))
            {
                return c;
            }
        }

        return null;
    }

    /// <summary>
    /// 获得某管型所拥有的所有的管径
    /// </summary>
    /// <param name="type"></param>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static List<double> GetPipeSizeList(PipeType type, Document doc)
    {
        RoutingPreferenceManager routingPreferenceManager = type.RoutingPreferenceManager;

        //利用API获得所有的管径信息。
        List<double> segmentAction = GetAvailableSegmentSizes(routingPreferenceManager, doc);
        return segmentAction;
    }
    /// <summary>
    /// 利用API获得所有的管径信息。
    /// </summary>
    /// <param name="routingPreferenceManager"></param>
    /// <param name="document"></param>
    /// <returns></returns>
    public static List<double> GetAvailableSegmentSizes(RoutingPreferenceManager routingPreferenceManager, Document document)
    {
        //所有的管径信息
        HashSet<double> set = new HashSet<double>();
        if (routingPreferenceManager != null)
        {
            // Only the Segments rule group is read, and only criterion 0 of each rule is used. A
            // rule is skipped unless that criterion is a PrimarySizeCriterion and its part is a
            // Segment.
            int ruleCount = routingPreferenceManager.GetNumberOfRules(RoutingPreferenceRuleGroupType.Segments);
            for (int i = 0; i < ruleCount; i++)
            {
                RoutingPreferenceRule rule = routingPreferenceManager.GetRule(RoutingPreferenceRuleGroupType.Segments, i);
                PrimarySizeCriterion primarySizeCriterion = rule.GetCriterion(0) as PrimarySizeCriterion;
                Segment segmentAction = document.GetElement(rule.MEPPartId) as Segment;
                if (primarySizeCriterion != null && segmentAction != null)
                {
                    foreach (MEPSize item in segmentAction.GetSizes())
                    {
                        // Both bounds are inclusive. With a range of 15 to 50 and segment sizes
                        // 10, 15, 25 and 65, only 15 and 25 are added.
                        bool condition1 = item.NominalDiameter >= primarySizeCriterion.MinimumSize;
                        bool condition2 = item.NominalDiameter <= primarySizeCriterion.MaximumSize;
                        if (condition1 && condition2)
                        {
                            set.Add(item.NominalDiameter);
                        }
                    }
                }
            }
        }
        // The HashSet drops diameters repeated across rules. The list follows set order and is not
        // sorted, and a null manager gives an empty list.
        List<double> al = new List<double>(set);
        return al;
    }
}
