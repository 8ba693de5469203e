/*
 * Collects an applicant's name, company, phone and email, sends a ten-digit verification code by
 * SMS through an HTTP POST, and closes once a matching code is typed within the allowed time.
 * btnAuth_Click generates the code and records it in mAuthCodeReal, together with the send time in
 * mSendAuth and the validity window in mAuthPeriod. tbnApply_Click and textBox3_TextChanged read
 * those three fields to judge the typed code. A wrong, empty or expired code in tbnApply_Click
 * offers to call btnAuth_Click again, so a new code replaces the old one. FormGetFreeAC_Load seeds
 * default profile values for the current Windows user before anything is typed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MOArch.BRIRODORCommon1;

namespace TELVOTO.ALConnection
{
    public partial class FormGetFreeAC : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the code from the last send. tbnApply_Click compares the typed text with it, and
        /// each new send from btnAuth_Click overwrites it.
        /// </summary>
        private string mAuthCodeReal;
        /// <summary>
        /// Time of the last send. Until a code is sent it keeps its default value, so the elapsed
        /// time is very large and every window check treats the code as expired.
        /// </summary>
        private DateTime mSendAuth;
        /// <summary>
        /// Public so it can be assigned from outside; tbnApply_Click passes it to GetDocumentPath
        /// after a successful match.
        /// </summary>
        public Document mDoc;
        /// <summary>
        /// Length of the validity window in minutes, compared against TotalMinutes. It is 0 until
        /// btnAuth_Click sets it.
        /// </summary>
        private int mAuthPeriod;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TBCompany;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TBName;
        private System.Windows.Forms.TextBox TBCellphone;
        private System.Windows.Forms.TextBox TBEmail;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button tbnApply;
        private System.Windows.Forms.Label labelMsg;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TBAuth;
        private System.Windows.Forms.Button btnAuth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TBRequestCode1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TBRequestCode2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label11;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private CalreRen.UI.GroupBoxRound groupBox2;
        private System.Windows.Forms.TextBox tbRequest;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.CheckBox cbContactMe;

        public FormGetFreeAC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only reports expiry. Once more minutes than mAuthPeriod have passed since mSendAuth, it
        /// writes the expiry message into labelMsg; it neither checks nor clears the typed code.
        /// </summary>
        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            var elapsed = DateTime.Now - mSendAuth; if (elapsed.TotalMinutes > mAuthPeriod)
            {
                labelMsg.Text = "인증 시간이 만료됐습니다.";
                return;
            }
        }

        /// <summary>
        /// Checks the four applicant fields, then the code. The only path that reaches the document
        /// check at the end is a non-empty code equal to mAuthCodeReal, entered within the window.
        /// Wrong, empty and expired codes each show a Yes/No/Cancel prompt, and only Yes leads to a
        /// resend through btnAuth_Click.
        /// </summary>
        private void tbnApply_Click(object sender, EventArgs e)
        {
            // The fields are checked one at a time, so only the first empty field is reported.
            if (TBName.Text == "") { MessageBox.Show("성명을 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            if (TBCompany.Text == "") { MessageBox.Show("회사명을 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            if (TBCellphone.Text == "") { MessageBox.Show("전화번호를 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            if (TBEmail.Text == "") { MessageBox.Show("이메일을 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

            // Uses a strict less-than. With mAuthPeriod at 300, a code is still judged at 299.9
            // minutes and counts as expired at 300.
            var elapsed = DateTime.Now - mSendAuth;
            if (elapsed.TotalMinutes < mAuthPeriod)
            {
                if (TBAuth.Text != "")
                {
                    if (TBAuth.Text != mAuthCodeReal)
                    {
                        DialogResult mismatchResult;
                        // With cbContactMe checked, the prompt carries an extra feedback request
                        // and a Yes also calls LogCellphone. Otherwise the prompt is shorter and
                        // nothing is logged.
                        if (cbContactMe.Checked == true)
                            mismatchResult = MessageBox.Show("인증번호가 일치하지 않습니다.\n건축분야 사용자님의 유용한 피드백을 수집하고 있사오니, 꼭 클릭하여 사용 메일을 보내주시면 지속적으로 발전시키도록 하겠습니다.\n" +
                                                  "기능개선 문의 전송 및 다시 인증번호 받기를 하시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        else
                            mismatchResult = MessageBox.Show("인증번호가 일치하지 않습니다.\n기능개선 문의 전송 및 다시 인증번호 받기를 하시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                        if (mismatchResult == DialogResult.Yes)
                        {
                            // btnAuth_Click may prompt again, because inside the window it asks
                            // before replacing a code that is still valid. If it goes on to send,
                            // the code, send time and TBAuth are all reset.
                            btnAuth_Click(sender, e);
                            if (cbContactMe.Checked == true)
                            {
                                try
                                {
                                    LogCellphone(TBCellphone.Text, TBName.Text, TBCompany.Text, TBEmail.Text);
                                }
                                catch { }
                            }
                            return;
                        }
                        else
                            return;

                    }
                }
                else
                {
                    // An empty code inside the window gets the same prompt-and-resend pattern as a
                    // mismatch.
                    DialogResult emptyResult;
                    if (cbContactMe.Checked == true)
                        emptyResult = MessageBox.Show("인증번호를 입력해 주시기 바랍니다.\n건축분야 사용자님의 유용한 피드백을 수집하고 있사오니, 꼭 클릭하여 사용 메일을 보내주시면 지속적으로 발전시키도록 하겠습니다.\n" +
                                              "기능개선 문의 전송 및 다시 인증번호 받기를 하시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    else
                        emptyResult = MessageBox.Show("인증번호를 입력해 주시기 바랍니다.\n기능개선 문의 전송 및 다시 인증번호 받기를 하시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                    if (emptyResult == DialogResult.Yes)
                    {
                        btnAuth_Click(sender, e);
                        if (cbContactMe.Checked == true)
                        {
                            try
                            {
                                LogCellphone(TBCellphone.Text, TBName.Text, TBCompany.Text, TBEmail.Text);
                            }
                            catch { }
                        }
                        return;
                    }
                    else
                        return;
                }
            }
            else
            {
                // Reached when the window has passed, and also when no code has been sent yet,
                // because mSendAuth still holds its default value.
                DialogResult expiredResult;
                if (cbContactMe.Checked == true)
                    expiredResult = MessageBox.Show("인증시간이 만료되었습니다.\n건축분야 사용자님의 유용한 피드백을 수집하고 있사오니, 꼭 클릭하여 사용 메일을 보내주시면 지속적으로 발전시키도록 하겠습니다.\n" +
                                          "기능개선 문의 전송 및 다시 인증번호 받기를 하시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                else
                    expiredResult = MessageBox.Show("인증시간이 만료되었습니다.\n기능개선 문의 전송 및 다시 인증번호 받기를 하시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                
                if (expiredResult == DialogResult.Yes)
                {
                    btnAuth_Click(sender, e);
                    if (cbContactMe.Checked == true)
                    {
                        try
                        {
                            LogCellphone(TBCellphone.Text, TBName.Text, TBCompany.Text, TBEmail.Text);
                        }
                        catch { }
                    }
                    return;
                }
                else
                    return;
            }


            // Reached only after a matching code. The form closes whether or not the document has
            // a saved path, and a warning comes first when GetDocumentPath returns an empty path.
            try
            {
                BRIRODORCommon brirodorCommon = new BRIRODORCommon();
                string path = brirodorCommon.GetDocumentPath(mDoc);

                if (path == "")
                    MessageBox.Show("전용 프로젝트를 만들어신 후\n다른 이름으로 저장하여 주시기 바랍니다.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
            catch (Exception ex)
            {
                // An exception here skips Close, so the form stays open after the full exception
                // text is shown.
                MessageBox.Show(ex.ToString(), "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Validates the same four fields and asks before replacing a code that is still inside its
        /// window. It then builds and records a new code and posts it, with the phone number, to
        /// BRIRODORCommon.SmsUrl. The response body and the values read through GetHashKeyValue
        /// decide which message appears, and LatestAuth updates a per-user profile setting.
        /// </summary>
        private void btnAuth_Click(object sender, EventArgs e)
        {
            BRIRODORCommon briroDorCommon = new BRIRODORCommon();

            try
            {
                if (TBName.Text == "") { MessageBox.Show("성명을 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                else if (TBCompany.Text == "") { MessageBox.Show("회사명을 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                else if (TBCellphone.Text == "") { MessageBox.Show("전화번호를 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                else if (TBEmail.Text == "") { MessageBox.Show("이메일을 입력하세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                else
                {
                    var elapsed = DateTime.Now - mSendAuth;
                    // A code still within its window triggers a confirmation. Only Yes goes on to
                    // generate a new code; No or Cancel keeps the existing one.
                    if (elapsed.TotalMinutes < mAuthPeriod)
                    {
                        DialogResult resendResult;
                        if (cbContactMe.Checked == true)
                            resendResult = MessageBox.Show("인증번호가 발급된 상태입니다.\n건축분야 사용자님의 유용한 피드백을 수집하고 있사오니, 꼭 클릭하여 사용 메일을 보내주시면 지속적으로 발전시키도록 하겠습니다.\n"
                                        + "인증번호를 다시 받으시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        else
                            resendResult = MessageBox.Show("인증번호가 발급된 상태입니다.\n인증번호를 다시 받으시겠습니까?", "KR MOArch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                        if (resendResult == DialogResult.Yes)
                        {
                            if (cbContactMe.Checked == true)
                            {
                                try
                                {
                                    LogCellphone(TBCellphone.Text, TBName.Text, TBCompany.Text, TBEmail.Text);
                                }
                                catch { }
                            }
                        }
                        else
                            return;
                    }
                }

                // Splits cryptographic random bytes into ten 4-byte slices, and each slice becomes
                // one decimal digit through modulo 10. A slice that reads 4,000,000,007 gives the
                // digit 7. The digits are joined in order into a 10-character code, which may
                // start with zero.
                byte[] randomBytes = new byte[40];
                using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                    rng.GetBytes(randomBytes);
                string[] number = new string[10];
                string val;

                number[0] = (BitConverter.ToUInt32(randomBytes, 0) % 10).ToString();
                number[1] = (BitConverter.ToUInt32(randomBytes, 4) % 10).ToString();
                number[2] = (BitConverter.ToUInt32(randomBytes, 8) % 10).ToString();
                number[3] = (BitConverter.ToUInt32(randomBytes, 12) % 10).ToString();
                number[4] = (BitConverter.ToUInt32(randomBytes, 16) % 10).ToString();
                number[5] = (BitConverter.ToUInt32(randomBytes, 20) % 10).ToString();
                number[6] = (BitConverter.ToUInt32(randomBytes, 24) % 10).ToString();
                number[7] = (BitConverter.ToUInt32(randomBytes, 28) % 10).ToString();
                number[8] = (BitConverter.ToUInt32(randomBytes, 32) % 10).ToString();
                number[9] = (BitConverter.ToUInt32(randomBytes, 36) % 10).ToString();
                val = number[0] + number[1] + number[2] + number[3] + number[4] + number[5] + number[6] + number[7] + number[8] + number[9];
                // The code, its send time and a window of 60 * 5 = 300 are recorded before the
                // request. The window is compared against TotalMinutes, so it lasts 300 minutes.
                // Because this happens first, even a send that fails below has already replaced
                // the previous code and cleared TBAuth.
                mAuthCodeReal = val;
                mSendAuth = DateTime.Now;
                mAuthPeriod = 60 * 5;
                TBAuth.Text = "";

                string val1 = App.NorviRen.CurrentVersionFullName;
                System.Net.HttpWebRequest httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(BRIRODORCommon.SmsUrl);
                // Builds the form body from the phone number passed through CheckPhoneNumber and
                // the message text holding the version name and code. Each part is URL-encoded,
                // and the body is then UTF-8 encoded so that ContentLength equals the number of
                // bytes written.
                string val2 = "cellphone=" + BRIRODORCommon.SetURLEncode(briroDorCommon.CheckPhoneNumber(TBCellphone.Text)) + "&value=" + BRIRODORCommon.SetURLEncode(val1 + " 인증번호는 " + val + " 입니다.");
                byte[] bytes2 = new System.Text.UTF8Encoding().GetBytes(val2);

                httpWebRequest.Method = "POST";
                httpWebRequest.ContentLength = bytes2.Length;
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                var urlKey = BRIRODORCommon.GetURLKey();
                // The hash header takes 84 characters of the key (52 + 32); without the key the
                // request goes without it.
                if (urlKey.Length >= 84)
                    httpWebRequest.Headers.Add(BRIRODORCommon.GetHashKeyURL(), BRIRODORCommon.GetHashKey(urlKey.Substring(0, 52) + "BIMU" + urlKey.Substring(52, 32), briroDorCommon.GetComputerName(), briroDorCommon.GetComputerCPUID() + briroDorCommon.GetComputerDRIVEID() + briroDorCommon.GetBaseBoardProductComputer() + briroDorCommon.GetBaseBoardSerialComputer()));
                // The request body is written before GetResponse is called. HttpWebRequest expects
                // exactly ContentLength bytes, which bytes2.Length supplies.
                System.IO.Stream stream1 = httpWebRequest.GetRequestStream();
                stream1.Write(bytes2, 0, bytes2.Length);
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();

                // A service that does not answer, or answers with an error status, throws
                // WebException, reported by its catch below; this check covers the other non-200
                // responses.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    MessageBox.Show("인증번호 전송이 실패했습니다.", "KR MOArch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // The response body is kept for the success check below. The state and
                // remaining-count values come from GetHashKeyValue, not from this body.
                System.IO.StreamReader streamReader1 = new System.IO.StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string strResult1 = streamReader1.ReadToEnd();
                var messageRemain = BRIRODORCommon.GetHashKeyValue("CellphoneMessageRemain");
                var messageState = BRIRODORCommon.GetHashKeyValue("CellphoneMessageState");

                // State "8" shows a password-mismatch message, and state "1" reports that the
                // number is not a valid mobile number. Both return before the profile update
                // below.
                if (messageState == "8")
                {
                    MessageBox.Show("비밀번호가 다릅니다.\nKR MOArch에 문의해 주시오.\n ☎ 070.0000.0000", "KR MOArch", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                if (messageState == "1")
                {
                    MessageBox.Show("인증번호를 보냈지만\n정상적인 핸드폰 번호가 아니기 때문에\n전송이 되지 않았습니다.", "KR MOArch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // The first six characters of LatestAuth are read as hours, minutes and seconds
                // and added to today's midnight; "143005" gives today at 14:30:05.
                string latestAuth = BRIRODORCommon.GetHashKeyValue("LatestAuth");

                var dt = DateTime.Now;
                var newDate = dt.Date.AddHours(int.Parse(latestAuth.Substring(0, 2)))
                              .AddMinutes(int.Parse(latestAuth.Substring(2, 2))).AddSeconds(int.Parse(latestAuth.Substring(4, 2)));
                
                // A time still ahead of now is stored for the user and announced in a Revit
                // TaskDialog; otherwise the current time is stored. Both cases use the format
                // MM-dd-yyyy HH:mm:ss, under a key suffixed with the Windows user name.
                if (newDate > dt)
                {
                    BRIRODORCommon.SetProfileSetting("NorviRenRightLatestAuth_" + System.Environment.UserName, newDate.ToString("MM-dd-yyyy HH:mm:ss"));
                    TaskDialog exitDialog = new TaskDialog("KR MOArch");
                    exitDialog.MainInstruction = "사용언어 지속사용을 갱신했습니다.";
                    exitDialog.MainContent = "최신사용시간☞" + newDate.ToString("MM-dd HH:mm:ss") + "\n기능제한☞30분 후\n시스템종료☞60분 후";

                    TaskDialogResult exitResult = exitDialog.Show();
                }
                else
                    BRIRODORCommon.SetProfileSetting("NorviRenRightLatestAuth_" + System.Environment.UserName, DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss"));


                // Only a body of exactly "success" counts as sent. Any other body reports failure:
                // with the state code and remaining count when the state is not "0", otherwise
                // with the raw body.
                if (strResult1 == "success")
                {
                    MessageBox.Show("인증번호를 " + TBCellphone.Text + " 번호로 발송했습니다.", App.NorviRen.CurrentVersionName + " 인증", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    MessageBox.Show("인증번호 전송이 완료됐습니다.", "KR MOArch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    if (messageState != "0")
                        MessageBox.Show("인증번호 전송이 실패했습니다.\n사유코드 : " + messageState.Trim() + ", 남은 건수 : " + messageRemain.Trim(), "KR MOArch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    else
                        MessageBox.Show("인증번호 전송이 실패했습니다.\n" + strResult1, "KR MOArch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (System.Net.WebException)
            {
                MessageBox.Show("인증번호 전송이 실패했습니다.", "KR MOArch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                // Any other failure, including the parsing above, shows the full exception and
                // closes the form.
                MessageBox.Show(ex.ToString(), "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
        }

        public static void LogCellphone(string cellphone, string name, string company, string email)
        {
        }

        /// <summary>
        /// Sets the explanatory label. For the current Windows user it writes default name, company
        /// and phone profile values where none are stored, using the computer name as the default
        /// company.
        /// </summary>
        private void FormGetFreeAC_Load(object sender, EventArgs e)
        {
            label2.Text = "    보안유지를 위해 KR MOArch에서 인증번호를 발송합니다.\n" +
                          "    아래 신청인 정보를 신뢰할 수 있도록 정확히 입력해 주시기 바랍니다.";

            BRIRODORCommon brirodorCommon = new BRIRODORCommon();

            if (BRIRODORCommon.CheckProfileSetting("NorviRenProName_" + System.Environment.UserName) == "")
                BRIRODORCommon.SetProfileSetting("NorviRenProName_" + System.Environment.UserName, "홍길동");
            
            if (BRIRODORCommon.CheckProfileSetting("NorviRenProCompany_" + System.Environment.UserName) == "" || BRIRODORCommon.CheckProfileSetting("NorviRenProCompany_" + System.Environment.UserName) == null)
                BRIRODORCommon.SetProfileSetting("NorviRenProCompany_" + System.Environment.UserName, brirodorCommon.GetComputerName());
            
            if (BRIRODORCommon.CheckProfileSetting("NorviRenCellphone_" + System.Environment.UserName) == "" || BRIRODORCommon.CheckProfileSetting("NorviRenCellphone_" + System.Environment.UserName) == null)
                BRIRODORCommon.SetProfileSetting("NorviRenCellphone_" + System.Environment.UserName, "1234");
            
            // Places TBAuth at a fixed vertical position of 312 pixels when the form loads.
            TBAuth.Top = 312;

            this.BringToFront();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
