namespace UpgradeSoft
{
    partial class FrmUpgrade
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpgrade));
            this.lbCurVer = new System.Windows.Forms.Label();
            this.tbCurrent = new System.Windows.Forms.TextBox();
            this.lbNewVer = new System.Windows.Forms.Label();
            this.tbLast = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lbInfo = new System.Windows.Forms.Label();
            this.tbInfo = new System.Windows.Forms.RichTextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.pictureBoxLang = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLang)).BeginInit();
            this.SuspendLayout();
            // 
            // lbCurVer
            // 
            this.lbCurVer.AutoSize = true;
            this.lbCurVer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbCurVer.Location = new System.Drawing.Point(27, 57);
            this.lbCurVer.Name = "lbCurVer";
            this.lbCurVer.Size = new System.Drawing.Size(77, 14);
            this.lbCurVer.TabIndex = 4;
            this.lbCurVer.Text = "当前版本：";
            // 
            // tbCurrent
            // 
            this.tbCurrent.BackColor = System.Drawing.Color.White;
            this.tbCurrent.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbCurrent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbCurrent.Location = new System.Drawing.Point(147, 51);
            this.tbCurrent.Name = "tbCurrent";
            this.tbCurrent.ReadOnly = true;
            this.tbCurrent.Size = new System.Drawing.Size(99, 26);
            this.tbCurrent.TabIndex = 6;
            this.tbCurrent.Text = "1.6.5";
            this.tbCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lbNewVer
            // 
            this.lbNewVer.AutoSize = true;
            this.lbNewVer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbNewVer.Location = new System.Drawing.Point(289, 57);
            this.lbNewVer.Name = "lbNewVer";
            this.lbNewVer.Size = new System.Drawing.Size(77, 14);
            this.lbNewVer.TabIndex = 3;
            this.lbNewVer.Text = "最新版本：";
            // 
            // tbLast
            // 
            this.tbLast.BackColor = System.Drawing.Color.White;
            this.tbLast.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbLast.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.tbLast.Location = new System.Drawing.Point(409, 51);
            this.tbLast.Name = "tbLast";
            this.tbLast.ReadOnly = true;
            this.tbLast.Size = new System.Drawing.Size(99, 26);
            this.tbLast.TabIndex = 5;
            this.tbLast.Text = "1.6.8";
            this.tbLast.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(198, 12);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(138, 29);
            this.pictureBox3.TabIndex = 13;
            this.pictureBox3.TabStop = false;
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.Location = new System.Drawing.Point(25, 87);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(77, 14);
            this.lbInfo.TabIndex = 14;
            this.lbInfo.Text = "更新日志：";
            // 
            // tbInfo
            // 
            this.tbInfo.BackColor = System.Drawing.Color.White;
            this.tbInfo.Location = new System.Drawing.Point(25, 117);
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.ReadOnly = true;
            this.tbInfo.Size = new System.Drawing.Size(483, 138);
            this.tbInfo.TabIndex = 15;
            this.tbInfo.Text = "";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpdate.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUpdate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.btnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdate.Image")));
            this.btnUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpdate.Location = new System.Drawing.Point(166, 265);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(202, 45);
            this.btnUpdate.TabIndex = 0;
            this.btnUpdate.Text = "立即更新";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // pictureBoxLang
            // 
            this.pictureBoxLang.AccessibleDescription = "";
            this.pictureBoxLang.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxLang.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLang.Image")));
            this.pictureBoxLang.Location = new System.Drawing.Point(476, 10);
            this.pictureBoxLang.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureBoxLang.Name = "pictureBoxLang";
            this.pictureBoxLang.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxLang.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLang.TabIndex = 17;
            this.pictureBoxLang.TabStop = false;
            this.pictureBoxLang.Click += new System.EventHandler(this.pictureBoxLang_Click);
            // 
            // FrmUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 322);
            this.Controls.Add(this.pictureBoxLang);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.tbInfo);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.lbCurVer);
            this.Controls.Add(this.tbCurrent);
            this.Controls.Add(this.lbNewVer);
            this.Controls.Add(this.tbLast);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmUpgrade";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "软件更新";
            this.Load += new System.EventHandler(this.FrmUpgrade_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLang)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbCurVer;
        private System.Windows.Forms.TextBox tbCurrent;
        private System.Windows.Forms.Label lbNewVer;
        private System.Windows.Forms.TextBox tbLast;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.RichTextBox tbInfo;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.PictureBox pictureBoxLang;
    }
}
