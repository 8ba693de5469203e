/*
 * Builds the category data behind the analysis forms in two ways. PaintTreeView fills the tree
 * with one root and a fixed set of category nodes, checking those whose category matches an
 * element of the picked references. PaintTreeview reads two comma-separated category name lists
 * from the document's XML configuration, turns each name into a BuiltInCategory and returns one
 * ElementCategoryFilter per category, keyed by the enum name. Each constructor sets only the
 * properties its path needs: the first gives Refs for PaintTreeView, the second gives LanguageType
 * for the configuration path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System.Windows.Forms;

using BLL.Controller.Categories;

namespace NetHeightAnalysis
{
    public class BLLPaintTreeView
    {
        public System.Windows.Forms.TreeView TreeView { get; set; }
        public LanguageType LanguageType { get; set; }
        public Autodesk.Revit.DB.Document Doc { get; set; }

        public IList<Reference> Refs { get; set; }

        /// <summary>
        /// The category tree of the floor form: the categories analysed, with those of the picked
        /// elements checked.
        /// </summary>
        public BLLPaintTreeView(IList<Reference> refs, Document doc, TreeView treeview)
        {
            this.Refs = refs;
            this.Doc = doc;
            this.TreeView = treeview;
        }

        /// <summary>
        /// One root node whose children are the analysed categories, under the names the form
        /// looks up: 楼板, 屋脊, 楼梯, 天花板, 屋顶底.
        /// </summary>
        public void PaintTreeView()
        {
            var categories = new Dictionary<string, BuiltInCategory>
            {
                { "楼板", BuiltInCategory.OST_Floors },
                { "屋脊", BuiltInCategory.OST_Roofs },
                { "楼梯", BuiltInCategory.OST_Stairs },
                { "天花板", BuiltInCategory.OST_Ceilings },
                { "屋顶底", BuiltInCategory.OST_RoofSoffit },
            };
            // References whose element is gone or has no category are ignored; the rest become
            // category integer ids, compared below with each BuiltInCategory cast to int.
            var picked = Refs.Select(r => Doc.GetElement(r.ElementId)).Where(e => e != null && e.Category != null)
                .Select(e => e.Category.Id.IntegerValue).ToList();
            TreeNode root = new TreeNode("类别");
            foreach (var kv in categories)
            {
                root.Nodes.Add(new TreeNode(kv.Key) { Checked = picked.Contains((int)kv.Value) });
            }
            // Existing nodes are cleared first, so repeated calls do not stack more root nodes.
            TreeView.Nodes.Clear();
            TreeView.Nodes.Add(root);
            TreeView.ExpandAll();
        }

        public BLLPaintTreeView(TreeView treeview, LanguageType languageType, Document doc)
        {
            //构造函数用于初始化树状图
            this.TreeView = treeview;
            this.LanguageType = languageType;
            this.Doc = doc;
        }

        public Dictionary<string, ElementFilter> PaintTreeview(TreeView treeview)
        {
            // Configuration text is normalised before splitting: spaces are removed and full-width
            // parentheses become ASCII ones, so "Floors, Roofs（A）" becomes ["Floors", "Roofs(A)"].
            List<string> chineselist = (CalreRen.ActiveDirectory.DAO.XMLConfiger0003.GetInstance(Doc)).GetParmByNameFromData5("HeightCategories").Replace(" ", "").Replace("（", "(").Replace("）", ")").Split(',').ToList();
            TreeNode node = new TreeNode();
            List<string> chineselist1 = (CalreRen.ActiveDirectory.DAO.XMLConfiger0003.GetInstance(Doc)).GetParmByNameFromData5("ElevationMarkCategories").Replace(" ", "").Replace("（", "(").Replace("）", ")").Split(',').ToList();
            List<BuiltInCategory> CateList = new List<BuiltInCategory>();
            List<BuiltInCategory> CateList1 = new List<BuiltInCategory>();
            foreach (string name in chineselist)
            {
                // Empty entries, such as those left by a trailing comma, and entries that are only
                // a closing curly quote are skipped.
                if (name.Equals("") || name.Equals("”"))
                {
                    continue;
                }
                CateList.Add((BuiltInCategory)ConvertClassEN.GetNameByTypeName(name));
            }

            foreach (string name in chineselist1)
            {
                if (name.Equals("") || name.Equals("”"))
                {
                    continue;
                }
                CateList1.Add((BuiltInCategory)ConvertClassEN.GetNameByTypeName(name));
            }
            // Both lists go into one map; a category named in both lists yields a single entry.
            Dictionary<string, ElementFilter> ct = CatFilter(CateList, CateList1);
            return ct;
        }

        //寻找树状图节点的类型标记
        private Dictionary<string, ElementFilter> CatFilter(List<BuiltInCategory> strucCateList, List<BuiltInCategory> mepCateList)
        {

            Dictionary<string, ElementFilter> ct = new Dictionary<string, ElementFilter>();
            foreach (BuiltInCategory bnc in strucCateList)
            {
                try
                {
                    // Keyed by the enum name, for example "OST_Floors"; a later duplicate
                    // overwrites an earlier one, and a category whose filter cannot be built is
                    // silently left out.
                    ct[bnc.ToString()] = new ElementCategoryFilter(bnc);
                }
                catch { }


            }
            foreach (BuiltInCategory bnc in mepCateList)
            {
                try
                {
                    ct[bnc.ToString()] = new ElementCategoryFilter(bnc);
                }
                catch { }
            }


            return ct;
        }
    }
}
