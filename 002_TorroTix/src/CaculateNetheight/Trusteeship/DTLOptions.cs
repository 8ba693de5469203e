namespace CaculateNetheight.Trusteeship
{
    /// <summary>
    /// The options of a clear-height calculation, set up by BLLCalcu.InitDtloptions and shared
    /// through EEHData.
    /// </summary>
    public class DTLOptions
    {
    }

    public partial class BLLCalcu
    {
        /// <summary>
        /// Starts the calculation from default options.
        /// </summary>
        private void InitDtloptions()
        {
            DTLOptions = new DTLOptions();
            CatFilterList = new System.Collections.Generic.List<Autodesk.Revit.DB.ElementFilter>();
        }
    }
}
