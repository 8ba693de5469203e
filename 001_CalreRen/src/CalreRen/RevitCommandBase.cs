using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime.CompilerServices;


// ReSharper disable once CheckNamespace
namespace CalreRen
{
    /// <summary>
    /// 一个 Command 命令类的
    /// </summary>
    public abstract class RevitCommandBase : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// Derived commands supply the command body. Availability comes from the method below
        /// unless it is overridden.
        /// </summary>
        public abstract Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
        
        /// <summary>
        /// 命令是否可用，如果您希望命令在某中情况下才能使用，那么需要重写该方法
        /// </summary>
        /// <param name="applicationData">提供命令的环境，以及某些文档数据等等。</param>
        /// <param name="selectedCategories">所选元素的类别。</param>
        /// <returns>如果命令可用，则为 true，否则为 false</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Enabled only while a document is open in the UI; the selected categories are not
            // consulted.
            UIDocument document = applicationData.ActiveUIDocument;
            return document != null;
        }
    }
}
