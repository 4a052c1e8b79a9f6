using System;

namespace ServoSelection
{
    partial class SelectionForm
    {
        //Form 重写 Dispose，以清理组件列表。
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Windows 窗体设计器所必需的
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.exportResult = new System.Windows.Forms.Button();
            this.clearList = new System.Windows.Forms.Button();
            this.resultList = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.resultList)).BeginInit();
            this.SuspendLayout();
            // 
            // exportResult
            // 
            resources.ApplyResources(this.exportResult, "exportResult");
            this.exportResult.Name = "exportResult";
            this.exportResult.UseVisualStyleBackColor = true;
            this.exportResult.Click += new System.EventHandler(this.exportResult_Click);
            // 
            // clearList
            // 
            resources.ApplyResources(this.clearList, "clearList");
            this.clearList.Name = "clearList";
            this.clearList.UseVisualStyleBackColor = true;
            this.clearList.Click += new System.EventHandler(this.clearList_Click);
            // 
            // resultList
            // 
            this.resultList.AllowUserToAddRows = false;
            this.resultList.AllowUserToDeleteRows = false;
            this.resultList.AllowUserToResizeColumns = false;
            this.resultList.AllowUserToResizeRows = false;
            this.resultList.BackgroundColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.resultList, "resultList");
            this.resultList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.resultList.MultiSelect = false;
            this.resultList.Name = "resultList";
            this.resultList.ReadOnly = true;
            this.resultList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.resultList.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.resultList.RowTemplate.Height = 30;
            this.resultList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.resultList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.resultList_CellClick);
            // 
            // SelectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultList);
            this.Controls.Add(this.exportResult);
            this.Controls.Add(this.clearList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectionForm";
            this.Load += new System.EventHandler(this.SelectionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.resultList)).EndInit();
            this.ResumeLayout(false);

        }

        //声明所有本窗体包括的控件
        private System.Windows.Forms.Button exportResult;
        private System.Windows.Forms.Button clearList;
        private System.Windows.Forms.DataGridView resultList;
    }
}
