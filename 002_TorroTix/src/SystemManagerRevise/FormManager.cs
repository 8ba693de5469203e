/*
 * Shows a modeless two-tab dialog: one grid of the model's duct system types and one of its pipe
 * system types, each bound to a list built once when the form opens. Edits in the editable columns
 * land in those list objects. The OK button commits pending cell edits and raises an
 * ExternalEvent, whose SystemApplyHandler later calls ApplyChecked inside Revit's API context.
 * ApplyChecked writes the checked rows' abbreviation, line weight and colour back in one
 * transaction, and the handler reports the count or the error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

namespace SystemManagerRevise
{
    /// <summary>
    /// 系统管理: the duct systems (MechData) and pipe systems (PipeDate) of the model in two grids.
    /// The abbreviation, line weight and line colour ("R,G,B") of the checked rows are written back
    /// through an ExternalEvent, as the dialog is modeless.
    /// </summary>
    public class FormManager : System.Windows.Forms.Form
    {
        public FormManager(Autodesk.Revit.ApplicationServices.Application app, Document doc)
        {
            this.app = app;
            this.doc = doc;
            // Must run before the DataSource lines, which would otherwise meet null grid fields.
            this.InitializeComponent();
            this.MechDatas = GetMechDatas(doc);
            this.PipeDates = GetPipeDates(doc);
            // Binding to the lists makes each grid row one MechData or PipeDate object, so cell
            // edits write straight into MechDatas and PipeDates.
            this.dgvMech.DataSource = this.MechDatas;
            this.dgvPipe.DataSource = this.PipeDates;
            // The handler holds this form and reads its lists only when the event runs.
            this.externalEvent = ExternalEvent.Create(new SystemApplyHandler(this));
        }

        public List<MechData> MechDatas { get; }
        public List<PipeDate> PipeDates { get; }

        /// <summary>
        /// Show returns at once, so the result is Succeeded before the user has done anything in
        /// the dialog.
        /// </summary>
        public Result ShowModelessDialog()
        {
            this.Show();
            return Result.Succeeded;
        }

        /// <summary>
        /// 风管系统类型
        /// </summary>
        public static List<MechData> GetMechDatas(Document doc)
        {
            // Builds one row per MechanicalSystemType. MaterialName is empty when the material id
            // finds no element, and every row starts unchecked.
            return new FilteredElementCollector(doc).OfClass(typeof(MechanicalSystemType)).Cast<MechanicalSystemType>().Select(t => new MechData
            {
                IdAndClassification = new[] { t.Id.IntegerValue, (int)t.SystemClassification },
                Classification = (int)t.SystemClassification,
                Name = t.Name,
                mechTypeId = t.Id.IntegerValue,
                ABB = t.Abbreviation,
                MaterialId = t.MaterialId.IntegerValue,
                MaterialName = doc.GetElement(t.MaterialId)?.Name ?? string.Empty,
                LinePattId = t.LinePatternId.IntegerValue,
                LineWei = t.LineWeight,
                LineColor = ColorText(t.LineColor),
                IsCheck = false
            }).ToList();
        }

        /// <summary>
        /// 管道系统类型
        /// </summary>
        public static List<PipeDate> GetPipeDates(Document doc)
        {
            // Builds the same shape of row for each PipingSystemType, with the type's id in
            // pipeTypeId instead of mechTypeId.
            return new FilteredElementCollector(doc).OfClass(typeof(PipingSystemType)).Cast<PipingSystemType>().Select(t => new PipeDate
            {
                IdAndClassification = new[] { t.Id.IntegerValue, (int)t.SystemClassification },
                Classification = (int)t.SystemClassification,
                Name = t.Name,
                pipeTypeId = t.Id.IntegerValue,
                ABB = t.Abbreviation,
                MaterialId = t.MaterialId.IntegerValue,
                MaterialName = doc.GetElement(t.MaterialId)?.Name ?? string.Empty,
                LinePattId = t.LinePatternId.IntegerValue,
                LineWei = t.LineWeight,
                LineColor = ColorText(t.LineColor),
                IsCheck = false
            }).ToList();
        }

        /// <summary>
        /// 写回勾选的系统类型; returns how many types were written.
        /// </summary>
        public int ApplyChecked(Document document)
        {
            // Checked duct and pipe rows merge into one anonymous shape so a single loop writes
            // both; both type classes derive from MEPSystemType.
            var rows = this.MechDatas.Where(m => m.IsCheck).Select(m => new { id = m.mechTypeId, m.ABB, m.LineWei, m.LineColor })
                .Concat(this.PipeDates.Where(p => p.IsCheck).Select(p => new { id = p.pipeTypeId, p.ABB, p.LineWei, p.LineColor })).ToList();
            // With nothing checked, no transaction is started and 0 is returned.
            if (rows.Count == 0) return 0;
            using (Transaction transaction = new Transaction(document, "系统管理"))
            {
                transaction.Start();
                // If any row throws, the using block ends without Commit and the transaction is
                // rolled back, so no row is kept. The exception then reaches SystemApplyHandler.
                foreach (var row in rows)
                {
                    MEPSystemType type = (MEPSystemType)document.GetElement(new ElementId(row.id));
                    type.Abbreviation = row.ABB ?? string.Empty;
                    type.LineWeight = row.LineWei;
                    // The colour text must split into three comma parts; for example, "255,0,0"
                    // gives red. Empty text or "255,0" leaves the colour as it was, and a part
                    // such as "300" makes Convert.ToByte throw.
                    string[] rgb = (row.LineColor ?? string.Empty).Split(',');
                    if (rgb.Length == 3)
                    {
                        type.LineColor = new Color(Convert.ToByte(rgb[0]), Convert.ToByte(rgb[1]), Convert.ToByte(rgb[2]));
                    }
                }
                transaction.Commit();
            }
            // Counts every checked row, whether or not its colour was written.
            return rows.Count;
        }

        private static string ColorText(Color color)
        {
            // Gives the same "R,G,B" form that ApplyChecked splits; for example, 0,128,255 becomes
            // "0,128,255". An invalid colour gives empty text.
            return color.IsValid ? color.Red + "," + color.Green + "," + color.Blue : string.Empty;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Commits any cell still being edited into its bound object; otherwise the value being
            // typed would be missing when ApplyChecked reads the lists.
            this.dgvMech.EndEdit();
            this.dgvPipe.EndEdit();
            // Raise only queues the request. ApplyChecked runs when Revit calls the handler, and
            // the form stays usable in the meantime.
            this.externalEvent.Raise();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// After each grid binds, only the IsCheck, ABB, LineWei and LineColor columns stay
        /// editable, and IdAndClassification is hidden. That handler runs again on every rebind.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.tabMech = new TabPage("风管系统");
            this.tabPipe = new TabPage("管道系统");
            this.dgvMech = new DataGridView();
            this.dgvPipe = new DataGridView();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            foreach (DataGridView dgv in new[] { this.dgvMech, this.dgvPipe })
            {
                dgv.Dock = DockStyle.Fill;
                dgv.AllowUserToAddRows = false;
                dgv.AllowUserToDeleteRows = false;
                dgv.DataBindingComplete += (s, e) =>
                {
                    DataGridView grid = (DataGridView)s;
                    foreach (DataGridViewColumn column in grid.Columns)
                    {
                        column.ReadOnly = !new[] { "IsCheck", "ABB", "LineWei", "LineColor" }.Contains(column.DataPropertyName);
                        column.Visible = column.DataPropertyName != "IdAndClassification";
                    }
                };
            }
            this.tabMech.Controls.Add(this.dgvMech);
            this.tabPipe.Controls.Add(this.dgvPipe);
            this.tabControl.TabPages.Add(this.tabMech);
            this.tabControl.TabPages.Add(this.tabPipe);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Size = new System.Drawing.Size(760, 380);
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnOk.Text = "确定";
            this.btnOk.Location = new System.Drawing.Point(600, 400);
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new System.Drawing.Point(690, 400);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new System.Drawing.Size(784, 435);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "FormManager";
            this.Text = "系统管理";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private readonly Autodesk.Revit.ApplicationServices.Application app;
        /// <summary>
        /// ApplyChecked writes to the document the handler passes in, which is the active one at
        /// that time, not to this field.
        /// </summary>
        private readonly Document doc;
        private readonly ExternalEvent externalEvent;
        private TabControl tabControl;
        private TabPage tabMech;
        private TabPage tabPipe;
        private DataGridView dgvMech;
        private DataGridView dgvPipe;
        private Button btnOk;
        private Button btnCancel;
    }

    /// <summary>
    /// 在 Revit 的 API 上下文中写回勾选的系统类型
    /// </summary>
    public class SystemApplyHandler : IExternalEventHandler
    {
        public SystemApplyHandler(FormManager form)
        {
            this.form = form;
        }

        /// <summary>
        /// Runs in Revit's API context, where the transaction can start. Any exception, including a
        /// bad colour part, is shown as its message and does not propagate.
        /// </summary>
        public void Execute(UIApplication app)
        {
            try
            {
                int count = this.form.ApplyChecked(app.ActiveUIDocument.Document);
                TaskDialog.Show("系统管理", "已修改 " + count + " 个系统类型");
            }
            catch (Exception ex)
            {
                TaskDialog.Show("系统管理", ex.Message);
            }
        }

        /// <summary>
        /// The name Revit uses to identify this handler.
        /// </summary>
        public string GetName()
        {
            return "SystemApplyHandler";
        }

        private readonly FormManager form;
    }
}
