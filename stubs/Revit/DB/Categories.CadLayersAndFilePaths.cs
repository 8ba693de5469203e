// A stand-in for Revit's API, written for this project's callers: CAD layers (subcategories, graphics styles, per-view visibility) and external file paths for 001_CalreRen's DWG layer screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Category
    {
        private readonly List<Category> subCategories = new List<Category>();
        private readonly HashSet<int> hiddenInViews = new HashSet<int>();

        /// <summary>The layers of an imported drawing are subcategories of its category.</summary>
        public CategoryNameMap SubCategories => new CategoryNameMap(subCategories);


        public bool get_AllowsVisibilityControl(View view) => view != null;

        public bool get_Visible(View view) => !hiddenInViews.Contains(view.Id.IntegerValue);

        public void set_Visible(View view, bool visible)
        {
            view.Document?.EnsureTransaction();
            if (visible) hiddenInViews.Remove(view.Id.IntegerValue); else hiddenInViews.Add(view.Id.IntegerValue);
            view.Document?.MarkModified(view.Id);
        }
    }

    public partial class CategoryNameMap : IEnumerable
    {
        private readonly List<Category> items;
        internal CategoryNameMap(IEnumerable<Category> items) { this.items = items.ToList(); }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>A line style; a CAD layer's style names the layer's subcategory.</summary>
    public partial class GraphicsStyle : Element
    {
    }

    public partial class ModelPath
    {
        internal string UserVisiblePath => FilePath;
        /// <summary>Empty for a file that is not on a server.</summary>
        public string CentralServerPath => "";
    }

    public partial class ExternalFileReference
    {
        internal ExternalFileReference(string path) : this(new ModelPath(path)) { }
    }

    public partial class ImportInstance
    {
        /// <summary>The file the drawing was linked from; an imported drawing has none.</summary>
        internal string LinkPath { get; set; }

        public ExternalFileReference GetExternalFileReference()
        {
            if (string.IsNullOrEmpty(LinkPath))
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The element is not an external file reference.");
            }
            return new ExternalFileReference(LinkPath);
        }
    }
}
