/*
 * Lists every category found among the non-type elements owned by the active view, with how many
 * elements each has. When a row is picked, that category's elements are selected in Revit.
 * GetAllVisibleCategoryInModel fills elementCollection and countList as side effects. Load relies
 * on countList running parallel to the returned category list, and the selection handler reuses
 * elementCollection, so it depends on Load having run. resultCatName keeps the last picked name
 * for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Visual;
using System.Collections;


public class FormCategoryFilter : System.Windows.Forms.Form
{

    /// <summary>
    /// Set only by the Document constructor; the parameterless constructor leaves it null.
    /// </summary>
    private Document mDoc;

    /// <summary>
    /// countList[j] is the element count of category j in the list GetAllVisibleCategoryInModel
    /// returns.
    /// </summary>
    List<int> countList;

    public string resultCatName;

    private IList<Element> elementCollection;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.ColumnHeader Category;
    private System.Windows.Forms.ColumnHeader Count;
    private System.Windows.Forms.Label label1;

    public FormCategoryFilter()
    {
        InitializeComponent();
    }


    public FormCategoryFilter(Document doc)
    {
        InitializeComponent();
        string theLanguage = FormMain.currentLanguage;
        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            Category.Text = TextTranslation.initialTextDictionary["Category"];
            Count.Text = TextTranslation.initialTextDictionary["Count in View"];
            label1.Text = TextTranslation.initialTextDictionary["Select a category then delete the rest."];
        }

        mDoc = doc;
    }

    private void FormCategoryFilter_Load(object sender, EventArgs e)
    {
        List<Category> cateList = GetAllVisibleCategoryInModel(mDoc);

        int totalCount = 0;
        for (int j = 0; j < cateList.Count; j++)
        {
            Category cate = cateList[j];
            ListViewItem lvi = new ListViewItem(cate.Name);
            // Row text is the name with the count in parentheses, e.g. "Walls(12)";
            // listView1_SelectedIndexChanged splits it back apart.
            lvi.Text = lvi.Text + "(" + countList[j].ToString() + ")";
            totalCount = totalCount + countList[j];
            listView1.Items.Add(lvi);
        }

        if (totalCount == 0)
        {
            this.Text = "No Element Visible in View! Please Exit!";
        }
        else
        {
            // With two categories holding 12 and 3 elements, the title reads "Total 2 Types / 15
            // Elements Found".
            this.Text = "Total " + cateList.Count + " Types / " + totalCount + " Elements Found";
        }

    }

    public List<Category> GetAllVisibleCategoryInModel(Document doc)
    {
        List<Category> tacticalCatetoryList = new List<Category>();

        UIDocument uidoc = new UIDocument(doc);
        Autodesk.Revit.UI.Selection.Selection choices = uidoc.Selection;
        ElementSet eset = new ElementSet();
        foreach (ElementId eid in choices.GetElementIds())
        {
            eset.Insert(doc.GetElement(eid));
        }
        countList = new List<int>();

        // Elements owned by the active view, excluding element types; this is the only set the
        // form counts or selects from.
        elementCollection = new FilteredElementCollector(doc, doc.ActiveView.Id).WhereElementIsNotElementType().ToElements();

        Category themeTrac = null;
        bool innerBreak = false;
        int theCountOut = 0;

        foreach (Element thisElem in elementCollection)
        {

            Category tc = thisElem.Category;

            // Elements without a category are left out of both the list and the counts.
            if (tc != null && tc.Id != null && tc.Name != null)
            {


                foreach (Category thisCategFinal in tacticalCatetoryList)
                {
                    // A category counts as already listed when both id and name match; innerBreak
                    // carries that result out of the inner loop and is reset for the next element.
                    if (thisCategFinal.Id.IntegerValue == tc.Id.IntegerValue && thisCategFinal.Name == tc.Name)
                    {
                        innerBreak = true;
                        break;
                    }
                }
                if (!innerBreak)
                {
                    tacticalCatetoryList.Add(tc);
                }
                else
                {
                    innerBreak = false;
                }
            }
        }

        theCountOut = 0;
        foreach (Category cat in tacticalCatetoryList)
        {
            themeTrac = cat;
            int theCount = 0;

            foreach (Element thisElem in elementCollection)
            {

                Category tc = thisElem.Category;
                if (tc != null && tc.Id != null)
                {
                    // Counting matches by category id only, with one full pass over the elements
                    // per category.
                    if (tc.Id.IntegerValue == themeTrac.Id.IntegerValue)
                    {
                        theCountOut = theCountOut + 1;
                        theCount = theCount + 1;
                        continue;
                    }
                }
            }
            countList.Add(theCount);
        }
        return tacticalCatetoryList;

    }

    private void listView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (listView1.SelectedItems.Count > 0)
        {
            resultCatName = listView1.SelectedItems[0].Text;
            // Drops the count suffix: "Walls(12)" becomes "Walls".
            resultCatName = resultCatName.Split('(')[0];
            UIDocument uidoc = new UIDocument(mDoc);
            Autodesk.Revit.UI.Selection.Selection choices = uidoc.Selection;
            IList<ElementId> resultSet = new List<ElementId>();
            foreach (Element thisElem in elementCollection)
            {
                Category tc = thisElem.Category;
                if (tc != null && tc.Id != null)
                {
                    // Here elements are matched by category name, not by id.
                    if (tc.Name == resultCatName)
                    {
                        resultSet.Add(thisElem.Id);
                        continue;

                    }
                }
            }
            // Replaces the current Revit selection with every matching element in the view.
            choices.SetElementIds(resultSet);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCategoryFilter));
        this.listView1 = new System.Windows.Forms.ListView();
        this.Category = new System.Windows.Forms.ColumnHeader();
        this.Count = new System.Windows.Forms.ColumnHeader();
        this.label1 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // listView1
        // 
        this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Category,
            this.Count});
        this.listView1.FullRowSelect = true;
        this.listView1.GridLines = true;
        this.listView1.HideSelection = false;
        this.listView1.Location = new System.Drawing.Point(8, 8);
        this.listView1.MultiSelect = false;
        this.listView1.Name = "listView1";
        this.listView1.Size = new System.Drawing.Size(576, 424);
        this.listView1.TabIndex = 0;
        this.listView1.UseCompatibleStateImageBehavior = false;
        this.listView1.View = System.Windows.Forms.View.Details;
        this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
        // 
        // Category
        // 
        this.Category.Text = "Category";
        this.Category.Width = 300;
        // 
        // Count
        // 
        this.Count.Text = "Count in View";
        this.Count.Width = 215;
        // 
        // label1
        // 
        this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(205, 438);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(168, 13);
        this.label1.TabIndex = 1;
        this.label1.Text = "Select a category then delete others";
        // 
        // FormCategoryFilter
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(600, 460);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.listView1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormCategoryFilter";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Category Filter";
        this.Load += new System.EventHandler(this.FormCategoryFilter_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
