// Replaces SourceGrid (4.x): a cell's editor and its editable mode, for this project's callers.
namespace SourceGrid
{
    /// <summary>How a cell's editing starts; None makes the cell read-only.</summary>
    public enum EditableMode { None = 0, Focus = 1, DoubleClick = 2, SingleClick = 4, AnyKey = 8, F2Key = 16, Default = 26 }
}

namespace SourceGrid.Cells.Editors
{
    /// <summary>The editor of a cell; setting EditableMode to None makes the cell read-only.</summary>
    public partial class EditorBase
    {
        private readonly Cell cell;
        private EditableMode editableMode = EditableMode.Default;

        public EditorBase(Cell cell) { this.cell = cell; }

        public EditableMode EditableMode
        {
            get { return editableMode; }
            set { editableMode = value; cell.ReadOnly = value == EditableMode.None; }
        }
    }
}

namespace SourceGrid.Cells
{
    public partial interface ICell
    {
        Editors.EditorBase Editor { get; }
    }

    public partial class Cell
    {
        private Editors.EditorBase editor;

        public Editors.EditorBase Editor => editor ?? (editor = new Editors.EditorBase(this));
    }
}
