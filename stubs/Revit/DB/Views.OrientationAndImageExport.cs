// A stand-in for Revit's API, written for this project's callers: a 3D view's orientation and section box, hiding categories in a view, and exporting a view as an image.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Autodesk.Revit.DB
{
    /// <summary>Where a 3D view looks from: eye position, up and forward directions.</summary>
    public partial class ViewOrientation3D
    {
        public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection)
        {
            EyePosition = eyePosition;
            UpDirection = upDirection;
            ForwardDirection = forwardDirection;
        }

        public XYZ EyePosition { get; }
        public XYZ UpDirection { get; }
        public XYZ ForwardDirection { get; }
    }

    public partial class View3D
    {
        private ViewOrientation3D orientation;
        private bool sectionBoxActive;
        private BoundingBoxXYZ sectionBox;

        /// <summary>An isometric view looks down from the south-west until it is turned.</summary>
        public ViewOrientation3D GetOrientation()
            => orientation ?? new ViewOrientation3D(new XYZ(-1, -1, 1), new XYZ(1, 1, 2).Normalize(), new XYZ(1, 1, -1).Normalize());

        public void SetOrientation(ViewOrientation3D newViewOrientation3D)
        {
            Document.EnsureTransaction();
            orientation = newViewOrientation3D;
        }

        public bool IsSectionBoxActive
        {
            get => sectionBoxActive;
            set { Document.EnsureTransaction(); sectionBoxActive = value; }
        }

        public void SetSectionBox(BoundingBoxXYZ boundingBoxXYZ)
        {
            Document.EnsureTransaction();
            sectionBox = boundingBoxXYZ;
            sectionBoxActive = true;
        }
    }

    public partial class View
    {
        private readonly HashSet<ElementId> hiddenCategories = new HashSet<ElementId>();

        /// <summary>Every model category can be hidden in the stand-in's views.</summary>
        public bool CanCategoryBeHidden(ElementId categoryId) => true;

        public void SetCategoryHidden(ElementId categoryId, bool hide)
        {
            Document.EnsureTransaction();
            if (hide) hiddenCategories.Add(categoryId); else hiddenCategories.Remove(categoryId);
        }
    }

    public enum ExportRange { CurrentView, VisibleRegionOfCurrentView, SetOfViews }

    public enum ImageFileType { BMP, JPEGLossless, JPEGMedium, JPEGSmallest, PNG, TARGA, TIFF }

    public partial class ImageExportOptions
    {
        public ExportRange ExportRange { get; set; }
        public ImageFileType HLRandWFViewsFileType { get; set; }
        public ImageFileType ShadowViewsFileType { get; set; }
        public string FilePath { get; set; }
    }

    public partial class Document
    {
        /// <summary>The stand-in draws no views: the image is a blank white picture, written where the options say (".png" added when the path has no extension).</summary>
        public void ExportImage(ImageExportOptions options)
        {
            var path = Path.HasExtension(options.FilePath) ? options.FilePath : options.FilePath + ".png";
            using (var bitmap = new Bitmap(800, 600))
            {
                using (var g = Graphics.FromImage(bitmap)) g.Clear(System.Drawing.Color.White);
                bitmap.Save(path, ImageFormat.Png);
            }
        }
    }
}
