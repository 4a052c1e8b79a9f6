/*
 * A topmost progress window with no close box, updated by a transfer loop on the UI thread through
 * UpdateProgress. Each update pumps the message queue, so the bar and label repaint without the
 * loop having to return.
 */
using System;
using System.Windows.Forms;

namespace UpgradeDll
{
    /**
	 * 上传、下载进度窗口
	 */
    public class FileProgress : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ProgressBar progressBar;
        private Label lbInfo;

        public FileProgress()
        {
            InitializeComponent();
        }

        /**
	 * 处理窗口消息，使进度在传输中刷新
	 */
        public void AppDoEvents()
        {
            Application.DoEvents();
        }

        /**
	 * 更新进度，finished 为 true 时进度条走满
	 */
        public void UpdateProgress(ProgressInfo progress, bool finished = false)
        {
            progressBar.Maximum = progress.Max;
            // Maximum is set first, and the value is clamped into 0..Max because ProgressBar
            // throws outside its range: with Max 100, a value of 120 shows 100 and -5 shows 0.
            progressBar.Value = finished ? progress.Max : Math.Max(0, Math.Min(progress.Value, progress.Max));
            lbInfo.Text = (finished ? "100%" : progress.strScale) + "    " + progress.strSize + "    " + progress.strSpeed + "    " + progress.strTime + " s";
            AppDoEvents();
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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lbInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(400, 23);
            this.progressBar.TabIndex = 0;
            // 
            // lbInfo
            // 
            this.lbInfo.Location = new System.Drawing.Point(12, 44);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(400, 20);
            this.lbInfo.TabIndex = 1;
            this.lbInfo.Text = "0%";
            // 
            // FileProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 74);
            this.ControlBox = false;
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FileProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
