/*
 * Places height marker family instances on the floors selected in the shared floor grid. mark
 * needs an open transaction, which MarkExternalEvent provides, and Graphic.Graphic.floorGrid must
 * already hold the grid. It uses the type named "HeightAlmitry" or, when none exists, loads the
 * family file under Revit's startup folder and takes its first type. For each selected row it puts
 * an instance at the top centre of the element's bounding box and fills the marker parameters from
 * the row's height text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.ApplicationServices;

namespace NetHeightAnalysis
{
    class FineElement
    {
        public FineElement(Document doc, LanguageType languageType)
        {
            this.Doc = doc;
            // Application.StartupPath is the folder of the running executable, so the family file
            // is looked for under Revit's own installation folder.
            this.familyDir = System.Windows.Forms.Application.StartupPath 
                + "/Project/编辑工具套装/其他/Tool_Analysis/HeightLineFam/HeightAlmitry_4.0.rfa";
            this.languageType = languageType;//判断中英文版
        }
        /// <summary>
        /// True when the element's bounding box lies at or above the level's elevation; an element
        /// without a box is not above it.
        /// </summary>
        public static bool Isfloorabovesomelevel(Element ele, Level level)
        {
            // A null element or level, or an element without a bounding box, is not above the
            // level; otherwise a box bottom at 3.0 with the level at 3.0 counts as above, since
            // both are compared in internal units.
            BoundingBoxXYZ box = ele == null ? null : ele.get_BoundingBox(null);
            if (box == null || level == null)
            {
                return false;
            }
            return box.Min.Z >= level.Elevation;
        }
        Family markFamily;
        string familyDir;
        Document Doc;
        LanguageType languageType;
        public void mark()
        {
            string familyName = "HeightAlmitry";
            FilteredElementCollector collector = new FilteredElementCollector(Doc);
            // The match is on the type name, not the family name.
            List<Element> l = collector.OfClass(typeof(FamilySymbol)).ToList();
            var query = from elem1 in l
                        where elem1.Name.Equals(familyName)
                        select elem1;
            FamilySymbol markSymbol = query.FirstOrDefault() as FamilySymbol;
            if (markSymbol == null)
            {
                // When loading fails, no markers are placed and mark returns quietly.
                if (!Doc.LoadFamily(familyDir, out markFamily))
                {
                    return;
                }
                // After loading, the first type found that belongs to the loaded family is used.
                List<FamilySymbol> symbols = new FilteredElementCollector(Doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
                foreach (FamilySymbol symbol in symbols)
                {
                    if (symbol.Family.Id == markFamily.Id)
                    {
                        markSymbol = symbol;
                        break;
                    }
                }
            }
            else
            {
                markFamily = markSymbol.Family;
            }
            if (markSymbol == null)
            {
                return;
            }
            // A type must be active before instances of it can be placed.
            if (!markSymbol.IsActive)
            {
                markSymbol.Activate();
            }

            String dmark = "≤";
            Dictionary<ElementId, string> floorDict = new Dictionary<ElementId, string>();

            SourceGrid.Grid floorGrid = Graphic.Graphic.floorGrid;
            // The constructor appends one id-to-height dictionary per selected row to
            // floorGrid.SelectedRows; this loop casts every entry to that dictionary, and a later
            // row with the same id overwrites the earlier height.
            new GetSelectRows(floorGrid);
            foreach (object o in floorGrid.SelectedRows)
            {
                foreach (KeyValuePair<ElementId, string> ids in (Dictionary<ElementId, string>)o)
                {
                    floorDict[ids.Key] = ids.Value;
                }
            }

            //给此标记族寻找家
            foreach (ElementId id in floorDict.Keys)
            {
                Element elofhost = Doc.GetElement(id);
                if (elofhost == null || elofhost.get_BoundingBox(null) == null)
                {
                    continue;
                }
                BoundingBoxXYZ bb = elofhost.get_BoundingBox(null);
                // The marker goes at the centre of the box in plan, on its top face.
                XYZ xyzofsubstance = new XYZ((bb.Max.X + bb.Min.X) / 2, (bb.Max.Y + bb.Min.Y) / 2, bb.Max.Z);
                double elementHeight;
                // Unparseable height text leaves elementHeight at 0.
                double.TryParse(floorDict[id], out elementHeight);

                FamilyInstance fam = Doc.Create.NewFamilyInstance(xyzofsubstance, markSymbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                Line line = Line.CreateBound(xyzofsubstance, new XYZ(xyzofsubstance.X, xyzofsubstance.Y, xyzofsubstance.Z + 10));
                // Turns the marker 90 degrees about a vertical axis through its insertion point.
                fam.Location.Rotate(line, Math.PI / 2);
                fam.LookupParameter("MarkedElement").Set(String.Format("标高:{0}米", 0 + elementHeight));
                // Only a strictly positive height gets "+"; zero and negative heights get "-".
                if (0 + elementHeight > 0)
                    fam.LookupParameter("有正负号").Set("+");
                else
                    fam.LookupParameter("有正负号").Set("-");
                fam.LookupParameter("height").Set(Math.Abs(0 + elementHeight));
                // Which texts are set depends on whether the marker point lies at or below Z = 0
                // or above it.
                if (xyzofsubstance.Z <= 0)
                {
                    fam.LookupParameter("Ty_1").Set("  都不差可");
                    fam.LookupParameter("fangxiang").Set("右");
                }
                else
                {
                    fam.LookupParameter("Ty_1").Set("都不差可  ");
                    fam.LookupParameter("fangxiang").Set("左");
                }
                Parameter para = fam.LookupParameter("text3");
                // Heights within 0.00001 of zero print as "高≤ 0.00001m"; any other height is cut
                // to its first 7 characters, so 3.14159265 prints as "高≤ 3.14159多m".
                if (Math.Abs(elementHeight) < 0.00001)
                {
                    para.Set(string.Format("高{0}m", dmark + " 0.00001"));
                }
                else
                {
                    string heightsubstr = elementHeight.ToString();
                    if (heightsubstr.Length > 7)
                    {
                        heightsubstr = heightsubstr.Substring(0, 7);
                    }
                    para.Set(string.Format("高{0}m", dmark + " " + heightsubstr + "多"));
                }
            }
        }

    }
}
