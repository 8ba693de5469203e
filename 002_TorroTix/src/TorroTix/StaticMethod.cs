/*
 * Routes modeless form log entries to the shared data-access log.
 */
namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 全局方法。
    /// </summary>
    public static partial class StaticMethod
    {
        /// <summary>
        /// 非模态窗体的日志：窗体名、方法名与消息。
        /// </summary>
        public static void WriteModelessLog(string formName, string methodName, string message)
        {
            // The parts are joined with spaces and written at Information level.
            ModelDataAccessHandler.LogAccessHandler.WriteLog(formName + " " + methodName + " " + message);
        }
    }
}
