/*
 * Voids a card payment on the payment terminal for the focused order, stores the terminal's reply
 * as a new terminal record and prints a void slip. It also drives the movement form's
 * warehouse-dependent permissions, print commands and resource grid editing. The void runs on a
 * background worker: VoidAndReprintReceipt disables terminalVoidItem and sets isVoidSaved only
 * once the void is stored. OnVoidCompleted then re-enables the item, reloads the terminal list and
 * clears the flag. Most actions need a saved movement, which a non-empty full_id signals.
 * OnShowingEditor_B and OnEditorHidden share the dataView field: the first creates it to filter
 * the resource lookup and the second disposes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

using PluginInterface;
using PluginForms;
using PluginForms.DTBStruct;

using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Pos_Move
{
    public partial class Manage : FormPlugin
    {
        /// <summary>
        /// Runs on a BackgroundWorker (DoWorkEventArgs); OnVoidCompleted re-enables terminalVoidItem
        /// and reloads the list when isVoidSaved was set here.
        /// </summary>
        private void VoidAndReprintReceipt(object sender, DoWorkEventArgs e) {
            // Stays -1 only until the focused row is read. Any failure there (no focused row, a
            // missing column, or a value that does not convert) ends the void silently before the
            // user is asked anything.
            int focused_order_id = -1;
            try {
                focused_order_id = Convert.ToInt32(itemsGridView.GetFocusedDataRow()["forder_id"]);
            } catch {
                return;
            }
            // Only a Yes answer goes on; any other answer leaves everything untouched, and
            // terminalVoidItem is still enabled at this point.
            if (MessageBox.Show("Даруйна уу?", "Татварыг хасах.", MessageBoxButtons.YesNo) != DialogResult.Yes) {
                return;
            }

            // Disabled before the slow steps. Every early return below leaves it disabled, and
            // OnVoidCompleted re-enables it when the worker finishes.
            terminalVoidItem.Enabled = false;
            string epos_id = string.Empty;
            // The focused row's transaction code is what the terminal is asked to void, while
            // epos_id identifies the terminal record found through the current movement's full_id.
            string trans_id = itemsGridView.GetFocusedDataRow()["ftrans_code"].ToString();

            SqlCommand sql_getepos = new SqlCommand("SELECT epos_id FROM m_move_pump_epos WHERE full_id = @full_id", Conn);
            sql_getepos.Parameters.Add("@full_id", SqlDbType.NVarChar, 50).Value = full_id;
            try {
                // ExecuteScalar returns null when no row matches, which leaves epos_id empty.
                epos_id = Convert.ToString(sql_getepos.ExecuteScalar());
            } catch (SqlException ex) {
                // A SqlException on a closed connection is handled as a dropped connection: up to
                // three reopen attempts, then exactly one retry of the lookup. If the connection
                // is still open, the error is reported as it is.
                if (Conn.State != ConnectionState.Open) {
                    for (int i = 0; i < 3; i++) {
                        // Open failures are swallowed because the state check after each attempt
                        // decides whether to stop.
                        try { Conn.Open(); } catch { }
                        if (Conn.State == ConnectionState.Open) { break; }
                    }
                    if (Conn.State != ConnectionState.Open) {
                        FormPlugin.SetOrShowErrMsg("Барилгын систем холбогдсонгүй, Та дахин оролдоно уу.");
                        return;
                    }
                    try { epos_id = Convert.ToString(sql_getepos.ExecuteScalar()); } catch (SqlException ex1) {
                        FormPlugin.SetOrShowErrMsg("Өгөгдлийн санд холбогдоход алдаа гарлаа: " + ex1.Message);
                        return;
                    }
                } else {
                    FormPlugin.SetOrShowErrMsg("Өгөгдлийн санд холбогдоход алдаа гарлаа: " + ex.Message);
                    return;
                }
            }
            // An empty epos_id means no card transaction is recorded for the movement, so there is
            // nothing to void.
            if (epos_id == string.Empty) {
                FormPlugin.SetOrShowErrMsg("Хөдөлгөөнд картын гүйлгээ олдсонгүй.");
                return;
            }
            // When status is false, the call itself failed and the details sit in
            // response.Exception. When status is true, any code other than "00" means the terminal
            // answered but did not approve. Only "00" goes on to storing the result.
            DTBSaleResp resp = DTBConnClient.DTBvoidTransaction(epos_id, trans_id);
            if (resp.status) {
                if (resp.response.response_code != "00") {
                    // On a declined or failed void the sale stands, so its terminal record is kept.
                    FormPlugin.SetOrShowErrMsg("Татварыг дарагдсангүй: " + resp.response.response_code + ":" + resp.response.response_msg);
                    return;
                }
            } else {
                FormPlugin.SetOrShowErrMsg("Татварыг дарагдсангүй: " + resp.response.Exception.ErrorCode + ":" + resp.response.Exception.ErrorMessage);
                return;
            }

            // The void is stored as a new terminal record through the insert procedure, linked to
            // the focused order and the movement. Every optional parameter starts as DBNull and is
            // filled below only from terminal fields that carry a value.
            SqlCommand sql = new SqlCommand(string.Empty, Conn);
            sql.CommandText = "pr_m_move_pump_epos_Insert";
            sql.CommandType = CommandType.StoredProcedure;
            sql.Parameters.Add("@epos_id", SqlDbType.Int).Value = epos_id;
            sql.Parameters.Add("@forder_id", SqlDbType.Int).Value = focused_order_id;
            sql.Parameters.Add("@urlshlah_dugaar", SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@ddtd", SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@lottery", SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@tin", SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@org_reg_no", SqlDbType.VarChar, 50).Value = DBNull.Value;
            // The name comes from StringDecoder, and the merchant_id assignment below looks the
            // parameter up with the same call, so both calls must stay identical.
            sql.Parameters.Add(StringDecoder.bx(529886366), SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@org_name", SqlDbType.NVarChar, 200).Value = DBNull.Value;
            sql.Parameters.Add("@customer_tin", SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@customer_name", SqlDbType.VarChar, 200).Value = DBNull.Value;
            sql.Parameters.Add("@is_org", SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@original_id", SqlDbType.VarChar, 200).Value = DBNull.Value;
            sql.Parameters.Add("@allorun_dugaar", SqlDbType.VarChar, 200).Value = DBNull.Value;
            sql.Parameters.Add("@easy_receipt_id", SqlDbType.VarChar, 50).Value = DBNull.Value;
            sql.Parameters.Add("@full_id", SqlDbType.VarChar, 20).Value = full_id;
            sql.Parameters.Add("@taxpayer_office", SqlDbType.VarChar, 50).Value = "НӨАТГ";
            // The stored amount is the one the terminal returned for the void, not a value taken
            // from the order row.
            sql.Parameters.Add("@add_amount", SqlDbType.Decimal).Value = resp.response.amount;

            // Each block below copies one terminal response field into the parameter named there;
            // a field whose value is in FormPlugin.NULL keeps the DBNull set above. The pairing
            // exists only in these lines, so renaming either side means keeping the pairs aligned.
            if (!FormPlugin.NULL.Contains(resp.response.trace_no)) {
                sql.Parameters["@urlshlah_dugaar"].Value = resp.response.trace_no;
            }
            // Always set, so the stored row carries epos_id both here and in @epos_id.
            sql.Parameters.Add("@EbarimtEposId", SqlDbType.VarChar, 50).Value = epos_id;
            if (!FormPlugin.NULL.Contains(resp.response.rrn)) {
                sql.Parameters["@ddtd"].Value = resp.response.rrn;
            }
            if (!FormPlugin.NULL.Contains(resp.response.auth_code)) {
                sql.Parameters["@lottery"].Value = resp.response.auth_code;
            }
            if (!FormPlugin.NULL.Contains(resp.response.entry_mode)) {
                sql.Parameters["@tin"].Value = resp.response.entry_mode;
            }
            if (!FormPlugin.NULL.Contains(resp.response.terminal_id)) {
                sql.Parameters["@org_reg_no"].Value = resp.response.terminal_id;
            }
            if (!FormPlugin.NULL.Contains(resp.response.merchant_id)) {
                sql.Parameters[StringDecoder.bx(529886366)].Value = resp.response.merchant_id;
            }
            if (!FormPlugin.NULL.Contains(resp.response.merchant_name)) {
                sql.Parameters["@org_name"].Value = resp.response.merchant_name;
            }
            if (!FormPlugin.NULL.Contains(resp.response.pan)) {
                sql.Parameters["@customer_tin"].Value = resp.response.pan;
            }
            if (!FormPlugin.NULL.Contains(resp.response.card_holder_name)) {
                sql.Parameters["@customer_name"].Value = resp.response.card_holder_name;
            }
            if (!FormPlugin.NULL.Contains(resp.response.batch_no)) {
                sql.Parameters["@is_org"].Value = resp.response.batch_no;
            }
            if (!FormPlugin.NULL.Contains(resp.response.aid)) {
                sql.Parameters["@original_id"].Value = resp.response.aid;
            }
            if (!FormPlugin.NULL.Contains(resp.response.app_name)) {
                sql.Parameters["@allorun_dugaar"].Value = resp.response.app_name;
            }
            if (!FormPlugin.NULL.Contains(resp.response.tc)) {
                sql.Parameters["@easy_receipt_id"].Value = resp.response.tc;
            }
            try {
                sql.ExecuteNonQuery();
            } catch (SqlException ex) {
                // This is the same reconnect-and-retry-once pattern as the lookup. If the insert
                // still fails, rows in m_move_pump_epos with this epos_id are deleted, any delete
                // error is swallowed, and the error is shown. The terminal void has already gone
                // through by then and is not reversed here.
                if (Conn.State != ConnectionState.Open) {
                    for (int i = 0; i < 3; i++) {
                        try { Conn.Open(); } catch { }
                        if (Conn.State == ConnectionState.Open) { break; }
                    }
                    if (Conn.State != ConnectionState.Open) {
                        FormPlugin.SetOrShowErrMsg("Өгөгдлийн санд холбогдсонгүй дахин оролдоно уу.");
                        return;
                    }
                    try {
                        sql.ExecuteNonQuery();
                    } catch (SqlException ex1) {
                        SqlCommand sql_del = new SqlCommand("DELETE FROM m_move_pump_epos WHERE epos_id = @epos_id", Conn);
                        sql_del.Parameters.AddWithValue("@epos_id", epos_id);
                        try { sql_del.ExecuteNonQuery(); } catch { }
                        FormPlugin.SetOrShowErrMsg("Өгөгдлийг оруулахад алдаа гарлаа (Татварын хасалт хийгдсэн): " + ex1.Message);
                        return;
                    }
                } else {
                    SqlCommand sql_del = new SqlCommand("DELETE FROM m_move_pump_epos WHERE epos_id = @epos_id", Conn);
                    sql_del.Parameters.AddWithValue("@epos_id", epos_id);
                    try { sql_del.ExecuteNonQuery(); } catch { }
                    FormPlugin.SetOrShowErrMsg("Өгөгдлийг оруулахад алдаа гарлаа (Татварын хасалт хийгдсэн): " + ex.Message);
                    return;
                }
            }
            sql.Dispose();

            // Both flags are set only after the insert succeeded; isVoidSaved is what makes
            // OnVoidCompleted reload the terminal list.
            IsDBChanged = true;
            isVoidSaved = true;

            // Paper width selects the slip layout: 56 and 76 each have their own report. Any other
            // width prints nothing, but the void stays stored.
            if (FormPlugin.DefaultSettings.PrinterPaperWidth == 56) {
                repBankTalon56Void rpt56 = new repBankTalon56Void();
                rpt56.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                rpt56.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                // The report is loaded by the terminal record's id, so epos_id must be numeric
                // here.
                rpt56.epos_id = Convert.ToInt32(epos_id);
                try {
                    string printer_name = FormPlugin.DefaultSettings.printer_name;
                    // With no configured printer, the loop walks the installed printers and stops
                    // at the default one. If none is marked default, the last installed printer is
                    // used; with none installed, the name stays empty and nothing prints.
                    if (printer_name == string.Empty) {
                        PrinterSettings settings = new PrinterSettings();
                        foreach (string installed in PrinterSettings.InstalledPrinters) {
                            settings.PrinterName = installed;
                            printer_name = installed;
                            if (settings.IsDefaultPrinter) {
                                break;
                            }
                        }
                    }
                    if (printer_name != null && printer_name != string.Empty) {
                        rpt56.Print(printer_name);
                    }
                } catch {
                    // A print failure on the 56 layout only ends the method; the void is already
                    // stored and flagged for reload.
                    return;
                }
            }
            if (FormPlugin.DefaultSettings.PrinterPaperWidth == 76) {
                repBankTalon75Void rpt75 = new repBankTalon75Void();
                rpt75.Margins.Left = FormPlugin.DefaultSettings.BarimtMarginLeft;
                rpt75.Margins.Right = FormPlugin.DefaultSettings.BarimtMarginRight;
                rpt75.epos_id = Convert.ToInt32(epos_id);
                // Printer selection works as in the 56 layout, but here a print failure is
                // swallowed without ending anything else.
                try {
                    string printer_name = FormPlugin.DefaultSettings.printer_name;
                    if (printer_name == string.Empty) {
                        PrinterSettings settings = new PrinterSettings();
                        foreach (string installed in PrinterSettings.InstalledPrinters) {
                            settings.PrinterName = installed;
                            printer_name = installed;
                            if (settings.IsDefaultPrinter) {
                                break;
                            }
                        }
                    }
                    if (printer_name != null && printer_name != string.Empty) {
                        rpt75.Print(printer_name);
                    }
                } catch {
                }
            }
        }

        /// <summary>
        /// Runs when the worker finishes, whichever path VoidAndReprintReceipt took, so the void
        /// item is re-enabled here after every run.
        /// </summary>
        private void OnVoidCompleted(object sender, RunWorkerCompletedEventArgs e) {
            terminalVoidItem.Enabled = true;
            if (isVoidSaved) {
                LoadEPos();
            }
            // Cleared after each run so a later void that stops early does not trigger a reload.
            isVoidSaved = false;
        }

        private void OnPrintSlipClick(object sender, System.EventArgs e) {
            PrintReceipt(null, null);
        }

        private void OnWarehouseChanged(object sender, System.EventArgs e) {
            // Each permission flag is overwritten only when the selected warehouse row has a
            // non-null value in its column; otherwise the flag keeps the value from an earlier
            // selection.
            if (!FormPlugin.NULL.Contains(bteFromWH._GetColumnValue("bIsInsertRow"))) {
                canEditItems = Convert.ToBoolean(bteFromWH._GetColumnValue("bIsInsertRow"));
            }
            if (!FormPlugin.NULL.Contains(bteFromWH._GetColumnValue("bIsEditRow"))) {
                canConfirm = Convert.ToBoolean(bteFromWH._GetColumnValue("bIsEditRow"));
            }
            if (!FormPlugin.NULL.Contains(bteFromWH._GetColumnValue("bIsDeleteRow"))) {
                fillsRegNoFromPartner = Convert.ToBoolean(bteFromWH._GetColumnValue("bIsDeleteRow"));
            }
            if (!FormPlugin.NULL.Contains(bteFromWH._GetColumnValue("bIsUseDepartment"))) {
                isContactPersonVisible = Convert.ToBoolean(bteFromWH._GetColumnValue("bIsUseDepartment"));
            }

            // With no receipt number yet, the editing commands follow the warehouse permissions;
            // once a receipt number exists, every command in the else branch is enabled.
            if (FormPlugin.NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.EditValue.ToString().Trim().Length == 0) {
                bool set = false;
                if (!FormPlugin.NULL.Contains(bteFromWH._GetColumnValue("isOnlyUseProject"))) {
                    set = Convert.ToBoolean(bteFromWH._GetColumnValue("isOnlyUseProject"));
                }

                // createReceiptButton is only touched when the warehouse has isOnlyUseProject set;
                // otherwise it keeps its current state.
                if (set) {
                    createReceiptButton.Enabled = isEditable & canEditItems;
                }
                linkReceiptLineItem.Enabled = isEditable & canEditItems;
                importBatchItem.Enabled = isEditable & canEditItems;
                addLineItem.Enabled = isEditable & canEditItems;
                contextMenuView.Enabled = true;
                contextMenuEdit.Enabled = isEditable & canEditItems;
                confirmButton.Enabled = isBatlah & canConfirm;

                // For an unsaved movement, is_only_can_insert widens every command. Because &
                // binds tighter than ||, each line reads (isEditable & canEditItems) ||
                // is_only_can_insert, so isEditable false with is_only_can_insert true still
                // enables the command.
                if (full_id == string.Empty) {
                    if (set) {
                        createReceiptButton.Enabled = isEditable & canEditItems || is_only_can_insert;
                    }
                    linkReceiptLineItem.Enabled = isEditable & canEditItems || is_only_can_insert;
                    importBatchItem.Enabled = isEditable & canEditItems || is_only_can_insert;
                    addLineItem.Enabled = isEditable & canEditItems || is_only_can_insert;
                    contextMenuView.Enabled = true;
                    contextMenuEdit.Enabled = isEditable & canEditItems || is_only_can_insert;
                    confirmButton.Enabled = isBatlah & canConfirm || is_only_can_insert;
                }
            }
            else {
                createReceiptButton.Enabled = true;
                linkReceiptLineItem.Enabled = true;
                importBatchItem.Enabled = true;
                addLineItem.Enabled = true;
                contextMenuView.Enabled = true;
                contextMenuEdit.Enabled = true;
                confirmButton.Enabled = true;
            }

            if (isContactPersonVisible) {
                contactPersonLabel.Visible = true;
                contactPersonLookUp.Visible = true;
            }
            else {
                contactPersonLabel.Visible = false;
                contactPersonLookUp.Visible = false;
            }

            // Card payment is reset to editable and the split controls are hidden before the
            // numbers load, so a warehouse with a single number leaves them in that state.
            cardPayment.Properties.ReadOnly = false;
            shareSummaryLabel.Visible = splitPaymentButton.Visible = false;

            // Parameters are queued on DBRes and consumed by the Fill call below; an unsaved
            // movement sends DBNull for full_id.
            PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("m_module_id", SqlDbType.Int)).Value = bteFromWH._choosed_id;
            if (full_id != string.Empty) {
                FormPlugin.DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            } else {
                FormPlugin.DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = DBNull.Value;
            }
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, "pr_COMPANY_Select_ListNumbers", lineTableName);
            // More than one number row means the payment is shared between numbers: card payment
            // becomes read-only and the split controls appear.
            if (dataSet.Tables[lineTableName].Rows.Count > 1) {
                cardPayment.Properties.ReadOnly = true;
                shareSummaryLabel.Visible = splitPaymentButton.Visible = true;

                string shareText = string.Empty;
                DataRow[] nonDefaultRows = dataSet.Tables[lineTableName].Select("is_default = 0");
                foreach (DataRow row in nonDefaultRows) {
                    // Each non-default row adds a leading " - " before its trimmed number and its
                    // name. With two rows the text therefore starts with " - ", which Substring(3)
                    // removes, leaving the two entries joined by " - ".
                    shareText += " - " + row["number_config"].ToString().Trim() + StringDecoder.bx(529883914) + string.Format("{0}", row["name_config"]);
                }
                if (shareText != string.Empty) {
                    shareText = shareText.Substring(3);
                }
                shareSummaryLabel.Text = shareText;
            }
            if (FormPlugin.DefaultSettings.is_OF_DB) {
                CashLookup._moduleName = "m_module_organization";
                // The trailing " --" comments out the rest of the SQL text; BankLookup appends
                // full_id and a filter after it, which are ignored by the server.
                CashLookup._sSQL = "pr_COMPANY_Select_DepartmentName_Lookup " + bteFromWH._choosed_id.ToString() + " --";
                CashLookup._sViewValue = "number_config";
                // Removing the handler before adding it keeps repeated warehouse changes from
                // stacking ClearTopMost subscriptions on the lookup.
                CashLookup._topmost -= new _btnEdit.topmost(ClearTopMost);
                CashLookup._topmost += new _btnEdit.topmost(ClearTopMost);
                // The cash lookup preselects the first row marked is_default = 1; with no such
                // row, its choice is left as it was.
                DataRow[] row3s = CashLookup.ds.Tables[0].Select("is_default = 1");
                if (row3s.Length > 0) {
                    CashLookup._choosed_id = Convert.ToInt32(row3s[0]["forder_id"]);
                }
                BankLookup._moduleName = "m_module_organization";
                BankLookup._sSQL = "pr_COMPANY_Select_DepartmentName_Lookup " + bteFromWH._choosed_id.ToString() + " --" + full_id + "--Reg=0";
                BankLookup._sViewValue = "number_config";
                BankLookup._topmost -= new _btnEdit.topmost(ClearTopMost);
                BankLookup._topmost += new _btnEdit.topmost(ClearTopMost);
                // The bank lookup changes its choice only when a default row exists. It then
                // prefers the first non-default row and falls back to the default one.
                DataRow[] row4s = BankLookup.ds.Tables[0].Select("is_default = 1");
                if (row4s.Length > 0) {
                    DataRow[] row01 = BankLookup.ds.Tables[0].Select("is_default = 0");
                    if (row01.Length > 0) {
                        BankLookup._choosed_id = Convert.ToInt32(row01[0]["forder_id"]);
                    }
                    else {
                        BankLookup._choosed_id = Convert.ToInt32(row4s[0]["forder_id"]);
                    }
                }
                CreditLookup._moduleName = "m_module_organization";
                CreditLookup._sSQL = "pr_COMPANY_Select_DepartmentName_Lookup " + bteFromWH._choosed_id.ToString() + " --";
                CreditLookup._sViewValue = "number_config";
                CreditLookup._topmost -= new _btnEdit.topmost(ClearTopMost);
                CreditLookup._topmost += new _btnEdit.topmost(ClearTopMost);
                // The credit lookup picks its default row the same way as the cash lookup.
                DataRow[] row5s = CreditLookup.ds.Tables[0].Select("is_default = 1");
                if (row5s.Length > 0) {
                    CreditLookup._choosed_id = Convert.ToInt32(row5s[0]["forder_id"]);
                }
            }
        }

        private void OnShowBarimtClick(object sender, ItemClickEventArgs e) {
            // The receipt view opens only for a saved movement, and in update mode when a
            // registration number has been typed.
            if (full_id != string.Empty) {
                bool is_update = false;
                if (regNumberEdit.Text.Trim() != string.Empty) {
                    is_update = true;
                }
                SharedActions.ShowPosMoveBarimt(full_id, is_update, false, -1);
            }
            else {
                FormPlugin.SetOrShowErrMsg("Та эхлээд хөдөлгөөнийг хадгална уу");
            }
        }

        private void OnChoosePaperSizeClick(object sender, ItemClickEventArgs e) {
            if (full_id == string.Empty) {
                FormPlugin.SetOrShowErrMsg("Та эхлээд хөдөлгөөнийг хадгална уу");
                return;
            }
            // The dialog supplies the receipt variant and the paper size; the form is disposed
            // whatever the answer.
            FChoosePrintPaperSize frm = new FChoosePrintPaperSize();
            if (frm.ShowDialog() == DialogResult.OK) {
                bool is_update = false;
                if (regNumberEdit.Text.Trim() != string.Empty) {
                    is_update = true;
                }
                SharedActions.ShowPosMoveBarimt(full_id, is_update, frm.rbIsEngiin.Checked, frm.paper_size);
            }
            frm.Dispose();
        }

        private void OnPrintA5Click(object sender, ItemClickEventArgs e) {
            if (full_id == string.Empty) {
                FormPlugin.SetOrShowErrMsg("Та эхлээд хөдөлгөөнийг хадгална уу");
                return;
            }

            // The A5 invoice, like the small one below, is loaded by full_id and so needs a saved
            // movement.
            repNehemjlehA5 rpt = new repNehemjlehA5();
            rpt.full_id = full_id;

            FormPlugin.ShowPrint(rpt);
        }

        private void OnPrintSmallClick(object sender, ItemClickEventArgs e) {
            if (full_id == string.Empty) {
                FormPlugin.SetOrShowErrMsg("Та эхлээд хөдөлгөөнийг хадгална уу");
                return;
            }

            repNehemjlehSmall rpt = new repNehemjlehSmall();
            rpt.full_id = full_id;
            FormPlugin.ShowPrint(rpt);
        }

        protected bool ProcessCmdKey_B(ref Message msg, Keys keyData) {
            // F11 opens the receipt view directly, never in update mode and with its third flag
            // set, while F12 behaves like the receipt button.
            if (keyData == Keys.F11) {
                if (full_id != string.Empty) {
                    SharedActions.ShowPosMoveBarimt(full_id, false, true, -1);
                } else {
                    FormPlugin.SetOrShowErrMsg("Та эхлээд хөдөлгөөнийг хадгална уу");
                }
            }
            if (keyData == Keys.F12) {
                OnShowBarimtClick(null, null);
            }
            // Both keys still fall through to the base handling, and its result is what the caller
            // gets.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void OnNdJorCellValueChanged(object sender, CellValueChangedEventArgs e) {
            // Only a change of ResourceId recalculates the row; edits to other columns pass
            // through untouched.
            if (e.Column.FieldName == "ResourceId") {
                DataRow drU;

                int _ResourceId = -1;
                if (FormPlugin.NULL.Contains(gvNDJor.GetFocusedDataRow()["ResourceId"])) {
                    return;
                } else {
                    _ResourceId = Convert.ToInt32(gvNDJor.GetFocusedDataRow()["ResourceId"]);
                }

                // dr[0] below needs at least one detail row with this ResourceId. The unit prices
                // come from that first match, and a null price counts as zero.
                DataRow[] dr = dataSet.Tables[detailTableName].Select("ResourceId = " + _ResourceId.ToString());
                decimal cur_measure_result = 0;
                decimal cur_price_in = 0;
                decimal cur_price_out = 0;
                if (!FormPlugin.NULL.Contains(gvNDJor.GetFocusedDataRow()["amount_from"])) {
                    cur_measure_result = Convert.ToDecimal(gvNDJor.GetFocusedDataRow()["amount_from"]);
                }

                if (!FormPlugin.NULL.Contains(dr[0]["price_in"])) {
                    cur_price_in = Convert.ToDecimal(dr[0]["price_in"]);
                }
                if (!FormPlugin.NULL.Contains(dr[0]["price_out"])) {
                    cur_price_out = Convert.ToDecimal(dr[0]["price_out"]);
                }
                // The grid's row handle is mapped to the data source index because sorting or
                // filtering can make the two differ; the table row is then updated directly.
                int _focusedrowhandle = gvNDJor.GetDataSourceRowIndex(gvNDJor.FocusedRowHandle);
                drU = dataSet.Tables[ndJorTableName].Rows[_focusedrowhandle];

                // Totals scale the unit prices by amount_from. With price_in 1200, price_out 1000
                // and amount_from 3, this gives price_in 3600, price_out 3000 and AmountProfit
                // 600, while the debit and credit columns keep 1200 and 1000.
                drU["price_in"] = cur_price_in * cur_measure_result;
                drU["price_out"] = cur_price_out * cur_measure_result;
                drU["AmountProfit"] = (cur_price_in - cur_price_out) * cur_measure_result;
                drU["amount_debit"] = cur_price_in;
                drU["amount_credit"] = cur_price_out;

                SqlCommand sql = new SqlCommand(string.Empty, Conn);
                sql.CommandText = "pr_m_move_invoice_update_Row_Update";
                sql.CommandType = CommandType.StoredProcedure;
                sql.Parameters.Clear();
                // The procedure is keyed by the row's forder_id and the resource id, and it
                // receives only the unit prices.
                sql.Parameters.Add("@epos_id", SqlDbType.Int).Value = drU["forder_id"];
                sql.Parameters.Add("@row_id", SqlDbType.Int).Value = _ResourceId;
                sql.Parameters.Add("@amount_debit", SqlDbType.Decimal).Value = drU["amount_debit"];
                sql.Parameters.Add("@amount_credit", SqlDbType.Decimal).Value = drU["amount_credit"];
                try {
                    sql.ExecuteNonQuery();
                } catch (SqlException ex) {
                    if (clearFullIdOnError) {
                        full_id = string.Empty;
                    }
                    FormPlugin.SetOrShowErrMsg("ЛОГ-2 алдаа гарлаа : " + ex.Message);
                    return;
                }
                IsDBChanged = true;
                sql.Dispose();
                gvNDJor.UpdateSummary();
            }
        }

        private void OnShowingEditor_B(object sender, System.EventArgs e) {
            GridView view = sender as GridView;
            // Rows whose BalanceTypeId is 1 cannot be edited: the editor is closed as soon as it
            // opens.
            if (!FormPlugin.NULL.Contains(gvNDJor.GetRowCellValue(view.FocusedRowHandle, "BalanceTypeId")) && Convert.ToInt32(gvNDJor.GetRowCellValue(view.FocusedRowHandle, "BalanceTypeId")) == 1) {
                view.CloseEditor();
            } else if (view.FocusedColumn.FieldName == "ResourceId") {
                DevExpress.XtraEditors.LookUpEdit lkType = (DevExpress.XtraEditors.LookUpEdit)view.ActiveEditor;
                DataTable dtType = lkType.Properties.DataSource as DataTable;
                // The lookup's list is replaced by a filtered view kept in dataView, which
                // OnEditorHidden disposes when the editor closes.
                dataView = new DataView(dtType);
                string _Resource = view.GetFocusedDataRow()["Resource"].ToString();
                int _ResourceId = Convert.ToInt32(view.GetFocusedDataRow()["ResourceId"]);
                DataRow[] drID = dataSet.Tables[detailTableName].Select("ResourceId = " + _ResourceId.ToString());
                // The defaults 5 and -1 apply when the detail row is missing or its value is null,
                // and they then go into the filter unchanged.
                int _balance_id = 5;
                if (drID.Length > 0 && !FormPlugin.NULL.Contains(drID[0]["BalanceTypeId"])) {
                    _balance_id = Convert.ToInt32(drID[0]["BalanceTypeId"]);
                }
                int _balance_fly_id = -1;
                if (drID.Length > 0 && !FormPlugin.NULL.Contains(drID[0]["BalanceFlyId"])) {
                    _balance_fly_id = Convert.ToInt32(drID[0]["BalanceFlyId"]);
                }
                // Keeps resources whose name starts with the current text and that share the
                // balance type and fly id. Single quotes are doubled for the filter syntax, so the
                // text AB'C becomes 'AB''C*'.
                dataView.RowFilter = "Resource LIKE '" + _Resource.Replace("'", "''") + "*' AND BalanceTypeId = " + _balance_id.ToString() + " AND BalanceFlyId = " + _balance_fly_id.ToString();
                lkType.Properties.DataSource = dataView;
            }
        }

        private void OnEditorHidden(object sender, System.EventArgs e) {
            // Only a view created by OnShowingEditor_B is disposed, and the field is cleared so a
            // second hide does nothing; the summary is then refreshed so totals reflect the edit.
            if (dataView != null) {
                dataView.Dispose();
                dataView = null;
            }
            gvNDJor.UpdateSummary();
        }
    }
}
