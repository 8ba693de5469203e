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

    public partial class CompareElement
    {
        /// <summary>
        /// Two elements are the same when their ids are.
        /// </summary>
        public bool Equals(Autodesk.Revit.DB.Element x, Autodesk.Revit.DB.Element y)
        {
            if (x == null || y == null)
                return x == y;
            return x.Id.IntegerValue == y.Id.IntegerValue;
        }

        public int GetHashCode(Autodesk.Revit.DB.Element obj)
        {
            return obj.Id.IntegerValue.GetHashCode();
        }
    }

    public partial class WindowHandle
    {
        public WindowHandle(System.IntPtr handle)
        {
            this.handle = handle;
        }

        public System.IntPtr Handle
        {
            get { return handle; }
        }
    }

    public static partial class UnitChange
    {
        /// <summary>
        /// Millimetres to Revit's internal feet: 304.8 mm make a foot.
        /// </summary>
        public static double MMToFt(this double mm)
        {
            return mm / 304.8;
        }

        /// <summary>
        /// Revit's internal feet to millimetres.
        /// </summary>
        public static double FtToMM(this double ft)
        {
            return ft * 304.8;
        }
    }
}
