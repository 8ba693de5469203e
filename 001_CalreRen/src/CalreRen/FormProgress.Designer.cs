using System;
using System.Timers;
using System.Windows.Forms;

namespace CalreRen
{
    public class FormProgress : BRIRODORBaseForm
    {
        private static FormProgress m_frmtance = null;
        // 对Form提示上计数器
        private DateTime m_startTime;
        // 实现对Form提示计时器
        private System.Timers.Timer m_progressTimer;
        // 是否支持取消
        private bool m_bCanCel;
        // 是否支持取消
        private bool m_bSupportCancel;
        // 使用者已设置提示文字
        private bool m_bUserText;
        // 主线程
        private System.Threading.Tasks.Task m_task;

        /// <summary>
        /// Allow ProgressBar display without close systembutton
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;


        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bSupportCancel">是否支持取消</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        FormProgress(bool bSupportCancel = false)
        {
            // 是否支持取消
            m_bSupportCancel = bSupportCancel;

            m_bCanCel = true;

            // 实现对Form提示计时器
            m_progressTimer = new System.Timers.Timer();

            // 实例化ProgressBar
            InitializeComponent();

            m_progressTimer.Elapsed += new ElapsedEventHandler(progressTimer_Elapsed);
        }
        #endregion

        #region 计时器

        /// <summary>
        /// 【计时器已过】
        /// 每隔一段时间更新
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void progressTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // 使用者取消
            if (FormProgress.m_frmtance == null)
            {
                Stop();
                return;
            }

            if (!this.IsHandleCreated)
            {
                return;
            }

            // 对Form提示上计数器
            TimeSpan runTime = DateTime.Now - m_startTime;
            string timeString = runTime.Minutes.ToString("00") + ":" + runTime.Seconds.ToString("00");
            try
            {
                this.BeginInvoke(new Action(() =>
                {
                    this.timeElapsedLabel.Text = timeString;
                    // 对Form提示上提示文字
                    if (!this.m_bUserText)
                    {
                        this.textBox_Tishi.Text = "预计" + (int)(runTime.TotalSeconds) + "秒运行代码，请耐心等待...";
                    }
                }));
            }
            catch (InvalidOperationException)
            {
            }
        }
        #endregion

        #region 控制面板

        /// <summary>
        /// 【启动Form提示】
        /// </summary>
        /// <param name="bSupportCancel">是否支持取消</param>
        public static void Start(bool bSupportCancel = false)
        {
            FormProgress frm = new FormProgress(bSupportCancel);
            FormProgress.m_frmtance = frm;
            new System.Threading.Thread(() =>
            {
                // 对Form提示上计数器
                frm.m_startTime = DateTime.Now;
                // 实现对Form提示计时器
                frm.m_progressTimer.Start();
                // 是否支持取消
                frm.m_bCanCel = false;

                frm.ShowDialog();
            }).Start();
        }

        /// <summary>
        /// 【修改进度条文字】
        /// </summary>
        /// <param name="strText">strText</param>
        /// <returns>1：修改成功；0：修改失败</returns>
        public static int ShowProGressText(string strText)
        {
            FormProgress frm = FormProgress.m_frmtance;
            if (frm == null || frm.IsDisposed)
            {
                return 0;
            }
            frm.m_bUserText = true;
            frm.OnFormThread(() => frm.textBox_Tishi.Text = strText);

            return 1;
        }

        /// <summary>
        /// 【修改是否支持取消】
        /// </summary>
        /// <param name="bEnabled">true：支持；false：不支持</param>
        public static void SetCancelEnable(bool bEnabled)
        {
            FormProgress frm = m_frmtance;
            if (frm == null)
            {
                return;
            }
            frm.OnFormThread(() => frm.btnCalcle.Enabled = bEnabled);
            frm.m_bCanCel = bEnabled;
        }

        // 在对话框线程上修改控件
        private void OnFormThread(Action action)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// 【停止Form提示】
        /// </summary>
        public static void Stop()
        {
            FormProgress frm = FormProgress.m_frmtance;
            if (frm != null)
            {
                FormProgress.m_frmtance = null;
                if (frm.IsHandleCreated)
                {
                    try
                    {
                        frm.BeginInvoke(new Action(frm.InternalClose));
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
        }
        #endregion

        #region form事件

        /// <summary>
        /// 【取消Form提示】
        /// 按钮（btnCalcle）
        /// 事件（Click）
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnCalcle_Click(object sender, EventArgs e)
        {
            this.InternalClose();
        }

        /// <summary>
        /// 【显示Form提示后事件】
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void FormProgress_Shown(object sender, EventArgs e)
        {
            if (FormProgress.m_frmtance != this)
            {
                this.InternalClose();
            }
        }

        /// <summary>
        /// 【显示Form提示前事件】
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void FormProgress_Load(object sender, EventArgs e)
        {
            btnCalcle.Enabled = this.m_bSupportCancel;
            if (btnCalcle.Enabled == false)
            {
                btnCalcle.Text = "";
                btnCalcle.Hide();
            }
            else
            {
                btnCalcle.Text = "请稍等..";
            }
        }

        private void InternalClose()
        {
            this.m_progressTimer.Stop();
            this.m_task?.Dispose();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (!m_bCanCel)
                {
                    cp.ClassStyle |= CP_NOCLOSE_BUTTON;
                }
                return cp;
            }
        }
        #endregion

        #region 生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgress));
            this.progressBar_Run = new System.Windows.Forms.ProgressBar();
            this.textBox_Tishi = new System.Windows.Forms.Label();
            this.timeElapsedLabel = new System.Windows.Forms.Label();
            this.btnCalcle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar_Run
            // 
            this.progressBar_Run.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar_Run.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            resources.ApplyResources(this.progressBar_Run, "progressBar_Run");
            this.progressBar_Run.ForeColor = System.Drawing.Color.White;
            this.progressBar_Run.Name = "progressBar_Run";
            this.progressBar_Run.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // textBox_Tishi
            // 
            resources.ApplyResources(this.textBox_Tishi, "textBox_Tishi");
            this.textBox_Tishi.BackColor = System.Drawing.SystemColors.Control;
            this.textBox_Tishi.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Tishi.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox_Tishi.Name = "textBox_Tishi";
            // 
            // timeElapsedLabel
            // 
            resources.ApplyResources(this.timeElapsedLabel, "timeElapsedLabel");
            this.timeElapsedLabel.BackColor = System.Drawing.SystemColors.Control;
            this.timeElapsedLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.timeElapsedLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.timeElapsedLabel.Name = "timeElapsedLabel";
            // 
            // btnCalcle
            // 
            resources.ApplyResources(this.btnCalcle, "btnCalcle");
            this.btnCalcle.Name = "btnCalcle";
            this.btnCalcle.UseVisualStyleBackColor = true;
            this.btnCalcle.Click += new System.EventHandler(this.btnCalcle_Click);
            // 
            // FormProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.timeElapsedLabel);
            this.Controls.Add(this.textBox_Tishi);
            this.Controls.Add(this.progressBar_Run);
            this.Controls.Add(this.btnCalcle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgress";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormProgress_Load);
            this.Shown += new System.EventHandler(this.FormProgress_Shown);
            this.ResumeLayout(false);

        }

        #endregion


        #endregion

        private System.ComponentModel.IContainer components;

        #region Windows 窗体设计器生成的代码
        private System.Windows.Forms.ProgressBar progressBar_Run;
        private System.Windows.Forms.Label textBox_Tishi;
        private System.Windows.Forms.Label timeElapsedLabel;
        private System.Windows.Forms.Button btnCalcle;
        #endregion
    }
}
