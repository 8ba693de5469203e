using Autodesk.Revit.UI;

namespace ClashDetection
{
    /// <summary>
    /// 平铺: tiles Revit's open view windows, through Revit's own command, which can only be posted
    /// from Revit's API context.
    /// </summary>
    public class TileWindowsEvent : IExternalEventHandler
    {
        public void Execute(UIApplication app)
        {
            app.PostCommand(RevitCommandId.LookupCommandId("ID_WINDOW_TILE"));
        }

        public string GetName()
        {
            return "TileWindowsEvent";
        }
    }
}
