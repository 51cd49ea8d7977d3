/*
 * Runs the event handlers of a document editor that keeps its loaded tables in the shared DataSet
 * Data, reads and writes through Conn, and identifies the current document by full_id.
 * Line-changing actions write to the database first: filling a line from an earlier one, importing
 * a bundle and importing a spreadsheet. Only after a successful write do they set IsDBChanged and
 * call LoadTable. The total, discount, tax, deduction and payment editors all funnel into
 * RecalcTotals. The IsCalcEnabled flag stops the tax-amount and tax-rate handlers from
 * re-triggering each other. Both request grids reload through methods that apply one shared rule
 * locking the card amount.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Pos_Move
{
    public partial class Manage : PluginInterface.FormPlugin
    {
        /// <summary>
        /// Takes the focused row of ReceiptBandedView as the target and confirms with the user.
        /// When tbNdReceiptNumber has a value, it also picks a source line. It then runs
        /// FND_Line_Nup_Buulga and, for a saved document, Save_Tulult in one transaction, and
        /// reloads the form only after a commit.
        /// </summary>
        private void FillFromReceiptLine(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int targetLineId = -1;
            try
            {
                // A missing focused row or an id that will not convert lands in the catch block
                // and exits without a message.
                targetLineId = Convert.ToInt32(ReceiptBandedView.GetFocusedDataRow()["id"]);
            }
            catch
            {
                return;
            }

            // Any answer other than Yes cancels the action before any query runs.
            if (MessageBox.Show("Сонгосон мөрөөс нөхөж буулгах уу?", "Анхааруулга", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            // Stays -1 when tbNdReceiptNumber is empty, so the procedure is then called with -1 as
            // the source line id.
            int sourceLineId = -1;
            if (tbNdReceiptNumber.EditValue != null && tbNdReceiptNumber.EditValue.ToString() != string.Empty)
            {
                DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
                // Candidate source lines for full_id go into the "choose" table. One candidate is
                // taken directly, several open FNDChooseLine for the user to pick from, and none
                // stops the action with a message.
                DBRes.Fill(Data, "FND_Choose_Line", "choose");
                if (Data.Tables["choose"].Rows.Count > 0)
                {
                    if (Data.Tables["choose"].Rows.Count == 1)
                        sourceLineId = Convert.ToInt32(Data.Tables["choose"].Rows[0]["id"]);
                    else
                    {
                        var chooseForm = new FNDChooseLine();
                        chooseForm.Conn = Conn;
                        chooseForm.full_id = full_id;
                        // The chooser is disposed on both branches, and a cancel abandons the
                        // whole action.
                        if (chooseForm.ShowDialog() == DialogResult.OK)
                        {
                            sourceLineId = (chooseForm.nd_line_id);
                            chooseForm.Dispose();
                        }
                        else
                        {
                            chooseForm.Dispose();
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Энэ хэсгээс онооно уу?");
                    return;
                }
            }
            // The transaction opens only after every prompt, so a cancelled dialog never leaves it
            // open. The procedure and Save_Tulult share it, so their writes commit together.
            var sqlTransaction = Conn.BeginTransaction();
            var cmd = new SqlCommand("EXEC FND_Line_Nup_Buulga @full_id,@target_fnd_line_id,@source_fnd_line_id,@user_id,@client_desc", Conn);
            cmd.Transaction = sqlTransaction;

            cmd.Parameters.Add("@full_id", SqlDbType.NVarChar, 200).Value = full_id;
            cmd.Parameters.Add("@target_fnd_line_id", SqlDbType.Int).Value = targetLineId;
            cmd.Parameters.Add("@source_fnd_line_id", SqlDbType.Int).Value = sourceLineId;
            cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;
            // The description stored with the line records this workstation's computer name and
            // local_macAddress.
            cmd.Parameters.Add("@client_desc", SqlDbType.NVarChar, 500).Value = ("Энэ мөр " + SystemInformation.ComputerName + " нэртэй компьютераас, " + local_macAddress + " мак хаягтай сүлжээний картаар дамжуулан нөхөж буулгав.");

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // A failure during rollback is swallowed so that the SQL error from the procedure
                // is the message shown.
                try
                {
                    sqlTransaction.Rollback();
                }
                catch
                {

                }
                SetOrShowErrMsg("Нөхөж буулгах явцад алдаа гарлаа. " + ex.Message);
                return;
            }
            cmd.Dispose();

            // Save_Tulult runs only when full_id is non-empty, on the same transaction. A false
            // result returns before Commit.
            if (full_id != string.Empty)
                if (!Save_Tulult(sqlTransaction))
                {

                    return;
                }

            sqlTransaction.Commit();
            // After the commit, the lines, the nd journal and the side panel are reloaded so they
            // show what the procedure changed on the server.
            IsDBChanged = true;
            LoadTable();

            RefreshNdJor();
            RefreshSide();
            IsDirty = true;
        }

        /// <summary>
        /// Opens FBagtsDuudah for the source warehouse and the document date. It inserts one
        /// FND_Line row for each returned row that has a nomlol_id and a non-zero price column.
        /// </summary>
        private void ImportBagItems(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var bagForm = new FBagtsDuudah();
            bagForm.Conn = Conn;
            bagForm.warehouse_id = bteFromWH._choosed_id;
            bagForm.date = deDate.DateTime;
            if (bagForm.ShowDialog() == DialogResult.OK)
            {
                string description;
                string itemName;
                string itemCode;
                var inserted = false;
                description = string.Empty;
                // One command is reused for every row. Its parameters are cleared and rebuilt
                // before each insert.
                var cmd = new SqlCommand(string.Empty, Conn);

                cmd.CommandText = "INSERT INTO FND_Line(full_id,doc_date,nomlolt_id,tuhai,quantity,price,amount,unit_amount,vat_amount,client_desc,user_id,o_dtl_id,is_grouped_item) VALUES(@full_id,@doc_date,@nomlolt_id,@tuhai,@quantity,@price,@amount,@unit_amount,@vat_amount,@client_desc,@user_id,@o_dtl_id,@is_grouped_item)";
                foreach (DataRow row in bagForm.ds.Tables[0].Rows)
                {
                    if (!NULL.Contains(row["nomlol_id"]))
                    {
                        itemName = string.Empty;
                        itemCode = string.Empty;
                        if (!NULL.Contains(row["nomlol_name"]))
                            itemName = row["nomlol_name"].ToString();
                        if (!NULL.Contains(row["nomlol_code"]))
                            itemCode = row["nomlol_code"].ToString();
                        // Starts from the trimmed nomlol_code. For example, code "A12" and name
                        // "Soap" give "A12-Soap（A12", while an empty code with name "Soap" gives
                        // just "Soap".
                        description = row["nomlol_code"].ToString().Trim();
                        description = description.Length > 0 ? description + "-" + itemName + (itemCode.Trim() != string.Empty ? "（" + itemCode : string.Empty)
                            : itemName + (itemCode.Trim() != string.Empty ? "（" + itemCode : string.Empty);
                        decimal baseQuantity;
                        baseQuantity = decimal.Zero;
                        decimal amount;
                        amount = decimal.Zero;
                        decimal vatAmount;
                        vatAmount = decimal.Zero;
                        decimal conversion;
                        conversion = decimal.One;
                        // The price column is read into baseQuantity. A missing or zero value
                        // skips the row, and nothing is inserted for it.
                        if (!NULL.Contains(row["price"]))
                            baseQuantity = Convert.ToDecimal(row["price"]);
                        if (baseQuantity != decimal.Zero)
                        {
                            if (!NULL.Contains(row["tot_price"]))
                                amount = Convert.ToDecimal(row["tot_price"]);
                            if (!NULL.Contains(row["vat_amt"]))
                                vatAmount = Convert.ToDecimal(row["vat_amt"]);
                            if (!NULL.Contains(row["con_val"]))
                                conversion = Convert.ToDecimal(row["con_val"]);
                            // A zero con_val is reset to one so the quantity keeps its base value.
                            // For example, price 3 with con_val 12 inserts quantity 36 and price
                            // 12, and con_val 0 inserts quantity 3 and price 1.
                            if (conversion == decimal.Zero)
                                conversion = decimal.One;


                            cmd.Parameters.Clear();
                            // A saved document links the line by full_id with no doc_date. An
                            // unsaved one stores a null full_id and uses StartTime as doc_date.
                            if (full_id != string.Empty)
                            {
                                cmd.Parameters.Add("@full_id", SqlDbType.NVarChar, 200).Value = full_id;
                                cmd.Parameters.Add("@doc_date", SqlDbType.DateTime).Value = DBNull.Value;

                            }
                            else
                            {
                                cmd.Parameters.Add("@full_id", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                                cmd.Parameters.Add("@doc_date", SqlDbType.DateTime).Value = StartTime;
                            }
                            cmd.Parameters.Add("@nomlolt_id", SqlDbType.NVarChar, 200).Value = row["nomlol_id"];
                            cmd.Parameters.Add("@tuhai", SqlDbType.NVarChar, 200).Value = row["nomlol_name"];
                            cmd.Parameters.Add("@quantity", SqlDbType.Decimal).Value = baseQuantity * conversion;
                            cmd.Parameters.Add("@price", SqlDbType.Decimal).Value = conversion;
                            cmd.Parameters.Add("@amount", SqlDbType.Decimal).Value = amount;
                            // unit_amount is the amount without VAT. For example, tot_price 1120
                            // and vat_amt 120 give 1000.
                            cmd.Parameters.Add("@unit_amount", SqlDbType.Decimal).Value = (amount - vatAmount);
                            cmd.Parameters.Add("@vat_amount", SqlDbType.Decimal).Value = vatAmount;
                            cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;
                            cmd.Parameters.Add("@o_dtl_id", SqlDbType.NVarChar, 100).Value = DBNull.Value;
                            cmd.Parameters.Add("@is_grouped_item", SqlDbType.Decimal).Value = DBNull.Value;
                            cmd.Parameters.Add("@is_no_hasah_strict", SqlDbType.DateTime).Value = DBNull.Value;

                            cmd.Parameters.Add("@is_void", SqlDbType.Bit).Value = DefaultSettings.is_no_hasah_strict;

                            cmd.Parameters.Add("@client_desc", SqlDbType.NVarChar, 500).Value = ("Энэ мөр " + SystemInformation.ComputerName + " нэртэй компьютераас, " + local_macAddress + " мак хаягтай сүлжээний картаар дамжуулан нөхөж буулгав.");

                            // The first SQL error shows a message and returns. Rows inserted
                            // before it stay in the database, because no transaction wraps the
                            // loop, so the grid is reloaded when there are any.
                            try
                            {
                                cmd.ExecuteNonQuery();
                            }
                            catch (SqlException ex)
                            {
                                SetOrShowErrMsg("INSERT_FND_Line error: " + ex.Message);
                                cmd.Dispose();
                                bagForm.Dispose();
                                if (inserted)
                                    LoadTable();
                                return;
                            }
                            IsDBChanged = true;
                            inserted = true;
                        }
                    }
                }
                cmd.Parameters.Clear();
                cmd.Dispose();

                // Holds the description of the last row that had a nomlol_id, even if that row was
                // skipped for a zero price. It stays empty when no row had a nomlol_id.
                RemarkMemo.Text = description;
                // The grid reloads only when at least one insert succeeded.
                if (inserted)
                    LoadTable();
            }
            bagForm.Dispose();

        }

        /// <summary>
        /// Passes the document context to FReadExcel, which performs its own writes. The form
        /// reloads and marks itself changed only when the dialog reports IsDBChanged.
        /// </summary>
        private void ImportFromExcel(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var excelForm = new FReadExcel();
            excelForm.Conn = Conn;
            excelForm.full_id = full_id;
            excelForm.systemdate = StartTime;
            excelForm.warehouse_id = bteFromWH._choosed_id;
            excelForm.isEditable = isEditable;
            excelForm.ShowDialog();

            if (excelForm.IsDBChanged)
            {
                LoadTable();
                this.IsDBChanged = true;
                IsDirty = true;
            }
            excelForm.Dispose();
        }

        /// <summary>
        /// Derives three values from the editors. AmountDue is total minus discount, tax and
        /// deduction. PaymentTotal is cash plus card, bank and credit. ChangeAmount is paid minus
        /// due. For example, total 10000, discount 500, tax 950 and deduction 0 give a due of 8550,
        /// and 9000 paid in cash gives change of 450.
        /// </summary>
        private void RecalcTotals()
        {
            AmountDue.Value = TotalAmount.Value - DiscountAmount.Value - TaxAmount.Value - DeductionAmount.Value;
            PaymentTotal.Value = CashAmount.Value + CardAmount.Value + BankAmount.Value + CreditAmount.Value;
            ChangeAmount.Value = PaymentTotal.Value - AmountDue.Value;
            // The flag is cleared while TaxRatePercent is written, so any handler that checks it,
            // such as OnTaxRateChanged, returns early instead of recomputing TaxAmount from the
            // rate.
            if (IsCalcEnabled)
            {
                IsCalcEnabled = false;
                Decimal baseAmount = TotalAmount.Value;
                // With IsDiscountApplied the rate is measured after the discount. For example,
                // total 10000, discount 500 and tax 950 give 950 / 9500 × 100 = 10.
                if (IsDiscountApplied)
                    baseAmount = TotalAmount.Value - DiscountAmount.Value;
                // A zero base gives a rate of zero instead of dividing by zero.
                if (baseAmount != decimal.Zero)
                    TaxRatePercent.Value = TaxAmount.Value / baseAmount * Convert.ToDecimal(100.0);
                else
                    TaxRatePercent.Value = decimal.Zero;
                IsCalcEnabled = true;
            }
        }

        private void OnTotalsEdited(object sender, EventArgs e)
        {
            RecalcTotals();
        }

        private void OnRecalcButtonClick(object sender, EventArgs e)
        {
            RecalcTotals();
        }

        /// <summary>
        /// Does nothing while a recalculation holds IsCalcEnabled off. It marks the form dirty only
        /// for edits made outside loading.
        /// </summary>
        private void OnTaxAmountChanged(object sender, EventArgs e)
        {
            if (!IsCalcEnabled)
            {
                return;
            }
            RecalcTotals();
            if (!isLoading)
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// Works the reverse way to RecalcTotals: tax = base / 100 × rate. For example, base 9500
        /// at rate 10 gives 950. Because the flag is false when RecalcTotals runs here, that call
        /// updates due, paid and change but does not recompute the rate from the tax just written.
        /// </summary>
        private void OnTaxRateChanged(object sender, EventArgs e)
        {
            if (!IsCalcEnabled)
                return;
            IsCalcEnabled = false;
            Decimal baseAmount = TotalAmount.Value;
            if (IsDiscountApplied)
                baseAmount = TotalAmount.Value - DiscountAmount.Value;
            TaxAmount.Value = baseAmount / Convert.ToDecimal(100) * TaxRatePercent.Value;
            RecalcTotals();
            IsCalcEnabled = true;
        }

        /// <summary>
        /// Shows one of two messages, chosen by IsDiscountApplied.
        /// </summary>
        private void ShowDiscountHint(object sender, EventArgs e)
        {
            if (!IsDiscountApplied)
            {
                SetOrShowErrMsg("Томилгоо зөвхөн үндсэн үйл ажиллагаанд хамааруулна. Борлуулсан үнэ /МнТ/ дүн 0 байна.");
                return;
            }
            SetOrShowErrMsg("Томилгоо зөвхөн үндсэн үйл ажиллагаанд хамааруулна. Тооцоолсон үнийн дүн /МнТ/ 0 байна.");
        }

        /// <summary>
        /// With is_OF_DB set, the cash account lookup is editable only while the cash amount is
        /// positive.
        /// </summary>
        private void OnCashPaidChanged(object sender, EventArgs e)
        {
            if (DefaultSettings.is_OF_DB)
            {
                if (CashAmount.Value > decimal.Zero)
                    CashLookup.Properties.ReadOnly = false;
                else
                    CashLookup.Properties.ReadOnly = true;
            }
            RecalcTotals();
        }

        /// <summary>
        /// Outside loading, the card amount is copied into ndvat_amt_addtional. This happens only
        /// when the summary table exists and has exactly one row.
        /// </summary>
        private void OnCardPaidChanged(object sender, EventArgs e)
        {
            if (!isLoading)
                if (Data.Tables.IndexOf(SummaryTableName) >= 0)
                    if (Data.Tables[SummaryTableName].Rows.Count == 1)
                    {
                        Data.Tables[SummaryTableName].Rows[0]["ndvat_amt_addtional"] = CardAmount.Value;
                    }
            RecalcTotals();
        }

        private void OnBankPaidChanged(object sender, EventArgs e)
        {
            if (DefaultSettings.is_OF_DB)
            {
                if (BankAmount.Value > decimal.Zero)
                    BankLookup.Properties.ReadOnly = false;
                else
                    BankLookup.Properties.ReadOnly = true;
            }
            RecalcTotals();
        }

        /// <summary>
        /// A positive credit amount also unlocks deDateEndAU, and a zero amount locks both editors
        /// again.
        /// </summary>
        private void OnCreditPaidChanged(object sender, EventArgs e)
        {
            if (DefaultSettings.is_OF_DB)
            {

                if (CreditAmount.Value > decimal.Zero)
                    CreditLookup.Properties.ReadOnly = false;
                else
                    CreditLookup.Properties.ReadOnly = true;
                if (CreditAmount.Value > decimal.Zero)
                    deDateEndAU.Properties.ReadOnly = false;
                else
                    deDateEndAU.Properties.ReadOnly = true;
            }
            RecalcTotals();
        }

        private void OnDeductionChanged(object sender, EventArgs e)
        {
            RecalcTotals();
        }

        /// <summary>
        /// The Close button opens the FCartRefAU module with the current partner id and UserID, and
        /// the Right button clears the partner. From the module's result, element 1 being true
        /// reloads the partner list, and a positive element 0 becomes the new selection.
        /// </summary>
        private void OnPartnerButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
            {
                int selectedId = -1;
                try
                {
                    // An empty or non-numeric edit value leaves -1, which is passed to the module
                    // as the current id.
                    selectedId = Convert.ToInt32(PartnerLookup.EditValue);
                }
                catch
                {

                }

                object[] args = new object[] {selectedId, UserID};
                object[] result = ShowModule("FCartRefAU", args).resultList;
                // A null result shows a message. A result with only one element is ignored without
                // a message.
                if (result == null)
                {
                    SetOrShowErrMsg("Сонгосон утга байхгүй байна.");
                    return;
                }
                if (result.Length > 1)
                {
                    if (!NULL.Contains(result[1]) && Convert.ToBoolean(result[1]))
                    {
                        DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.NVarChar, 50)).Value = bteFromWH._choosed_id;
                        // The list is reloaded before EditValue is set, so the returned id can
                        // already be found in the new data source.
                        DBRes.Fill(Data, "SELECT a.id,a.name,a.rest_amount FROM ACC_CART_Ref_v a WHERE a.warehouse_id=@warehouse_id ORDER BY a.name", PartnerTableName);

                        PartnerLookup.Properties.DataSource = Data.Tables[PartnerTableName];
                    }
                    if (!NULL.Contains(result[0]) && Convert.ToInt32(result[0]) > 0)
                    {
                        PartnerLookup.EditValue = Convert.ToInt32(result[0]);
                    }
                }
            }
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Right)
            {
                PartnerLookup.EditValue = null;
            }
        }

        /// <summary>
        /// While IsPartnerLookupEnabled is set, copies the selected partner's regno into RegNoEdit.
        /// A blank regno clears the company name instead. RegNoEdit is reset first so the previous
        /// partner's number never carries over.
        /// </summary>
        private void OnPartnerSelected(object sender, EventArgs e)
        {
            if (IsPartnerLookupEnabled)
            {
                RegNoEdit.EditValue = DBNull.Value;
                if (!NULL.Contains(PartnerLookup.GetColumnValue("regno")) && PartnerLookup.GetColumnValue("regno").ToString().Trim() != string.Empty)
                {
                    RegNoEdit.EditValue = PartnerLookup.GetColumnValue("regno");
                    // LastRegNo is shared with the key and text handlers, so the same number opens
                    // the lookup dialog only once.
                    if (RegNoEdit.Text.Trim() != this.LastRegNo.Trim())
                    {
                        this.LastRegNo = RegNoEdit.Text.Trim();
                        LookupCompany(null, null);
                        return;
                    }

                }
                else
                    CompanyNameEdit.Text = string.Empty;
            }
        }

        /// <summary>
        /// Behaves like the partner handler, but fills ContactLookup and ContactTableName.
        /// </summary>
        private void OnContactButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
            {
                int selectedId = -1;
                try
                {
                    selectedId = Convert.ToInt32(ContactLookup.EditValue);
                }
                catch
                {

                }

                object[] args = new object[] { selectedId, UserID };
                object[] result = ShowModule("FCartRefAU", args).resultList;
                if (result == null)
                {
                    SetOrShowErrMsg("Сонгосон утга байхгүй байна.");
                    return;
                }
                if (result.Length > 1)
                {
                    if (!NULL.Contains(result[1]) && Convert.ToBoolean(result[1]))
                    {
                        DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.NVarChar, 50)).Value = bteFromWH._choosed_id;
                        DBRes.Fill(Data, "SELECT a.id,a.name,a.rest_amount FROM ACC_CART_Ref_v a WHERE a.warehouse_id=@warehouse_id ORDER BY a.name", ContactTableName);

                        ContactLookup.Properties.DataSource = Data.Tables[ContactTableName];
                    }
                    if (!NULL.Contains(result[0]) && Convert.ToInt32(result[0]) > 0)
                    {
                        ContactLookup.EditValue = Convert.ToInt32(result[0]);
                    }
                }
            }
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Right)
            {
                ContactLookup.EditValue = null;
            }
        }

        /// <summary>
        /// Enter starts a lookup at any length, but only for a number that differs from LastRegNo.
        /// </summary>
        private void OnRegNoKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (RegNoEdit.Text.Trim() != this.LastRegNo.Trim())
                {
                    this.LastRegNo = RegNoEdit.Text.Trim();
                    LookupCompany(null, null);
                }
            }
        }

        /// <summary>
        /// Starts a lookup once the trimmed text reaches seven characters. Every further change
        /// produces a new number and therefore another lookup.
        /// </summary>
        private void OnRegNoTextChanged(object sender, EventArgs e)
        {
            if (RegNoEdit.Text.Trim().Length >= 7)
                if (RegNoEdit.Text.Trim() != this.LastRegNo.Trim())
                {
                    this.LastRegNo = RegNoEdit.Text.Trim();
                    LookupCompany(null, null);
                }
        }

        /// <summary>
        /// Sends the trimmed, upper-cased registration number to FGetComnameFromTatvar. On OK, it
        /// fills the company name and, for POS API version _1, the merchant TIN. The company name
        /// is focused and selected on either outcome so the user can correct it or type it.
        /// </summary>
        private void LookupCompany(object sender, EventArgs e)
        {
            PluginForms.FGetComnameFromTatvar companyForm = new PluginForms.FGetComnameFromTatvar();
            companyForm.regno = RegNoEdit.EditValue.ToString().Trim().ToUpper();
            if (companyForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CompanyNameEdit.Text = companyForm.company_name;
                if (DefaultSettings.posapi_Version == DefaultSettings.POSAPI_VERSION._1)
                    MerchantTinEdit.EditValue = companyForm.merchantTin;
            }
            CompanyNameEdit.Select();
            CompanyNameEdit.SelectAll();
            companyForm.Dispose();
        }

        /// <summary>
        /// Ignored during loading. A selected cart sets the tax to the discounted total times its
        /// discount_percent / 100 and takes its customer as the partner. For example, total 10000,
        /// discount 500 and 5 percent give 475. Clearing the cart zeroes the tax.
        /// </summary>
        private void OnCartChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;
            if (!NULL.Contains(lueCart.EditValue))
            {
                TaxAmount.Value = (TotalAmount.Value - DiscountAmount.Value) * Convert.ToDecimal(lueCart.GetColumnValue("discount_percent")) / (new decimal(100));
                PartnerLookup.EditValue = lueCart.GetColumnValue("customer_id");
            }
            else
            {
                TaxAmount.Value = decimal.Zero;
            }
        }

        private void OnCartButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Right)
            {
                lueCart.EditValue = null;
            }
        }

        /// <summary>
        /// Reloads the request rows for full_id into LinesTableName.
        /// </summary>
        private void ReloadLines()
        {
            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(Data, "SELECT a.id,a.doc_date,a.is_success,a.is_block,a.status_name,CASE WHEN a.is_block = 1 THEN N'Хүлээгдэж байгаа' ELSE N'Дууссан' END AS is_m_cb,a.amount,a.payed_amount,a.client_desc,a.void_desc,a.txt_response,a.txt_dump,a.customer_vat_no,a.txt_uuid,a.is_void,a.bill_type  FROM [dbo].EPOS_KANB_Request_v a WHERE a.t1_full_id=@full_id ORDER BY a.doc_date DESC", LinesTableName, CommandType.StoredProcedure);
            LinesGrid.DataSource = Data.Tables[LinesTableName];
            // The card amount becomes read-only while either request table has rows.
            // ReloadDigipayLines applies the same test, so the order in which the two reload does
            // not matter.
            if ((Data.Tables.IndexOf(LinesTableName) >= 0 && Data.Tables[LinesTableName].Rows.Count > 0) || (Data.Tables.IndexOf(DigipayTableName) >= 0 && Data.Tables[DigipayTableName].Rows.Count > 0))
                CardAmount.Properties.ReadOnly = true;
            else
                CardAmount.Properties.ReadOnly = false;
        }

        /// <summary>
        /// Reads txt_uuid from the focused request row. It rejects rows already marked is_void,
        /// asks for confirmation, and then has FLoading perform VOID_EPOS with that uuid. The grid
        /// reloads whatever the outcome.
        /// </summary>
        private void VoidReceipt(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string receiptUuid = string.Empty;
            try
            {
                receiptUuid = LinesGridView.GetFocusedDataRow()["txt_uuid"].ToString();
            }
            catch
            {
                return;
            }
            if (!NULL.Contains(LinesGridView.GetFocusedDataRow()["is_void"]) && Convert.ToBoolean(LinesGridView.GetFocusedDataRow()["is_void"]))
            {
                MessageBox.Show(this, "Цуцлагдсан баримт байна!");
                return;
            }
            if (MessageBox.Show(this, "Сонгосон гүйлгээг И-Баримт системээс цуцлах уу?", "Анхааруулга", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;

            var frm = new EPos_Kanb_Staffs.FLoading();
            frm.Conn = Conn;
            frm.which_action = EPos_Kanb_Staffs.FLoading.EPOS_ACTION.VOID_EPOS;
            frm.full_id = this.full_id;
            frm.db_ref_no_for_void = receiptUuid;
            frm.ShowDialog();
            frm.Dispose();
            ReloadLines();
        }

        /// <summary>
        /// Chooses the report from bill_type, S_CASH for a normal slip or S_CASH_V for a void slip,
        /// and from paper width 56 or 76. Any other type or width prints nothing.
        /// </summary>
        private void PrintReceipt(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int id = -1;
            try
            {
                id = Convert.ToInt32(LinesGridView.GetFocusedDataRow()["id"]);
            }
            catch
            {

                return;
            }

            if (LinesGridView.GetFocusedDataRow()["bill_type"].ToString() == "S_CASH")
            {
                if (DefaultSettings.PrinterPaperWidth == 56)
                    ShowPrint(new PluginForms.repBankTalon56(){Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, epos_id = id});
                if (DefaultSettings.PrinterPaperWidth == 76)
                    ShowPrint(new PluginForms.repBankTalon75() { Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, epos_id = id });
            }
            if (LinesGridView.GetFocusedDataRow()["bill_type"].ToString() == "S_CASH_V")
            {
                if (DefaultSettings.PrinterPaperWidth == 56)
                    ShowPrint(new PluginForms.repBankTalon56Void() { Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, epos_id = id });
                if (DefaultSettings.PrinterPaperWidth == 76)
                    ShowPrint(new PluginForms.repBankTalon75Void() { Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, epos_id = id });
            }
        }

        private void OnPrintClick(object sender, EventArgs e)
        {
            // Reuses PrintReceipt, which reads only the focused row and ignores both arguments.
            PrintReceipt(null, null);
        }

        /// <summary>
        /// Loads the Digipay requests for full_id into DigipayTableName and then applies the shared
        /// card-amount lock.
        /// </summary>
        private void ReloadDigipayLines()
        {
            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(Data, "SELECT a.id,a.ObjectId,a.doc_date,a.is_success,a.message,a.total_amount,a.total_bank_fee,a.total_vat,a.total_city_tax,a.client_desc,a.is_void,a.bill_type FROM [dbo].Dgpy_Request_v a WHERE a.t1_full_id=@full_id ORDER BY a.doc_date DESC", DigipayTableName, CommandType.StoredProcedure);
            VoidLinesGrid.DataSource = Data.Tables[DigipayTableName];
            if ((Data.Tables.IndexOf(LinesTableName) >= 0 && Data.Tables[LinesTableName].Rows.Count > 0) || (Data.Tables.IndexOf(DigipayTableName) >= 0 && Data.Tables[DigipayTableName].Rows.Count > 0))
                CardAmount.Properties.ReadOnly = true;
            else
                CardAmount.Properties.ReadOnly = false;
        }

        /// <summary>
        /// Follows the same steps as VoidReceipt, but passes the row id to Digipay_Staffs.FLoading
        /// with SEND_REQUEST_FOR_RET.
        /// </summary>
        private void VoidDigipay(object sender, EventArgs e)
        {

            int id = -1;
            try
            {
                id = Convert.ToInt32(DigipayGridView.GetFocusedDataRow()["id"]);
            }
            catch
            {

                return;
            }
            if (!NULL.Contains(DigipayGridView.GetFocusedDataRow()["is_void"]) && Convert.ToBoolean(DigipayGridView.GetFocusedDataRow()["is_void"]))
            {
                MessageBox.Show(this, "Цуцлагдсан баримт байна!");
                return;
            }
            if (MessageBox.Show(this, "Сонгосон гүйлгээг И-Баримт системээс цуцлах уу?", "Анхааруулга", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;

            var frm = new Digipay_Staffs.FLoading();
            frm.Conn = Conn;
            frm.which_action = Digipay_Staffs.FLoading.EPOS_ACTION.SEND_REQUEST_FOR_RET;
            frm.full_id = this.full_id;
            frm.digipay_row_id = id;
            frm.ShowDialog();
            frm.Dispose();
            ReloadDigipayLines();
        }

        /// <summary>
        /// Works like PrintReceipt, but matches TRANSFER and S_CASH_V and passes the row id as
        /// line_id.
        /// </summary>
        private void PrintDigipay(object sender, EventArgs e)
        {
            int id = -1;
            try
            {
                id = Convert.ToInt32(DigipayGridView.GetFocusedDataRow()["id"]);
            }
            catch
            {

                return;
            }

            if (DigipayGridView.GetFocusedDataRow()["bill_type"].ToString() == "TRANSFER")
            {
                if (DefaultSettings.PrinterPaperWidth == 56)
                    ShowPrint(new PluginForms.repBankTalon56DigiPay() { Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, line_id = id });
                if (DefaultSettings.PrinterPaperWidth == 76)
                    ShowPrint(new PluginForms.repBankTalon75DigiPay() { Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, line_id = id });
            }
            if (DigipayGridView.GetFocusedDataRow()["bill_type"].ToString() == "S_CASH_V")
            {
                if (DefaultSettings.PrinterPaperWidth == 56)
                    ShowPrint(new PluginForms.repBankTalon56DigiPayVoid() { Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, line_id = id });
                if (DefaultSettings.PrinterPaperWidth == 76)
                    ShowPrint(new PluginForms.repBankTalon75DigiPayVoid() { Margins = { Left = DefaultSettings.BarimtMarginLeft, Right = DefaultSettings.BarimtMarginRight }, line_id = id });
            }
        }
    }
}
