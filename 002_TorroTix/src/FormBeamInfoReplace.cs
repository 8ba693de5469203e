/*
 * Shows beam replacement rows in a grid, each holding a code text (beamBH) and an integer width
 * and height, stored as BeamInfoReplace records. On load, the records returned by ReadLastSetting
 * become three-cell text rows in DGVBeamInfoReplace, and ReadLastSetting itself turns grid rows
 * back into records. OK and Cancel only set DialogResult and close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

public partial class FormBeamInfoReplace : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.DataGridView DGVBeamInfoReplace;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    private System.Windows.Forms.Button btnClear;

    private void btnOK_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        this.Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        this.Close();
    }

    public FormBeamInfoReplace()
    {
        InitializeComponent();
    }

    private void FormBeamInfoReplace_Load(object sender, EventArgs e)
    {
        List<BeamInfoReplace> beamInfoReplaceList = ReadLastSetting();
        if (beamInfoReplaceList.Count > 0)
        {
            foreach (var item in beamInfoReplaceList)
            {
                // Cells are added in column order, code then width then height, matching the
                // indices ReadLastSetting reads back.
                DataGridViewRow dr = new DataGridViewRow();
                DataGridViewCell dc1 = new DataGridViewTextBoxCell();
                dc1.Value = item.beamBH;
                dr.Cells.Add(dc1);

                DataGridViewCell dc2 = new DataGridViewTextBoxCell();
                dc2.Value = item.width;
                dr.Cells.Add(dc2);

                DataGridViewCell dc3 = new DataGridViewTextBoxCell();
                dc3.Value = item.height;
                dr.Cells.Add(dc3);

                DGVBeamInfoReplace.Rows.Add(dr);
            }
        }

    }

    private List<BeamInfoReplace> ReadLastSetting()
    {
        List<BeamInfoReplace> beamInfoReplaceList = new List<BeamInfoReplace>();
        int rows = DGVBeamInfoReplace.Rows.Count;
        int cols = DGVBeamInfoReplace.Columns.Count;
        for (int i = 0; i < rows; i++)
        {
            var item = DGVBeamInfoReplace.Rows[i];
            // Rows whose first cell is null or empty, such as a blank editing row, are skipped.
            if ((item.Cells[0].Value != null) && (item.Cells[0].Value.ToString() != ""))
            {
                BeamInfoReplace beamInfoReplace = new BeamInfoReplace();
                beamInfoReplace.beamBH = item.Cells[0].Value.ToString();
                // A row with a code needs integer text in cells 1 and 2: "300" parses, while
                // "300.5" throws from int.Parse and an empty cell throws on ToString.
                beamInfoReplace.width = int.Parse(item.Cells[1].Value.ToString());
                beamInfoReplace.height = int.Parse(item.Cells[2].Value.ToString());
                beamInfoReplaceList.Add(beamInfoReplace);
            }
        }
        return beamInfoReplaceList;
    }

}


/// <summary>
/// One replacement row: beamBH comes from column 0, width and height from columns 1 and 2.
/// </summary>
public class BeamInfoReplace
{
    public string beamBH;
    public int width;
    public int height;
}
