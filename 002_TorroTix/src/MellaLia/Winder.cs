namespace Revit.SDK.Samples.WinderStairs.CS
{
    /// <summary>
    /// 转角楼梯: the names the winder stairs give their styles.
    /// </summary>
    public class Winder
    {
        /// <summary>The stairs subcategory the winder's platform lines are drawn in.</summary>
        public static string Bcsx = "Bcsx";
    }

    /// <summary>
    /// 单跑转角楼梯 (single winder): the options form only keeps one; nothing reads it.
    /// </summary>
    public class SWinder : Winder
    {
    }
}
