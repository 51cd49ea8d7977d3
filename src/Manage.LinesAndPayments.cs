/*
 * Runs the line-item and payment side of the Manage form: adding, editing, deleting and importing
 * move lines, linking a line to a receipt line, keeping the payment totals and tax percentage in
 * step, filling in partner and company details, and printing bank slips. Line work goes through
 * modal child forms or direct SQL, and afterwards the grid is refreshed through LoadTable and the
 * Bind methods while IsDBChanged and hasPendingChanges are raised. An empty full_id marks a
 * document not yet saved, and it decides which parameters and follow-up steps apply. The totals
 * handlers share the isRecalcEnabled flag so that the amount and percentage fields can update each
 * other without looping.
 */
using System;
using System.Windows.Forms;
using System.Data;
using PluginInterface;
using System.Data.SqlClient;

namespace Pos_Move
{
    public partial class Manage : FormPlugin
    {
        /// <summary>
        /// Opens the line dialog to add a line. A source warehouse must be chosen first;
        /// _choosed_id of -1 means none is chosen, and the method stops with a message.
        /// </summary>
        private void AddLine_B(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bteFromWH._choosed_id == -1)
            {
                SetOrShowErrMsg("Агуулах сонгогдоооогүй байна.");
                return;
            }
            ManageLine Frm = new ManageLine();
            Frm.full_id = full_id;
            Frm.systemdate = this.baseDateTime;
            Frm.Conn = this.Conn;
            // With no receipt number, editing depends on the form's own rights and the confirmed
            // state. Because && binds tighter than ||, a document with an empty full_id is also
            // editable when is_only_can_insert is set, even if it is confirmed. With a receipt
            // number present, the line form is always editable.
            if (NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.EditValue.ToString().Trim().Length == 0)
            {
                Frm.isEditable = isEditable && !is_confirmed;
                if (full_id == string.Empty)
                {
                    Frm.isEditable = isEditable && !is_confirmed || is_only_can_insert;
                }
            }
            else
                Frm.isEditable = true;
            Frm.parent_form = this;
            Frm.ShowDialog();
            // Only a reported database change triggers the rebind of detail and summary and marks
            // the form as having unsaved work. Closing the dialog without changes leaves
            // everything as it was.
            if (Frm.IsDBChanged)
            {
                this.IsDBChanged = true;
                this.BindDetailSource();
                this.BindSummarySource();
                this.hasPendingChanges = true;
            }
            Frm.Dispose();
        }

        /// <summary>
        /// Opens the focused grid row in the line dialog. The row's ID is passed in so the dialog
        /// loads that line rather than starting a new one.
        /// </summary>
        private void EditLine_B(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int id = -1;
            // Any failure while reading the ID, such as no focused row or an ID that will not
            // convert, ends the handler silently.
            try
            {
                id = Convert.ToInt32(this.gvGrid.GetFocusedDataRow()["ID"]);
            }
            catch
            {
                return;
            }
            ManageLine Frm = new ManageLine();
            Frm.i_ID = id;
            Frm.full_id = full_id;
            Frm.Conn = this.Conn;
            if (NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.EditValue.ToString().Trim().Length == 0)
            {
                // isEditLocked is checked here, but for a document with an empty full_id the next
                // assignment replaces this value and does not look at isEditLocked.
                Frm.isEditable = isEditable && !is_confirmed && !isEditLocked;
                if (full_id == string.Empty)
                {
                    Frm.isEditable = isEditable && !is_confirmed || is_only_can_insert;
                }
            }
            else
            {
                // Once a receipt number exists, only the edit lock decides whether the line can be
                // changed.
                Frm.isEditable = !isEditLocked;
            }
            Frm.is_confirmed = is_confirmed;
            Frm.parent_form = this;
            Frm.ShowDialog();
            // Unlike AddLine_B, this reloads the table before rebinding the detail grid. The
            // summary is not rebound here.
            if (Frm.IsDBChanged)
            {
                this.LoadTable();
                this.BindDetailSource();
                this.IsDBChanged = true;
                this.hasPendingChanges = true;
            }
            Frm.Dispose();
        }

        /// <summary>
        /// Deletes the focused line after a Yes/No confirmation. For a saved document the deletion
        /// and Save_Tulult run in one transaction and commit together.
        /// </summary>
        private void DeleteLine_B(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int id = -1;
            try
            {
                id = Convert.ToInt32(this.gvGrid.GetFocusedDataRow()["ID"]);
            }
            catch
            {
                return;
            }
            if (MessageBox.Show("Мөрийг устгах уу?", "UPOS - Анхаар!", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // The delete command is enlisted in this transaction so that Save_Tulult, which
            // receives the same transaction, can commit or fail together with it.
            SqlTransaction tran = this.Conn.BeginTransaction();
            SqlCommand cmd = new SqlCommand("DELETE Rtl_mt_move_q WHERE ID=@ID", this.Conn);
            cmd.Transaction = tran;
            if (full_id != string.Empty)
                cmd.Parameters.Add("@nd", System.Data.SqlDbType.VarChar, 20).Value = this.full_id;
            else
                cmd.Parameters.Add("@nd", System.Data.SqlDbType.VarChar, 20).Value = DBNull.Value;
            cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = id;
            cmd.Parameters.Add("@et_user", System.Data.SqlDbType.Int).Value = FormPlugin.UserID;
            cmd.Parameters.Add("@insert_mac_address", System.Data.SqlDbType.NVarChar, 500).Value = "Compname: " + SystemInformation.ComputerName + " MAC : " + FormPlugin.local_macAddress + " SH";
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // Any error from the rollback itself is swallowed so that the original SQL error
                // message is still shown.
                try
                {
                    tran.Rollback();
                }
                catch
                {
                }
                SetOrShowErrMsg("Алдаа: " + ex.Message);
                return;
            }
            cmd.Dispose();
            // Save_Tulult runs only for a document that already has a full_id. When it returns
            // false, the method returns before Commit and skips the refresh.
            if (full_id != string.Empty && !this.Save_Tulult(tran))
                return;
            tran.Commit();
            this.IsDBChanged = true;
            this.LoadTable();
            this.BindDetailSource();
            this.BindSummarySource();
            this.hasPendingChanges = true;
        }

        /// <summary>
        /// Links the focused row of jorGridView to a receipt line by inserting a row into
        /// ND_MOVE_MT, after a Yes/No confirmation.
        /// </summary>
        private void LinkReceiptLine(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int id = -1;
            try
            {
                id = Convert.ToInt32(this.jorGridView.GetFocusedDataRow()["ID"]);
            }
            catch
            {
                return;
            }
            if (MessageBox.Show("Мөрийг ОРЛОГО -с нэмэхдээ итгэлтэй байна уу?", "UPOS - Анхаар!", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            int line_id = -1;
            // The receipt line is resolved only when a receipt number is entered. Zero matching
            // lines stops the method with a message, one line is taken directly, and more than one
            // opens FNDChooseLine, where Cancel stops the method.
            if (tbNdReceiptNumber.EditValue != null && tbNdReceiptNumber.EditValue.ToString() != string.Empty)
            {
                FormPlugin.DBRes.AddParam(new SqlParameter("@nd", SqlDbType.NVarChar, 50)).Value = full_id;
                FormPlugin.DBRes.Fill(this.dataSet, "Select * from dbo.fn_ndline_in_application(@ND)", "ND_LINE");
                if (this.dataSet.Tables["ND_LINE"].Rows.Count > 0)
                {
                    if (this.dataSet.Tables["ND_LINE"].Rows.Count == 1)
                        line_id = Convert.ToInt32(this.dataSet.Tables["ND_LINE"].Rows[0]["ID"]);
                    else
                    {
                        FNDChooseLine Frm = new FNDChooseLine();
                        Frm.Conn = this.Conn;
                        Frm.full_id = this.full_id;
                        if (Frm.ShowDialog() == DialogResult.OK)
                        {
                            line_id = Frm.nd_line_id;
                            Frm.Dispose();
                        }
                        else
                        {
                            Frm.Dispose();
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Оруулалтын мөр олдсонгүй");
                    return;
                }
            }
            // When no receipt number is entered, line_id keeps -1 and that value is written as
            // ndline_id.
            SqlTransaction tran = this.Conn.BeginTransaction();
            SqlCommand cmd = new SqlCommand(@"INSERT INTO ND_MOVE_MT(nd,move_id,ndline_id,et_user,insert_mac_address) values
(@nd,@move_id,@ndline_id,@et_user,@insert_mac_address)", this.Conn);
            cmd.Transaction = tran;
            cmd.Parameters.Add("@nd", SqlDbType.NVarChar, 200).Value = this.full_id;
            cmd.Parameters.Add("@move_id", SqlDbType.Int).Value = id;
            cmd.Parameters.Add("@ndline_id", SqlDbType.Int).Value = line_id;
            cmd.Parameters.Add("@et_user", SqlDbType.Int).Value = FormPlugin.UserID;
            cmd.Parameters.Add("@insert_mac_address", System.Data.SqlDbType.NVarChar, 500).Value = "Compname: " + SystemInformation.ComputerName + " MAC : " + FormPlugin.local_macAddress + " SH";
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                try
                {
                    tran.Rollback();
                }
                catch
                {
                }
                SetOrShowErrMsg("Алдаа: " + ex.Message);
                return;
            }
            cmd.Dispose();
            // This follows the same order as DeleteLine_B: insert, then Save_Tulult for a saved
            // document, then commit and refresh.
            if (full_id != string.Empty && !this.Save_Tulult(tran))
                return;
            tran.Commit();
            this.IsDBChanged = true;
            this.LoadTable();
            this.BindDetailSource();
            this.BindSummarySource();
            this.hasPendingChanges = true;
        }

        /// <summary>
        /// Imports lines chosen in the batch dialog for the current warehouse and date. Each
        /// qualifying row of the dialog's first table becomes one Rtl_mt_move_q insert that reuses
        /// a single command whose parameters are cleared and rebuilt per row.
        /// </summary>
        private void ImportFromBatch(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FBagtsDuudah Frm = new FBagtsDuudah();
            Frm.Conn = this.Conn;
            Frm.warehouse_id = bteFromWH._choosed_id;
            Frm.date = deDate.DateTime;
            if (Frm.ShowDialog() == DialogResult.OK)
            {
                string description;
                description = string.Empty;
                SqlCommand cmd;
                cmd = new SqlCommand(string.Empty, this.Conn);
                cmd.CommandText = @"INSERT INTO Rtl_mt_move_q(nd,move_date,move_warehouse_person,good_id,quantity,price,measure_unit_id,move_price,amount,line_description, et_user,et_date,docno,epos_id,insert_mac_address ) VALUES
(@nd,@move_date,@move_warehouse_person,@good_id,@quantity,@price,@measure_unit_id,@move_price,@amount,@line_description,@et_user,GETDATE(),@docno,@epos_id,@insert_mac_address)";
                bool inserted;
                inserted = false;
                foreach (DataRow dr in Frm.ds.Tables[0].Rows)
                {
                    if (!NULL.Contains(dr["nhnscode"]))
                    {
                        string itemName;
                        itemName = string.Empty;
                        string cnt;
                        cnt = string.Empty;
                        if (!NULL.Contains(dr["name1"]))
                            itemName = dr["name1"].ToString();
                        if (!NULL.Contains(dr["cnt"]))
                            cnt = dr["cnt"].ToString();
                        // The description starts from the trimmed cnt text. If that is non-empty,
                        // name1 is appended after a semicolon, followed by a dose suffix. For
                        // example, cnt "5" with name1 "A" gives "5;A ,Тун:5", and an empty cnt
                        // gives just "A".
                        description = dr["cnt"].ToString().Trim();
                        description = description.Length > 0 ? description+";"+itemName + (cnt.Trim() != string.Empty ? " ,Тун:" + cnt : string.Empty) : itemName + (cnt.Trim() != string.Empty ? " ,Тун:" + cnt : string.Empty);
                        decimal quant;
                        quant = 0;
                        decimal price;
                        price = 0;
                        decimal bprice;
                        bprice = 0;
                        decimal conversion;
                        conversion = 1;
                        if (!NULL.Contains(dr["qty"]))
                        {
                            quant = Convert.ToDecimal(dr["qty"]);
                        }
                        // Rows with zero or null quantity are skipped entirely, and so are rows
                        // with no nhnscode. Neither writes anything nor sets inserted.
                        if (quant != 0)
                        {
                            if (!NULL.Contains(dr["tulsunvnuniidvat"]))
                            {
                                price = Convert.ToDecimal(dr["tulsunvnuniidvat"]);
                            }
                            if (!NULL.Contains(dr["nizhsbhtulsunvnvat"]))
                            {
                                bprice = Convert.ToDecimal(dr["nizhsbhtulsunvnvat"]);
                            }
                            if (!NULL.Contains(dr["otoos"]))
                            {
                                conversion = Convert.ToDecimal(dr["otoos"]);
                            }
                            // A missing or zero otoos value falls back to a conversion of 1, so
                            // the quantity is never multiplied down to zero.
                            if (conversion == 0)
                            {
                                conversion = 1;
                            }
                            cmd.Parameters.Clear();
                            // A saved document writes its full_id as nd and leaves move_date null.
                            // A new document leaves nd null and stamps move_date with baseDateTime
                            // instead.
                            if (full_id != string.Empty)
                            {
                                cmd.Parameters.Add("@nd", SqlDbType.NVarChar, 200).Value = this.full_id;
                                cmd.Parameters.Add("@move_date",SqlDbType.DateTime).Value =DBNull.Value;
                            }
                            else
                            {
                                cmd.Parameters.Add("@nd", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                                cmd.Parameters.Add("@move_date",SqlDbType.DateTime).Value = this.baseDateTime;
                            }
                            cmd.Parameters.Add("@move_warehouse_person", 
                                SqlDbType.NVarChar, 200).Value = dr["trq"] ;
                            cmd.Parameters.Add("@good_id", SqlDbType.NVarChar, 200).Value = dr["nhnscode"] ;
                            // The stored quantity is the row quantity times the conversion, so qty
                            // 2 with otoos 10 gives 20. The conversion itself goes into
                            // measure_unit_id.
                            cmd.Parameters.Add("@quantity", SqlDbType.Decimal).Value = quant*conversion;
                            cmd.Parameters.Add("@price", SqlDbType.Decimal).Value = price;
                            cmd.Parameters.Add("@measure_unit_id",SqlDbType.Decimal).Value = conversion;
                            // move_price is the difference between the two VAT prices. For
                            // example, 120 and 100 give 20, and the lower price goes into amount.
                            cmd.Parameters.Add("@move_price", SqlDbType.Decimal).Value = (price-bprice);
                            cmd.Parameters.Add("@amount", SqlDbType.Decimal).Value = bprice;
                            // The line description is built per row; memoNote later receives only
                            // the last imported row's text, because description is overwritten on each
                            // pass.
                            cmd.Parameters.Add("@line_description", SqlDbType.NVarChar, 200).Value = description;
                            cmd.Parameters.Add("@et_user", SqlDbType.Int).Value = FormPlugin.UserID;
                            cmd.Parameters.Add("@docno", SqlDbType.NVarChar, 100).Value = DBNull.Value;
                            cmd.Parameters.Add("@epos_id", SqlDbType.Decimal).Value = DBNull.Value;
                            cmd.Parameters.Add("@docdate",SqlDbType.DateTime).Value = DBNull.Value;
                            cmd.Parameters.Add("@ckecknohas",
                                System.Data.SqlDbType.Bit).Value = FormPlugin.DefaultSettings.is_no_hasah_strict;
                            cmd.Parameters.Add("@insert_mac_address",
                                System.Data.SqlDbType.NVarChar, 500).Value = "Compname: " + SystemInformation.ComputerName + " MAC : " + FormPlugin.local_macAddress + " SH";
                            // Each row is inserted on its own outside any transaction. A failure
                            // returns immediately, so earlier rows stay inserted, and the table is
                            // reloaded when there are any.
                            try
                            {
                                cmd.ExecuteNonQuery();
                            }
                            catch (SqlException ex)
                            {
                                SetOrShowErrMsg("Алдаа: " + ex.Message);
                                cmd.Dispose();
                                Frm.Dispose();
                                // The dialog and command are disposed here because this early
                                // return skips the cleanup at the end of the method.
                                if (inserted)
                                    this.LoadTable();
                                return;
                            }
                            this.IsDBChanged = true;
                            inserted = true;
                        }
                    }
                }
               
                cmd.Parameters.Clear();
                cmd.Dispose();
                // memoNote gets whatever description was built last. If no row had a nhnscode, it
                // keeps the empty string set before the loop.
                this.memoNote.Text = description;

                if (inserted)
                {
                    this.LoadTable();
                }
            }
            Frm.Dispose();
        }
         /// <summary>
         /// Hands the document context and warehouse to the Excel import dialog. When that dialog
         /// reports a change, the form reloads the table and flags pending changes, without a
         /// separate rebind of the detail or summary.
         /// </summary>
         void ImportFromExcel_B(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FReadExcel Frm = new FReadExcel();
            Frm.Conn = this.Conn;
            Frm.full_id = this.full_id;
            Frm.systemdate = this.baseDateTime;
            Frm.warehouse_id = bteFromWH._choosed_id;
            Frm.isEditable = this.isEditable;
            Frm.ShowDialog();
            if (Frm.IsDBChanged)
            {
                this.LoadTable();
                this.IsDBChanged = true;
                this.hasPendingChanges = true;
            }
            Frm.Dispose();
        }
      
        /// <summary>
        /// Recomputes the payment totals from the editors and, when the guard allows, the tax
        /// percentage. Every payment and deduction change handler in this file routes here.
        /// </summary>
        private void RecalculateTotals()
        {
            // dueAmount is the amount left to pay, which is gross less the base, discount and
            // bonus amounts. For example 1000 - 0 - 100 - 0 gives 900.
            dueAmount.Value = grossAmount.Value - baseAmount.Value - amountEdit.Value - bonusAmount.Value;
            // paidTotal sums the four payment kinds: cash, card, bank and loan.
            paidTotal.Value = cashPayment.Value + cardPayment.Value + bankPayment.Value + loanPayment.Value;
            // changeDue holds paid minus due. It is positive for overpayment and negative for
            // shortfall. Using the example above, paid 1000 gives 100.
            changeDue.Value = paidTotal.Value - dueAmount.Value;
            // isRecalcEnabled is a re-entrancy guard. It is cleared while countEdit is
            // written so that the tax-rate change handler does not recurse back into here.
            if (isRecalcEnabled)
            {
                isRecalcEnabled = false;
                // The percentage base is the gross amount, or gross less the base amount when
                // isDiscountApplied is set. For example, gross 1000 and base 200 give 800, and
                // amountEdit 80 then gives countEdit 10.
                decimal summ = grossAmount.Value;
                if (isDiscountApplied)
                    summ = grossAmount.Value - baseAmount.Value;
                // A zero base sets the percentage to 0 instead of dividing by zero.
                if (summ != 0)
                    countEdit.Value = amountEdit.Value / summ * Convert.ToDecimal(100.00);
                else
                    countEdit.Value = 0;
                isRecalcEnabled = true;
            }
        }

        private void OnRecalcRequested(object sender, EventArgs e)
        {
            RecalculateTotals();
        }

        private void OnRecalcClicked(object sender, EventArgs e)
        {
            RecalculateTotals();
        }

        /// <summary>
        /// Recalculates only while the guard is open. A change made during loading does not mark
        /// the document as changed.
        /// </summary>
        private void OnTaxAmountChanged_B(object sender, EventArgs e)
        {
            if (!isRecalcEnabled)
                return;
            else
            {
                RecalculateTotals();
                if (!isLoading)
                    hasPendingChanges = true;
            }
        }

        /// <summary>
        /// Turns an edited percentage back into an amount, the inverse of RecalculateTotals. A base
        /// of 800 and countEdit 10 give 800 / 100 * 10 = 80.
        /// </summary>
        private void OnTaxRateChanged_B(object sender, EventArgs e)
        {
            if (!isRecalcEnabled)
                return;
            else
            {
                // Closing the guard first keeps the nested RecalculateTotals from rewriting
                // countEdit from the just-computed amount. It also makes any handler that checks
                // isRecalcEnabled return at once.
                isRecalcEnabled = false;
                decimal cal_value = grossAmount.Value;
                if (isDiscountApplied)
                    cal_value = grossAmount.Value - baseAmount.Value;
                amountEdit.Value = cal_value / Convert.ToDecimal(100) *
                  countEdit.Value;
                RecalculateTotals();
                isRecalcEnabled = true;
            }
        }

        /// <summary>
        /// Only shows a message that depends on isDiscountApplied and changes no state.
        /// </summary>
        private void OnDiscountHintClick(object sender, System.EventArgs e)
        {
            if (!isDiscountApplied)
            {
                SetOrShowErrMsg("Данс сонгоогүй байна.\nЗассан татварын эсрэг дансаа сонгоно уу");
                return;
            }
            else
            {
                SetOrShowErrMsg("Данс ЭСТА, зассан татварын эсрэг тооцоонд сонгосон байна.");
                return;
            }
        }

        /// <summary>
        /// When DefaultSettings.is_OF_DB is set, the cash account lookup stays editable only while
        /// the cash amount is above zero. Zero or a negative amount makes it read-only.
        /// </summary>
        private void OnCashPaymentChanged(object sender, EventArgs e)
        {
            if (DefaultSettings.is_OF_DB)
                if (cashPayment.Value > 0)
                    this.CashLookup.Properties.ReadOnly = false;
                else
                    this.CashLookup.Properties.ReadOnly = true;
            RecalculateTotals();
        }

        /// <summary>
        /// Copies the card amount into cmp_income_amount only when the line table exists and holds
        /// exactly one row. With zero or several rows, or while loading, nothing is copied.
        /// </summary>
        private void OnCardPaymentChanged(object sender, EventArgs e)
        {
            if (!isLoading && dataSet.Tables.IndexOf(lineTableName) > -1)
                if (dataSet.Tables[lineTableName].Rows.Count == 1)
                    dataSet.Tables[lineTableName].Rows[0]["cmp_income_amount"] = cardPayment.Value;
            RecalculateTotals();
        }

        private void OnBankPaymentChanged(object sender, EventArgs e)
        {
            if (DefaultSettings.is_OF_DB)
                if (bankPayment.Value > 0)
                    this.BankLookup.Properties.ReadOnly = false;
                else
                    this.BankLookup.Properties.ReadOnly = true;
            RecalculateTotals();
        }

        /// <summary>
        /// Under is_OF_DB, both the credit lookup and the end date become editable only for a
        /// positive loan amount.
        /// </summary>
        private void OnLoanPaymentChanged(object sender, EventArgs e)
        {
            if (DefaultSettings.is_OF_DB)
            {
                if (loanPayment.Value > 0)
                    this.CreditLookup.Properties.ReadOnly = false;
                else
                    this.CreditLookup.Properties.ReadOnly = true;
                if (loanPayment.Value > 0)
                {
                    this.deDateEndAU.Properties.ReadOnly = false;
                }
                else
                {
                    this.deDateEndAU.Properties.ReadOnly = true;
                }
            }
            RecalculateTotals();
        }

        private void OnOtherDeductionChanged(object sender, EventArgs e)
        {
            RecalculateTotals();
        }

        /// <summary>
        /// The combo button opens the EMD_Staffs module with the current value and the user ID. The
        /// delete button clears the selection.
        /// </summary>
        private void OnPartnerButtonPressed_B(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            {
                int staff_id = -1;
                // Convert.ToInt32 turns a null value into 0. Only a value it cannot convert, such
                // as DBNull, leaves staff_id at -1.
                try
                {
                    staff_id = Convert.ToInt32(lookUpSupplier.EditValue);
                }
                catch { }
                object[] methodArgs = new object[] { staff_id, FormPlugin.UserID };
                Object[] result =
                    FormPlugin.ShowModule("EMD_Staffs", methodArgs).resultList;
                if (result == null)
                {
                    FormPlugin.SetOrShowErrMsg("Ажилтан сонгогдоогүй байна.");
                    return;
                }
                // A result with a single element changes nothing. Element 1 being true asks for
                // the list to be reloaded, and element 0 carries the chosen ID.
                if (result.Length > 1)
                {
                    if (!NULL.Contains(result[1]) &&
                        Convert.ToBoolean(result[1]))
                    {
                        // The reload lists active staff for the contract equal to full_id. A
                        // leading row with ID 0 stands for no selection.
                        FormPlugin.DBRes.AddParam(new SqlParameter("@contract_id", SqlDbType.NVarChar, 50)).Value = full_id;
                        FormPlugin.DBRes.Fill(dataSet,
                          "SELECT 0 AS ID,'Мөр сонгогүй' AS Name,NULL AS staff_number UNION ALL SELECT ID,l_name + ' овогтой ' + f_name AS Name,staff_number FROM emd_mt_staff WHERE [state]=1 AND contract_id=@contract_id ORDER BY Name",
                          supplierTableName);
                        lookUpSupplier.Properties.DataSource = dataSet.Tables[supplierTableName];
                    }
                    // Only a positive ID is applied, so 0 or a null entry keeps the current value.
                    if (!NULL.Contains(result[0]) && Convert.ToInt32(result[0]) > 0)
                        lookUpSupplier.EditValue = Convert.ToInt32(result[0]);
                }
            }
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                lookUpSupplier.EditValue = null;
            }
        }

        private void OnPartnerChanged(object sender, EventArgs e)
        {
            // Reacts only when fillsRegNoFromPartner is set. Clearing the reg number first ensures that a
            // supplier without a code leaves no stale number behind.
            if (fillsRegNoFromPartner)
            {
                regNumberEdit.EditValue = DBNull.Value;
                if (!NULL.Contains(lookUpSupplier.GetColumnValue("code")) && lookUpSupplier.GetColumnValue("code").ToString().Trim() != string.Empty)
                {
                    regNumberEdit.EditValue = lookUpSupplier.GetColumnValue("code");
                    // The company lookup runs only when the code differs from lastSearchedRegNo,
                    // so re-selecting a partner with the same code does not reopen the dialog.
                    if (regNumberEdit.Text.Trim() != (lastSearchedRegNo.Trim()))
                    {
                        lastSearchedRegNo = regNumberEdit.Text.Trim();
                        LookupCompanyByRegNo(null, null);
                    }
                }
                else
                {
                    // A partner without a code also clears the company name so it does not
                    // describe the previous partner.
                    companyNameCombo.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as OnPartnerButtonPressed_B, but for contactPersonLookUp and its
        /// own table name.
        /// </summary>
        private void OnContactPersonButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            {
                int state_hj_id = -1;
                try
                {
                    state_hj_id = Convert.ToInt32(contactPersonLookUp.EditValue);
                }
                catch { }
                object[] methodArgs = new object[] { state_hj_id, FormPlugin.UserID };
                Object[] result = FormPlugin.ShowModule("EMD_Staffs", methodArgs).resultList;
                if (result == null)
                {
                    FormPlugin.SetOrShowErrMsg("Ажилтан сонгогдоогүй байна.");
                    return;
                }
                if (result.Length > 1)
                {
                    if (!NULL.Contains(result[1]) &&
                        Convert.ToBoolean(result[1]))
                    {
                        FormPlugin.DBRes.AddParam(new SqlParameter("@contract_id", SqlDbType.NVarChar, 50)).Value = full_id;
                        FormPlugin.DBRes.Fill(dataSet,
                          "SELECT 0 AS ID,'Мөр сонгогүй' AS Name,NULL AS staff_number UNION ALL SELECT ID,l_name + ' овогтой ' + f_name AS Name,staff_number FROM emd_mt_staff WHERE [state]=1 AND contract_id=@contract_id ORDER BY Name",
                          contactPersonTableName);
                        contactPersonLookUp.Properties.DataSource = dataSet.Tables[contactPersonTableName];
                    }
                    if (!NULL.Contains(result[0]) && Convert.ToInt32(result[0]) > 0)
                        contactPersonLookUp.EditValue = Convert.ToInt32(result[0]);
                }
            }
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                contactPersonLookUp.EditValue = null;
            }
        }

        /// <summary>
        /// Enter forces a lookup for any length, but only when the text differs from the last
        /// searched number.
        /// </summary>
        private void OnRegNoKeyDown_B(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && regNumberEdit.Text.Trim() != (this.lastSearchedRegNo.Trim()))
            {
                this.lastSearchedRegNo = regNumberEdit.Text.Trim();
                LookupCompanyByRegNo(null, null);
            }
        }

        private void OnRegNoTextChanged_B(object sender, EventArgs e)
        {
            // The lookup fires automatically once 7 or more characters are typed, and on Enter for
            // shorter input. Both paths share lastSearchedRegNo to avoid duplicate lookups.
            if (regNumberEdit.Text.Trim().Length >= 7 && regNumberEdit.Text.Trim() != (this.lastSearchedRegNo.Trim()))
            {
                this.lastSearchedRegNo = regNumberEdit.Text.Trim();
                LookupCompanyByRegNo(null, null);
            }
        }

        /// <summary>
        /// Opens the company lookup dialog for the registration number. The number is trimmed and
        /// upper-cased before it is passed in.
        /// </summary>
        private void LookupCompanyByRegNo(object sender, System.EventArgs e)
        {
            PluginForms.FGetComnameFromTatvar frm = new PluginForms.FGetComnameFromTatvar();
            frm.regno = regNumberEdit.EditValue.ToString().Trim().ToUpper();
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                companyNameCombo.Text = frm.company_name;
                // For the POS API version 3 setting, the merchant TIN from the dialog is also
                // written to fiscalCodeText.
                if (FormPlugin.DefaultSettings.posapi_Version == FormPlugin.DefaultSettings.POSAPI_VERSION._3)
                    this.fiscalCodeText.EditValue = frm.merchantTin;
            }
            // The company name field gets focus and full selection whether the dialog returned OK
            // or not, so the user can type over the name at once.
            this.companyNameCombo.Select();
            this.companyNameCombo.SelectAll();
            frm.Dispose();
        }

        /// <summary>
        /// Does nothing while loading. Otherwise it applies the selected cart as a percentage
        /// discount.
        /// </summary>
        private void OnCartChanged_B(object sender, EventArgs e)
        {
            if (isLoading)
                return;
            if (!NULL.Contains(lueCart.EditValue))
            {
                // The cart's description column is read as a percentage of gross less base. Gross
                // 1000, base 200 and description 5 give 800 * 5 / 100 = 40. Unlike
                // RecalculateTotals, this base does not depend on isDiscountApplied.
                amountEdit.Value = (this.grossAmount.Value-this.baseAmount.Value) * Convert.ToDecimal(lueCart.GetColumnValue("description")) / 100;
                // Choosing a cart also sets the partner from the cart's c_name column, which can
                // in turn trigger OnPartnerChanged.
                lookUpSupplier.EditValue = lueCart.GetColumnValue("c_name");
            }
            else
            {
                // Clearing the cart resets the discount amount to zero.
                amountEdit.Value = 0;
            }
        }

        private void OnCartButtonPressed_B(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                this.lueCart.EditValue = null;
            }
        }

        /// <summary>
        /// Starts the terminal void on voidWorker and returns at once without waiting for it.
        /// </summary>
        private void StartTerminalVoid(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.voidWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Prints a bank slip for the focused row of itemsGridView. Any failure while reading its
        /// ID ends the handler silently.
        /// </summary>
        private void PrintReceipt_B(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            int id = -1;
            try
            {
                id = Convert.ToInt32(this.itemsGridView.GetFocusedDataRow()["ID"]);
            }
            catch
            {
                return;
            }
            // Document_pos_type "NIP" prints the regular slip and "VID" prints the void slip. Any
            // other type prints nothing.
            if (this.itemsGridView.GetFocusedDataRow()["Document_pos_type"].ToString() == "NIP")
            {
                // The report is chosen by paper width: 56 uses the 56 layout and 76 uses the 75
                // layout. Any other width prints nothing. Margins come from the receipt margin
                // settings.
                if (PluginInterface.FormPlugin.DefaultSettings.PrinterPaperWidth == 56)
                    PluginInterface.FormPlugin.ShowPrint(new PluginForms.repBankTalon56()
                    {
                        Margins = { Left = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginLeft, Right = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginRight },
                        epos_id = id
                    });
                if (PluginInterface.FormPlugin.DefaultSettings.PrinterPaperWidth == 76)
                    PluginInterface.FormPlugin.ShowPrint(new PluginForms.repBankTalon75()
                    {
                        Margins = { Left = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginLeft, Right = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginRight },
                        epos_id = id
                    });
            }
            if (this.itemsGridView.GetFocusedDataRow()["Document_pos_type"].ToString() == "VID")
            {
                if (PluginInterface.FormPlugin.DefaultSettings.PrinterPaperWidth == 56)
                    PluginInterface.FormPlugin.ShowPrint(new PluginForms.repBankTalon56Void()
                    {
                        Margins = { Left = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginLeft, Right = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginRight },
                        epos_id = id
                    });
                // The void slip follows the same width rule as the regular slip above.
                if (PluginInterface.FormPlugin.DefaultSettings.PrinterPaperWidth == 76)
                    PluginInterface.FormPlugin.ShowPrint(new PluginForms.repBankTalon75Void()
                    {
                        Margins = { Left = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginLeft, Right = PluginInterface.FormPlugin.DefaultSettings.BarimtMarginRight },
                        epos_id = id
                    });
            }
         
        }
    }
}
