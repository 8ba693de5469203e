/*
 * Runs a login dialog that pre-fills its fields on load, checks the typed credentials, and on
 * success sets LoginUser and DialogResult.OK. Load first compares the running host version with
 * the supported one and locks every input on a mismatch; otherwise it fills the user name by
 * RunType and reads a saved password from whichever one of two password files exists. Pressing
 * Enter in either box or clicking OK leads to button_Ok_Click, which tries a common login and an
 * enterprise login, or a local database helper when the status service answers Unauthorized. With
 * the remember box checked, the password is written by RestApi.SavePassword and then encrypted by
 * RestApi.EncryptFile, always in that order. RestApi is used with no null check in Load, in the
 * key handlers and in OK, so the caller sets it before the form loads.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BRIRODORFamilyInterFace;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Net;
using CalreRenKM;
using System.Resources;
using System.Reflection;
using Autodesk.Internal.InfoCenter;
using System.Runtime.Remoting.Contexts;


namespace FamilyExplorer
{
	public class FormLogin : Form
	{
		/// <summary>
		/// Client supplied by the caller; it reads and writes both password files, derives the key
		/// strings, checks service status and performs the common login.
		/// </summary>
		public BRIRODORFamilyRest RestApi;
		/// <summary>
		/// Assigned only after a login succeeds, so LoginUser stays null when the dialog closes any
		/// other way.
		/// </summary>
		private ELogin m_user;
		// // Single Common Constant
		private readonly static string PWD_FILE_NAME = "Revit_Register_Revit2019.txt";
		/// <summary>
		/// Key paired with PWD_FILE_NAME: it decrypts that file on load, encrypts it on save, and
		/// is turned into a comparison string by GetPasswordString.
		/// </summary>
		public static string CommonLibKey_PwdKey = "COMMON_PWD_KEY_PLACEHOLDER";
		// // Single Entreprise Constant
		private readonly static string PWD_FILE_NAME2 = "Revit_Login_Revit2019.amikblad";
		/// <summary>
		/// Key paired with PWD_FILE_NAME2, used the same way for the enterprise file.
		/// </summary>
		public static string EntLibKey_PwdKey = "ENTERPRISE_PWD_KEY_PLACEHOLDER";

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button button_Ok;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox_password;
		private System.Windows.Forms.CheckBox checkBox_RemberPassWord;
		private System.Windows.Forms.Label label_password;
		private System.Windows.Forms.Label label_user;
		private System.Windows.Forms.PictureBox pictureBox_user;
		private System.Windows.Forms.Panel panel_user;
		private System.Windows.Forms.Panel panel_passWord;
		private System.Windows.Forms.TextBox textBox_User;
		private System.Windows.Forms.TextBox textBox_Password;
		private System.Windows.Forms.PictureBox pictureBox4;
		/// <summary>
		/// Receives text only from the unsupported-version branch of FormLogin_Load.
		/// </summary>
		private System.Windows.Forms.Label label_wrong;

		/// <summary>
		/// Login object from the successful attempt; callers read it once ShowDialog has returned
		/// DialogResult.OK.
		/// </summary>
		public ELogin LoginUser
		{
			get { return m_user; }
		}
		/// <summary>
		/// LoginName and PassWord are write-only from outside and reach the text boxes only when
		/// RunType is 1.
		/// </summary>
		public string LoginName { private get; set; }
		public string PassWord { private get; set; }
		/// <summary>
		/// Selects the pre-fill in FormLogin_Load: 0 gives a fixed demo user, 1 the supplied name
		/// and password, and any other value a blank user; every value except 1 then looks up a
		/// saved password.
		/// </summary>
		public int RunType { private get; set; }

		public FormLogin()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs once when the form loads and only fills controls; nothing is authenticated here.
		/// </summary>
		private void FormLogin_Load(object sender, EventArgs e)
		{
			string outPwd;
			string revitVersion = ((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_Settings.Revitm_SettingsValue.RevitVersion;
			// ToString makes both sides compare as text, so any textual difference, including
			// formatting, counts as a mismatch and locks the form.
			string goodVersion = ((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_Settings.Revitm_SettingsValue.RevitSupportedVersion.ToString();
			// // Check if different version of Revit
			if (revitVersion != goodVersion)
			{
				// With both boxes and OK disabled, closing is the only action left; the early
				// return skips the password lookup.
				textBox_User.Text = CalreRenKM.LanguageManager.GetString("Str_ERROR");
				textBox_User.Enabled = false;
				textBox_Password.Text = CalreRenKM.LanguageManager.GetString("Str_ERROR");
				textBox_Password.Enabled = false;
				button_Ok.Text = CalreRenKM.LanguageManager.GetString("Str_ERROR");
				button_Ok.Enabled = false;
				checkBox_RemberPassWord.Enabled = false;
				label_wrong.Text = "Revit " + revitVersion + CalreRenKM.LanguageManager.GetString("Str_NOT_SUPPORTED");
				return;
			}

			switch (RunType)
			{
				case 0:
					textBox_User.Text = "demo_user";
					textBox_Password.Text = "";
					// // Get Pwd
					bool ok = System.IO.File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME);
					bool ok2 = System.IO.File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2);
					// A saved password is read only when exactly one file exists, each file with
					// its own key; with both or neither present the password stays empty.
					if (ok == true && ok2 == false)
					{
						// The box changes only when GetPassword returns Success, so any other
						// status leaves the empty text set above.
						if (RestApi.GetPassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, PWD_FILE_NAME, CommonLibKey_PwdKey, out outPwd) == WebExceptionStatus.Success)
						{
							textBox_Password.Text = outPwd;
						}
					}
					else if (ok == false && ok2 == true)
					{
						if (RestApi.GetPassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, PWD_FILE_NAME2, EntLibKey_PwdKey, out outPwd) == WebExceptionStatus.Success)
						{
							textBox_Password.Text = outPwd;
						}
					}
					else
					{
						textBox_Password.Text = "";
					}
					break;
				// Uses the values passed through the setters; no file is read.
				case 1:
					textBox_User.Text = LoginName;
					textBox_Password.Text = PassWord;
					break;
				// Same lookup as case 0, but the user name starts blank.
				case 2:
					textBox_User.Text = "";
					textBox_Password.Text = "";
					// // Get Pwd
					bool ok3 = System.IO.File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME);
					bool ok4 = System.IO.File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2);
					if (ok3 == true && ok4 == false)
					{
						if (RestApi.GetPassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, PWD_FILE_NAME, CommonLibKey_PwdKey, out outPwd) == WebExceptionStatus.Success)
						{
							textBox_Password.Text = outPwd;
						}
					}
					else if (ok3 == false && ok4 == true)
					{
						if (RestApi.GetPassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, PWD_FILE_NAME2, EntLibKey_PwdKey, out outPwd) == WebExceptionStatus.Success)
						{
							textBox_Password.Text = outPwd;
						}
					}
					else
					{
						textBox_Password.Text = "";
					}
					break;
				// Any RunType other than 0, 1 or 2 behaves like case 2.
				default:
					textBox_User.Text = "";
					textBox_Password.Text = "";
					// // Get Pwd
					bool okk = System.IO.File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME);
					bool okk2 = System.IO.File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2);
					if (okk == true && okk2 == false)
					{
						if (RestApi.GetPassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, PWD_FILE_NAME, CommonLibKey_PwdKey, out outPwd) == WebExceptionStatus.Success)
						{
							textBox_Password.Text = outPwd;
						}
					}
					else if (okk == false && okk2 == true)
					{
						if (RestApi.GetPassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, PWD_FILE_NAME2, EntLibKey_PwdKey, out outPwd) == WebExceptionStatus.Success)
						{
							textBox_Password.Text = outPwd;
						}
					}
					else
					{
						textBox_Password.Text = "";
					}
					break;
			}
		}
		/// <summary>
		/// Builds a region from a rounded rectangle at the origin whose size adds the two widths
		/// and the two heights, with a corner diameter of 40; widths 300 and 54 with heights 250
		/// and 40 give 354 by 290.
		/// </summary>
		public Region SetWindowRegion(int width0, int height0, int width1, int height1)
		{
			GraphicsPath FormPath;
			Rectangle rect = new Rectangle(0, 0, width1 + width0, height1 + height0);
			FormPath = GetRoundedRectPath(rect, 40);
			Region mregion = new Region(FormPath);
			return mregion;
		}

		/// <summary>
		/// Moves one diameter-sized square to each corner and adds a quarter arc there, going
		/// top-left, top-right, bottom-right, bottom-left; the path links consecutive arcs with
		/// straight edges and CloseFigure adds the final left edge.
		/// </summary>
		private GraphicsPath GetRoundedRectPath(Rectangle rect, int diameter)
		{
			Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
			GraphicsPath path = new GraphicsPath();
			path.AddArc(arcRect, 180, 90);
			// The square moves right, then down, then back left, so each assignment depends on the
			// one before it.
			arcRect.X = (rect.Right - diameter);
			path.AddArc(arcRect, 270, 90);
			arcRect.Y = (rect.Bottom - diameter);
			path.AddArc(arcRect, 0, 90);
			arcRect.X = rect.Left;
			path.AddArc(arcRect, 90, 90);
			path.CloseFigure();
			return path;
		}

		private void textBoxUser_MouseClick(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// OK stays enabled only while both fields hold text after trimming; whitespace alone
		/// counts as empty.
		/// </summary>
		private void textBoxUser_TextChanged(object sender, EventArgs e)
		{
			bool valid = this.textBox_User.Text.Trim() != "" && this.textBox_Password.Text.Trim() != "";
			this.button_Ok.Enabled = valid;
		}

		/// <summary>
		/// On Enter with both fields filled, the password is saved before any login check when
		/// remember is checked, and PerformClick then runs the OK handler, which may save it again
		/// after a successful login.
		/// </summary>
		private void textBox_User_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool valid = this.textBox_User.Text.Trim() != "" && this.textBox_Password.Text.Trim() != "";
			if (valid && e.KeyChar == (char)Keys.Return)
			{
				if (checkBox_RemberPassWord.Checked == true)
				{
					// // Save OldPwd
					if (File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME))
					{
						// The existence of the common file picks the target; without it the
						// enterprise file name and key are used.
						RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME, this.textBox_Password.Text);
						// Encryption runs on the file just written, with the same key
						// FormLogin_Load uses to read it back.
						RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, CommonLibKey_PwdKey, FilePasswordTypeEnum.CommonElements);
					}
					else
					{
						RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME2, this.textBox_Password.Text);
						RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, EntLibKey_PwdKey, FilePasswordTypeEnum.EntrepriseElements);
					}
					button_Ok.PerformClick();
				}
				else
				{
					button_Ok.PerformClick();
				}
			}
		}

		/// <summary>
		/// Mirrors the user box handler so Enter behaves the same from either field.
		/// </summary>
		private void textBox_Password_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool valid = this.textBox_User.Text.Trim() != "" && this.textBox_Password.Text.Trim() != "";
			if (valid && e.KeyChar == (char)Keys.Return)
			{
				if (checkBox_RemberPassWord.Checked == true)
				{
					// // Save OldPwd
					if (File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME))
					{
						RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME, this.textBox_Password.Text);
						RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, CommonLibKey_PwdKey, FilePasswordTypeEnum.CommonElements);
					}
					else
					{
						RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME2, this.textBox_Password.Text);
						RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, EntLibKey_PwdKey, FilePasswordTypeEnum.EntrepriseElements);
					}

					button_Ok.PerformClick();
				}
				else
				{
					button_Ok.PerformClick();
				}
			}

		}

		private void textBoxPassword_MouseClick(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Same rule as textBoxUser_TextChanged; both handlers are needed because either field can
		/// become blank.
		/// </summary>
		private void textBoxPassword_TextChanged(object sender, EventArgs e)
		{
			bool valid = this.textBox_User.Text.Trim() != "" && this.textBox_Password.Text.Trim() != "";
			this.button_Ok.Enabled = valid;
		}
		private void pictureClose_MouseHover(object sender, EventArgs e)
		{

		}

		private void pictureClose_MouseLeave(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Wired to the click of the small close picture; m_user remains unset.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Performs the whole login attempt; any exception thrown inside is caught here and shown.
		/// </summary>
		private void button_Ok_Click(object sender, EventArgs e)
		{
			try
			{

				string curVersion;
				string currentDate;
				bool getLogin1 = ((App)FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_ExternalLogin.LoginExternalOk;
				bool getLogin2 = ((App)FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_ExternalLogin.LoginExternalOkEnt;

				// If either login flag is already true, the click does nothing.
				if (getLogin1 == false && getLogin2 == false)
				{
					// Disabled for the duration of the attempt and re-enabled once the outcome is
					// handled.
					this.button_Ok.Enabled = false;
					string pwd = this.textBox_Password.Text;
					// The typed password is compared with these two strings to decide whether the
					// guest path is taken.
					string pwdLib = RestApi.GetPasswordString(CommonLibKey_PwdKey);
					string pwdLibEnt = RestApi.GetPasswordString(EntLibKey_PwdKey);
					WebExceptionStatus ret, retEnt;
					BRIRODORFamilyRest apiLib = RestApi;

					ELogin lg = new ELogin(this.textBox_User.Text, pwd, DateTime.Now, "");
					BRIRODORFamilyRest apiLibEnt = null;
					// // Check if Connection to local KM API
					if (apiLib.GetStatusService("Meta/GetStatusService", "rest/pvsstatus/services/", "&keyString=tata") != HttpStatusCode.Unauthorized)
					{
						// A match with either string turns the login into a guest login that uses
						// the common string as its password; Authenticate is not called in that
						// case.
						if (pwd == pwdLib || pwd == pwdLibEnt)
						{
							lg.Id = "guest";
							lg.Password = pwdLib;
							ret = apiLib.LoadLogin(lg);
							// Saving requires success, a checked remember box and habilitation
							// equal to 56.
							if (ret == WebExceptionStatus.Success && checkBox_RemberPassWord.Checked == true && lg.habilitation == 56)
							{
								if (File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME))
								{
									RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME, textBox_Password.Text);
									RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, CommonLibKey_PwdKey, FilePasswordTypeEnum.CommonElements);
								}
								else
								{
									RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME2, textBox_Password.Text);
									RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, EntLibKey_PwdKey, FilePasswordTypeEnum.EntrepriseElements);
								}
							}
							retEnt = WebExceptionStatus.UnknownError;
						}
						else
						{
							curVersion = ((App)(FGen.Revitm_UiCtrledApp)).AssemblyVersion;
							currentDate = ((App)(FGen.Revitm_UiCtrledApp)).AssemblyDate + "-" + ((App)(FGen.Revitm_UiCtrledApp)).AssemblyHourMinutes;
							// The tag joins AssemblyDate, a dash and AssemblyHourMinutes, then the
							// version and the host name, separated by vertical bars.
							ret = apiLib.Authenticate(lg, "LoadLogin", currentDate + "|" + curVersion + "|Revit");
						}
						//
						// // ENTERPRISE
						using (KMFileLock file1 = new KMFileLock(RestApi.DownLoadDirPath + @"envDesignLoginTime.txt"))
						{
						}
						// // No SettingsEnt.txt: no enterprise library to log in to
						string settingsEnt = ((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + @"SettingsEnt.txt";
						// The full text of SettingsEnt.txt is used as the enterprise server URL;
						// without the file no client is built and retEnt becomes UnknownError.
						string serverUrlEnt = File.Exists(settingsEnt) ? File.ReadAllText(settingsEnt) : null;
						// Built with lg.Id, which on the guest path has already been changed to
						// guest.
						apiLibEnt = serverUrlEnt == null ? null : new BRIRODORFamilyRest(serverUrlEnt, RestApi.DownLoadDirPath, lg.Id, RestApi.AppRes);
						string currentVersion = ((App)(FGen.Revitm_UiCtrledApp)).AssemblyVersion;
						currentDate = ((App)(FGen.Revitm_UiCtrledApp)).AssemblyDate + "-" + ((App)(FGen.Revitm_UiCtrledApp)).AssemblyHourMinutes;
						// The enterprise tag begins with its own label and ends with a trailing
						// separator after the host name.
						string logApp = "LoadLoginEntreprise" + "|" + currentDate + "|" + currentVersion + "|Revit|";
						retEnt = apiLibEnt == null ? WebExceptionStatus.UnknownError : apiLibEnt.AuthenticateEnt(lg, "Metting", logApp);

						// Same save rule as the common login, applied to the enterprise result.
						if (retEnt == WebExceptionStatus.Success && checkBox_RemberPassWord.Checked == true && lg.habilitation == 56)
						{
							if (File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME))
							{
								RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME, textBox_Password.Text);
								RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, CommonLibKey_PwdKey, FilePasswordTypeEnum.CommonElements);
							}
							else
							{
								RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME2, textBox_Password.Text);
								RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, EntLibKey_PwdKey, FilePasswordTypeEnum.EntrepriseElements);
							}
						}
					}
					else
					{
						// Used when the status service answers Unauthorized; the typed password
						// goes to the database helper instead of the REST login.
						MyDatabaseManagerLib WebHelper = new MyDatabaseManagerLib(RestApi.DownLoadDirPath, RestApi.DownLoadDirPath, lg.Id, (AppResources)RestApi.AppRes);
						WebHelper.DATABASE_PWD = pwd;

						string addin_version_name = ((App)CalreRenKM.FGen.Revitm_UiCtrledApp).RegInfos.GetRegInfo("AddInName") + "/" + ((App)CalreRenKM.FGen.Revitm_UiCtrledApp).RegInfos.GetRegInfo("AddInVersionName");
						// LoadLogin may update lg through ref; its integer result is cast to
						// WebExceptionStatus.
						var result = (WebExceptionStatus)WebHelper.LoadLogin("envDesignFamilyDataDbPath.txt", ref lg, addin_version_name);

						if (result == WebExceptionStatus.Success && checkBox_RemberPassWord.Checked == true && lg.habilitation == 56)
						{
							if (File.Exists(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME))
							{
								RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME, textBox_Password.Text);
								RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME, CommonLibKey_PwdKey, FilePasswordTypeEnum.CommonElements);
							}
							else
							{
								RestApi.SavePassword(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave, PWD_FILE_NAME2, textBox_Password.Text);
								RestApi.EncryptFile(((App)CalreRenKM.FGen.Revitm_UiCtrledApp).PathStartupSave + PWD_FILE_NAME2, EntLibKey_PwdKey, FilePasswordTypeEnum.EntrepriseElements);
							}
						}
						using (KMFileLock file1 = new KMFileLock(RestApi.DownLoadDirPath + @"envDesignLoginTime.txt"))
						{
						}
						// Both results are forced to UnknownError, so this path always reaches the
						// failure messages below, even when result was Success.
						ret = WebExceptionStatus.UnknownError;
						retEnt = WebExceptionStatus.UnknownError;

					}
					// The common login takes precedence when both succeed; it sets
					// LoginExternalOk, while the enterprise branch sets LoginExternalOkEnt and
					// stores apiLibEnt for later use.
					if (ret == WebExceptionStatus.Success)
					{
						// The user's language becomes current and is persisted to settings before
						// the dialog closes.
						LanguageManager.CurrentLanguage = lg.Language;
						((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_ExternalLogin.LoginExternalOk = true;
						((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_Settings.Revitm_SettingsValue.Language = LanguageManager.CurrentLanguage;
						((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_Settings.SaveSettingsInDBProj();
						m_user = lg;
						// Assigning DialogResult closes a modal dialog with OK.
						DialogResult = DialogResult.OK;
					}
					else if (retEnt == WebExceptionStatus.Success)
					{
						LanguageManager.CurrentLanguage = lg.Language;
						((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_ExternalLogin.LoginExternalOkEnt = true;
						((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_ExternalLogin.LoginExternalApi = apiLibEnt;
						((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_Settings.Revitm_SettingsValue.Language = LanguageManager.CurrentLanguage;
						((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_Settings.SaveSettingsInDBProj();
						m_user = lg;
						DialogResult = DialogResult.OK;
					}
					else
					{
						// // Check if Connection to API
						if (apiLib.GetStatusService("Meta/GetStatusService", "rest/pvsstatus/services/", "&keyString=tata") != HttpStatusCode.Unauthorized)
						{
							// The status is queried again to pick the message: pwdAccess set by
							// the failed attempt chooses between Str_MdpKO1 and Str_MdpKO2, and
							// any other value also shows Str_MdpKO2.
							if (lg.pwdAccess == "Nope")
							{
								MessageBox.Show(CalreRenKM.LanguageManager.GetString("Str_MdpKO1"));
							}
							else if (lg.pwdAccess == "Forbidden")
							{
								MessageBox.Show(CalreRenKM.LanguageManager.GetString("Str_MdpKO2"));
							}
							else
							{
								MessageBox.Show(CalreRenKM.LanguageManager.GetString("Str_MdpKO2"));
							}
						}
						else
						{
							// An Unauthorized status on this second query shows Str_MdpKO3.
							MessageBox.Show(CalreRenKM.LanguageManager.GetString("Str_MdpKO3"));
						}
						textBox_Password.Text = "";
					}
					button_Ok.Enabled = true;
				}
				else
				{
				}
			}
			catch (Exception ex)
			{
				// Only the stack trace is shown, and button_Ok stays disabled because the
				// re-enable step is skipped.
				MessageBox.Show(ex.StackTrace);
			}
		}

		/// <summary>
		/// Disposes the designer container only when called with disposing true, then lets the base
		/// form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a fixed 354 by 290 dialog and wires every handler; the small picture at top
		/// right closes the form, and the KeyPress events on both boxes carry the Enter handling.
		/// </summary>
		private void InitializeComponent()
		{
			this.button_Ok = new System.Windows.Forms.Button();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox_password = new System.Windows.Forms.PictureBox();
			this.checkBox_RemberPassWord = new System.Windows.Forms.CheckBox();
			this.label_password = new System.Windows.Forms.Label();
			this.label_user = new System.Windows.Forms.Label();
			this.pictureBox_user = new System.Windows.Forms.PictureBox();
			this.panel_user = new System.Windows.Forms.Panel();
			this.panel_passWord = new System.Windows.Forms.Panel();
			this.textBox_User = new System.Windows.Forms.TextBox();
			this.textBox_Password = new System.Windows.Forms.TextBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.label_wrong = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_user)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.panel_user.SuspendLayout();
			this.panel_passWord.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(20, 12);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(300, 60);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox2.TabIndex = 0;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox4.Location = new System.Drawing.Point(326, 8);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(20, 20);
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox4.TabIndex = 1;
			this.pictureBox4.TabStop = false;
			this.pictureBox4.Click += new System.EventHandler(this.buttonClose_Click);
			this.pictureBox4.MouseLeave += new System.EventHandler(this.pictureClose_MouseLeave);
			this.pictureBox4.MouseHover += new System.EventHandler(this.pictureClose_MouseHover);
			// 
			// label_user
			// 
			this.label_user.AutoSize = true;
			this.label_user.Location = new System.Drawing.Point(20, 82);
			this.label_user.Name = "label_user";
			this.label_user.Size = new System.Drawing.Size(29, 13);
			this.label_user.TabIndex = 2;
			this.label_user.Text = "User";
			// 
			// pictureBox_user
			// 
			this.pictureBox_user.Location = new System.Drawing.Point(4, 4);
			this.pictureBox_user.Name = "pictureBox_user";
			this.pictureBox_user.Size = new System.Drawing.Size(20, 20);
			this.pictureBox_user.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox_user.TabIndex = 0;
			this.pictureBox_user.TabStop = false;
			// 
			// textBox_User
			// 
			this.textBox_User.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_User.Location = new System.Drawing.Point(30, 7);
			this.textBox_User.Name = "textBox_User";
			this.textBox_User.Size = new System.Drawing.Size(264, 13);
			this.textBox_User.TabIndex = 1;
			this.textBox_User.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxUser_MouseClick);
			this.textBox_User.TextChanged += new System.EventHandler(this.textBoxUser_TextChanged);
			this.textBox_User.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_User_KeyPress);
			// 
			// panel_user
			// 
			this.panel_user.BackColor = System.Drawing.Color.White;
			this.panel_user.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_user.Controls.Add(this.pictureBox_user);
			this.panel_user.Controls.Add(this.textBox_User);
			this.panel_user.Location = new System.Drawing.Point(20, 100);
			this.panel_user.Name = "panel_user";
			this.panel_user.Size = new System.Drawing.Size(300, 28);
			this.panel_user.TabIndex = 3;
			// 
			// label_password
			// 
			this.label_password.AutoSize = true;
			this.label_password.Location = new System.Drawing.Point(20, 138);
			this.label_password.Name = "label_password";
			this.label_password.Size = new System.Drawing.Size(53, 13);
			this.label_password.TabIndex = 4;
			this.label_password.Text = "Password";
			// 
			// pictureBox_password
			// 
			this.pictureBox_password.Location = new System.Drawing.Point(4, 4);
			this.pictureBox_password.Name = "pictureBox_password";
			this.pictureBox_password.Size = new System.Drawing.Size(20, 20);
			this.pictureBox_password.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox_password.TabIndex = 0;
			this.pictureBox_password.TabStop = false;
			// 
			// textBox_Password
			// 
			this.textBox_Password.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Password.Location = new System.Drawing.Point(30, 7);
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.PasswordChar = '*';
			this.textBox_Password.Size = new System.Drawing.Size(264, 13);
			this.textBox_Password.TabIndex = 1;
			this.textBox_Password.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPassword_MouseClick);
			this.textBox_Password.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			this.textBox_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Password_KeyPress);
			// 
			// panel_passWord
			// 
			this.panel_passWord.BackColor = System.Drawing.Color.White;
			this.panel_passWord.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_passWord.Controls.Add(this.pictureBox_password);
			this.panel_passWord.Controls.Add(this.textBox_Password);
			this.panel_passWord.Location = new System.Drawing.Point(20, 156);
			this.panel_passWord.Name = "panel_passWord";
			this.panel_passWord.Size = new System.Drawing.Size(300, 28);
			this.panel_passWord.TabIndex = 5;
			// 
			// checkBox_RemberPassWord
			// 
			this.checkBox_RemberPassWord.AutoSize = true;
			this.checkBox_RemberPassWord.Location = new System.Drawing.Point(20, 194);
			this.checkBox_RemberPassWord.Name = "checkBox_RemberPassWord";
			this.checkBox_RemberPassWord.Size = new System.Drawing.Size(125, 17);
			this.checkBox_RemberPassWord.TabIndex = 6;
			this.checkBox_RemberPassWord.Text = "Remember password";
			this.checkBox_RemberPassWord.UseVisualStyleBackColor = true;
			// 
			// label_wrong
			// 
			this.label_wrong.ForeColor = System.Drawing.Color.Red;
			this.label_wrong.Location = new System.Drawing.Point(20, 218);
			this.label_wrong.Name = "label_wrong";
			this.label_wrong.Size = new System.Drawing.Size(300, 18);
			this.label_wrong.TabIndex = 7;
			// 
			// button_Ok
			// 
			this.button_Ok.Location = new System.Drawing.Point(20, 242);
			this.button_Ok.Name = "button_Ok";
			this.button_Ok.Size = new System.Drawing.Size(300, 32);
			this.button_Ok.TabIndex = 8;
			this.button_Ok.Text = "OK";
			this.button_Ok.UseVisualStyleBackColor = true;
			this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
			// 
			// FormLogin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(354, 290);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.label_user);
			this.Controls.Add(this.panel_user);
			this.Controls.Add(this.label_password);
			this.Controls.Add(this.panel_passWord);
			this.Controls.Add(this.checkBox_RemberPassWord);
			this.Controls.Add(this.label_wrong);
			this.Controls.Add(this.button_Ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Login";
			this.Load += new System.EventHandler(this.FormLogin_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_password)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_user)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.panel_user.ResumeLayout(false);
			this.panel_user.PerformLayout();
			this.panel_passWord.ResumeLayout(false);
			this.panel_passWord.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
