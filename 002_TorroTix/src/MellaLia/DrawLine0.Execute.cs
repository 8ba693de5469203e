using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MellaLia
{
    public partial class DrawLine0
    {
        /// <summary>
        /// Revit calls this when the event fires: the user picks the two ends of the stair
        /// reference line; it is drawn as a model line (its id goes to createList), kept as
        /// StairLine, and its length in mm is shown on the options form as the run length, or as
        /// the width when isWidth is set.
        /// </summary>
        public void Execute(UIApplication app)
        {
            this.app = app;
            UIDocument uidoc = app.ActiveUIDocument;
            Document doc = uidoc.Document;
            XYZ start = uidoc.Selection.PickPoint("请选择楼梯参照线的起点");
            XYZ end = uidoc.Selection.PickPoint("请选择楼梯参照线的终点");
            StairLine = Line.CreateBound(start, end);
            using (Transaction transaction = new Transaction(doc, "楼梯参照线"))
            {
                transaction.Start();
                SketchPlane plane = SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, start));
                createList.Add(doc.Create.NewModelCurve(StairLine, plane).Id);
                transaction.Commit();
            }
            string length = (StairLine.Length * 304.8).ToString("0");
            if (isWidth)
                winder.labelforwidth.Text = length;
            else
                winder.labelforlength.Text = length;
        }

        public string GetName()
        {
            return "DrawLine0";
        }

        /// <summary>
        /// Adds the subcategory of this name under the built-in category, unless it is there.
        /// </summary>
        public static Category AddCategory(Document doc, string name, BuiltInCategory parent)
        {
            Category parentCategory = doc.Settings.Categories.get_Item(parent);
            foreach (Category sub in parentCategory.SubCategories)
            {
                if (sub.Name == name) return sub;
            }
            return doc.Settings.Categories.NewSubcategory(parentCategory, name);
        }
    }
}
