/*
 * Handles the toolbar, keyboard, grid and payment events of a form that edits one movement record,
 * identified by full_id. An empty full_id makes every print action show an error instead of
 * printing. Receipts print through SharedActions.ShowPosMoveBarimt, while A5 and small invoices
 * are XtraReports passed to ShowPrint. ApplyEditState reads permission columns from the branch
 * lookup bteFromWH, sets which buttons are enabled, and fills the per-machine payment table
 * SummaryTableName; SplitPayment later edits and summarises that table. Grid events filter the
 * order lookup when an editor opens, reprice and store a line when its order changes, and drop the
 * filtered view afterwards, while ImportReceiptDetails turns a JSON receipt into inserted lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using PluginInterface;
using DevExpress.XtraGrid.Columns;
using PluginForms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using DevExpress.XtraBars;
using EMD_Staffs;
using DevExpress.XtraReports.UI;
using EBarimt_Staffs;
using EPos_Kanb_Staffs;
using System.Data.Common;
using Digipay_Staffs;

namespace Pos_Move
{
    public partial class Manage : FormPlugin
    {
        /// <summary>
        /// Prints the receipt for the saved movement. ProcessCmdKey also calls this on F12, passing
        /// null sender and args, which this handler never reads.
        /// </summary>
        private void OnBarimtClick(object sender, ItemClickEventArgs e)
        {
            if (full_id != string.Empty)
            {
                bool make_tax_when_buuts = false;
                // make_tax_when_buuts is true only when RegNoEdit holds text after trimming, so a
                // field of spaces alone gives false.
                if (RegNoEdit.Text.Trim() != string.Empty)
                {
                    make_tax_when_buuts = true;
                }
                // The last two arguments are fixed at false and -1 here, while PrintWithPaperSize
                // takes them from its dialog.
                SharedActions.ShowPosMoveBarimt(full_id, make_tax_when_buuts, false, -1);
            }
            else
            {
                SetOrShowErrMsg(StringLookup.bz(-69696179));
            }
        }

        /// <summary>
        /// Follows the same steps as OnBarimtClick but asks for a paper size first; if the dialog
        /// is not closed with OK, nothing is printed.
        /// </summary>
        private void PrintWithPaperSize(object sender, ItemClickEventArgs e)
        {
            if (full_id == string.Empty)
            {
                SetOrShowErrMsg(StringLookup.bz(-69696179));
                return;
            }
            FChoosePrintPaperSize fcps = new FChoosePrintPaperSize();
            if (fcps.ShowDialog() == DialogResult.OK)
            {
                bool make_tax_when_buuts = false;
                if (RegNoEdit.Text.Trim() != string.Empty)
                {
                    make_tax_when_buuts = true;
                }
                // rbIsEngiin.Checked and paper_size from the dialog fill the two arguments that
                // OnBarimtClick fixes at false and -1.
                SharedActions.ShowPosMoveBarimt(full_id, make_tax_when_buuts, fcps.rbIsEngiin.Checked, fcps.paper_size);
            }
            // This runs after the if, so the dialog is disposed whether it ended with OK or not.
            fcps.Dispose();
        }

        private void PrintA5(object sender, ItemClickEventArgs e)
        {
            if (full_id != string.Empty)
            {
                // The report receives only full_id, so anything it shows is loaded by the report
                // itself.
                repNehemjlehA5 repOrlogo = new repNehemjlehA5() { full_id = full_id };
                ShowPrint(repOrlogo);
            }
            else
            {
                SetOrShowErrMsg(StringLookup.bz(-69696179));
            }
        }
        private void PrintSmall(object sender, ItemClickEventArgs e)
        {
            if (full_id != string.Empty)
            {
                // Same flow as PrintA5, using the small-format report.
                repNehemjlehSmall repOrlogo = new repNehemjlehSmall() { full_id = full_id };
                ShowPrint(repOrlogo);
            }
            else
            {
                SetOrShowErrMsg(StringLookup.bz(-69696179));
            }
        }

        private void ApplyEditState(object sender, EventArgs e)
        {
            // Each permission field is overwritten only when its bteFromWH column holds a value
            // NULL does not contain; otherwise the field keeps its earlier value.
            if (!NULL.Contains(bteFromWH._GetColumnValue("can_nehemjleh_xergeleh")))
            {
                allowEdit = Convert.ToBoolean(bteFromWH._GetColumnValue("can_nehemjleh_xergeleh"));
            }
            if (!NULL.Contains(bteFromWH._GetColumnValue("can_nehemjleh_ustgah")))
            {
                allowDelete = Convert.ToBoolean(bteFromWH._GetColumnValue("can_nehemjleh_ustgah"));
            }
            if (!NULL.Contains(bteFromWH._GetColumnValue("can_batalgaajuulah")))
            {
                IsPartnerLookupEnabled = Convert.ToBoolean(bteFromWH._GetColumnValue("can_batalgaajuulah"));
            }
            if (!NULL.Contains(bteFromWH._GetColumnValue("can_nehemjleh_tailan")))
            {
                // Read from a bteFromWH permission column; further down it controls whether
                // labelPayType and ContactLookup are visible, and the save stores the contact only
                // when they are.
                IsContactLookupVisible = Convert.ToBoolean(bteFromWH._GetColumnValue("can_nehemjleh_tailan"));
            }
            // Without a receipt number the buttons follow the permissions; with one, every button
            // below is enabled whatever the permissions say.
            if (NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.EditValue.ToString().Trim().Length == 0)
            {
                bool b_Undsengui = false;
                if (!NULL.Contains(bteFromWH._GetColumnValue("can_nehemjleh_undsendun_xergeleh")))
                {
                    b_Undsengui = Convert.ToBoolean(bteFromWH._GetColumnValue("can_nehemjleh_undsendun_xergeleh"));
                }
                // BtnReceiptDetails is changed only when b_Undsengui is true; otherwise it keeps its current
                // state.
                if (b_Undsengui)
                {
                    BtnReceiptDetails.Enabled = isEditable && allowEdit;
                }
                BarItemFillFromReceipt.Enabled = isEditable && allowEdit;
                BarItemImportBag.Enabled = isEditable && allowEdit;
                BarItemAddLine.Enabled = isEditable && allowEdit;
                menuEditLine.Enabled = true;
                menuDeleteLine.Enabled = isEditable && allowEdit;
                // BtnConfirm depends on isBatlah and allowDelete, not on allowEdit like the other
                // buttons.
                BtnConfirm.Enabled = isBatlah && allowDelete;
                // For an unsaved record is_only_can_insert overrides each restriction, because &&
                // binds tighter than ||. For example, isEditable false, allowEdit true and
                // is_only_can_insert true still enable the button.
                if (full_id == string.Empty)
                {
                    if (b_Undsengui)
                    {
                        BtnReceiptDetails.Enabled = isEditable && allowEdit || is_only_can_insert;
                    }
                    BarItemFillFromReceipt.Enabled = isEditable && allowEdit || is_only_can_insert;
                    BarItemImportBag.Enabled = isEditable && allowEdit || is_only_can_insert;
                    BarItemAddLine.Enabled = isEditable && allowEdit || is_only_can_insert;
                    menuEditLine.Enabled = true;
                    menuDeleteLine.Enabled = isEditable && allowEdit || is_only_can_insert;
                    BtnConfirm.Enabled = isBatlah && allowDelete || is_only_can_insert;
                }
            }
            else
            {
                BtnReceiptDetails.Enabled = true;
                BarItemFillFromReceipt.Enabled = true;
                BarItemImportBag.Enabled = true;
                BarItemAddLine.Enabled = true;
                menuEditLine.Enabled = true;
                menuDeleteLine.Enabled = true;
                BtnConfirm.Enabled = true;
            }
            if (IsContactLookupVisible)
            {
                labelPayType.Visible = true;
                ContactLookup.Visible = true;
            }
            else
            {
                labelPayType.Visible = false;
                ContactLookup.Visible = false;
            }
            // Resets to the single-payment layout first, so a record with at most one payment row
            // ends with an editable CardAmount and the split controls hidden.
            CardAmount.Properties.ReadOnly = false;
            btnSplitPayment.Visible = false;
            labelShareSummary.Visible = false;
            // @npcb_id is the branch chosen in bteFromWH; @full_id is sent as DBNull when no
            // record is saved yet.
            DBRes.AddParam(new SqlParameter("@npcb_id", SqlDbType.Int)).Value = bteFromWH._choosed_id;
            if (full_id != string.Empty)
            {
                DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            }
            else
            {
                DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = DBNull.Value;
            }
            DBRes.Fill(Data, "pos_GetPayInfo", SummaryTableName);
            // More than one payment row means the amount is spread over several machines.
            // CardAmount then becomes read-only and can only change through SplitPayment.
            if (Data.Tables[SummaryTableName].Rows.Count > 1)
            {
                CardAmount.Properties.ReadOnly = true;
                btnSplitPayment.Visible = true;
                labelShareSummary.Visible = true;
                string s_lbl = string.Empty;
                // Each machine row with pos_machine_id above zero adds ", name=amount" to the
                // label, with the amount shown with group separators and no decimals.
                foreach (DataRow r in Data.Tables[SummaryTableName].Select("pos_machine_id > 0"))
                {
                    s_lbl += ", " + r["name"].ToString().Trim() + "=" + string.Format("{0:n0}", r["amt"]);
                }
                if (s_lbl != string.Empty)
                {
                    s_lbl = s_lbl.Substring(2);
                }
                labelShareSummary.Text = s_lbl;
            }
            // The cash, bank and credit lookups get queries built from the branch id only when
            // DefaultSettings.is_OF_DB is set. Each of them preselects a row marked default_yn.
            if (DefaultSettings.is_OF_DB)
            {
                this.CashLookup._moduleName = StringLookup.bz(-69724877);
                this.CashLookup._sSQL = StringLookup.bz(-69664802) + bteFromWH._choosed_id.ToString() +
                    StringLookup.bz(-69664964);
                this.CashLookup._sViewValue = "name";
                this.CashLookup._topmost -= new _btnEdit.topmost(ClearTopMost);
                this.CashLookup._topmost += new _btnEdit.topmost(ClearTopMost);
                DataRow[] oRow = this.CashLookup.ds.Tables[0].Select("default_yn = true");
                if (oRow.Length > 0)
                {
                    this.CashLookup._choosed_id = Convert.ToInt32(oRow[0]["id"]);
                }

                this.BankLookup._moduleName = StringLookup.bz(-69724877);
                // The bank query also includes full_id, so which bank rows appear depends on the
                // current record.
                this.BankLookup._sSQL = StringLookup.bz(-69664802) + bteFromWH._choosed_id.ToString()
                                                + StringLookup.bz(-69666545) + full_id + StringLookup.bz(-69666503);
                this.BankLookup._sViewValue = "name";
                this.BankLookup._topmost -= new _btnEdit.topmost(ClearTopMost);
                this.BankLookup._topmost += new _btnEdit.topmost(ClearTopMost);
                DataRow[] oRow2 = this.BankLookup.ds.Tables[0].Select("default_yn = true");
                // A bank is preselected only when some row is marked default. Even then, the first
                // row with pos_machine_id above zero takes priority over the default row.
                if (oRow2.Length > 0)
                {
                    DataRow[] oRow3 = this.BankLookup.ds.Tables[0].Select("pos_machine_id > 0");
                    if (oRow3.Length > 0)
                    {
                        this.BankLookup._choosed_id = Convert.ToInt32(oRow3[0]["id"]);
                    }
                    else
                    {
                        this.BankLookup._choosed_id = Convert.ToInt32(oRow2[0]["id"]);
                    }
                }

                this.CreditLookup._moduleName = StringLookup.bz(-69724877);
                this.CreditLookup._sSQL = StringLookup.bz(-69664802) + bteFromWH._choosed_id.ToString()
                + StringLookup.bz(-69666161);
                this.CreditLookup._sViewValue = "name";
                this.CreditLookup._topmost -= new _btnEdit.topmost(ClearTopMost);
                this.CreditLookup._topmost += new _btnEdit.topmost(ClearTopMost);
                DataRow[] oRow4 = this.CreditLookup.ds.Tables[0].Select("default_yn = true");
                if (oRow4.Length > 0)
                {
                    this.CreditLookup._choosed_id = Convert.ToInt32(oRow4[0]["id"]);
                }
            }

            // The Digipay page's visibility changes only for a saved record; for an unsaved one the
            // page keeps its earlier state.
            if (full_id != string.Empty)
            {
                if (!NULL.Contains(bteFromWH._GetColumnValue("is_complex_partner")) && Convert.ToBoolean(bteFromWH._GetColumnValue("is_complex_partner")))
                {
                    pageDigipay.PageVisible = true;
                }
                else
                {
                    pageDigipay.PageVisible = false;
                }
            }
        }

        /// <summary>
        /// F11 prints the receipt without the registration flag and with the third argument true,
        /// while F12 reuses OnBarimtClick. Both keys still pass to base.ProcessCmdKey, so this
        /// method does not mark them as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F11)
            {
                if (full_id != string.Empty)
                {
                    SharedActions.ShowPosMoveBarimt(full_id, false, true, -1);
                }
                else
                {
                    SetOrShowErrMsg(StringLookup.bz(-69696179));
                }
            }
            if (keyData == Keys.F12)
            {
                OnBarimtClick(null, null);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Reprices the focused line when its order changes, taking unit prices from the matching
        /// LookUpTable row and writing them to both the DataTable and the database.
        /// </summary>
        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == ("pos_order_id"))
            {
                if (NULL.Contains(GridReceiptRows.GetFocusedDataRow()["pos_order_id"]))
                {
                    return;
                }
                int pos_order_id = Convert.ToInt32(GridReceiptRows.GetFocusedDataRow()["pos_order_id"]);
                // The first LookUpTable row for the new order supplies both unit prices.
                DataRow[] orderRow = Data.Tables[LookUpTable].Select("pos_order_id=" + pos_order_id.ToString());

                // A missing quantity or price stays zero. For example, quantity 3 with prices 1000
                // and 800 gives totals 3000 and 2400, a discount_amount of (1000-800)*3 = 600, and
                // the unit prices 1000 and 800 in the next two columns.
                decimal qua = 0;
                decimal upr = 0;
                decimal upr_main = 0;
                if (!NULL.Contains(GridReceiptRows.GetFocusedDataRow()["quantity"]))
                {
                    qua = Convert.ToDecimal(GridReceiptRows.GetFocusedDataRow()["quantity"]);
                }
                if (!NULL.Contains(orderRow[0][StringLookup.bz(-69702675)]))
                {
                    upr = Convert.ToDecimal(orderRow[0][StringLookup.bz(-69702675)]);
                }
                if (!NULL.Contains(orderRow[0][StringLookup.bz(-69702874)]))
                {
                    upr_main = Convert.ToDecimal(orderRow[0][StringLookup.bz(-69702874)]);
                }
                // The row handle is turned into a data-source index, so the correct DataTable row
                // is written even when the grid is sorted or filtered.
                int rIndex = GridReceiptRows.GetDataSourceRowIndex(GridReceiptRows.FocusedRowHandle);
                DataRow row = Data.Tables[NdJorTable].Rows[rIndex];
                row[StringLookup.bz(-69702675)] = upr * qua;
                row[StringLookup.bz(-69702874)] = upr_main * qua;
                row["discount_amount"] = (upr - upr_main) * qua;
                row[StringLookup.bz(-69696329)] = upr;
                row[StringLookup.bz(-69696293)] = upr_main;

                SqlCommand cmd = new SqlCommand(String.Empty, Conn);
                // @amount and @amount_main take the values just stored in the bz(-69696329) and
                // bz(-69696293) columns, that is upr and upr_main.
                cmd.CommandText = @"update pos_move_detail set pos_order_id=@pos_order_id, amount=@amount, amount_main=@amount_main where npmd_id=@npmd_id";
                cmd.Parameters.Clear();
                // The update matches the line's id against npmd_id and stores the newly chosen
                // pos_order_id on it.
                cmd.Parameters.Add("@npmd_id", SqlDbType.Int).Value = row["id"];
                cmd.Parameters.Add("@pos_order_id", SqlDbType.Int).Value = pos_order_id;
                cmd.Parameters.Add("@amount", SqlDbType.Decimal).Value = row[StringLookup.bz(-69696329)];
                cmd.Parameters.Add("@amount_main", SqlDbType.Decimal).Value = row[StringLookup.bz(-69696293)];
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException err)
                {
                    // On a database error, clearIdOnError decides whether full_id is emptied,
                    // which makes later print actions show the error message. The method returns
                    // before IsDBChanged is set or the summary is updated.
                    if (clearIdOnError)
                    {
                        full_id = string.Empty;
                    }
                    SetOrShowErrMsg(StringLookup.bz(-69696399) + err.Message);
                    cmd.Dispose();
                    return;
                }
                // IsDBChanged records that the database was written to.
                IsDBChanged = true;
                cmd.Dispose();
                GridReceiptRows.UpdateSummary();
            }
        }

        /// <summary>
        /// Keeps the editor closed on lines whose bz(-69695508) value is 1. Otherwise, for the
        /// order column, it narrows the lookup list to orders that match the line.
        /// </summary>
        private void OnShowingEditor(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            if (!NULL.Contains(GridReceiptRows.GetRowCellValue(view.FocusedRowHandle, StringLookup.bz(-69695508))))
            {
                if (Convert.ToInt32(GridReceiptRows.GetRowCellValue(view.FocusedRowHandle, StringLookup.bz(-69695508))) == 1)
                {
                    view.CloseEditor();
                    return;
                }
            }

            if (view.FocusedColumn.FieldName == ("pos_order_id"))
            {
                // The editor's DataSource is swapped for a filtered DataView kept in lookupView,
                // which ResetLookupView disposes later.
                LookUpEdit editor = (LookUpEdit)view.ActiveEditor;
                DataTable dt = editor.Properties.DataSource as DataTable;
                lookupView = new DataView(dt);
                string kod = view.GetFocusedDataRow()["pos_ajiltan_kod"].ToString();

                // The line's current order is looked up in LookUpTable, and that row supplies the
                // values the filter compares against.
                int oldPos_order_id = Convert.ToInt32(view.GetFocusedDataRow()["pos_order_id"]);
                DataRow[] oldRow = Data.Tables[LookUpTable].Select("pos_order_id=" + oldPos_order_id.ToString());

                // If the current order has no LookUpTable row, or the column is null, the filter
                // uses 5 and -1 as they stand.
                int pos_item_id = 5;
                if (oldRow.Length > 0)
                {
                    if (!NULL.Contains(oldRow[0][StringLookup.bz(-69695508)]))
                    {
                        pos_item_id = Convert.ToInt32(oldRow[0][StringLookup.bz(-69695508)]);
                    }
                }
                int order_qua_id = -1;
                if (oldRow.Length > 0)
                {
                    if (!NULL.Contains(oldRow[0]["order_quantity_id"]))
                    {
                        order_qua_id = Convert.ToInt32(oldRow[0]["order_quantity_id"]);
                    }
                }
                // The filter is built by joining kod, pos_item_id and order_qua_id between fixed
                // lookup strings; kod is inserted exactly as read from the row.
                lookupView.RowFilter = StringLookup.bz(-69695725) + kod + StringLookup.bz(-69695686) + pos_item_id.ToString() +
                    StringLookup.bz(-69695668) + order_qua_id.ToString();
                editor.Properties.DataSource = lookupView;
            }
        }

        /// <summary>
        /// Disposes the view built by OnShowingEditor and sets lookupView to null, so the next
        /// editor opening builds a new one; the null check makes a second call leave it alone.
        /// </summary>
        private void ResetLookupView(object sender, EventArgs e)
        {
            if (lookupView != null)
            {
                lookupView.Dispose();
                lookupView = null;
            }
            GridReceiptRows.UpdateSummary();
        }

        /// <summary>
        /// Copies every payment row into a PaymentSplit, sends it as JSON to the module opened by
        /// ShowModule, and writes the amounts it returns back into the table, CardAmount and the
        /// label.
        /// </summary>
        private void SplitPayment(object sender, EventArgs e)
        {
            string s_lbl;
            PaymentSplit pps = new PaymentSplit();
            pps.shares = new List<cPosPayShare>();
            cPosPayShare cpps;
            foreach (DataRow r in Data.Tables[SummaryTableName].Rows)
            {
                cpps = new cPosPayShare();
                cpps.pos_machine_id = Convert.ToInt32(r["pos_machine_id"]);
                cpps.name = r["name"].ToString().Trim();
                // A null amt leaves cpps.amt at its default value.
                if (!NULL.Contains(r["amt"]))
                {
                    cpps.amt = Convert.ToDecimal(r["amt"]);
                }
                pps.shares.Add(cpps);
            }

            // The object is serialized before its list is cleared, so the module receives the full
            // data as text.
            object[] args = new object[] { JsonConvert.SerializeObject(pps) };
            pps.shares.Clear();
            pps = null;
            object[] mta = ShowModule(StringLookup.bz(-69695660), args).resultList;
            // A null or empty result means the module returned nothing, and the table is left
            // unchanged.
            if (mta != null)
            {
                if (mta.Length > 0)
                {
                    PaymentSplit c_pps = JsonConvert.DeserializeObject<PaymentSplit>(mta[0].ToString());
                    decimal amt_sum = 0;
                    foreach (cPosPayShare c in c_pps.shares)
                    {
                        // Each returned share is matched to its table row by pos_machine_id.
                        // CardAmount becomes the sum of all returned shares, including any with
                        // pos_machine_id 0, while the label below lists only machines above zero.
                        // For example, shares of 1500 and 2500 give 4000.
                        Data.Tables[SummaryTableName].Select("pos_machine_id=" + c.pos_machine_id.ToString())[0]["amt"] = c.amt;
                        amt_sum += c.amt;
                    }
                    CardAmount.Value = amt_sum;
                    c_pps.shares.Clear();
                    c_pps = null;

                    // The label is rebuilt the same way as in ApplyEditState, so it reflects the
                    // new amounts.
                    s_lbl = string.Empty;
                    foreach (DataRow r in Data.Tables[SummaryTableName].Select("pos_machine_id>0"))
                    {
                        s_lbl += ", " + r["name"].ToString().Trim() + "=" + string.Format("{0:n0}", r["amt"]);
                    }
                    if (s_lbl != string.Empty)
                    {
                        s_lbl = s_lbl.Substring(2);
                    }
                    labelShareSummary.Text = s_lbl;
                }
            }
        }

        /// <summary>
        /// Does nothing unless there is a receipt number and a saved record, since the inserts are
        /// keyed by full_id.
        /// </summary>
        private void ImportReceiptDetails(object sender, EventArgs e)
        {
            if (NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.Text.Trim() == string.Empty || full_id == string.Empty)
            {
                return;
            }

            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(Data, StringLookup.bz(-69695844), StringLookup.bz(-69713441));

            // The receipt JSON is the first cell of the first row of the filled table; blank text
            // stops with a message before any parsing.
            string receiptJson = Data.Tables[StringLookup.bz(-69713441)].Rows[0][0].ToString();
            if (receiptJson.Trim() == string.Empty)
            {
                SetOrShowErrMsg("Жагсаалт хоосон байна");
                return;
            }
            EMD3_Receipt_Head ReceiptRoot = null;
            try
            {
                // A parse failure shows the exception text and stops before any row is inserted.
                ReceiptRoot = JsonConvert.DeserializeObject<EMD3_Receipt_Head>(receiptJson);
            }
            catch (Exception err)
            {
                SetOrShowErrMsg("Сонголт авахад алдаа гарлаа" + err.Message);
                return;
            }
            string s_OrderTable = StringLookup.bz(-69697096);
            // Loads the order table that supplies prices, then this movement's existing detail
            // rows, which are used to skip details already imported.
            DBRes.Fill(Data, StringLookup.bz(-69697080), s_OrderTable, CommandType.StoredProcedure);

            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(Data, StringLookup.bz(-69697070), StringLookup.bz(-69697243));

            SqlCommand cmd = new SqlCommand(String.Empty, Conn);
            cmd.CommandText = StringLookup.bz(-69697225);
            cmd.CommandType = CommandType.StoredProcedure;

            // n_oroo counts inserted details and also numbers each receipt_id.
            int n_oroo = 0;
            foreach (EMD3_Receipt_Detail orr in ReceiptRoot.result.receiptDetails)
            {
                // A detail is inserted only when no existing row has its id as pos_move_detail_id
                // and its tbltId is found as a pos_order_id in the order table; that order row
                // supplies both amounts.
                if (Data.Tables[StringLookup.bz(-69697243)].Select("pos_move_detail_id=" + orr.id.ToString()).Length == 0)
                {
                    DataRow[] orderRows = Data.Tables[s_OrderTable].Select("pos_order_id=" + orr.tbltId.ToString());

                    if (orderRows.Length > 0)
                    {
                        n_oroo++;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@full_id", SqlDbType.NVarChar, 200).Value = full_id;
                        // receipt_id is the fixed bz prefix followed by the counter, so inserts
                        // are numbered 1, 2, 3 in the order the details arrive.
                        cmd.Parameters.Add("@receipt_id", SqlDbType.NVarChar, 200).Value = StringLookup.bz(-69693955) + n_oroo.ToString();
                        cmd.Parameters.Add("@pos_order_id", SqlDbType.Int).Value = orr.tbltId;
                        // tbltSize is used for both @coty_id and @order_quantity.
                        cmd.Parameters.Add("@coty_id", SqlDbType.Int).Value = orr.tbltSize;
                        cmd.Parameters.Add("@amount", SqlDbType.Decimal).Value = orderRows[0][StringLookup.bz(-69702675)];
                        cmd.Parameters.Add("@amount_main", SqlDbType.Decimal).Value = orderRows[0][StringLookup.bz(-69702874)];
                        // An empty description or code is stored as DBNull rather than an empty
                        // string.
                        if (orr.tbltDesc != null && orr.tbltDesc.ToString().Length > 0)
                        {
                            cmd.Parameters.Add("@summary", SqlDbType.NVarChar, 500).Value = orr.tbltDesc;
                        }
                        else
                        {
                            cmd.Parameters.Add("@summary", SqlDbType.NVarChar, 500).Value = DBNull.Value;
                        }
                        if (!NULL.Contains(orr.id))
                        {
                            cmd.Parameters.Add("@pos_move_detail_id", SqlDbType.Int).Value = orr.id;
                        }
                        else
                        {
                            cmd.Parameters.Add("@pos_move_detail_id", SqlDbType.Int).Value = DBNull.Value;
                        }
                        if (!NULL.Contains(orr.isDiscount))
                        {
                            cmd.Parameters.Add("@is_discount_item", SqlDbType.Bit).Value = orr.isDiscount;
                        }
                        else
                        {
                            cmd.Parameters.Add("@is_discount_item", SqlDbType.Bit).Value = false;
                        }
                        cmd.Parameters.Add("@order_quantity", SqlDbType.Decimal).Value = orr.tbltSize;
                        if (orr.tbltName != null && orr.tbltName.ToString() != string.Empty)
                        {
                            cmd.Parameters.Add("@pos_ajiltan_kod", SqlDbType.NVarChar, 200).Value = orr.tbltName;
                        }
                        else
                        {
                            cmd.Parameters.Add("@pos_ajiltan_kod", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                        }
                        // The movement time comes from ReviseDateTime, applied to deDate and
                        // StartTime.
                        cmd.Parameters.Add("@movement_datetime", SqlDbType.DateTime).Value = ReviseDateTime(deDate.DateTime, StartTime, false);
                        try
                        {
                            // On the first failure the method returns at once: details already
                            // inserted stay, and neither IsDBChanged nor RefreshNdJor runs.
                            cmd.ExecuteNonQuery();
                        }
                        catch (SqlException err)
                        {
                            SetOrShowErrMsg("Хөдөлгөөн үүсгэхэд алдаа гарлаа" + err.Message);
                            cmd.Dispose();
                            return;
                        }
                    }
                }
            }
            cmd.Dispose();

            // When nothing was inserted, it shows a message; otherwise it marks the change and
            // reloads the lines with RefreshNdJor.
            if (n_oroo == 0)
            {
                SetOrShowErrMsg("Сонгогдсон баримт олдсонгүй бэ");
                return;
            }

            IsDBChanged = true;
            RefreshNdJor();
        }

        private void OpenPayInfo(object sender, EventArgs e)
        {
            if (full_id == string.Empty)
            {
                return;
            }
            // Opens the payment-info dialog modally, sharing this form's Conn and full_id with
            // this form as owner, and disposes it once it closes.
            FQPayInfo payInfo = new FQPayInfo() { Conn = Conn, full_id = full_id };
            payInfo.Owner = this;
            payInfo.ShowDialog();
            payInfo.Dispose();
        }

        /// <summary>
        /// Disposes the designer components container when disposing is true, then lets the base
        /// form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
