using Autodesk.Revit.UI;

namespace ClashDetection
{
    ///<summary>
    ///硬碰撞检测: runs the hard clash check of the form in Revit's API context
    ///</summary>
    public class CrashEvent : IExternalEventHandler
    {
        public UIClashForm uiform { get; set; }

        public void Execute(UIApplication app)
        {
            uiform.HardDetect();
        }

        public string GetName()
        {
            return "CrashEvent";
        }
    }
}
