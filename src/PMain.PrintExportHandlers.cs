/*
 * Event handlers of the PMain plugin form that print, export and open follow-up dialogs from its
 * grids. Most handlers read a key from the focused row of TenthBandedView. They then pass it to a
 * report for ShowPrint, fill a named table of the shared dataSet through DBRes before choosing a
 * report, or open a dialog that receives the shared Conn. After a dialog reports a database
 * change, the grids are refreshed through ReloadMainGrid, LoadDetailGrid and UpdateButtonStates in
 * that order. List handlers pair a loader with a binder through ShowLoading or send a grid control
 * to ToExcel, and the VAT and EMD exports save text returned by the EBarimt_Staffs or EMD_Staffs
 * actions as a JSON file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using PluginInterface;
using EBarimt_Staffs;
using EMD_Staffs;
using Newtonsoft.Json;
using DevExpress.XtraBars;

namespace Pos_Move
{
    public partial class PMain : FormPlugin
    {
        /// <summary>
        /// Prints one bank talon report for each row that the key's query returns, and the report
        /// layout follows the configured paper width.
        /// </summary>
        private void PrintBankTalon_B(object sender, EventArgs e) {
            string full_id = string.Empty;
            // Any exception while reading the focused row's key ends the handler without a
            // message, for example when no row can be read.
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // The key parameter is added before Fill so that it is in place when Fill runs the
            // query named by the second argument. The rows go into the dataSet table named by the
            // third argument.
            DBRes.AddParam(new SqlParameter(StringDecoder.bx(529911184), SqlDbType.NVarChar)).Value = full_id;
            DBRes.Fill(dataSet, StringDecoder.bx(529856124), StringDecoder.bx(529856264));
            // With no rows nothing prints. With three rows and width 76, three repBankTalon75
            // reports are shown, each with that row's integer id and the Barimt margins.
            foreach (DataRow row in dataSet.Tables[StringDecoder.bx(529856264)].Rows) {
                // Only widths 76 and 56 lead to a report, so any other width prints nothing even
                // when rows exist.
                if (DefaultSettings.PrinterPaperWidth == 76) {
                    ShowPrint(new PluginForms.repBankTalon75 {
                        Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight },
                        epos_id = Convert.ToInt32(row[StringDecoder.bx(529915154)])
                    });
                }
                if (DefaultSettings.PrinterPaperWidth == 56) {
                    ShowPrint(new PluginForms.repBankTalon56 {
                        Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight },
                        epos_id = Convert.ToInt32(row[StringDecoder.bx(529915154)])
                    });
                }
            }
        }

        private void PrintPosMoveBarimt(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // The paper size dialog comes first. Cancelling it skips printing, and the dialog is
            // disposed whichever button closed it.
            PluginForms.FChoosePrintPaperSize dlg = new PluginForms.FChoosePrintPaperSize();
            if (dlg.ShowDialog() == DialogResult.OK) {
                DataRow row = TenthBandedView.GetFocusedDataRow();
                bool hasValue = false;
                // hasValue is true only when the column value is not in NULL and is not blank
                // after trimming. A value of "  " therefore gives false.
                if (!NULL.Contains(row[StringDecoder.bx(529899728)]) && row[StringDecoder.bx(529899728)].ToString().Trim() != string.Empty) {
                    hasValue = true;
                }
                // Passes the key, the flag, the dialog's rbIsEngiin check state and its chosen
                // paper_size.
                PluginForms.SharedActions.ShowPosMoveBarimt(full_id, hasValue, dlg.rbIsEngiin.Checked, dlg.paper_size);
            }
            dlg.Dispose();
        }

        private void ShowZeelTuluh(object sender, EventArgs e) {
            // A negative handle means no data row is focused, so the handler returns before it
            // indexes a row.
            if (TenthBandedView.FocusedRowHandle < 0) {
                return;
            }
            DataRow row = TenthBandedView.GetFocusedDataRow();

            // The dialog gets the connection, the key, a second text column, the row's date and
            // the form's edit right, all before it is shown.
            FZeelTuluh dlg = new FZeelTuluh();
            dlg.Conn = Conn;
            dlg.full_id = row[StringDecoder.bx(529909805)].ToString();
            dlg.dugaar = row[StringDecoder.bx(529909771)].ToString();
            dlg.guilgee_date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]);
            dlg.isEditable = isEditable;
            // This dialog refreshes only on OK, whereas ShowZeelTulultuud refreshes whenever the
            // dialog changed the database, whatever result it returns.
            if (dlg.ShowDialog() == DialogResult.OK) {
                // The refresh runs in this order: the main grid first, then the detail grid, then
                // the buttons, which depend on the reloaded rows.
                IsDBChanged = true;
                ReloadMainGrid();
                LoadDetailGrid();
                UpdateButtonStates();
            }
            dlg.Dispose();
        }

        private void ShowZeelTulultuud(object sender, EventArgs e) {
            if (TenthBandedView.FocusedRowHandle < 0) {
                return;
            }
            DataRow row = TenthBandedView.GetFocusedDataRow();

            FZeelTulultuud dlg = new FZeelTulultuud();
            dlg.Conn = Conn;
            dlg.full_id = row[StringDecoder.bx(529909805)].ToString();
            dlg.dugaar = row[StringDecoder.bx(529909771)].ToString();
            dlg.guilgee_date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]);
            dlg.isEditable = isEditable;
            // The dialog result is ignored. Only the dialog's own IsDBChanged flag decides whether
            // the grids reload.
            dlg.ShowDialog();
            if (dlg.IsDBChanged) {
                IsDBChanged = true;
                ReloadMainGrid();
                LoadDetailGrid();
                UpdateButtonStates();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Prints a cash income or expense slip for the focused document, after three checks that
        /// each stop with a message on failure.
        /// </summary>
        private void PrintCashReceipt(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            DataRow focusedRow = TenthBandedView.GetFocusedDataRow();
            // Stops when the column is in NULL or its text is empty, before any query runs.
            if (NULL.Contains(focusedRow[StringDecoder.bx(529856352)]) || focusedRow[StringDecoder.bx(529856352)].ToString() == string.Empty) {
                SetOrShowErrMsg(StringDecoder.bx(529856336));
                return;
            }

            // The key is bound as NVarChar with length 50, and the query results go into their own
            // dataSet table.
            DBRes.AddParam(new SqlParameter(StringDecoder.bx(529911184), SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(dataSet, StringDecoder.bx(529855629), StringDecoder.bx(529855967));
            // An empty result stops with a message. Only the first row is used afterwards.
            if (dataSet.Tables[StringDecoder.bx(529855967)].Rows.Count == 0) {
                SetOrShowErrMsg(StringDecoder.bx(529855795));
                return;
            }

            DataRow row = dataSet.Tables[StringDecoder.bx(529855967)].Rows[0];
            // The row goes on only when this column's text equals a fixed decoded value.
            if (row[StringDecoder.bx(529899805)].ToString() != StringDecoder.bx(529899789)) {
                SetOrShowErrMsg(StringDecoder.bx(529853106));
                return;
            }

            int lineId = Convert.ToInt32(row[StringDecoder.bx(529915154)]);
            int cashAccountId = Convert.ToInt32(row[StringDecoder.bx(529895044)]);
            object firstAmount = row[StringDecoder.bx(529852985)];
            object secondAmount = row[StringDecoder.bx(529852965)];
            // Each amount in NULL counts as 0. For example, a first amount of 150000 and a null
            // second amount give 150000.
            decimal amount = Convert.ToDecimal(NULL.Contains(firstAmount) ? 0 : firstAmount) + Convert.ToDecimal(NULL.Contains(secondAmount) ? 0 : secondAmount);

            bool isIncome = true;
            // The slip counts as an expense as soon as the second amount is present and non-zero.
            // For example, a null first amount and a second amount of 20000 give amount 20000 and
            // the expense reports.
            if (!NULL.Contains(secondAmount) && Convert.ToDecimal(secondAmount) != decimal.Zero) {
                isIncome = false;
            }

            if (isIncome) {
                // The widths 5, 56 and 76 each pick one layout of the income report. Any other
                // width prints nothing.
                if (DefaultSettings.PrinterPaperWidth == 5) {
                    ShowPrint(new PluginForms.repCashOrlogo { line_id = lineId, account_id_cash = cashAccountId, PrintAmount = amount, Note = row[StringDecoder.bx(529895138)].ToString().Trim(), date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]) });
                }
                if (DefaultSettings.PrinterPaperWidth == 56) {
                    ShowPrint(new PluginForms.repCashOrlogo56 { line_id = lineId, account_id_cash = cashAccountId, PrintAmount = amount, Note = row[StringDecoder.bx(529895138)].ToString().Trim(), date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]) });
                }
                if (DefaultSettings.PrinterPaperWidth == 76) {
                    ShowPrint(new PluginForms.repCashOrlogo76 { line_id = lineId, account_id_cash = cashAccountId, PrintAmount = amount, Note = row[StringDecoder.bx(529895138)].ToString().Trim(), date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]) });
                }
            }
            else {
                // Same width choice as the income branch, this time for the expense report
                // layouts.
                if (DefaultSettings.PrinterPaperWidth == 5) {
                    ShowPrint(new PluginForms.repCashZarlaga { line_id = lineId, account_id_cash = cashAccountId, PrintAmount = amount, Note = row[StringDecoder.bx(529895138)].ToString().Trim(), date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]) });
                }
                if (DefaultSettings.PrinterPaperWidth == 56) {
                    ShowPrint(new PluginForms.repCashZarlaga56 { line_id = lineId, account_id_cash = cashAccountId, PrintAmount = amount, Note = row[StringDecoder.bx(529895138)].ToString().Trim(), date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]) });
                }
                if (DefaultSettings.PrinterPaperWidth == 76) {
                    ShowPrint(new PluginForms.repCashZarlaga76 { line_id = lineId, account_id_cash = cashAccountId, PrintAmount = amount, Note = row[StringDecoder.bx(529895138)].ToString().Trim(), date = Convert.ToDateTime(row[StringDecoder.bx(529913039)]) });
                }
            }
        }

        private void PrintInvoiceA5(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // The report is created first so that it can be disposed if the user cancels the
            // account choice.
            PluginForms.repNehemjlehA5 report = new PluginForms.repNehemjlehA5();
            report.full_id = full_id;
            // The query text is a decoded prefix joined with another column of the focused row.
            // Its rows fill a table named by the third argument.
            DBRes.Fill(dataSet, StringDecoder.bx(529852944) + TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529911245)].ToString(), StringDecoder.bx(529853367));
            // The user is asked only when more than one row returns. With zero or one row, the
            // report prints with its dans_ids list left as created.
            if (dataSet.Tables[StringDecoder.bx(529853367)].Rows.Count > 1) {
                FChooseDansForInvoice dlg = new FChooseDansForInvoice();
                dlg.dt = dataSet.Tables[StringDecoder.bx(529853367)].Copy();
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // The selected ids are appended to the report's list in the order the dialog
                    // gives them.
                    foreach (int dansId in dlg.dans_ids) {
                        report.dans_ids.Add(dansId);
                    }
                    dlg.Dispose();
                }
                else {
                    // Cancelling disposes both the report and the dialog and prints nothing.
                    report.Dispose();
                    dlg.Dispose();
                    return;
                }
            }
            ShowPrint(report);
        }

        /// <summary>
        /// Follows the same flow as PrintInvoiceA5, including the account choice that appears only
        /// with more than one row, but uses the small invoice report.
        /// </summary>
        private void PrintInvoiceSmall(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            PluginForms.repNehemjlehSmall report = new PluginForms.repNehemjlehSmall();
            report.full_id = full_id;
            DBRes.Fill(dataSet, StringDecoder.bx(529852944) + TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529911245)].ToString(), StringDecoder.bx(529853367));
            if (dataSet.Tables[StringDecoder.bx(529853367)].Rows.Count > 1) {
                FChooseDansForInvoice dlg = new FChooseDansForInvoice();
                dlg.dt = dataSet.Tables[StringDecoder.bx(529853367)].Copy();
                if (dlg.ShowDialog() == DialogResult.OK) {
                    foreach (int dansId in dlg.dans_ids) {
                        report.dans_ids.Add(dansId);
                    }
                    dlg.Dispose();
                }
                else {
                    report.Dispose();
                    dlg.Dispose();
                    return;
                }
            }
            ShowPrint(report);
        }

        private void PrintZarlagaA5Ebarimt(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // IsEBarimt follows the is_VAT_tulugch setting here, while PrintZarlagaA5 always
            // passes false. Both set is_With_Ext.
            ShowPrint(new PluginForms.repZarlagaA5 { full_id = full_id, IsEBarimt = DefaultSettings.is_VAT_tulugch, is_With_Ext = true });
        }

        private void PrintZarlagaA5(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // Same A5 expense report as above, with IsEBarimt fixed to false.
            ShowPrint(new PluginForms.repZarlagaA5 { full_id = full_id, IsEBarimt = false, is_With_Ext = true });
        }

        private void CancelItemFromMenu(object sender, EventArgs e) {
            // The menu's cancel does what the toolbar's cancel button does.
            CancelItem(null, null);
        }

        private void ShowModuleResult(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // The module receives the key and the current UserID in that order. A null resultList
            // leads to an error message.
            object[] args = new object[] { full_id, UserID };
            if (ShowModule(StringDecoder.bx(529853354), args).resultList == null) {
                SetOrShowErrMsg(StringDecoder.bx(529853427));
            }
        }

        private void EditSecondListRow(object sender, MouseEventArgs e) {

            // Only a mouse action that _MouseCheck accepts on FourthBandedView opens the editor.
            if (!_static._MouseCheck(e, FourthBandedView)) {
                return;
            }

            string full_id = string.Empty;
            // The key comes from FourthBandedView, unlike most handlers here, which read
            // TenthBandedView.
            try { full_id = FourthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            Manage dlg = new Manage();

            dlg.full_id = full_id;
            dlg.Conn = Conn;
            // The form's rights are copied to the dialog before the override below can widen them.
            dlg.isBatlah = isBatlah;
            dlg.isEditable = isEditable;
            dlg.is_can_repair_others = this.is_can_repair_others;
            dlg.is_can_see_cost = this.is_can_see_cost;
            // When the setting is on and this column is non-empty, the dialog gets both edit and
            // delete rights, whatever isEditable was.
            if (DefaultSettings.IsJorBarigchCanEditTsahim && FourthBandedView.GetFocusedDataRow()[StringDecoder.bx(529900467)].ToString().Length > 0) {
                dlg.isEditable = true;
                dlg.isDeletable = true;
            }
            
            dlg.ShowDialog();
            if (dlg.IsDBChanged) {
                IsDBChanged = true;
                ReloadMainGrid();
                LoadDetailGrid();
                UpdateButtonStates();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Reloads the main grid, the detail grid and the button states in the same order as after
        /// a dialog change.
        /// </summary>
        private void RefreshData(object sender, ItemClickEventArgs e) {
            ReloadMainGrid();
            LoadDetailGrid();
            UpdateButtonStates();
        }

        /// <summary>
        /// Has the same body as RefreshData.
        /// </summary>
        private void RefreshDataAfterClick(object sender, ItemClickEventArgs e) {
            ReloadMainGrid();
            LoadDetailGrid();
            UpdateButtonStates();
        }

        private void ExportListToExcel(object sender, ItemClickEventArgs e) {
            ToExcel(StringDecoder.bx(529853198), MainGridControl);
        }

        /// <summary>
        /// Opens the day totals dialog with the shared connection. Nothing is refreshed afterwards.
        /// </summary>
        private void PrintDayTotals(object sender, ItemClickEventArgs e) {
            FPrintDayTotals dlg = new FPrintDayTotals();
            dlg.Conn = Conn;
            dlg.ShowDialog();
            dlg.Dispose();
        }

        private void DoTatalt(object sender, ItemClickEventArgs e) {

            FDoTatalt dlg = new FDoTatalt();
            dlg.Conn = Conn;
            dlg.ShowDialog();
            // Reloads the grids when the dialog changed the database. Unlike the other dialog
            // handlers, it leaves the form's IsDBChanged unset.
            if (dlg.IsDBChanged) {
                ReloadMainGrid();
                LoadDetailGrid();
                UpdateButtonStates();
            }
            dlg.Dispose();
        }

        private void RefreshSecondList(object sender, ItemClickEventArgs e) {
            // This list reloads through LoadDataWithProgress instead of a loader and binder pair.
            LoadDataWithProgress();
        }

        private void ExportSecondListToExcel(object sender, ItemClickEventArgs e) {
            ToExcel(StringDecoder.bx(529853284), SecondGridControl);
        }

        private void RefreshThirdList(object sender, ItemClickEventArgs e) {
            // ShowLoading receives the loader and the binder for this list. Each list below has
            // its own pair.
            ShowLoading(LoadThirdList, BindThirdGrid);
        }

        private void ExportThirdListToExcel(object sender, ItemClickEventArgs e) {
            // Each export passes a decoded file name and the grid control shown for that list.
            // Control numbers differ from list numbers: the third list exports FifthGridControl.
            ToExcel(StringDecoder.bx(529853251), FifthGridControl);
        }

        private void RefreshFourthList(object sender, EventArgs e) {
            ShowLoading(LoadFourthList, BindFourthGrid);
        }

        private void ExportFourthListToExcel(object sender, EventArgs e) {
            ToExcel(StringDecoder.bx(529852589), EleventhGridControl);
        }

        private void RefreshFifthList(object sender, ItemClickEventArgs e) {
            ShowLoading(LoadFifthList, BindFifthGrid);
        }

        private void ExportFifthListToExcel(object sender, ItemClickEventArgs e) {
            ToExcel(StringDecoder.bx(529852550), EighthGridControl);
        }

        private void RefreshSixthList(object sender, ItemClickEventArgs e) {
            ShowLoading(LoadSixthList, BindSixthGrid);
        }

        private void ExportSixthListToExcel(object sender, ItemClickEventArgs e) {
            ToExcel(StringDecoder.bx(529852649), NinthGridControl);
        }

        private void ToggleBands(object sender, ItemClickEventArgs e) {
            // When checked, both bands are shown at visible indexes 1 and 3. When unchecked they
            // are only hidden, and their indexes are left as they were.
            if (NinthCheckItem.Checked) {
                FilterGridBand02.Visible = true;
                FilterGridBand02.VisibleIndex = 1;
                FilterGridBand04.Visible = true;
                FilterGridBand04.VisibleIndex = 3;
            }
            else {
                FilterGridBand02.Visible = false;
                FilterGridBand04.Visible = false;
            }
            // The sixth list is reloaded after every toggle, so its grid reflects the new band
            // layout.
            RefreshSixthList(null, null);
        }

        private void ExportVatFile(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // PUT_VAT runs with the key, the connection and fixed flags. The static vatDataResult
            // is cleared right after the call, before the success check, so it is cleared on
            // failure too.
            VAT_Common_Output resultVat = EBarimt_Staffs.Actions.PUT_VAT(full_id, Conn, null, string.Empty, true, string.Empty, true);
            EBarimt_Staffs.Actions.vatDataResult = null;
            if (!resultVat.is_succeeded) {
                SetOrShowErrMsg(resultVat.msg);
                return;
            }

            string result = resultVat.msg;
            // Only the v1 reply is reformatted: it is copied token by token into an indented
            // writer. For example, {"a":1} becomes a multi-line JSON object.
            if (DefaultSettings.posapi_Version == DefaultSettings.POSAPI_VERSION.v1) {
                using (StringReader reader = new StringReader(result)) {
                    using (StringWriter writer = new StringWriter()) {
                        JsonTextReader jsonReader = new JsonTextReader(reader);
                        JsonTextWriter jsonWriter = new JsonTextWriter(writer);
                        jsonWriter.Formatting = Formatting.Indented;
                        jsonWriter.WriteToken(jsonReader);
                        result = writer.ToString();
                    }
                }
            }

            // The dialog proposes a decoded file name and limits the choice to .json files.
            SaveFileDialog sfdlg = new SaveFileDialog();
            sfdlg.FileName = StringDecoder.bx(529852620);
            sfdlg.Filter = "JSON files (*.json)|*.json";
            sfdlg.DefaultExt = "json";

            if (sfdlg.ShowDialog() == DialogResult.OK) {
                // File.CreateText creates the chosen file or overwrites an existing one.
                StreamWriter writer = File.CreateText(sfdlg.FileName);
                try {
                    writer.Write(result);
                }
                catch (IOException ex) {
                    SetOrShowErrMsg(ex.Message);
                    return;
                }
                finally {
                    if (writer != null) {
                        writer.Dispose();
                    }
                }
            }
            sfdlg.Dispose();
        }

        private void ExportEmdFile(object sender, EventArgs e) {
            string full_id = string.Empty;
            try { full_id = TenthBandedView.GetFocusedDataRow()[StringDecoder.bx(529909805)].ToString(); }
            catch { return; }

            // Checks that the key has a row in the orders table. With no row, the export stops
            // with a message before any EMD call.
            DBRes.AddParam(new SqlParameter("@fullId", SqlDbType.NVarChar)).Value = full_id;
            DBRes.Fill(dataSet, @"SELECT * FROM tulluh_ orders WHERE full_id = @fullId", StringDecoder.bx(529915621));
            if (dataSet.Tables[StringDecoder.bx(529915621)].Rows.Count == 0) {
                SetOrShowErrMsg("Буцаалт гүйлгээг ЕМД-ийн тайланд оруулах боломжгүй!");
                return;
            }

            string result = string.Empty;
            // Version v1 sends the bill through EMD_Send_Bill and keeps its message as the file
            // text.
            if (DefaultSettings.emdjor_Version == DefaultSettings.EMDJOR_VERSION.v1) {
                EMD_Common_Output emdResult = EMD_Staffs.Actions.EMD_Send_Bill(full_id, Conn, null, true);
                if (!emdResult.is_succeeded) {
                    SetOrShowErrMsg(emdResult.msg);
                    return;
                }
                result = emdResult.msg;
            }
            // Version v2 first requests a token and stops on failure. PUT_VAT then reads
            // EMD_Staffs.Actions.emd_token rather than accessTokenResult, so it runs only after
            // that request reports success.
            if (DefaultSettings.emdjor_Version == DefaultSettings.EMDJOR_VERSION.v2) {
                EMD_Common_Output accessTokenResult = EMD_Staffs.Actions.EMD_Get_Token(DefaultSettings.nd_username, DefaultSettings.nd_password);
                if (!accessTokenResult.is_succeeded) {
                    SetOrShowErrMsg(accessTokenResult.msg);
                    return;
                }

                VAT_Common_Output resultVat = EBarimt_Staffs.Actions.PUT_VAT(full_id, Conn, null, string.Empty, true, string.Empty, true, EMD_Staffs.Actions.emd_token.access_token);
                // The static VAT result is cleared right after the call, as in ExportVatFile,
                // before the outcome is checked.
                EBarimt_Staffs.Actions.vatDataResult = null;
                if (!resultVat.is_succeeded) {
                    SetOrShowErrMsg(resultVat.msg);
                    return;
                }
                result = resultVat.msg;
            }

            // When neither version matches, result stays empty and an empty file can still be
            // saved.
            SaveFileDialog sfdlg = new SaveFileDialog();
            sfdlg.FileName = StringDecoder.bx(529852715);
            sfdlg.Filter = "JSON files (*.json)|*.json";
            sfdlg.DefaultExt = "json";

            if (sfdlg.ShowDialog() == DialogResult.OK) {
                StreamWriter writer = File.CreateText(sfdlg.FileName);
                try {
                    writer.Write(result);
                }
                catch (IOException ex) {
                    SetOrShowErrMsg(ex.Message);
                    return;
                }
                finally {
                    if (writer != null) {
                        writer.Dispose();
                    }
                }
            }
            sfdlg.Dispose();
        }

        private void ShowContextMenuOnRightClick(object sender, MouseEventArgs e) {
            // Only the right button changes the menu. Other buttons leave its visibility as it
            // was.
            if (e.Button == MouseButtons.Right) {
                // The menu is hidden when _MouseCheck rejects the click on TenthBandedView and
                // shown when it accepts it.
                if (!_static._MouseCheck(e, TenthBandedView)) {
                    GridContextMenu.Visible = false;
                    return;
                }
                GridContextMenu.Visible = true;
            }
        }

        private void RefreshSeventhList(object sender, EventArgs e) {
            ShowLoading(LoadSeventhList, BindSeventhGrid);
        }

        private void ExportSeventhListToExcel(object sender, EventArgs e) {
            ToExcel(StringDecoder.bx(529852679), TwelfthGridControl);
        }

        protected override void Dispose(bool disposing) {
            // Components is disposed only on an explicit dispose with disposing true. The base
            // form is disposed in every case.
            if (disposing && Components != null) {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
