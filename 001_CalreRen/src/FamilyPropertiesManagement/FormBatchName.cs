/*
 * Lets the user batch-rename a list of families or family types in a two-column grid. The
 * constructor puts each original name in read-only column 0. The preview button, and every change
 * to the prefix, insert, position or suffix box, rebuilds column 1 for all rows through
 * NameUtils.CombinString. Column 1 stays editable, so hand edits last until the next text change
 * rebuilds it. Confirming copies column 1 back into the shared FamilyTypeData objects and returns
 * OK.
 */
using System;
using System.Windows.Forms;
using CalreRen;
using System.Collections.Generic;
using unvell.ReoGrid;
using Autodesk.Revit.DB;
using RevitCore;
using System.Linq;
using static FamilyPropertiesManagement.FormFamilyPropertiesManagement;
using BRIRODORExtensions;
using System.Runtime.CompilerServices;

namespace FamilyPropertiesManagement
{
    public partial class FormBatchName : BRIRODORBaseForm
    {
        /// <summary>
        /// This is the list the caller passed in. FamilyTypeData must be a class, since the OK
        /// handler assigns fields through the list indexer, so the new names written there are
        /// visible to the caller after the dialog closes.
        /// </summary>
        public List<FamilyTypeData> data;
	    [MethodImpl(MethodImplOptions.NoInlining)]
        public FormBatchName(List<FamilyTypeData> data)
        {
		    InitializeComponent();

		    this.reo_arch.LeadHeaderColumnWidth = 120;

		    this.data = data;

		    var sheet = this.reo_arch.Worksheets[0];

		    sheet.CurrentColWidth = 300;

		    sheet.Name = "批量修改族名称";

		    // Row i of the sheet matches data[i] throughout the form, and every handler relies on
		    // that index match.
		    sheet.SetRowsHeight(0, (ushort)data.Count, 20);

		    // The range covers data.Count rows but only column 0, so original names are locked
		    // while column 1 stays editable for the new names.
		    sheet.SetRangeStyles(0, 0, data.Count, 1, new WorksheetRangeStyle
		    {
		        Flag = unvell.ReoGrid.PlainStyleFlag.ReadOnly,
		        Interior = Interior.White
		    });


		    // Family names are shown only when every entry is a family; a single type entry
		    // switches all rows to type names. An empty list counts as all families, but then the
		    // loop touches no rows.
		    bool isFam = this.data.All(a => a.isFamily);

		    string label;

		    for (int i = 0; i < data.Count; i++)
		    {
		        if (isFam)
		        {
		            label = data[i].Family.FamilyName;
		        }
		        else
		        {
		            label = data[i].TypeName;
		        }

		        sheet.Cells[i, 0].Data = label;
		    }
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormBatchName_Load(object sender, EventArgs e)
        {
		    // Pasted data stays on the clipboard for repeated pastes, a click on the unfocused
		    // grid does not select everything, and the Delete key does not clear cells.
		    this.reo_arch.ClearClipboardAfterPaste = false;
		    this.reo_arch.AllowClickOnUnfocusToSelectAll = false;
		    this.reo_arch.AllowDeleteByKeyboard = false;
		    var sheet = this.reo_arch.Worksheets[0];
        }
        
	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_look_Click(object sender, EventArgs e)
        {
		    string str_front = this.tx_prefix.Text;
		    string str_middel = this.tx_str.Text;
		    int i_place = this.tx_place.Text.AsInt32();
		    string str_end = this.tx_suffix.Text;

		    var sheet = this.reo_arch.Worksheets[0];

		    bool isFam = this.data.All(a => a.isFamily);

		    for (int i = 0; i < this.data.Count; i++)
		    {
		        if (isFam)
		        {
		            // The same combine call serves both modes; only the field read from the
		            // returned struResult differs, FamilyName here and TypeName in the type
		            // branch.
		            struResult newname = NameUtils.CombinString(this.data[i].Family.FamilyName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.FamilyName;
		        }
		        else
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].TypeName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.TypeName;
		        }

		    }
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void bt_ok_Click(object sender, EventArgs e)
        {
		    var sheet = this.reo_arch.Worksheets[0];

		    bool isFam = this.data.All(a => a.isFamily);

		    for (int i = 0; i < this.data.Count; i++)
		    {
		        if (isFam)
		        {
		            // Appending an empty string turns a null cell into "" and any other value into
		            // its text, so a row never previewed gets an empty name rather than null.
		            this.data[i].new_FamilyName = sheet.Cells[i, 1].Data + "";
		        }
		        else
		        {
		            this.data[i].new_TypeName = sheet.Cells[i, 1].Data + "";
		        }
		    }

		    // Setting DialogResult closes the form when it was shown with ShowDialog and tells the
		    // caller the new names are ready to read.
		    this.DialogResult = DialogResult.OK;
        }

	    /// <summary>
	    /// Runs on every keystroke in the prefix box. The other three text boxes and the preview
	    /// button use the same rebuild, so a change here must be copied to each of them.
	    /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void tx_prefix_TextChanged(object sender, EventArgs e)
        {
		    string str_front = this.tx_prefix.Text;
		    string str_middel = this.tx_str.Text;
		    int i_place = this.tx_place.Text.AsInt32();
		    string str_end = this.tx_suffix.Text;

		    var sheet = this.reo_arch.Worksheets[0];

		    bool isFam = this.data.All(a => a.isFamily);

		    for (int i = 0; i < this.data.Count; i++)
		    {
		        if (isFam)
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].Family.FamilyName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.FamilyName;
		        }
		        else
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].TypeName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.TypeName;
		        }

		    }
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void tx_str_TextChanged(object sender, EventArgs e)
        {
		    string str_front = this.tx_prefix.Text;
		    string str_middel = this.tx_str.Text;
		    int i_place = this.tx_place.Text.AsInt32();
		    string str_end = this.tx_suffix.Text;

		    var sheet = this.reo_arch.Worksheets[0];

		    bool isFam = this.data.All(a => a.isFamily);

		    for (int i = 0; i < this.data.Count; i++)
		    {
		        if (isFam)
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].Family.FamilyName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.FamilyName;
		        }
		        else
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].TypeName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.TypeName;
		        }

		    }
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void tx_suffix_TextChanged(object sender, EventArgs e)
        {
		    string str_front = this.tx_prefix.Text;
		    string str_middel = this.tx_str.Text;
		    int i_place = this.tx_place.Text.AsInt32();
		    string str_end = this.tx_suffix.Text;
		    var sheet = this.reo_arch.Worksheets[0];

		    bool isFam = this.data.All(a => a.isFamily);

		    for (int i = 0; i < this.data.Count; i++)
		    {
		        if (isFam)
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].Family.FamilyName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.FamilyName;
		        }
		        else
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].TypeName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.TypeName;
		        }

		    }
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
        private void tx_place_TextChanged(object sender, EventArgs e)
        {
		    string str_front = this.tx_prefix.Text;
		    string str_middel = this.tx_str.Text;
		    int i_place = this.tx_place.Text.AsInt32();
		    string str_end = this.tx_suffix.Text;

		    var sheet = this.reo_arch.Worksheets[0];

		    bool isFam = this.data.All(a => a.isFamily);

		    for (int i = 0; i < this.data.Count; i++)
		    {
		        if (isFam)
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].Family.FamilyName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.FamilyName;
		        }
		        else
		        {
		            struResult newname = NameUtils.CombinString(this.data[i].TypeName, str_front, str_middel, i_place, str_end);

		            sheet.Cells[i, 1].Data = newname.TypeName;
		        }

		    }
        }
    }
}
