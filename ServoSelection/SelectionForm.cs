/*
 * Shows the shared list of saved servo configurations (Global.ResultList) in a read-only grid,
 * lets the user inspect, edit, delete or clear them, and exports them to an Excel .xls workbook.
 * On load the form's language texts are applied, then fourteen columns are built and the rows are
 * filled from the list in list order, so a grid row index is always the matching list index.
 * Clicks on the three icon columns open a detail dialog, an edit dialog or a delete prompt.
 * Clearing and deleting change Global.ResultList and set Global.hasModify. Export writes one block
 * per configuration, then, when there is more than one, a block of totals merged by model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;

namespace ServoSelection
{
    // 总选型窗口
    public partial class SelectionForm : Form
    {
        /// <summary>
        /// Constructor only builds the designer controls; columns and rows are created later, in
        /// the Load handler, once language texts are available.
        /// </summary>
        public SelectionForm()
        {
            // Creates the grid and the two buttons and hooks Load, CellClick and both Click
            // handlers; nothing else in the form works until this has run.
            InitializeComponent();
        }

        //窗体载入 引入语言文件 初始化结果列表
        private void SelectionForm_Load(object sender, EventArgs e)
        {
            // Language texts are applied to this form's controls before InitResultList runs, which
            // reads its own column headers through Language.GetString.
            Language.LoadLanguage(this, typeof(SelectionForm));
            // Columns must exist before rows can be filled, so this builds the columns and then
            // calls UpdateGridView itself.
            InitResultList();
        }

        //初始化结果列表
        private void InitResultList()
        {
            // Starts from an empty column set, so a second call rebuilds the layout instead of
            // adding a second copy of every column.
            resultList.Columns.Clear();
            // Each Columns.Add returns the position of the new column; that position is kept here
            // so width and sort mode can be set on the column just added.
            int index;
            // 方案名称
            index = resultList.Columns.Add("number", Language.GetString("NAME_STR"));
            // Widths are fixed pixel values; the designer disables column resizing, so the user
            // cannot change them.
            resultList.Columns[index].Width = 110;
            // Sorting is turned off on every column because CellClick uses the grid row index
            // directly as the index into Global.ResultList; a sorted grid would make those indexes
            // point at the wrong configuration.
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // 电机
            index = resultList.Columns.Add("para1", Language.GetString("MOTOR_MODEL"));
            // The text columns come in name/quantity pairs (motor, driver, power line, encoder
            // line, brake line), giving column indexes 1 to 10 after the name column at 0;
            // UpdateGridView writes to these indexes by number, so the order here must not change.
            resultList.Columns[index].Width = 160;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = resultList.Columns.Add("para1Num", Language.GetString("QUANTITY_STR"));
            resultList.Columns[index].Width = 45;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // 驱动器
            index = resultList.Columns.Add("para2", Language.GetString("DRIVER_MODEL"));
            resultList.Columns[index].Width = 110;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = resultList.Columns.Add("para2Num", Language.GetString("QUANTITY_STR"));
            resultList.Columns[index].Width = 45;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // 动力线
            index = resultList.Columns.Add("para3", Language.GetString("POWERLINE_MODEL"));
            resultList.Columns[index].Width = 115;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = resultList.Columns.Add("para3Num", Language.GetString("QUANTITY_STR"));
            resultList.Columns[index].Width = 45;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // 编码器线
            index = resultList.Columns.Add("para4", Language.GetString("ENCODERLINE_MODEL"));
            resultList.Columns[index].Width = 110;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = resultList.Columns.Add("para4Num", Language.GetString("QUANTITY_STR"));
            resultList.Columns[index].Width = 45;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // 刹车线
            index = resultList.Columns.Add("para5", Language.GetString("BREAKLINE_MODEL"));
            resultList.Columns[index].Width = 90;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = resultList.Columns.Add("para5Num", Language.GetString("QUANTITY_STR"));
            resultList.Columns[index].Width = 45;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // 详细
            DataGridViewImageColumn detailColumn = new DataGridViewImageColumn();
            // The three image columns are added last, landing at indexes 11, 12 and 13, the
            // numbers resultList_CellClick tests to choose detail, modify or delete.
            detailColumn.Image = Properties.Resources.view;
            detailColumn.Name = "info";
            detailColumn.HeaderText = Language.GetString("DETAIL_STR");
            index = resultList.Columns.Add(detailColumn);
            resultList.Columns[index].Width = 50;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // A white selection back colour keeps a clicked icon cell from showing the selection
            // highlight, so the icon looks the same after it is clicked.
            resultList.Columns[index].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            // 修改
            DataGridViewImageColumn modifyColumn = new DataGridViewImageColumn();
            modifyColumn.Image = Properties.Resources.modify;
            modifyColumn.Name = "modify";
            modifyColumn.HeaderText = Language.GetString("MODIFY_STR");
            index = resultList.Columns.Add(modifyColumn);
            resultList.Columns[index].Width = 50;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            resultList.Columns[index].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            // 删除
            DataGridViewImageColumn deleteColumn = new DataGridViewImageColumn();
            deleteColumn.Image = Properties.Resources.delete;
            deleteColumn.Name = "delete";
            deleteColumn.HeaderText = Language.GetString("DELETE_STR");
            index = resultList.Columns.Add(deleteColumn);
            resultList.Columns[index].Width = 50;
            resultList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            resultList.Columns[index].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            
            // Fills the new columns with the current contents of Global.ResultList.
            UpdateGridView();
        }

        // 刷新结果列表
        private void UpdateGridView()
        {
            // Rows are always rebuilt from scratch from Global.ResultList, so after any change to
            // the list the grid matches it again, row for row.
            resultList.Rows.Clear();
            // Rows are added in list order, and the designer forbids user-added rows, so row i
            // always shows Global.ResultList[i].
            for (int i = 0; i < Global.ResultList.Count; i++)
            {
                int index = resultList.Rows.Add();
                // The configuration name goes in column 0 and is always shown, even when every
                // part count is zero.
                resultList.Rows[index].Cells[0].Value = Global.ResultList[i].selctionname;
                // A part's name and count are written only when its count is above zero; otherwise
                // both cells stay empty. For example, motornum 0 with invnum 2 leaves columns 1
                // and 2 blank and fills columns 3 and 4 with the driver name and "2".
                if (Global.ResultList[i].motornum > 0)
                {
                    resultList.Rows[index].Cells[1].Value = Global.ResultList[i].motorname;
                    resultList.Rows[index].Cells[2].Value = Global.ResultList[i].motornum.ToString();
                }
                // Driver data goes in columns 3 and 4, matching the para2 columns built in
                // InitResultList.
                if (Global.ResultList[i].invnum > 0)
                {
                    resultList.Rows[index].Cells[3].Value = Global.ResultList[i].invname;
                    resultList.Rows[index].Cells[4].Value = Global.ResultList[i].invnum.ToString();
                }
                // Power line data goes in columns 5 and 6 (para3).
                if (Global.ResultList[i].powernum > 0)
                {
                    resultList.Rows[index].Cells[5].Value = Global.ResultList[i].powername;
                    resultList.Rows[index].Cells[6].Value = Global.ResultList[i].powernum.ToString();
                }
                // Encoder line data goes in columns 7 and 8 (para4).
                if (Global.ResultList[i].encodernum > 0)
                {
                    resultList.Rows[index].Cells[7].Value = Global.ResultList[i].encodername;
                    resultList.Rows[index].Cells[8].Value = Global.ResultList[i].encodernum.ToString();
                }
                // Brake line data goes in columns 9 and 10 (para5).
                if (Global.ResultList[i].breaknum > 0)
                {
                    resultList.Rows[index].Cells[9].Value = Global.ResultList[i].breakname;
                    resultList.Rows[index].Cells[10].Value = Global.ResultList[i].breaknum.ToString();
                }
            }
        }

        //清空列表
        private void clearList_Click(object sender, EventArgs e)
        {
            // An empty list returns at once, without asking the user anything and without touching
            // Global.hasModify.
            if (Global.ResultList.Count == 0)
            {
                return;
            }
            // The list is cleared only when the user answers Yes; No leaves both the list and the
            // grid unchanged.
            if (MessageBox.Show(Language.GetString("CLEAR_RESULT"),
                Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Marks the shared result data as changed, so other code reading Global.hasModify
                // can see that the list no longer matches what it had before.
                Global.hasModify = true;
                Global.ResultList.Clear();
                // The grid is emptied directly instead of through UpdateGridView; with the list
                // already empty the result is the same, and the columns stay in place.
                resultList.Rows.Clear();
            }
        }

        //各个按钮响应事件
        private void resultList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The row index is used directly as the index into Global.ResultList, which holds
            // because rows are built in list order and sorting is off.
            int i = e.RowIndex;
            int j = e.ColumnIndex;
            // Header clicks arrive with a row index of -1 and row-header clicks with a column
            // index of -1; both are ignored here.
            if (i >= 0 && j >= 0)
            {
                // Column 11 is the detail icon column, the first of the three image columns added
                // at the end of InitResultList.
                if (j == 11)
                {
                    //获取选中的方案的信息
                    selectionitem x = Global.ResultList[i];
                    // The detail dialog receives the selected configuration and is shown modally;
                    // nothing is read back from it afterwards, so the list is unchanged by this
                    // path.
                    DetailForm f = new DetailForm(x);
                    f.ShowDialog();
                }
                else if (j == 12)
                {
                    //获取选中的方案
                    selectionitem x = Global.ResultList[i];

                    // The edit dialog is created with false, filled with the selected
                    // configuration through SetData and then shown modally.
                    InterverForm inverterForm = new InterverForm(false);
                    inverterForm.SetData(x);
                    inverterForm.ShowDialog();
                    // Only an OK result changes anything; any other dialog result leaves the list
                    // and the grid as they were.
                    if (inverterForm.DialogResult == DialogResult.OK)
                    {
                        // The list entry is replaced by the dialog's curItem, then the grid is
                        // rebuilt so the row shows the edited values.
                        Global.ResultList[i] = inverterForm.curItem;
                        UpdateGridView();
                    }

                }
                else if (j == 13)
                {
                    // Column 13 deletes the row's configuration after a Yes/No prompt; No does
                    // nothing.
                    if (MessageBox.Show(Language.GetString("DELETE_SELECT"), Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Global.hasModify = true;
                        // Removing entry i shifts every later entry down by one, so the grid must
                        // be rebuilt right after to keep row index and list index aligned for
                        // later clicks.
                        Global.ResultList.RemoveAt(i);
                        UpdateGridView();
                    }
                }
            }
        }

        //导出方案为excel格式
        private void Export(string fileName)
        {
            // Builds an Excel 97-2003 (.xls) workbook in memory with NPOI's HSSF model; nothing
            // touches the disk until every row has been written.
            HSSFWorkbook workbook = new HSSFWorkbook();
            // Fills in the document and summary properties stored with the workbook file; they do
            // not affect any cell.
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
            dsi.Company = "Excel";
            workbook.DocumentSummaryInformation = dsi;
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = "Excel data";
            workbook.SummaryInformation = si;

            // Shared between all five part blocks below: set false before each search of a totals
            // list and true when the model is already in it.
            bool isExistence = false;
            string curtitle = "";
            string curUnitMod = "";
            // One totals list per part category; each entry is keyed by model name and collects
            // the summed count across all configurations for the combined block written at the
            // end.
            List<totalitem> totallistinv = new List<totalitem>();
            List<totalitem> totallistmotor = new List<totalitem>();
            List<totalitem> totallistpower = new List<totalitem>();
            List<totalitem> totallistencoder = new List<totalitem>();
            List<totalitem> totallistbreak = new List<totalitem>();
            List<totalitem> totallistother = new List<totalitem>();
            // Next free row on the sheet; every block below writes at rowNum and then advances it,
            // so the blocks never overlap.
            int rowNum = 0;
            // All configurations and the totals block go onto this single sheet, one under
            // another.
            ISheet sheet = workbook.CreateSheet("Sheet1");

            #region 插入方案信息
            // Each configuration produces a bold title row merged across columns 0 to 6, a header
            // row, one row per part with a count above zero, and an empty spacer row.
            for (int i = 0; i < Global.ResultList.Count; i++)
            {
                selectionitem x = Global.ResultList[i];
                //创建第一行方案名称
                ICellStyle nameCellStyle = workbook.CreateCellStyle();
                // A new title style and font are created for each configuration; the style applies
                // centring, thin borders on all four sides and the font set below.
                nameCellStyle.Alignment = HorizontalAlignment.Center;
                nameCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                nameCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                nameCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                nameCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                IFont nameCellFont = workbook.CreateFont();
                // A weight of 700 is the bold weight in Excel font records, so the title text
                // shows in bold at 16 points.
                nameCellFont.Boldweight = 700;
                nameCellFont.FontName = "宋体";
                nameCellFont.FontHeightInPoints = 16;
                nameCellStyle.SetFont(nameCellFont);
                // All seven cells of the title row are created and styled, not only cell 0, so the
                // merged range shows borders along its whole width.
                IRow nameRow = sheet.CreateRow(rowNum);
                ICell nameCell0 = nameRow.CreateCell(0);
                nameCell0.CellStyle = nameCellStyle;
                nameCell0.SetCellValue(x.selctionname);
                ICell nameCell1 = nameRow.CreateCell(1);
                nameCell1.CellStyle = nameCellStyle;
                ICell nameCell2 = nameRow.CreateCell(2);
                nameCell2.CellStyle = nameCellStyle;
                ICell nameCell3 = nameRow.CreateCell(3);
                nameCell3.CellStyle = nameCellStyle;
                ICell nameCell4 = nameRow.CreateCell(4);
                nameCell4.CellStyle = nameCellStyle;
                ICell nameCell5 = nameRow.CreateCell(5);
                nameCell5.CellStyle = nameCellStyle;
                ICell nameCell6 = nameRow.CreateCell(6);
                nameCell6.CellStyle = nameCellStyle;
                // Merges columns 0 to 6 of the title row into one cell holding the configuration
                // name.
                sheet.AddMergedRegion(new CellRangeAddress(rowNum, rowNum, 0, 6));
                rowNum++;

                //创建第二行列信息
                ICellStyle stringCellStyle = workbook.CreateCellStyle();
                // The header row and all part rows share this left-aligned, bordered, non-bold
                // 16-point style.
                stringCellStyle.Alignment = HorizontalAlignment.Left;
                stringCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                stringCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                stringCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                stringCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                IFont stringCellFont = workbook.CreateFont();
                stringCellFont.FontName = "宋体";
                stringCellFont.FontHeightInPoints = 16;
                stringCellStyle.SetFont(stringCellFont);
                // The header row labels the seven columns: type, model, quantity, unit, note, unit
                // price and total price.
                IRow infoRow = sheet.CreateRow(rowNum);
                ICell infoCell0 = infoRow.CreateCell(0);
                infoCell0.CellStyle = stringCellStyle;
                ICell infoCell1 = infoRow.CreateCell(1);
                infoCell1.CellStyle = stringCellStyle;
                ICell infoCell2 = infoRow.CreateCell(2);
                infoCell2.CellStyle = stringCellStyle;
                ICell infoCell3 = infoRow.CreateCell(3);
                infoCell3.CellStyle = stringCellStyle;
                ICell infoCell4 = infoRow.CreateCell(4);
                infoCell4.CellStyle = stringCellStyle;
                ICell infoCell5 = infoRow.CreateCell(5);
                infoCell5.CellStyle = stringCellStyle;
                ICell infoCell6 = infoRow.CreateCell(6);
                infoCell6.CellStyle = stringCellStyle;

                infoCell0.SetCellValue(Language.GetString("TYPE_STR"));
                infoCell1.SetCellValue(Language.GetString("MODEL_STR"));
                infoCell2.SetCellValue(Language.GetString("QUANTITY_STR"));
                infoCell3.SetCellValue(Language.GetString("UNIT_STR"));
                infoCell4.SetCellValue(Language.GetString("NOTE_STR"));
                // curUnitMod is reused: here it holds the currency suffix for the two price
                // headers, and in the part blocks below it holds each part's unit text.
                curUnitMod = "";
                // The suffix is chosen from Language.currency: "RMB" and "USD" each pick their own
                // text; any other value leaves it empty, so the price headers show just the base
                // labels.
                if (Language.currency == "RMB")
                {
                    curUnitMod = Language.GetString("PRICE_RMB");
                }
                else if (Language.currency == "USD")
                {
                    curUnitMod = Language.GetString("PRICE_USD");
                }
                infoCell5.SetCellValue(Language.GetString("PRICE_UNIT") + curUnitMod);
                infoCell6.SetCellValue(Language.GetString("PRICE_TOTAL") + curUnitMod);
                rowNum++;
                // Remembers the first part row of this configuration so the total-price column can
                // be merged over all its part rows afterwards.
                int priceMergePosStart = rowNum;

                // Parts are written in a fixed order, driver, motor, power line, encoder line,
                // brake line, then extras, and each appears only when its count is above zero.
                if (x.invnum > 0)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;
                    // The type title and unit text set here are used both for this row and for a
                    // new totals entry, so they must be set before the search below.
                    curtitle = Language.GetString("DRIVER_STR");
                    curUnitMod = Language.GetString("SET_STR");
                    infoCell0.SetCellValue(curtitle);
                    infoCell1.SetCellValue(x.invname);
                    // The count is written as a number rather than as text, so the cell holds a
                    // numeric value.
                    infoCell2.SetCellValue(x.invnum);
                    infoCell3.SetCellValue(curUnitMod);
                    infoCell4.SetCellValue(x.invnote);
                    // Both price cells are left as empty strings; no price is calculated anywhere
                    // in this method.
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                    // Looks for a totals entry with the same driver model; the first match gets
                    // this configuration's count added to it. For example, drivers of one model
                    // with counts 2 and 3 in two configurations give a single totals row with
                    // count 5.
                    isExistence = false;
                    for (int j = 0; j < totallistinv.Count; j++)
                    {
                        if (x.invname == totallistinv[j].model)
                        {
                            totallistinv[j].num = totallistinv[j].num + x.invnum;
                            isExistence = true;
                            break;
                        }
                    }
                    // A model seen for the first time gets a new entry; its type, unit and note
                    // come from this first occurrence, and later matches only add to the count.
                    if (!isExistence)
                    {
                        totalitem t = new totalitem();
                        t.num = x.invnum;
                        t.name = curtitle;
                        t.model = x.invname;
                        t.unit = curUnitMod;
                        t.note = x.invnote;
                        totallistinv.Add(t);
                    }
                }
                // Motor rows follow the same pattern as the driver rows, with their own totals
                // list keyed by motor model.
                if (x.motornum > 0)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;
                    curtitle = Language.GetString("MOTOR_STR");
                    curUnitMod = Language.GetString("SET_STR");
                    infoCell0.SetCellValue(curtitle);
                    infoCell1.SetCellValue(x.motorname);
                    infoCell2.SetCellValue(x.motornum);
                    infoCell3.SetCellValue(curUnitMod);
                    infoCell4.SetCellValue(x.motornote);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                    isExistence = false;
                    for (int j = 0; j < totallistmotor.Count; j++)
                    {
                        if (x.motorname == totallistmotor[j].model)
                        {
                            totallistmotor[j].num = totallistmotor[j].num + x.motornum;
                            isExistence = true;
                            break;
                        }
                    }
                    if (!isExistence)
                    {
                        totalitem t = new totalitem();
                        t.num = x.motornum;
                        t.name = curtitle;
                        t.model = x.motorname;
                        t.unit = curUnitMod;
                        t.note = x.motornote;
                        totallistmotor.Add(t);
                    }
                }
                // Power lines use the piece unit instead of the set unit used for drivers and
                // motors.
                if (x.powernum > 0)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;
                    curtitle = Language.GetString("POWER_LINE");
                    curUnitMod = Language.GetString("PIECE_STR");
                    infoCell0.SetCellValue(curtitle);
                    infoCell1.SetCellValue(x.powername);
                    infoCell2.SetCellValue(x.powernum);
                    infoCell3.SetCellValue(curUnitMod);
                    infoCell4.SetCellValue(x.powernote);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                    isExistence = false;
                    for (int j = 0; j < totallistpower.Count; j++)
                    {
                        if (x.powername == totallistpower[j].model)
                        {
                            totallistpower[j].num = totallistpower[j].num + x.powernum;
                            isExistence = true;
                            break;
                        }
                    }
                    if (!isExistence)
                    {
                        totalitem t = new totalitem();
                        t.num = x.powernum;
                        t.name = curtitle;
                        t.model = x.powername;
                        t.unit = curUnitMod;
                        t.note = x.powernote;
                        totallistpower.Add(t);
                    }
                }
                // Encoder lines follow the power line pattern, summed in their own totals list.
                if (x.encodernum > 0)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;
                    curtitle = Language.GetString("ENCODER_LINE");
                    curUnitMod = Language.GetString("PIECE_STR");
                    infoCell0.SetCellValue(curtitle);
                    infoCell1.SetCellValue(x.encodername);
                    infoCell2.SetCellValue(x.encodernum);
                    infoCell3.SetCellValue(curUnitMod);
                    infoCell4.SetCellValue(x.encodernote);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                    isExistence = false;
                    for (int j = 0; j < totallistencoder.Count; j++)
                    {
                        if (x.encodername == totallistencoder[j].model)
                        {
                            totallistencoder[j].num = totallistencoder[j].num + x.encodernum;
                            isExistence = true;
                            break;
                        }
                    }
                    if (!isExistence)
                    {
                        totalitem t = new totalitem();
                        t.num = x.encodernum;
                        t.name = curtitle;
                        t.model = x.encodername;
                        t.unit = curUnitMod;
                        t.note = x.encodernote;
                        totallistencoder.Add(t);
                    }
                }
                // Brake lines follow the same pattern, with their own title text and the piece
                // unit.
                if (x.breaknum > 0)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;
                    curtitle = Language.GetString("BRAEK_LINE");
                    curUnitMod = Language.GetString("PIECE_STR");
                    infoCell0.SetCellValue(curtitle);
                    infoCell1.SetCellValue(x.breakname);
                    infoCell2.SetCellValue(x.breaknum);
                    infoCell3.SetCellValue(curUnitMod);
                    infoCell4.SetCellValue(x.breaknote);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                    isExistence = false;
                    for (int j = 0; j < totallistbreak.Count; j++)
                    {
                        if (x.breakname == totallistbreak[j].model)
                        {
                            totallistbreak[j].num = totallistbreak[j].num + x.breaknum;
                            isExistence = true;
                            break;
                        }
                    }
                    if (!isExistence)
                    {
                        totalitem t = new totalitem();
                        t.num = x.breaknum;
                        t.name = curtitle;
                        t.model = x.breakname;
                        t.unit = curUnitMod;
                        t.note = x.breaknote;
                        totallistbreak.Add(t);
                    }
                }
                // Each extra item in the configuration gets its own row when its count is above
                // zero; items with a count of zero or less are skipped.
                for (int j = 0; j < x.otherlist.Count; j++)
                {
                    otherselection item = x.otherlist[j];
                    if (item.num > 0)
                    {
                        infoRow = sheet.CreateRow(rowNum);
                        infoCell0 = infoRow.CreateCell(0);
                        infoCell0.CellStyle = stringCellStyle;
                        infoCell1 = infoRow.CreateCell(1);
                        infoCell1.CellStyle = stringCellStyle;
                        infoCell2 = infoRow.CreateCell(2);
                        infoCell2.CellStyle = stringCellStyle;
                        infoCell3 = infoRow.CreateCell(3);
                        infoCell3.CellStyle = stringCellStyle;
                        infoCell4 = infoRow.CreateCell(4);
                        infoCell4.CellStyle = stringCellStyle;
                        infoCell5 = infoRow.CreateCell(5);
                        infoCell5.CellStyle = stringCellStyle;
                        infoCell6 = infoRow.CreateCell(6);
                        infoCell6.CellStyle = stringCellStyle;
                        // Extras take their category title from Global.GetOtherCableName by id,
                        // unlike the fixed parts, which use language keys.
                        curtitle = Global.GetOtherCableName(item.id);
                        infoCell0.SetCellValue(curtitle);
                        infoCell1.SetCellValue(item.name);
                        infoCell2.SetCellValue(item.num);
                        // The unit depends only on the item id: ids of 7000 or more use NUM_STR,
                        // lower ids use PIECE_STR.
                        if (item.id >= 7000)
                        {
                            curUnitMod = Language.GetString("NUM_STR");
                        }
                        else
                        {
                            curUnitMod = Language.GetString("PIECE_STR");
                        }
                        infoCell3.SetCellValue(curUnitMod);
                        infoCell4.SetCellValue(item.note);
                        infoCell5.SetCellValue("");
                        infoCell6.SetCellValue("");
                        rowNum++;
                        isExistence = false;
                        // All extras share one totals list keyed only by item name, so two extras
                        // with the same name add together even if their ids give different titles;
                        // the title and unit of the first one are kept.
                        for (int k = 0; k < totallistother.Count; k++)
                        {
                            if (item.name == totallistother[k].model)
                            {
                                totallistother[k].num = totallistother[k].num + item.num;
                                isExistence = true;
                                break;
                            }
                        }
                        if (!isExistence)
                        {
                            totalitem t = new totalitem();
                            t.num = item.num;
                            t.name = curtitle;
                            t.model = item.name;
                            t.unit = curUnitMod;
                            t.note = item.note;
                            totallistother.Add(t);
                        }
                    }
                }
                // Merges the total-price column over every item row of this configuration, from
                // the first row after the header down to the last row written, so one total cell
                // can cover the whole configuration. With one item row or none there is nothing to
                // merge.
                if (rowNum - 1 > priceMergePosStart)
                {
                    sheet.AddMergedRegion(new CellRangeAddress(priceMergePosStart, rowNum - 1, 6, 6));
                }
                // A spacer row with a height of 400 twips (20 points) separates this configuration
                // from the next block.
                sheet.CreateRow(rowNum).Height = 400;
                rowNum++;
            }
            #endregion

            // The combined totals block is written only with two or more configurations; with one
            // it would repeat that configuration's own block.
            if (Global.ResultList.Count > 1)
            {
                #region 插入总方案信息
                //创建第一行方案名称
                ICellStyle nameCellStyle = workbook.CreateCellStyle();
                // The totals block creates its own title and body styles, formatted the same way
                // as the per-configuration ones.
                nameCellStyle.Alignment = HorizontalAlignment.Center;
                nameCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                nameCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                nameCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                nameCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                IFont nameCellFont = workbook.CreateFont();
                nameCellFont.Boldweight = 700;
                nameCellFont.FontName = "宋体";
                nameCellFont.FontHeightInPoints = 16;
                nameCellStyle.SetFont(nameCellFont);
                IRow nameRow = sheet.CreateRow(rowNum);
                ICell nameCell0 = nameRow.CreateCell(0);
                nameCell0.CellStyle = nameCellStyle;
                // The title row shows the SELECTION_ALL text instead of a configuration name and
                // is merged across columns 0 to 6 in the same way.
                nameCell0.SetCellValue(Language.GetString("SELECTION_ALL"));
                ICell nameCell1 = nameRow.CreateCell(1);
                nameCell1.CellStyle = nameCellStyle;
                ICell nameCell2 = nameRow.CreateCell(2);
                nameCell2.CellStyle = nameCellStyle;
                ICell nameCell3 = nameRow.CreateCell(3);
                nameCell3.CellStyle = nameCellStyle;
                ICell nameCell4 = nameRow.CreateCell(4);
                nameCell4.CellStyle = nameCellStyle;
                ICell nameCell5 = nameRow.CreateCell(5);
                nameCell5.CellStyle = nameCellStyle;
                ICell nameCell6 = nameRow.CreateCell(6);
                nameCell6.CellStyle = nameCellStyle;
                sheet.AddMergedRegion(new CellRangeAddress(rowNum, rowNum, 0, 6));
                rowNum++;

                //创建第二行列信息
                ICellStyle stringCellStyle = workbook.CreateCellStyle();
                stringCellStyle.Alignment = HorizontalAlignment.Left;
                stringCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                stringCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                stringCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                stringCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                IFont stringCellFont = workbook.CreateFont();
                stringCellFont.FontName = "宋体";
                stringCellFont.FontHeightInPoints = 16;
                stringCellStyle.SetFont(stringCellFont);
                IRow infoRow = sheet.CreateRow(rowNum);
                ICell infoCell0 = infoRow.CreateCell(0);
                infoCell0.CellStyle = stringCellStyle;
                ICell infoCell1 = infoRow.CreateCell(1);
                infoCell1.CellStyle = stringCellStyle;
                ICell infoCell2 = infoRow.CreateCell(2);
                infoCell2.CellStyle = stringCellStyle;
                ICell infoCell3 = infoRow.CreateCell(3);
                infoCell3.CellStyle = stringCellStyle;
                ICell infoCell4 = infoRow.CreateCell(4);
                infoCell4.CellStyle = stringCellStyle;
                ICell infoCell5 = infoRow.CreateCell(5);
                infoCell5.CellStyle = stringCellStyle;
                ICell infoCell6 = infoRow.CreateCell(6);
                infoCell6.CellStyle = stringCellStyle;

                infoCell0.SetCellValue(Language.GetString("TYPE_STR"));
                infoCell1.SetCellValue(Language.GetString("MODEL_STR"));
                infoCell2.SetCellValue(Language.GetString("QUANTITY_STR"));
                infoCell3.SetCellValue(Language.GetString("UNIT_STR"));
                infoCell4.SetCellValue(Language.GetString("NOTE_STR"));
                // The currency suffix is chosen again with the same rule as in each
                // configuration's header row.
                curUnitMod = "";
                if (Language.currency == "RMB")
                {
                    curUnitMod = Language.GetString("PRICE_RMB");
                }
                else if (Language.currency == "USD")
                {
                    curUnitMod = Language.GetString("PRICE_USD");
                }
                infoCell5.SetCellValue(Language.GetString("PRICE_UNIT") + curUnitMod);
                infoCell6.SetCellValue(Language.GetString("PRICE_TOTAL") + curUnitMod);
                rowNum++;
                // Marks the first totals row for the total-price merge, as in each configuration
                // block.
                int priceMergePosStart = rowNum;
                // Totals are written category by category in the same order as the part rows, and
                // within a category in first-seen order; each row shows the summed count and the
                // first occurrence's type, unit and note.
                for (int i = 0; i < totallistinv.Count; i++)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;

                    infoCell0.SetCellValue(totallistinv[i].name);
                    infoCell1.SetCellValue(totallistinv[i].model);
                    infoCell2.SetCellValue(totallistinv[i].num);
                    infoCell3.SetCellValue(totallistinv[i].unit);
                    infoCell4.SetCellValue(totallistinv[i].note);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                }
                // Motor totals follow the driver totals.
                for (int i = 0; i < totallistmotor.Count; i++)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;

                    infoCell0.SetCellValue(totallistmotor[i].name);
                    infoCell1.SetCellValue(totallistmotor[i].model);
                    infoCell2.SetCellValue(totallistmotor[i].num);
                    infoCell3.SetCellValue(totallistmotor[i].unit);
                    infoCell4.SetCellValue(totallistmotor[i].note);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                }
                for (int i = 0; i < totallistpower.Count; i++)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;

                    infoCell0.SetCellValue(totallistpower[i].name);
                    infoCell1.SetCellValue(totallistpower[i].model);
                    infoCell2.SetCellValue(totallistpower[i].num);
                    infoCell3.SetCellValue(totallistpower[i].unit);
                    infoCell4.SetCellValue(totallistpower[i].note);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                }
                for (int i = 0; i < totallistencoder.Count; i++)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;

                    infoCell0.SetCellValue(totallistencoder[i].name);
                    infoCell1.SetCellValue(totallistencoder[i].model);
                    infoCell2.SetCellValue(totallistencoder[i].num);
                    infoCell3.SetCellValue(totallistencoder[i].unit);
                    infoCell4.SetCellValue(totallistencoder[i].note);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                }
                for (int i = 0; i < totallistbreak.Count; i++)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;

                    infoCell0.SetCellValue(totallistbreak[i].name);
                    infoCell1.SetCellValue(totallistbreak[i].model);
                    infoCell2.SetCellValue(totallistbreak[i].num);
                    infoCell3.SetCellValue(totallistbreak[i].unit);
                    infoCell4.SetCellValue(totallistbreak[i].note);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                }
                // Extra items come last, with all extras in one list whatever their title.
                for (int i = 0; i < totallistother.Count; i++)
                {
                    infoRow = sheet.CreateRow(rowNum);
                    infoCell0 = infoRow.CreateCell(0);
                    infoCell0.CellStyle = stringCellStyle;
                    infoCell1 = infoRow.CreateCell(1);
                    infoCell1.CellStyle = stringCellStyle;
                    infoCell2 = infoRow.CreateCell(2);
                    infoCell2.CellStyle = stringCellStyle;
                    infoCell3 = infoRow.CreateCell(3);
                    infoCell3.CellStyle = stringCellStyle;
                    infoCell4 = infoRow.CreateCell(4);
                    infoCell4.CellStyle = stringCellStyle;
                    infoCell5 = infoRow.CreateCell(5);
                    infoCell5.CellStyle = stringCellStyle;
                    infoCell6 = infoRow.CreateCell(6);
                    infoCell6.CellStyle = stringCellStyle;

                    infoCell0.SetCellValue(totallistother[i].name);
                    infoCell1.SetCellValue(totallistother[i].model);
                    infoCell2.SetCellValue(totallistother[i].num);
                    infoCell3.SetCellValue(totallistother[i].unit);
                    infoCell4.SetCellValue(totallistother[i].note);
                    infoCell5.SetCellValue("");
                    infoCell6.SetCellValue("");
                    rowNum++;
                }
                // With totals rows from index priceMergePosStart to rowNum - 1, the total-price
                // column is merged over them; for example, totals written to rows 20 to 25 merge
                // cells 20 to 25 of column 6, while a single totals row is left unmerged.
                if (rowNum - 1 > priceMergePosStart)
                {
                    sheet.AddMergedRegion(new CellRangeAddress(priceMergePosStart, rowNum - 1, 6, 6));
                }
                // Ends the totals block with the same 20-point spacer row.
                sheet.CreateRow(rowNum).Height = 400;
                rowNum++;
                #endregion
            }
            //设置列宽
            sheet.SetColumnWidth(0, 30 * 256);
            // Widths are in units of 1/256 of a character, so each value is a character count
            // times 256; 45 * 256 makes the model column about 45 characters wide.
            sheet.SetColumnWidth(1, 45 * 256);
            sheet.SetColumnWidth(2, 8 * 256);
            sheet.SetColumnWidth(3, 10 * 256);
            sheet.SetColumnWidth(4, 30 * 256);
            sheet.SetColumnWidth(5, 20 * 256);
            sheet.SetColumnWidth(6, 20 * 256);
            //向excel输出文件
            MemoryStream file = new MemoryStream();
            // The whole workbook is serialized into memory first; only the byte copy below touches
            // the file.
            workbook.Write(file);
            // Only the file stage is inside this try: a failure while opening or writing the file
            // shows the EXPORT_ERR message instead of throwing.
            try
            {
                // FileMode.Create replaces any existing file with that name, so the dialog's own
                // overwrite prompt is the only guard against losing it.
                using (FileStream fs = new FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    // ToArray copies the in-memory workbook bytes, which are then written to the
                    // file in one call.
                    byte[] data = file.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    data = null;
                }
                // The success message is shown only after the stream has been flushed and closed
                // by the using block.
                MessageBox.Show(Language.GetString("EXPORT_OK"), Language.GetString("TIPS_STR"));
            }
            catch
            {
                MessageBox.Show(Language.GetString("EXPORT_ERR"), Language.GetString("TIPS_STR"));
            }
        }

        /// <summary>
        /// Handles the export button: checks for data, asks for a target path and hands it to
        /// Export.
        /// </summary>
        private void exportResult_Click(object sender, EventArgs e)
        {
            // Exporting an empty list is refused before the save dialog opens, so Export is only
            // reached with at least one configuration.
            if (Global.ResultList.Count == 0)
            {
                MessageBox.Show(Language.GetString("RESULT_EMPTY"), Language.GetString("TIPS_STR"));
                return;
            }
            // A new save dialog is built on each click, so its settings do not carry over between
            // exports.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The filter allows only .xls, matching the HSSF (Excel 97-2003) workbook that Export
            // writes.
            saveFileDialog.Filter = "Excel files (*.xls)|*.xls";
            saveFileDialog.FilterIndex = 0;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing to a folder here does not change it for later relative paths.
            saveFileDialog.RestoreDirectory = true;
            // With CreatePrompt false the dialog does not ask before a new file name is used.
            saveFileDialog.CreatePrompt = false;
            saveFileDialog.Title = Language.GetString("EXPORT_RESULT");
            // Cancelling the dialog ends the click without exporting anything.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Export writes the file and shows its own success or error message.
                Export(saveFileDialog.FileName);
            }
        }
    }
}
