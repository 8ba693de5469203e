/*
 * Places flue families in Revit from a modeless WinForms window. CmdFlue stores the current
 * application and document in the static RVT class and shows FormFlue. The form stays open after
 * the command returns, so every model change is queued through ExternalEventUtils and run later by
 * Revit in API context. Clicking the place button finds or creates a flue type named after the
 * entered sizes and starts interactive placement. The DocumentChanged handler then collects the
 * placed instances and schedules SetLevelParameters, which tags them and stacks one copy per
 * storey between the chosen levels. ModifyUtils wraps each edit in its own transaction, and
 * RVT.Initialize must run before any of this reads RVT.Doc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.Attributes;
using CalreRen;
using ModelingTools.ProjectCommon;
using ModelingTools.Properties;

namespace ModelingTools
{
    /// <summary>
    /// Manual mode means the code opens its own transactions, which ModifyUtils and the
    /// TransactionGroup in btPut_Click do.
    /// </summary>
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    public class CmdFlue : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Must run before the form loads, because FormFlue_Load and every later handler read
            // RVT.Doc, RVT.UIDoc and RVT.UIApp.
            RVT.Initialize(commandData);
            var form = new FormFlue();
            // Show, not ShowDialog, so the command returns Succeeded at once while the window
            // stays open; later model work cannot run inside this call and goes through external
            // events.
            form.Show();

            return Result.Succeeded;
        }
    }

    public partial class FormFlue : BrirodorBaseForm
    {
        /// <summary>
        /// Created in FormFlue_Load and reused for every queued action; it holds only one pending
        /// action at a time.
        /// </summary>
        private ExternalEventUtils externalEventUtils;
        /// <summary>
        /// Instances placed since the last click on the place button; filled by
        /// Application_DocumentChanged and read by SetLevelParameters.
        /// </summary>
        private List<FamilyInstance> flues;
        private List<Level> levels;
        /// <summary>
        /// Maps the level names shown in both combo boxes back to their Level objects.
        /// </summary>
        private Dictionary<string, Level> levelDic;
        private string path;//烟道族文件路径
        CursorLeaveModeless eventModeless;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox BoxWidth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox BoxThickness;
        private System.Windows.Forms.Button btPut;
        private System.Windows.Forms.TextBox BoxLength;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbBottomLevels;
        private System.Windows.Forms.ComboBox cbTopLevels;

        public FormFlue()
        {
            InitializeComponent();
            // Location only takes effect with a Manual start position; the window opens in the
            // bottom-right corner of the primary screen's working area.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            var workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            this.Location = new System.Drawing.Point(workingArea.Right - this.Width, workingArea.Bottom - this.Height);

            this.Icon = ModelingTools.Properties.Resources.MainIcon;
            // The family file is expected in a 族库 subfolder next to the add-in assembly;
            // btPut_Click loads it from this path.
            string dirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + $@"\族库\烟道.rfa";
            path = dirPath;
        }

        private void FormFlue_Load(object sender, EventArgs e)
        {
            this.Text = "烟道 V-24.0.2.0 -gardavo";

            externalEventUtils = new ExternalEventUtils();
            flues = new List<FamilyInstance>();

            // Levels are ordered by ProjectElevation, lowest first, so index 0 is the lowest level
            // and Count - 1 the highest.
            levels = new List<Level>(new FilteredElementCollector(RVT.Doc).OfCategory(BuiltInCategory.OST_Levels).OfType<Level>().OrderBy(l => l.ProjectElevation));
            levelDic = new Dictionary<string, Level>();
            // Dictionary.Add throws on a repeated key, so two levels with the same name would stop
            // the load here.
            levels.ForEach(l => levelDic.Add(l.Name, l));

            cbBottomLevels.DropDownStyle = ComboBoxStyle.DropDownList;//下拉样式
            cbBottomLevels.DataSource = levels.Select(l => l.Name).ToList();
            cbBottomLevels.DropDownStyle = ComboBoxStyle.DropDownList;
            // The bottom defaults to the lowest level and the top to the highest, so the full
            // height is selected at first.
            cbBottomLevels.SelectedIndex = 0;

            cbTopLevels.DataSource = levels.Select(l => l.Name).ToList();
            cbTopLevels.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTopLevels.SelectedIndex = levels.Count - 1;
        }

        private void btPut_Click(object sender, EventArgs e)
        {
            // 设置类型
            if (BoxLength.Text != "" && BoxWidth.Text != "" && BoxThickness.Text != "")
            {
                // An empty or non-numeric box makes the click do nothing and shows no message; the
                // values are millimetres, converted in CreateNewSymbol.
                if (!double.TryParse(BoxLength.Text, out var length) || !double.TryParse(BoxWidth.Text, out var width) || !double.TryParse(BoxThickness.Text, out var thickness))
                {
                    return;
                }

                // Revit API calls can't be made directly from a modeless form's click handler, so
                // the whole body is queued and runs when Revit handles the external event.
                externalEventUtils.Execute(() =>
                {
                    // Clearing here starts a new batch, so only instances placed after this click
                    // get their levels set.
                    flues.Clear();

                    // Removing before adding keeps exactly one subscription after repeated clicks;
                    // Application_DocumentChanged removes itself after the first flue, so it must
                    // be added again on each click.
                    RVT.Doc.Application.DocumentChanged -= Application_DocumentChanged;
                    RVT.Doc.Application.DocumentChanged += Application_DocumentChanged;
                    RVT.UIApp.Idling -= UIApp_Idling;
                    RVT.UIApp.Idling += UIApp_Idling;

                    // The group gathers shared-parameter setup, family loading and type creation;
                    // Assimilate at the end merges them into a single undo entry.
                    TransactionGroup transactionGroup = new TransactionGroup(RVT.Doc, "创建烟道类型");
                    transactionGroup.Start();

                    var category = new List<Category> { Category.GetCategory(RVT.Doc, BuiltInCategory.OST_GenericModel) };
                    BRIRODORCostHelper.CreateSharedParamters(RVT.Doc, category);
                    Family family = MyMethods.LoadFamily(RVT.Doc, path);

                    var symbols = family.GetFamilySymbolIds().Select(id => RVT.Doc.GetElement(id) as FamilySymbol).ToList();

                    // Type names are length*width*thickness with the doubles as text, e.g. 600,
                    // 400 and 20 give "600*400*20", so repeating the same sizes reuses the
                    // existing type.
                    FamilySymbol symbol = symbols.Where(s => s.Name == length + "*" + width + "*" + thickness).FirstOrDefault();
                    if (symbol == null)
                    {
                        // The family's first type serves as the template, so the family must
                        // contain at least one type for First to succeed.
                        symbol = CreateNewSymbol(symbols.First(), length, width, thickness);
                    }

                    transactionGroup.Assimilate();
                    // Starts Revit's interactive placement of this type; each placed instance
                    // raises DocumentChanged, handled by Application_DocumentChanged.
                    RVT.UIDoc.PostRequestForElementTypePlacement(symbol);
                });
            }
        }

        /// <summary>
        /// Forwards Idling ticks to eventModeless when it is set; any exception goes to a message
        /// box instead of escaping into Revit's idling call.
        /// </summary>
        private void UIApp_Idling(object sender, IdlingEventArgs e)
        {
            try
            {
                eventModeless?.EventModelessActionHandler(RVT.UIApp);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show($"未知异常，请联系开发人员 devteam{ex.Message}");
            }
        }

        /// <summary>
        /// Only added elements that are FamilyInstances with a "高度" parameter are treated as flues.
        /// </summary>
        private void Application_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            foreach (ElementId id in e.GetAddedElementIds())
            {
                var ele = RVT.Doc.GetElement(id);
                if (ele is FamilyInstance && ele.LookupParameter("高度") != null)
                {
                    flues.Add(ele as FamilyInstance);

                    // Once both selected names resolve, the handler unsubscribes before scheduling
                    // SetLevelParameters, so the copies that method creates do not reach this
                    // handler or join flues.
                    if (levelDic.ContainsKey(cbBottomLevels.SelectedItem.ToString()) && levelDic.ContainsKey(cbTopLevels.SelectedItem.ToString()))
                    {
                        RVT.Doc.Application.DocumentChanged -= Application_DocumentChanged;
                        externalEventUtils.Execute(SetLevelParameters);
                    }
                }
            }
        }

        /// <summary>
        /// Duplicates originSymbol under the size-based name and sets its three size parameters
        /// inside one transaction, then returns the new type.
        /// </summary>
        private FamilySymbol CreateNewSymbol(FamilySymbol originSymbol, double length, double width, double thickness)
        {
            FamilySymbol newSymbol = null;
            ModifyUtils.Execute("创建类型", () =>
            {
                // 复制类型，修改复制后类型的长高厚参数
                newSymbol = originSymbol.Duplicate(length + "*" + width + "*" + thickness) as FamilySymbol;

                // Inputs are millimetres; dividing by 304.8 gives feet, Revit's internal length
                // unit, so 600 becomes about 1.9685.
                newSymbol.LookupParameter("长度").Set(length / 304.8);
                newSymbol.LookupParameter("宽度").Set(width / 304.8);
                newSymbol.LookupParameter("厚度").Set(thickness / 304.8);
            });
            return newSymbol;
        }

        /// <summary>
        /// Detaches both handlers so Revit stops calling into the closed form.
        /// </summary>
        private void FormFlue_FormClosed(object sender, FormClosedEventArgs e)
        {
            RVT.Doc.Application.DocumentChanged -= Application_DocumentChanged;
            RVT.UIApp.Idling -= UIApp_Idling;
        }

        #region SetLevelParameters
        /// <summary>
        /// Tags each collected flue and spreads it over the storeys between the chosen bottom and
        /// top levels, giving one instance per pair of adjacent levels.
        /// </summary>
        private void SetLevelParameters()
        {
            // The ±0.0001 margin widens the range so the chosen bottom and top levels themselves
            // pass the strict comparisons below; elevations are in feet.
            var bottomLevel = levelDic[cbBottomLevels.SelectedItem.ToString()].ProjectElevation - 0.0001;
            var topLevel = levelDic[cbTopLevels.SelectedItem.ToString()].ProjectElevation + 0.0001;
            ModifyUtils.Execute("设置参数", () =>
            {
                // This local list shadows the field and holds the levels from bottom to top, both
                // ends included.
                List<Level> levels = this.levels.Where(l => l.ProjectElevation > bottomLevel && l.ProjectElevation < topLevel).OrderBy(l => l.ProjectElevation).ToList();

                foreach (FamilyInstance flue in flues)
                {
                    // 构件分类
                    flue.LookupParameter("构件大类").Set("预制构件");
                    flue.LookupParameter("构件子类").Set("烟道");
                    flue.LookupParameter("清单项目编码").Set("010414001");
                    // 根据标高创建多个实例
                    for (int i = 0; i < levels.Count - 1; i++)
                    {
                        // Example with levels at 0, 3000 and 6000 mm: i = 0 puts the placed flue
                        // on level 0 with a height of 3000 mm, i = 1 copies it onto level 3000
                        // with a height of 3000 mm, and the top level only caps the last segment.
                        // With one level in range the loop does not run and the flue keeps its
                        // placed level and height.
                        if (i == 0)
                        {
                            flue.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).Set(levels[i].Id);
                            flue.LookupParameter("高度").Set(levels[i + 1].ProjectElevation - levels[i].ProjectElevation);
                        }
                        else
                        {
                            // Copying with XYZ.Zero leaves the copy in place, and the first
                            // returned id is taken as the new instance; its level and height are
                            // then reset for storey i.
                            FamilyInstance instance = RVT.Doc.GetElement(ElementTransformUtils.CopyElement(RVT.Doc, flue.Id, XYZ.Zero).First()) as FamilyInstance;
                            instance.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).Set(levels[i].Id);
                            instance.LookupParameter("高度").Set(levels[i + 1].ProjectElevation - levels[i].ProjectElevation);
                        }
                    }
                }
            });
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Runs the action inside one named transaction and commits it when the action returns; if the
    /// action throws, the transaction is disposed uncommitted and Revit rolls it back.
    /// </summary>
    public class ModifyUtils
    {
        public static void Execute(Document doc, string transName, Action action)
        {
            using (Transaction ts = new Transaction(doc, transName))
            {
                ts.Start();
                action?.Invoke();
                ts.Commit();
            }
        }

        /// <summary>
        /// Uses RVT.Doc, so RVT.Initialize must already have run.
        /// </summary>
        public static void Execute(string transName, Action action)
        {
            Execute(RVT.Doc, transName, action);
        }
    }

    /// <summary>
    /// Links the modeless UI to the Revit API: Execute(Action) stores the action and raises the
    /// event, and Revit later calls Execute(UIApplication) in API context to run it.
    /// </summary>
    public class ExternalEventUtils : IExternalEventHandler
    {
        private ExternalEvent externalEvent;
        private Action action;

        public ExternalEventUtils()
        {
            externalEvent = ExternalEvent.Create(this);
        }

        public void Execute(Action action)
        {
            if (externalEvent != null)
            {
                // Only one action is held; a second call before Revit handles the first replaces
                // it, so the first one never runs.
                this.action = action;
                externalEvent.Raise();
            }
        }

        public void Execute(UIApplication app)
        {
            try
            {
                action?.Invoke();
            }
            finally
            {
                // Cleared in finally so an action that fails is not run again on a later raise.
                action = null;
            }
        }

        /// <summary>
        /// Name that Revit associates with this external event handler.
        /// </summary>
        public string GetName()
        {
            return "ExternalEvent";
        }
    }

    /// <summary>
    /// ComboBox that widens its drop-down list to fit its widest item each time the list opens.
    /// </summary>
    public class BrirodorComboBox : System.Windows.Forms.ComboBox
    {
        protected override void OnDropDown(EventArgs e)
        {
            //Extend Width when droped down
            AdjustComboBoxDropDownListWidth();
            base.OnDropDown(e);
        }

        private void AdjustComboBoxDropDownListWidth()
        {
            // Example: control width 120 and a widest item measuring 150 px give DropDownWidth
            // 170; if no item measures over 100 px, maxLength stays 120 and gets 20 added, giving
            // 140. Items must be strings, or the cast throws.
            int width = this.Width;
            using (System.Drawing.Graphics g = this.CreateGraphics())
            {
                var font = this.Font;
                int maxLength = width;
                //print all items
                foreach (var itemString in this.Items)
                {
                    int newWidth = (int)g.MeasureString(((string)itemString), font).Width + 20;//adjust the "20" for more extra width according to the strings length
                    System.Diagnostics.Trace.WriteLine($"itemText = {(string)itemString}; new Width = {newWidth}");
                    if (maxLength < newWidth)
                    {
                        maxLength = newWidth;
                    }
                }
                if (maxLength == width)
                {
                    maxLength += 20;//This is for when all combo items are the same in length, add extra space
                }
                this.DropDownWidth = maxLength;
            }
        }
    }

    /// <summary>
    /// Static holder shared by the command and the form; the private constructor stops instances,
    /// and Initialize records the document active when the command ran.
    /// </summary>
    public class RVT
    {
        public static Document Doc { get; set; }
        public static UIDocument UIDoc { get; set; }
        public static UIApplication UIApp { get; set; }

        private RVT()
        {
        }

        public static void Initialize(ExternalCommandData commandData)
        {
            UIApp = commandData.Application;
            UIDoc = commandData.Application.ActiveUIDocument;
            Doc = commandData.Application.ActiveUIDocument.Document;
        }
    }
}
