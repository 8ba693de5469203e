using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ManageElementExplain
{
    /// <summary>
    /// 替换信息检查: gathers the elements the checker watches (doors, windows, grids and their
    /// annotations) and keeps them as the current state, whose changes CancellEvent follows.
    /// </summary>
    public class DoExecute
    {
        public DoExecute(Data data)
        {
            this.data = data;
        }

        public CheckState State { get; private set; }

        /// <summary>
        /// 是否为检查的类别
        /// </summary>
        public bool IsInValid(Category category)
        {
            return category != null && Categories.Any(c => category.Id.IntegerValue == (int)c);
        }

        /// <summary>
        /// 当前文档中检查类别的图元; they become the watched set.
        /// </summary>
        public List<Element> GetElmenetColl()
        {
            Document document = this.data.uiApp.ActiveUIDocument.Document;
            List<Element> list = new FilteredElementCollector(document).WhereElementIsNotElementType().Where(e => this.IsInValid(e.Category)).ToList();
            this.State = new CheckState(list.Select(e => e.Id));
            return list;
        }

        /// <summary>
        /// 取消当前检查
        /// </summary>
        public void Cancel()
        {
            this.State?.Cancel();
            this.State = null;
        }

        private static readonly BuiltInCategory[] Categories =
        {
            BuiltInCategory.OST_Doors, BuiltInCategory.OST_Windows,
            BuiltInCategory.OST_Grids, BuiltInCategory.OST_Dimensions, BuiltInCategory.OST_AnnotationCropBoundary
        };

        private readonly Data data;
    }

    /// <summary>
    /// 检查状态: the ids of the watched elements.
    /// </summary>
    public class CheckState
    {
        public CheckState(IEnumerable<ElementId> ids)
        {
            this.eleSet = new HashSet<ElementId>(ids);
        }

        public HashSet<ElementId> eleSet { get; }

        public void Cancel()
        {
            this.eleSet.Clear();
        }
    }
}
