/*
 * Imports a sheet of product lines from an Excel workbook and saves them as POS report rows for
 * one POS id and report date. btnView_Click reads the named sheet into the "Table1" table of ds,
 * shows it in the grid and appends an error column. btnSave_Click checks whether a report already
 * exists, asks before re-entering it, and then starts the background worker. Save validates each
 * row, resolves the product, registers a new barcode, finds a price and inserts the header row,
 * each row in its own transaction. Save writes rejection texts into the error column, FormClosing
 * can stop it through closewithcancel, and RunWorkerCompleted decides whether the form closes or
 * keeps the rejected rows filtered in view.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using PluginInterface;
using System.Data.SqlClient;
using DevExpress.Data;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;

namespace Pos_Move {
    public class FReadExcel :FormPlugin {
        /// <summary>
        /// is_Closing records any close attempt; is_HaveError is set when a row is rejected;
        /// closewithcancel asks Save to stop; close_with_error records that POS_STD_CHECK found an
        /// existing report, so Save deletes it before inserting.
        /// </summary>
        bool is_Closing = false, is_HaveError = false, closewithcancel = false, close_with_error=false;
        /// <summary>
        /// Set only by the file dialog; while it is empty, btnView_Click refuses to read.
        /// </summary>
        string excel_path = string.Empty;
        string excelSheet = string.Empty;

        /// <summary>
        /// Holds "Table1" (the sheet rows) and "chk", which every lookup in this form refills with
        /// its own result.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// full_id, systemdate and warehouse_id are set from outside the form. An empty full_id is
        /// sent to the database as NULL, and warehouse_id is used only by the PRICE_CHECK lookup.
        /// </summary>
        public string full_id = string.Empty;
        public DateTime systemdate = DateTime.Now;
        public int warehouse_id = -1;

        private IContainer components = null;
        private ProgressBar progressBar;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnView;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.LabelControl lblSheetName;
        public DevExpress.XtraEditors.TextEdit tbSheetName;
        private DevExpress.XtraEditors.SimpleButton btnChoseFile;
        private DevExpress.XtraEditors.LabelControl lblFilePath;
        private DevExpress.XtraEditors.TextEdit tbFilePath;
        private Panel panelBottom;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.LabelControl lblInfo;
        private DevExpress.XtraEditors.SimpleButton btnTemplate;
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Loads the button images from the shared resource manager after the designer controls
        /// exist.
        /// </summary>
        public FReadExcel() {
            InitializeComponent();
            btnChoseFile.Image = (System.Drawing.Image)_static.rm.GetObject("_truck_delivery_usethisupdate");
            btnView.Image = (System.Drawing.Image)_static.rm.GetObject("_edit_delete_icon");
            btnSave.Image = (System.Drawing.Image)_static.rm.GetObject("_edit_delete_icon");
            btnPrint.Image = (System.Drawing.Image)_static.rm.GetObject("_printer_printer");
        }

        private void FReadExcel_Load(object sender, EventArgs e) {
            // Saving is offered only when the inherited isEditable allows it.
            btnSave.Enabled = isEditable;
        }

        /// <summary>
        /// Closing while a save runs only raises the cancel flag, resets DialogResult to None and
        /// keeps the form open. The completion handler then decides the final result.
        /// </summary>
        private void FReadExcel_FormClosing(object sender, FormClosingEventArgs e) {
            // Set on every close attempt, including one that is held back below; the completion
            // handler uses it to answer Cancel when nothing was written.
            is_Closing = true;
            // An OK result is set by the completion handler itself after a clean save, so that
            // close is never held back.
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK) {
                if (backgroundWorker.IsBusy) {
                    closewithcancel = true;
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    e.Cancel = true;
                }
            }
        }

        private void btnChoseFile_Click(object sender, EventArgs e) {
            // Cancelling the dialog keeps the previously chosen path.
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";

            if (open.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                excel_path = open.FileName;
                tbFilePath.Text = excel_path;
            }
        }

        private void btnView_Click(object sender, EventArgs e) {
            if (excel_path == string.Empty) {
                SetOrShowErrMsg("Хөрвүүлэх төрөл сонгоогүй байна !");
                return;
            }

            // The sheet is looked up by this name among the workbook's sheets; a ']', which no
            // sheet name can hold, is dropped.
            excelSheet = tbSheetName.Text.Trim().Replace("]", string.Empty);

            // The first sheet row holds the column headers, so data starts on the second row.
            try {
                using (FileStream stream = File.OpenRead(excel_path))
                using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream)) {
                    // The reader starts on the first sheet and NextResult moves to the next one.
                    // For example, with sheets Sheet1 and Sheet2 and the name Sheet2, one
                    // NextResult call ends the loop. If no sheet matches, the thrown message is
                    // shown by the catch below.
                    while (reader.Name != excelSheet)
                        if (!reader.NextResult()) throw new Exception("'" + excelSheet + "$' хүснэгт олдсонгүй.");
                    // The sheet is read into a new "Table1", which replaces the one read before.
                    DataTable table = new DataTable("Table1");
                    // header is true only for the first Read, so the first sheet row becomes the
                    // columns and every later row becomes a data row.
                    for (bool header = true; reader.Read(); header = false) {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        // A blank header cell at index i is named "F" + (i + 1); a blank third
                        // header becomes "F3". Two identical header texts make Columns.Add throw,
                        // and the catch then leaves the earlier Table1 in place.
                        if (!header) table.Rows.Add(values);
                        else for (int i = table.Columns.Count; i < values.Length; i++) table.Columns.Add(Convert.ToString(values[i]) != string.Empty ? Convert.ToString(values[i]) : "F" + (i + 1));
                    }
                    // Removing the old table before adding lets the same name be read again with a
                    // different sheet or file.
                    if (ds.Tables.Contains("Table1")) ds.Tables.Remove("Table1");
                    ds.Tables.Add(table);
                }
            } catch (Exception ex) {
                // On any read failure, ds and the grid keep whatever was read before.
                SetOrShowErrMsg(ex.Message);
                return;
            }

            // Save writes rejections into the last column by index, so this column must stay the
            // last one added.
            ds.Tables["Table1"].Columns.Add("Алдаа", typeof(string));

            this.ds.Tables["Table1"].Columns["Алдаа"].Caption = "Алдаа";
            // The grid binds to the same DataTable object that Save later writes into, so error
            // texts appear in place.
            gridControl1.DataSource = ds.Tables["Table1"];
        }

        private void btnSave_Click(object sender, EventArgs e) {
            // Nothing can be saved until a sheet has been read.
            if (ds.Tables["Table1"] == null) {
                SetOrShowErrMsg("Хөрвүүлэх төрөл сонгоогүй байна !");
                return;
            }

            // Save writes into grid-bound rows from the worker thread; this switches off
            // DevExpress's detection of such cross-thread access.
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;

            is_HaveError = false;
            progressBar.Value = 0;
            // progressBar.Step is 1, so one step per row fills the bar exactly.
            progressBar.Maximum = ds.Tables["Table1"].Rows.Count;

            if(full_id!=string.Empty) {
                DBRes.AddParam(new SqlParameter("@PosID", SqlDbType.NVarChar, 50)).Value = full_id;
            } else {
                DBRes.AddParam(new SqlParameter("@PosID", SqlDbType.NVarChar, 50)).Value = DBNull.Value;
            }
            DBRes.AddParam(new SqlParameter("@STDate", SqlDbType.DateTime)).Value = systemdate;
            DBRes.AddParam(new SqlParameter("@UserID", SqlDbType.Int)).Value = FormPlugin.UserID;

            DBRes.Fill(ds, "POS_STD_CHECK", "chk");

            // Any returned row means a report already exists for this POS and date. Declining
            // returns before the worker starts; accepting makes Save delete the existing rows
            // first.
            if(ds.Tables["chk"].Rows.Count>0) {
                close_with_error = true;
                if(System.Windows.Forms.MessageBox.Show("Сонгосон ПОС-р тайлан оруулсан байна! Дахин оруулах уу?","Тайлан дахин оруулах",MessageBoxButtons.YesNo, MessageBoxIcon.Question)!= System.Windows.Forms.DialogResult.Yes) {
                    return;
                }
            } else {
                close_with_error = false;
            }

            // These controls stay disabled until RunWorkerCompleted re-enables them, so Table1
            // cannot be replaced during the run.
            btnChoseFile.Enabled = false;
            btnView.Enabled = false;
            btnSave.Enabled = false;
            gridControl1.Enabled = false;

            // Save runs on the worker thread; its result is handled in
            // backgroundWorker_RunWorkerCompleted on the UI thread.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// row and trans are fields so that RunWorkerCompleted can roll back the current row's
        /// transaction and mark that row when Save throws.
        /// </summary>
        DataRow row;
        SqlTransaction trans;
        /// <summary>
        /// Sheet columns are read by position: 0 product id, 1 barcode, 2 quantity, 3 price, 4
        /// serial number and 5 expiry date. A rejected row gets its text in the error column and
        /// the loop continues. A failed header insert ends the run, and a close request ends it
        /// between steps.
        /// </summary>
        private void Save() {
            SqlCommand command;
            trans = null;

            string prod_id = string.Empty;

            decimal cost_price = 0;

            SqlCommand delete_command = new SqlCommand(string.Empty, Conn);

            // Only header rows with ISNULL(SK,0)=0 for this POS and date are deleted. The delete
            // runs without a transaction, so it stands even if later rows fail.
            if (close_with_error) {
                delete_command.CommandText = "DELETE FROM POS_STD_HEADER WHERE PosID = @PosID AND STDate = @STDate AND ISNULL(SK,0)=0";
                if (full_id != string.Empty) {
                    delete_command.Parameters.Add("@PosID", SqlDbType.NVarChar, 50).Value = full_id;
                } else {
                    delete_command.Parameters.Add("@PosID", SqlDbType.NVarChar, 50).Value = DBNull.Value;
                }
                delete_command.Parameters.Add("@STDate", SqlDbType.DateTime).Value = systemdate;
                delete_command.Parameters.Add("@UserID", SqlDbType.Int).Value = FormPlugin.UserID;
                try {
                    delete_command.ExecuteNonQuery();
                } catch (SqlException ex) {
                    // A failed delete ends the run before any row is inserted.
                    FormPlugin.SetOrShowErrMsg("Дахин боловсруулах явцад алдаа гарлаа. Тайлбар : "+ex.Message);
                    return;
                }
                // Marks the data as changed, so the completion handler takes the changed-data path
                // even if every row is rejected.
                IsDBChanged = true;
            }


            // closewithcancel is set by FormClosing on the UI thread. It is polled between steps so
            // a close stops the loop, and an open row transaction is rolled back first.
            if (closewithcancel) {
                return;
            }

            // Rows are handled in sheet order, and rows committed before a stop or failure stay
            // saved.
            for (int i = 0; i < ds.Tables["Table1"].Rows.Count; i++) {
                row = ds.Tables["Table1"].Rows[i];

                prod_id = string.Empty;
                
                cost_price = 0;

                // The bar steps once per row, skipped rows included, so it ends at the Maximum set
                // to the row count. The step runs on the UI thread.
                progressBar.Invoke(new MethodInvoker(progressBar.PerformStep));

                if (closewithcancel) {
                    return;
                }
                
                // The checks form one else-if chain, so only the first failure is recorded. A
                // serial number is accepted only together with a valid expiry date: a row with
                // serial A1 and no date is rejected, and a valid date skips the serial check.
                if(row[0].ToString().Trim().Length==0 && row[1].ToString().Trim().Length == 0) {
                    is_HaveError = true;
                    // The error text goes into the last column, which is the error column appended
                    // in btnView_Click. Adding columns after it would move this target.
                    row[ds.Tables["Table1"].Columns.Count - 1] = "Бараа сонгоогүй байна!";
                    continue;
                } else if (row[2].ToString().Trim().Length == 0 || !FormPlugin.MiniFunc.isFloat(row[2].ToString().Trim())) {
                    is_HaveError = true;
                    row[ds.Tables["Table1"].Columns.Count - 1] = "Тоо ширхэг хоосон байна!";
                    continue;
                } else if (row[3].ToString().Trim().Length > 0 && !FormPlugin.MiniFunc.isFloat(row[3].ToString().Trim())) {
                    is_HaveError = true;
                    row[ds.Tables["Table1"].Columns.Count - 1] = "Зарах үнэ буруу байна!";
                    continue;
                } else if(row[5].ToString().Trim().Length>0) {
                    try {
                        Convert.ToDateTime(row[5]);
                    } catch {
                        is_HaveError = true;
                        row[ds.Tables["Table1"].Columns.Count - 1] = "Дууссан огноо буруу байна!";
                        continue;
                    }
                } else if(row[4].ToString().Trim().Length>0) {
                    is_HaveError = true;
                    row[ds.Tables["Table1"].Columns.Count - 1] = "Цуваа № буруу байна!";
                    continue;
                }
                
                // Each row that passes validation gets its own transaction, so the barcode and
                // header inserts for it succeed or fail together.
                command = new SqlCommand(string.Empty, Conn);
                trans = Conn.BeginTransaction();
                command.Transaction = trans;
                // A product id takes precedence over a barcode. In the barcode path, prod_id comes
                // from the product_id column of the lookup. No lookup row means the product is
                // unknown, and the row is rolled back and rejected.
                if (row[0].ToString().Trim().Length > 0) {
                    prod_id = ConvertAsciiToUnicode(row[0].ToString().Trim());
                    DBRes.AddParam(new SqlParameter("@product_id", SqlDbType.NVarChar, 200)).Value = prod_id;
                    DBRes.Fill(ds, "DONE", "chk", CommandType.Text, false, Conn, trans);
                    if (ds.Tables["chk"].Rows.Count > 0) {
                        Convert.ToInt32(ds.Tables["chk"].Rows[0][0]);
                    } else {
                        trans.Rollback();
                        is_HaveError = true;
                        row[ds.Tables["Table1"].Columns.Count - 1] = "Тухайн ID-тай бараа байхгүй байна!";
                        continue;
                    }
                } else if (row[1].ToString().Trim().Length > 0) {
                    DBRes.AddParam(new SqlParameter("@barcode", SqlDbType.NVarChar, 200)).Value = ConvertAsciiToUnicode(row[1].ToString().Trim());
                    DBRes.Fill(ds, "DONE", "chk", CommandType.Text, false, Conn, trans);
                    if (ds.Tables["chk"].Rows.Count > 0) {
                        Convert.ToInt32(ds.Tables["chk"].Rows[0]["id"]);
                        prod_id = ds.Tables["chk"].Rows[0]["product_id"].ToString();
                    } else {
                        trans.Rollback();
                        is_HaveError = true;
                        row[ds.Tables["Table1"].Columns.Count - 1] = "Тухайн баркод-тай бараа байхгүй байна!";
                        continue;
                    }
                }

                if (closewithcancel) {
                    trans.Rollback();
                    return;
                }

                // When the DONE2 lookup finds no row for this product and barcode, the barcode is
                // registered inside the row transaction, so a later failure on this row undoes it.
                if (row[1].ToString().Trim().Length > 0) {
                    DBRes.AddParam(new SqlParameter("@product_id", SqlDbType.NVarChar, 200)).Value = prod_id;
                    DBRes.AddParam(new SqlParameter("@barcode", SqlDbType.NVarChar, 200)).Value = ConvertAsciiToUnicode(row[1].ToString().Trim());
                    DBRes.Fill(ds, "DONE2", "chk", CommandType.Text, false, Conn, trans);
                    if (ds.Tables["chk"].Rows.Count == 0) {
                        command.Parameters.Clear();
                        command.CommandText = "INSERT INTO T_PRODUCT_BARCODES (product_id, barcode) VALUES (@product_id, @barcode)";
                        command.Parameters.Add("@product_id", SqlDbType.NVarChar, 200).Value = prod_id;
                        command.Parameters.Add("@barcode", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(row[1].ToString().Trim());
                        try {
                            command.ExecuteNonQuery();
                        } catch (SqlException ex) {
                            trans.Rollback();
                            is_HaveError = true;
                            row[ds.Tables["Table1"].Columns.Count - 1] = "Баркод бүртгэх явцад алдаа гарлаа! Тайлбар : " + ex.Message;
                            continue;
                        }
                    }

                    if (closewithcancel) {
                        trans.Rollback();
                        return;
                    }
                }

                // A price in the sheet is used directly, for example "1500" gives 1500. Otherwise
                // PRICE_CHECK looks the price up by product and warehouse_id, and a row with no
                // result is rejected.
                if (row[3].ToString().Trim().Length > 0) {
                    cost_price = Convert.ToDecimal(row[3].ToString().Trim());
                } else {
                    DBRes.AddParam(new SqlParameter("@product_id", SqlDbType.NVarChar, 200)).Value = prod_id;
                    DBRes.AddParam(new SqlParameter("@WHID", SqlDbType.Int)).Value = warehouse_id;
                    DBRes.Fill(ds, "PRICE_CHECK", "chk", CommandType.Text, false, Conn, trans);
                    if (ds.Tables["chk"].Rows.Count > 0) {
                        cost_price = Convert.ToDecimal(ds.Tables["chk"].Rows[0][0]);
                    } else {
                        trans.Rollback();
                        is_HaveError = true;
                        row[ds.Tables["Table1"].Columns.Count - 1] = "Үнэ буруу байна!";
                        continue;
                    }
                }

                command.Parameters.Clear();
                // The one @price value fills both cost_price and unit_price.
                command.CommandText = "INSERT INTO POS_STD_HEADER (product_id, barcode, quantity, cost_price, unit_price, batch_no, exp_date ,addDate, adduserid, posID) VALUES (@product_id, @barcode, @qty, @price, @price, @Sirial, @ExpDate, @STDate, @UserID, @PosID)";
                command.Parameters.Add("@product_id", SqlDbType.NVarChar, 200).Value = prod_id;
                if (row[1].ToString().Trim().Length > 0) {
                   command.Parameters.Add("@barcode", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(row[1].ToString().Trim());
                } else {
                    command.Parameters.Add("@barcode", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                }
                // The quantity cell is passed as read from the sheet; it passed the isFloat check
                // above.
                command.Parameters.Add("@qty", SqlDbType.Decimal).Value = row[2];
                command.Parameters.Add("@price", SqlDbType.Decimal).Value = cost_price;
                if (full_id != string.Empty) {
                    command.Parameters.Add("@PosID", SqlDbType.NVarChar, 200).Value = full_id;
                } else {
                    command.Parameters.Add("@PosID", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                }
                command.Parameters.Add("@STDate", SqlDbType.DateTime).Value = systemdate;
                command.Parameters.Add("@UserID", SqlDbType.Int).Value = FormPlugin.UserID;
                // Cells found in FormPlugin.NULL, or blank, are stored as NULL for both the serial
                // number and the expiry date.
                if (!FormPlugin.NULL.Contains(row[4]) && row[4].ToString().Trim().Length > 0) {
                    command.Parameters.Add("@Sirial", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(row[4].ToString().Trim());
                } else {
                    command.Parameters.Add("@Sirial", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                }
                if (!FormPlugin.NULL.Contains(row[5]) && row[5].ToString().Trim().Length > 0) {
                    command.Parameters.Add("@ExpDate", SqlDbType.DateTime).Value = row[5];
                } else {
                    command.Parameters.Add("@ExpDate", SqlDbType.DateTime).Value = DBNull.Value;
                }
                command.Parameters.Add("@mydevice", SqlDbType.NVarChar, 500).Value = "[PC:" + SystemInformation.ComputerName + " MAC:" + FormPlugin.local_macAddress +"]";
                try {
                    // Unlike a rejected row, a failed header insert rolls back this row and ends
                    // the whole run. Earlier committed rows remain.
                    command.ExecuteNonQuery();
                } catch (SqlException ex) {
                    trans.Rollback();
                    SetOrShowErrMsg("POS_STD дата оруулахад алдаа гарлаа! POSID = "+prod_id+" BARCODE = "+row[1].ToString().Trim()+" Тайлбар : " + ex.Message);
                    return;
                }
                // The commit is per row, so each saved row stays saved whatever happens to later
                // rows.
                trans.Commit();

                IsDBChanged = true;

                command.Parameters.Clear();
                command.Dispose();

                if (closewithcancel) {
                    return;
                }
            }
        }

        /// <summary>
        /// Exceptions that Save does not catch reach RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            Save();
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Cleared first so that a later save is not stopped by a close request from this run.
            closewithcancel = false;  
            btnChoseFile.Enabled = true;
            btnView.Enabled = true;
            btnSave.Enabled = true;
            gridControl1.Enabled = true;

            // A failure that Save does not catch ends the run: the row's open transaction is
            // rolled back and the failure is written to that row.
            if (e.Error != null) {
                if (trans != null && trans.Connection != null) trans.Rollback();
                is_HaveError = true;
                row[ds.Tables["Table1"].Columns.Count - 1] = e.Error.Message;
            }

            // Data written with rejections leaves the form open and shows only the rejected rows.
            // Data written cleanly sets OK. If nothing was written, a pending close is answered
            // with Cancel; otherwise any rejections are shown.
            if (IsDBChanged) {
                if (is_HaveError) {
                    FormPlugin.SetOrShowErrMsg("Массив толгойд хаалт хийж OK, буруу мөрүүдэд Алдаа хэсэгт алдаа бичигдлээ!");
                    // Filters the grid to rows whose error column has text and moves focus to that
                    // last column.
                    gridView1.ActiveFilterString = "[Алдаа] <> ''";
                    gridView1.FocusedColumn = gridView1.Columns[gridView1.Columns.Count - 1];
                    progressBar.Value = 0;
                } else {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            } else {
                if (is_Closing) {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }
                if (is_HaveError) {
                    FormPlugin.SetOrShowErrMsg("Бичгээ шалгана уу!");
                    gridView1.ActiveFilterString = "[Алдаа] <> ''";
                    gridView1.FocusedColumn = gridView1.Columns[gridView1.Columns.Count - 1];
                    progressBar.Value = 0;
                }
            }
        }

        private void btnTemplate_Click(object sender, EventArgs e) {
            // Opens Template.xls from the application folder with its associated program; if the
            // file is absent, a message is shown instead.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\Template.xls")) {
                Process.Start(new ProcessStartInfo() { FileName = Application.StartupPath + "\\Template.xls" });
                return;
            }
            SetOrShowErrMsg("Файл олдсонгүй.");
        }

        private void btnPrint_Click(object sender, EventArgs e) {
            // Prints the grid's current view, including any error filter, through the inherited
            // ShowPrint.
            ShowPrint(gridControl1, "Формат Excel");
        }

        protected override void Dispose(bool disposing) {
            // Disposes the designer component container when called with disposing true, then the
            // base form.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the click, load, closing and worker handlers.
        /// btnCancel carries DialogResult Cancel and is the form's CancelButton, so Esc and that
        /// button both go through FReadExcel_FormClosing.
        /// </summary>
        private void InitializeComponent() {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnView = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblSheetName = new DevExpress.XtraEditors.LabelControl();
            this.tbSheetName = new DevExpress.XtraEditors.TextEdit();
            this.btnChoseFile = new DevExpress.XtraEditors.SimpleButton();
            this.lblFilePath = new DevExpress.XtraEditors.LabelControl();
            this.tbFilePath = new DevExpress.XtraEditors.TextEdit();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.lblInfo = new DevExpress.XtraEditors.LabelControl();
            this.btnTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSheetName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFilePath.Properties)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();

            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(204, 374);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(375, 10);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 27;

            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(12, 368);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(186, 23);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = StringDecoder.bx(529895820);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);

            this.btnView.Location = new System.Drawing.Point(412, 33);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(118, 23);
            this.btnView.TabIndex = 25;
            this.btnView.Text = StringDecoder.bx(529895874);
            this.btnView.Click += new System.EventHandler(this.btnView_Click);

            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.Location = new System.Drawing.Point(12, 92);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(567, 270);
            this.gridControl1.TabIndex = 24;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });

            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;

            this.lblSheetName.Location = new System.Drawing.Point(38, 37);
            this.lblSheetName.Name = "lblSheetName";
            this.lblSheetName.Size = new System.Drawing.Size(104, 13);
            this.lblSheetName.TabIndex = 23;
            this.lblSheetName.Text = StringDecoder.bx(529895733);

            this.tbSheetName.EditValue = StringDecoder.bx(529895682);
            this.tbSheetName.Location = new System.Drawing.Point(148, 34);
            this.tbSheetName.Name = "tbSheetName";
            this.tbSheetName.Size = new System.Drawing.Size(258, 20);
            this.tbSheetName.TabIndex = 22;

            this.btnChoseFile.Location = new System.Drawing.Point(412, 6);
            this.btnChoseFile.Name = "btnChoseFile";
            this.btnChoseFile.Size = new System.Drawing.Size(118, 23);
            this.btnChoseFile.TabIndex = 21;
            this.btnChoseFile.Text = StringDecoder.bx(529915213);
            this.btnChoseFile.Click += new System.EventHandler(this.btnChoseFile_Click);

            this.lblFilePath.Location = new System.Drawing.Point(81, 11);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(61, 13);
            this.lblFilePath.TabIndex = 20;
            this.lblFilePath.Text = StringDecoder.bx(529895764);

            this.tbFilePath.Location = new System.Drawing.Point(148, 8);
            this.tbFilePath.Name = "tbFilePath";
            this.tbFilePath.Properties.ReadOnly = true;
            this.tbFilePath.Size = new System.Drawing.Size(258, 20);
            this.tbFilePath.TabIndex = 19;

            this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 397);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(591, 35);
            this.panelBottom.TabIndex = 18;

            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(503, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = StringDecoder.bx(529914910);

            this.btnPrint.Location = new System.Drawing.Point(504, 460);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 28;
            this.btnPrint.Text = StringDecoder.bx(529918523);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);

            this.lblInfo.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInfo.Location = new System.Drawing.Point(12, 60);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(394, 26);
            this.lblInfo.TabIndex = 29;
            this.lblInfo.Text = StringDecoder.bx(529897124);

            this.btnTemplate.Location = new System.Drawing.Point(412, 62);
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Size = new System.Drawing.Size(118, 23);
            this.btnTemplate.TabIndex = 30;
            this.btnTemplate.Text = StringDecoder.bx(529897059);
            this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);

            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(591, 432);
            this.Controls.Add(this.btnTemplate);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.lblSheetName);
            this.Controls.Add(this.tbSheetName);
            this.Controls.Add(this.btnChoseFile);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.tbFilePath);
            this.Controls.Add(this.panelBottom);
            this.Name = "FReadExcel";
            this.ShowIcon = false;
            this.Text = StringDecoder.bx(529897405);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FReadExcel_FormClosing);
            this.Load += new System.EventHandler(this.FReadExcel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSheetName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFilePath.Properties)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
