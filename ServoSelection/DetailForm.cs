/*
 * Shows the parts of one selection in a read-only grid. The constructor stores the caller's
 * selectionitem, and when the form loads, InitDetailList rebuilds the five columns and adds a row
 * for each fixed part and each extra cable whose quantity is above zero. Headers and fixed part
 * names come from Language.GetString; models, quantities and notes come from the item itself. The
 * single button carries DialogResult.OK, so under ShowDialog it closes the dialog.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ServoSelection
{
    public class DetailForm : Form
    {

        /// <summary>
        /// Designer layout. The grid cannot be edited, resized by row, or extended by the user; it
        /// has a fixed row height of 60 and wrapping cells, so long notes span several lines. Sizes
        /// and texts come from the resource file through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailForm));
        	System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        	this.detailList = new System.Windows.Forms.DataGridView();
        	this.button1 = new System.Windows.Forms.Button();
        	((System.ComponentModel.ISupportInitialize)(this.detailList)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// detailList
        	// 
        	this.detailList.AllowUserToAddRows = false;
        	this.detailList.AllowUserToDeleteRows = false;
        	this.detailList.AllowUserToResizeRows = false;
        	this.detailList.BackgroundColor = System.Drawing.SystemColors.Window;
        	resources.ApplyResources(this.detailList, "detailList");
        	this.detailList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        	this.detailList.MultiSelect = false;
        	this.detailList.Name = "detailList";
        	this.detailList.ReadOnly = true;
        	this.detailList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        	dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        	this.detailList.RowsDefaultCellStyle = dataGridViewCellStyle3;
        	this.detailList.RowTemplate.Height = 60;
        	this.detailList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        	// 
        	// button1
        	// 
        	this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
        	resources.ApplyResources(this.button1, "button1");
        	this.button1.Name = "button1";
        	this.button1.UseVisualStyleBackColor = true;
        	// 
        	// DetailForm
        	// 
        	resources.ApplyResources(this, "$this");
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.button1);
        	this.Controls.Add(this.detailList);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        	this.MaximizeBox = false;
        	this.MinimizeBox = false;
        	this.Name = "DetailForm";
        	this.Load += new System.EventHandler(this.DetailForm_Load);
        	((System.ComponentModel.ISupportInitialize)(this.detailList)).EndInit();
        	this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private DataGridView detailList;
        private Button button1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds the item whose parts are listed. The constructor replaces this default with the
        /// caller's object, and the grid is filled from that same object at load time, so changes
        /// the caller makes before showing the dialog appear in the list.
        /// </summary>
        selectionitem curItem = new selectionitem();

        public DetailForm(selectionitem item)
        {
            curItem = item;
            InitializeComponent();
        }

        private void DetailForm_Load(object sender, EventArgs e)
        {
            InitDetailList();
        }

        private void InitDetailList()
        {
            detailList.Columns.Clear();
            // Columns are added in the order the row code indexes them: 0 serial, 1 part name, 2
            // model, 3 quantity, 4 note. Sorting is disabled so rows keep insertion order and the
            // serial numbers stay in sequence.
            int col = detailList.Columns.Add("number", Language.GetString("SERIAL_NUMBER"));
            detailList.Columns[col].Width = 50;
            detailList.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
            col = detailList.Columns.Add("name", Language.GetString("NAME_STR"));
            detailList.Columns[col].Width = 250;
            detailList.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
            col = detailList.Columns.Add("model", Language.GetString("MODEL_STR"));
            detailList.Columns[col].Width = 200;
            detailList.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
            col = detailList.Columns.Add("count", Language.GetString("QUANTITY_STR"));
            detailList.Columns[col].Width = 50;
            detailList.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
            col = detailList.Columns.Add("note", Language.GetString("NOTE_STR"));
            detailList.Columns[col].Width = 220;
            detailList.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;

            // Each Rows.Add returns the new row's index, and the serial number is that index plus
            // one, so numbering stays consecutive over the parts actually shown. Example: motornum
            // 1, invnum 0 and powernum 2 give row 1 for the motor and row 2 for the power line.
            int row = 0;
            // A quantity of zero or below hides the part. selectionitem starts every fixed
            // quantity at 1, so each fixed part shows unless its quantity was set to 0.
            if (curItem.motornum > 0)
            {
                row = detailList.Rows.Add();
                detailList.Rows[row].Cells[0].Value = row + 1;
                detailList.Rows[row].Cells[1].Value = Language.GetString("MOTOR_STR");
                detailList.Rows[row].Cells[2].Value = curItem.motorname;
                detailList.Rows[row].Cells[3].Value = curItem.motornum;
                detailList.Rows[row].Cells[4].Value = curItem.motornote;
            }
            if (curItem.invnum > 0)
            {
                row = detailList.Rows.Add();
                detailList.Rows[row].Cells[0].Value = row + 1;
                detailList.Rows[row].Cells[1].Value = Language.GetString("DRIVER_STR");
                detailList.Rows[row].Cells[2].Value = curItem.invname;
                detailList.Rows[row].Cells[3].Value = curItem.invnum;
                detailList.Rows[row].Cells[4].Value = curItem.invnote;
            }
            if (curItem.powernum > 0)
            {
                row = detailList.Rows.Add();
                detailList.Rows[row].Cells[0].Value = row + 1;
                detailList.Rows[row].Cells[1].Value = Language.GetString("POWER_LINE");
                detailList.Rows[row].Cells[2].Value = curItem.powername;
                detailList.Rows[row].Cells[3].Value = curItem.powernum;
                detailList.Rows[row].Cells[4].Value = curItem.powernote;
            }
            if (curItem.encodernum > 0)
            {
                row = detailList.Rows.Add();
                detailList.Rows[row].Cells[0].Value = row + 1;
                detailList.Rows[row].Cells[1].Value = Language.GetString("ENCODER_LINE");
                detailList.Rows[row].Cells[2].Value = curItem.encodername;
                detailList.Rows[row].Cells[3].Value = curItem.encodernum;
                detailList.Rows[row].Cells[4].Value = curItem.encodernote;
            }
            if (curItem.breaknum > 0)
            {
                row = detailList.Rows.Add();
                detailList.Rows[row].Cells[0].Value = row + 1;
                detailList.Rows[row].Cells[1].Value = Language.GetString("BRAEK_LINE");
                detailList.Rows[row].Cells[2].Value = curItem.breakname;
                detailList.Rows[row].Cells[3].Value = curItem.breaknum;
                detailList.Rows[row].Cells[4].Value = curItem.breaknote;
            }

            // Other cables carry only an id. The display name comes from Global.GetOtherCableName,
            // and the model shown is the name stored on the entry.
            for (int i = 0; i < curItem.otherlist.Count; i++)
            {
                otherselection other = curItem.otherlist[i];
                // Extra cables start with a quantity of 0, so only those given a quantity appear,
                // and their rows continue the numbering after the fixed parts.
                if (other.num > 0)
                {
                    row = detailList.Rows.Add();
                    detailList.Rows[row].Cells[0].Value = row + 1;
                    detailList.Rows[row].Cells[1].Value = Global.GetOtherCableName(other.id);
                    detailList.Rows[row].Cells[2].Value = other.name;
                    detailList.Rows[row].Cells[3].Value = other.num;
                    detailList.Rows[row].Cells[4].Value = other.note;
                }
            }
        }
    }
}
