/*
 * Sets up a beam and column import. The user picks a structural framing or column family loaded in
 * the project, optionally loading one from an .rfa file first. They then choose which of its
 * length parameters give the section width and height, plus a type-name formula. The caller sets
 * currentProjectDoc, typeFormula, sectionShape, BeamColumnType and beamTypeNameHasSpanNum before
 * showing the form. Picking a family fills mSizeParameters from its first type, and InitParamCombo
 * copies that list into both size combos with a trailing <None> entry. On OK the form validates,
 * opens the family for editing, can save the choice to a text file and publishes the results in
 * its public fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;

public partial class FormDWGFamilySource : System.Windows.Forms.Form
{

    /// <summary>
    /// Names of the length-type parameters of the chosen family's first type, listed in this order
    /// in both size combos.
    /// </summary>
    public List<string> mSizeParameters;

    /// <summary>
    /// Chosen parameter names; "" when nothing or the &lt;None&gt; entry is selected.
    /// </summary>
    public string widthParameter;
    public string heightParameter;
    /// <summary>
    /// Type-name formula: shown in tbTypeFormula on load and read back from it on OK.
    /// </summary>
    public string typeFormula;
    /// <summary>
    /// Forms part of the saved file name; the value "OpenSection" also selects the longer saved
    /// format.
    /// </summary>
    public string BeamColumnType;
    public UIApplication mUIApp;
    public int mArchStrColumn;

    /// <summary>
    /// Family document returned by EditFamily for the chosen family once OK passes the family
    /// check.
    /// </summary>
    public Document mFamilyDoc;

    public Family mTargetFamily;

    /// <summary>
    /// Project the families come from; Load reads it, so it must be set before the form is shown.
    /// </summary>
    public Document currentProjectDoc;

    /// <summary>
    /// May be pre-filled by the caller; InitLoadedFamiliesCombo appends project families without
    /// repeating an id and binds the family combo to this list.
    /// </summary>
    public List<Family> mLoadedFamilyList;

    /// <summary>
    /// When "line", OK accepts missing size parameters and writes no settings file.
    /// </summary>
    public string sectionShape;

    /// <summary>
    /// Set to "custom" on every OK that gets past validation.
    /// </summary>
    public string familyFrom;

    /// <summary>
    /// Copied into ckbBeamHasSpanNum on load and read back from it on OK.
    /// </summary>
    public bool beamTypeNameHasSpanNum;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ComboBox cbWidthParameter;
    private System.Windows.Forms.ComboBox cbHeightParameter;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox tbTypeFormula;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.TextBox tbFamilyName;
    private System.Windows.Forms.Button btnSelectFile;
    private CalreRen.UI.GroupBoxRound groupBox1;
    private System.Windows.Forms.ComboBox cbLoadedFamilies;
    private System.Windows.Forms.RadioButton rbLoadedFamily;
    private System.Windows.Forms.RadioButton rbRfaFile;
    private System.Windows.Forms.CheckBox ckbBeamHasSpanNum;
    private System.Windows.Forms.CheckBox ckbDefaultNextTime;

    public FormDWGFamilySource()
    {
        InitializeComponent();
    }

    private void label9_Click(object sender, EventArgs e)
    {
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        // The last combo item is the <None> entry InitParamCombo appends, so choosing it or
        // nothing gives "" instead of a name.
        widthParameter = cbWidthParameter.SelectedIndex < 0 || cbWidthParameter.SelectedIndex == cbWidthParameter.Items.Count - 1 ? "" : cbWidthParameter.SelectedItem as string;
        heightParameter = cbHeightParameter.SelectedIndex < 0 || cbHeightParameter.SelectedIndex == cbHeightParameter.Items.Count - 1 ? "" : cbHeightParameter.SelectedItem as string;

        string theLanguage = FormMain.currentLanguage;
        string noneSelectedText = "";
        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            noneSelectedText = TextTranslation.initialTextDictionary["Please select"];
        }
        else
        {
            noneSelectedText = "No Selection";
        }

        // Only the loaded-family source gets past this point; with the file option checked, the
        // message is shown and the dialog stays open. btnSelectFile_Click switches back to the
        // loaded option after loading a file.
        if (rbLoadedFamily.Checked)
        {
            Family selectedFamily = (Family)cbLoadedFamilies.SelectedItem;
            if (selectedFamily == null)
            {
                MessageBox.Show(noneSelectedText + TextTranslation.initialTextDictionary[" Family. Please check again."]);
                return;
            }
            mTargetFamily = selectedFamily;
            // mFamilyDoc is assigned before the size checks below, so it is already set when one
            // of them returns early.
            mFamilyDoc = currentProjectDoc.EditFamily(selectedFamily);
        }
        else
        {
            MessageBox.Show(noneSelectedText + TextTranslation.initialTextDictionary[" Family. Please check again."]);
            return;
        }

        // A missing name is accepted only for the "line" shape, which then clears both; for any
        // other shape the dialog stays open.
        if (widthParameter == "" || heightParameter == "" || widthParameter == null || heightParameter == null)
        {
            if (sectionShape != "line")
            {
                MessageBox.Show(noneSelectedText + TextTranslation.initialTextDictionary[" Size Parameter. Please check again or select line shape."]);
                return;
            }
            else
            {
                widthParameter = "";
                heightParameter = "";
            }
        }
        // Both may be empty (line shape) but they may not name the same parameter.
        if (widthParameter != "" && widthParameter == heightParameter)
        {
            MessageBox.Show(TextTranslation.initialTextDictionary["Section width parameter same as section height parameter. Please check again."]);
            return;
        }
        // If either name contains FormMain.revitLabel, both are cut to the text before its first
        // occurrence and trimmed; a name without it is only trimmed.
        if (widthParameter.Contains(FormMain.revitLabel) || heightParameter.Contains(FormMain.revitLabel))
        {
            widthParameter = widthParameter.Split(new string[] { FormMain.revitLabel }, StringSplitOptions.None)[0].Trim();
            heightParameter = heightParameter.Split(new string[] { FormMain.revitLabel }, StringSplitOptions.None)[0].Trim();
        }
        typeFormula = "";
        typeFormula = tbTypeFormula.Text;
        familyFrom = "custom";
        if (sectionShape != "line")
        {
            if (ckbDefaultNextTime.Checked)
            {
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Per-user application-data folder, created on the first save.
                string theDWGAutoRevitFilesPath = appDataPath + @"\ContosoLocalFiles\dwgauto\lastsettings";
                if (!System.IO.Directory.Exists(theDWGAutoRevitFilesPath))
                {
                    System.IO.Directory.CreateDirectory(theDWGAutoRevitFilesPath);
                }
                // One file per BeamColumnType, replaced on each save.
                string saveFilePath = @theDWGAutoRevitFilesPath + "\\" + BeamColumnType + "_lastformula.txt";
                if (System.IO.File.Exists(saveFilePath))
                {
                    System.IO.File.Delete(saveFilePath);
                }
                string textTowrite = "";
                if (BeamColumnType == "OpenSection")
                {
                    // Open sections store "width,height,formula" with "custom" appended straight
                    // after the formula, so b, h and F give "b,h,Fcustom"; other types store only
                    // the formula.
                    textTowrite = widthParameter + "," + heightParameter + "," + typeFormula + "custom";
                }
                else
                {
                    textTowrite = typeFormula;
                }
                System.IO.File.WriteAllText(saveFilePath, textTowrite);
            }
        }

        beamTypeNameHasSpanNum = ckbBeamHasSpanNum.Checked;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }


    private void FormDWGFamilySource_Load(object sender, EventArgs e)
    {

        string theLanguage = FormMain.currentLanguage;
        string theREVITUILanguage = currentProjectDoc.Application.Language.ToString();

        if (theREVITUILanguage.ToUpper() == "CHINESE_SIMPLIFIED")
        {
            theREVITUILanguage = "ZHS";
        }
        if (theREVITUILanguage.ToUpper() == "CHINESE_TRADITIONAL")
        {
            theREVITUILanguage = "ZHT";
        }

        tbTypeFormula.Text = typeFormula;

        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            this.Text = TextTranslation.initialTextDictionary["DWG Beams and Columns Import Settings: "];

            label3.Text = TextTranslation.initialTextDictionary["Beam/Column Size:"];
            btnSelectFile.Text = TextTranslation.initialTextDictionary["Browse RFA Family/Load Family:"];
            label5.Text = TextTranslation.initialTextDictionary["Beam/Column Size - Width:"];
            label6.Text = TextTranslation.initialTextDictionary["Beam/Column Size - Height:"];
            label7.Text = TextTranslation.initialTextDictionary["Replace SortName Parameter by ctrl+c ctrl+v to select families' parameter formulas directly."];

            label1.Text = TextTranslation.initialTextDictionary["Primary Label Replacement Info: "];
            label9.Text = TextTranslation.initialTextDictionary["Ctrl + C and paste or quick input custom formula here; Hold ctrl to paste will let you manual input of a custom formula"];
            rbLoadedFamily.Text = TextTranslation.initialTextDictionary["Choose in your project: "];
            rbRfaFile.Text = TextTranslation.initialTextDictionary["Add from your computer: "];
            btnCancel.Text = TextTranslation.initialTextDictionary["Cancel"];
            btnOK.Text = TextTranslation.initialTextDictionary["OK"];
        }

        string familyName = null;
        // The family-name box shows the folder stored under the Dwg2RvtFamilyLocation setting,
        // which btnSelectFile_Click also uses as its browse start; Tag keeps a copy of the text.
        string dWGFamilysPath = MainLinkedSettings.settings2024["Dwg2RvtFamilyLocation"].ToString();
        familyName = dWGFamilysPath;

        tbFamilyName.Text = familyName;
        tbFamilyName.Tag = tbFamilyName.Text;

        // Binding the family combo can fire cbLoadedFamilies_SelectedIndexChanged, which refills
        // mSizeParameters; InitParamCombo then rebuilds both size combos from whatever that list
        // holds.
        InitLoadedFamiliesCombo();

        InitParamCombo();
        ckbBeamHasSpanNum.Checked = beamTypeNameHasSpanNum;
    }


    private void InitLoadedFamiliesCombo()
    {
        // Entries the caller supplied are kept and project families are appended after them.
        if (mLoadedFamilyList == null)
            mLoadedFamilyList = new List<Family>();

        FilteredElementCollector colector = new FilteredElementCollector(currentProjectDoc);
        //if family category is structural framing.属于结构框架的族
        colector.OfClass(typeof(Family));
        // Structural framing families are added first, then column and structural column families,
        // each id only once.
        IEnumerable<Family> wallThicknessList = colector.Cast<Family>().Where(elem => elem.FamilyCategory.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming);

        foreach (Family family in wallThicknessList)
        {
            if (!mLoadedFamilyList.Exists(f => f.Id.IntegerValue == family.Id.IntegerValue))
                mLoadedFamilyList.Add(family);
        }

        //if family category is column or structural column.属于柱或结构柱的族
        IEnumerable<Family> wallThicknessList2 = colector.Cast<Family>().Where(elem => elem.FamilyCategory.Id.IntegerValue == (int)BuiltInCategory.OST_Columns || elem.FamilyCategory.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns);

        foreach (Family family in wallThicknessList2)
        {
            if (!mLoadedFamilyList.Exists(f => f.Id.IntegerValue == family.Id.IntegerValue))
                mLoadedFamilyList.Add(family);
        }

        // Clearing DataSource first makes the combo rebind, because assigning the same list
        // instance again is ignored.
        cbLoadedFamilies.DataSource = null;
        cbLoadedFamilies.DataSource = mLoadedFamilyList;


    }


    private void InitParamCombo()
    {
        string theLanguage = FormMain.currentLanguage;
        cbWidthParameter.Items.Clear();
        cbHeightParameter.Items.Clear();

        // With no parameters, each combo holds only the <None> entry.
        if (mSizeParameters != null && mSizeParameters.Count > 0)
        {
            foreach (string s in mSizeParameters)
            {
                cbWidthParameter.Items.Add(s);
                cbHeightParameter.Items.Add(s);
            }
        }

        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            // The <None> entry is appended last in both branches; btnOK_Click treats the last
            // index as no parameter.
            cbWidthParameter.Items.Add(TextTranslation.initialTextDictionary["<None> (default for Line)"]);
            cbHeightParameter.Items.Add(TextTranslation.initialTextDictionary["<None> (default for Line)"]);
        }
        else
        {
            cbWidthParameter.Items.Add("<None> (default for Line)");
            cbHeightParameter.Items.Add("<None> (default for Line)");
        }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    //读取参数列表
    private void ReadFamilyParameters(string fName)
    {
        // Looks up a project family named after the file without its extension, but reads length
        // parameters from mFamilyDoc's family manager; it stops after the first matching family
        // and its first type, and no match leaves the list empty.
        mSizeParameters = new List<string>();

        string nameWithouPath = Path.GetFileNameWithoutExtension(fName);

        Document doc = currentProjectDoc;

        IEnumerable<Element> docCol = new FilteredElementCollector(doc).OfClass(typeof(Family)).Where(elem => elem.Name == nameWithouPath);

        foreach (Element elem in docCol)
        {
            Family fm = elem as Family;
            List<FamilySymbol> familySymbolSet = new List<FamilySymbol>();
            foreach (ElementId symbolId in fm.GetFamilySymbolIds())
                familySymbolSet.Add(doc.GetElement(symbolId) as FamilySymbol);
            foreach (FamilySymbol symbol in familySymbolSet)
            {
                FamilyParameterSet fparas = mFamilyDoc.FamilyManager.Parameters;
                foreach (FamilyParameter fp in fparas)
                {

                    if (fp.Definition.GetDataType() == SpecTypeId.Length)
                        mSizeParameters.Add(fp.Definition.Name);
                }

                break;
            }

            break;
        }
    }

    private Family LoadFamilyToProject(string fName)
    {
        string nameWithouPath = Path.GetFileNameWithoutExtension(fName);
        //项目文档所有族.
        IEnumerable<Element> projDocCol = new FilteredElementCollector(currentProjectDoc).OfClass(typeof(Family)).Where(elem => elem.Name == nameWithouPath);
        // A project family already named after the file is returned as is, without loading the
        // file again.
        foreach (Element elem in projDocCol)
        {
            Family fa = elem as Family;
            return fa;
        }

        Family version = null;
        try
        {
            // Exceptions from loading go to an error balloon, and the method then returns null.
            currentProjectDoc.LoadFamily(fName, out version);
        }
        catch (Exception ex)
        {
            Dialogs.ShowBalloon("Import Family", ex.Message, false, Dialogs.BalloonType.Error);
        }

        return version;
    }

    private void btnSelectFile_Click(object sender, EventArgs e)
    {

        string familyToLoad = null;

        OpenFileDialog od = new OpenFileDialog();
        string dWGFamilysPath = MainLinkedSettings.settings2024["Dwg2RvtFamilyLocation"].ToString();
        od.InitialDirectory = dWGFamilysPath;
        od.Title = "Please select family:";
        od.Filter = "Revit Familys(*.rfa)|*.rfa";
        // Cancelling the picker returns with nothing changed.
        if (od.ShowDialog() == DialogResult.OK)
        {
            tbFamilyName.Text = od.FileName;
            tbFamilyName.Tag = tbFamilyName.Text;
            familyToLoad = od.FileName;
        }
        else
        {
            return;
        }

        tbFamilyName.Tag = tbFamilyName.Text;

        string baseFolder = Path.GetDirectoryName(familyToLoad);
        // The chosen file's folder is stored under the Dwg2RvtFamilyLocation key.
        RadioButtonWithOption.SaveRadioOptionToRegistry(baseFolder, "Dwg2RvtFamilyLocation");

        // The family loaded here then appears in the combo rebuilt next.
        LoadFamilyToProject(familyToLoad);

        InitLoadedFamiliesCombo();

        // Reads whichever family the combo has selected after rebinding; the loaded option is then
        // checked so OK accepts the choice.
        SelectedFamilyChanged();

        rbLoadedFamily.Checked = true;
    }

    private void cbLoadedFamilies_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedItem can be null while the DataSource is cleared during rebinding, and then
        // nothing is done.
        if (cbLoadedFamilies.SelectedItem == null)
            return;

        // Picking from the combo switches the source to the loaded-family option.
        rbLoadedFamily.Checked = true;

        SelectedFamilyChanged();
    }

    private void SelectedFamilyChanged()
    {

        Family selectedFamily = (Family)cbLoadedFamilies.SelectedItem;

        if (selectedFamily == null)
        {
            MessageBox.Show(TextTranslation.initialTextDictionary["Not any family was selected."]);
            return;
        }

        string nameWithouPath = selectedFamily.Name;

        mSizeParameters = new List<string>();

        // Families are matched by name and the first match supplies the list, taken only from its
        // first type's parameters whose data type is length.
        foreach (Family fm in mLoadedFamilyList)
        {
            if (fm.Name != nameWithouPath)
                continue;

            List<FamilySymbol> familySymbolSet = new List<FamilySymbol>();
            foreach (ElementId symbolId in fm.GetFamilySymbolIds())
                familySymbolSet.Add(currentProjectDoc.GetElement(symbolId) as FamilySymbol);
            foreach (FamilySymbol symbol in familySymbolSet)
            {
                foreach (Parameter para in symbol.Parameters)
                {
                    if (para.Definition.GetDataType() == SpecTypeId.Length)
                        mSizeParameters.Add(para.Definition.Name);
                }

                break;
            }

            break;
        }

        //把参数列表写入comboBox
        cbWidthParameter.Items.Clear();
        cbHeightParameter.Items.Clear();

        InitParamCombo();
    }

    private void rbRfaFile_RadioClick(object sender, EventArgs e)
    {
        FamilySourceChanged();
    }

    private void FamilySourceChanged()
    {
        bool issourceFamilyFile = rbRfaFile.Checked;
        string theLanguage = FormMain.currentLanguage;
        // The browse button is usable only with the file option, and the family combo only with
        // the loaded option.
        btnSelectFile.Enabled = issourceFamilyFile;
        cbLoadedFamilies.Enabled = !issourceFamilyFile;
        if (theLanguage != null && theLanguage.ToUpper() != "ENGLISH".ToUpper())
        {
            groupBox1.Text = issourceFamilyFile ? TextTranslation.initialTextDictionary["Choose in your project:"] : TextTranslation.initialTextDictionary["Your source Family:"];
        }
        else
        {
            groupBox1.Text = issourceFamilyFile ? "Loaded Families:" : "Your source Family:";
        }
    }


    private void rbLoadedFamily_RadioClick(object sender, EventArgs e)
    {
        FamilySourceChanged();
    }
}
