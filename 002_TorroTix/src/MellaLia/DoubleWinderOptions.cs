/*
 * Holds the state of a Windows Forms dialog for double-run winder stair settings: the Revit
 * command context, the picked input points and the dialog's controls. The controls for levels,
 * step counts, widths, railings, supports, ladder beams and stair type are public so the calling
 * code can read their values directly. The properties carry values such as an arc top point, list
 * indices for rail, beam, landing and support choices, and an offset line, so they can be set and
 * read outside the form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CalreRen.UI;

namespace MellaLia
{
	/// <summary>
	/// 双跑转角楼梯参数设置
	/// </summary>
	public class DoubleWinderOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// These three fields have the same types as the arguments Revit passes to an external
		/// command's Execute method (command data, message text and element set), so the form can
		/// keep that context.
		/// </summary>
		private Autodesk.Revit.UI.ExternalCommandData cmdDataForm;
		private string msgForm;
		private Autodesk.Revit.DB.ElementSet elementsForm;
		/// <summary>
		/// Public, unencapsulated list of model points that the caller fills or reads directly.
		/// </summary>
		public List<Autodesk.Revit.DB.XYZ> InputPoint;

		private IContainer components;
		private Button L3BD;
		private Label L7StepNum;
		private Label L4WellWidth;
		private Label L6StepDeep;
		private Label L5StepHigh;
		private Label L2TotalHeght;
		private GroupBoxRound groupBox1Support;
		private Label R11SupportType;
		private GroupBoxRound groupBox3Railing;
		private Label R33RailingHigh;
		private Label L8;
		private GroupBoxRound groupBox2Landing;
		private GroupBoxRound groupBox4LadderBeam;
		private Label label3LadderBeamHigh;
		private Label label4LadderBeamWidth;
		private Button R4AB;
		private Button MCancel;
		private Button LOkCreat;
		private Label label6Length;
		private GroupBoxRound groupBox5AboutLevel;
		/// <summary>
		/// The controls from here on that are public can be read by the caller once the dialog is
		/// closed, which is how the chosen values leave the form.
		/// </summary>
		public ComboBox lev2TopLevel;
		private Label label7TopLevel;
		public ComboBox lev1ButtomLevel;
		private Label label8ButtomLevel;
		public RadioButton createmore;
		public RadioButton createone;
		public ComboBox railingTypecombobox;
		public NumericUpDown M7AllStepNum;
		public TextBox M6WellWidth;
		public ComboBox supporttype;
		public CheckBox checkBox2OutsideSupport;
		public CheckBox checkBox1InsideSupport;
		public TextBox R3RailingHigh;
		public CheckBox checkBox6InsideRailing;
		public CheckBox checkBox5ExternalRailing;
		public RadioButton PT2Sector;
		public RadioButton PT1Rectangle;
		public TextBox R6LadderBeamHigh;
		public TextBox R5LadderBeamWidth;
		public TextBox R7LandingWidth;
		private Button button1LandingWidth;
		public ComboBox topRailingTypecombobox;
		private Label label1;
		private GroupBoxRound groupBox6StairType;
		public ComboBox currenttypecomboBox;
		public TextBox newtypenametextbox;
		public RadioButton newtyperadio;
		public RadioButton currenttyperadio;
		public CheckBox checkBox7LadderBeamTop;
		public CheckBox checkBox4LadderBeamInside;
		public CheckBox checkBox3LadderBeamOutside;
		private Button DoubleRunArcTopPoint;
		public Label labelforTotalHeght;
		public Label labelforlength;
		private GroupBoxRound groupBoxStairParameter;
		private Label label11TwoRunStepNum;
		public NumericUpDown M9TwoRunStepNum;
		private Label label10OneRunStepNum;
		public NumericUpDown M8OneRunStepNum;
		private GroupBoxRound groupBox8StairAccessory;
		public TextBox textboxforsteplengthDeep;
		public TextBox textboxforStepHigh;
		private PictureBox pictureBoxDoubleRun;
		public Label labelforwidth;
		private Label label13Length;

		/// <summary>
		/// Static, so one value is shared by every instance of the form and stays set between
		/// dialog openings for the life of the loaded assembly.
		/// </summary>
		public static int optionflag { get; set; }

		public Autodesk.Revit.DB.XYZ ArcTopPoint { get; set; }

		/// <summary>
		/// The index properties hold the selected positions of choices as plain integers, so their
		/// meaning depends on the order of items offered to the user.
		/// </summary>
		public int HasRailIndex { get; set; }

		public int StairsBeamIndex { get; set; }

		public int LandTypeIndex { get; set; }

		public int InsideSupportTypeIndex { get; set; }

		public int OutsideSupportTypeIndex { get; set; }

		/// <summary>
		/// A Revit line rather than a vector, so both its direction and its endpoints are available
		/// to whoever reads it.
		/// </summary>
		public Autodesk.Revit.DB.Line Offsetdir { get; set; }
	}
}
