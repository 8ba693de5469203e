using Autodesk.Revit.UI;

namespace ClashDetection
{
    public partial class SoftCrashEvent
    {
        /// <summary>
        /// 软碰撞检测: runs the soft clash check of the form in Revit's API context.
        /// </summary>
        public void Execute(UIApplication app)
        {
            uiform.SoftDetect();
        }

        public string GetName()
        {
            return "SoftCrashEvent";
        }
    }
}
