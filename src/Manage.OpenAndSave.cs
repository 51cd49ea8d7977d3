/*
 * Drives one internal stock-movement document through its life in the form: loading or creating
 * it, then saving, confirming or cancelling confirmation, printing, and handing results back on
 * close. InitializeForm runs in one of two modes chosen by full_id. When it is empty, a new
 * document is started and any sale lines passed in paramList are inserted. Otherwise the stored
 * header row is read into the controls and the lines are reloaded. The later handlers rely on
 * state it leaves behind: is_confirmed, cartId, activeRowIndex and IsDBChanged. ValidateOnClose
 * reports full_id and IsDBChanged through resultList and can veto a cancel.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Diagnostics;

using PluginInterface;
using PluginForms;
using EBarimt_Staffs;

using Newtonsoft.Json;
using Digipay_Staffs;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using EPos_Kanb_Staffs;
using DevExpress.Data;

namespace Pos_Move
{
    public partial class Manage : PluginInterface.FormPlugin
    {
        private void InitializeForm(object sender, EventArgs e)
        {
            ShowLoading(LoadData_from_DB, "Уншиж байна. Түр хүлээнэ үү...");

            PartnerLookup.Properties.DataSource = Data.Tables[PartnerTableName];
            ContactLookup.Properties.DataSource = Data.Tables[ContactTableName];
            lueCart.Properties.DataSource = Data.Tables[cartTableName];
            // Outside the is_OF_DB database the approval labels, staff pickers and end date have
            // no data to show, so they are hidden in both modes.
            if (!DefaultSettings.is_OF_DB)
            {
                cashLookupLabel.Visible = false;
                CashLookup.Visible = false;
                bankLookupLabel.Visible = false;
                BankLookup.Visible = false;
                creditLookupLabel.Visible = false;
                CreditLookup.Visible = false;
                endDateLabel.Visible = false;
                deDateEndAU.Visible = false;
            }
            // An empty full_id means a new document; any other value is the id of an existing
            // document to edit.
            if (full_id == string.Empty)
            {
                Text = "Дотоод хөдөлгөөн нэмэх цонх";
                deDate.EditValue = StartTime;
                int from_wh_id = -1;
                // Sale hand-off mode needs paramList slots 1 to 6 all non-null: source warehouse,
                // active row index, title, partner, the DataTable of sale lines, and the keep-open
                // flag.
                if ((paramList != null) && (paramList.Length > 6) && (!NULL.Contains(paramList[1])) && (!NULL.Contains(paramList[2])) && (!NULL.Contains(paramList[3]))
                    && (!NULL.Contains(paramList[4])) && (!NULL.Contains(paramList[5])) && (!NULL.Contains(paramList[6])))
                {
                    from_wh_id = Convert.ToInt32(paramList[1]);
                    activeRowIndex = Convert.ToInt32(paramList[2]);
                    titleEdit.EditValue = paramList[3].ToString();
                    PartnerLookup.EditValue = paramList[4];
                    DataTable temp_dtb_fr_saleRows = (DataTable)paramList[5];
                    KeepOpen = Convert.ToBoolean(paramList[6]);
                    // One command object is reused for every sale line, and its parameters are
                    // cleared at the top of each pass. Each row becomes one inserted line stamped
                    // with StartTime and the current UserID.
                    SqlCommand command = new SqlCommand(
                        "nomin_hodolgoon_mtbl_insert @nn_hodolgoon=@nn_hodolgoon, @date_hodolgoon=@date_hodolgoon, @IUT_hodolgoon=@IUT_hodolgoon," + 
                            "@negj_hodolgoon=@negj_hodolgoon, @ner_hodolgoon=@ner_hodolgoon, @too_hodolgoon=@too_hodolgoon, @zardal_hodolgoon=@zardal_hodolgoon," +
                            "@niit_zardal_hodolgoon=@niit_zardal_hodolgoon, @ajiltan_id_hodolgoon=@ajiltan_id_hodolgoon, " +
                            "@comment = @comment, @hasah = @hasah, @olgogdson_too = @olgogdson_too, @date_zahialga = @date_zahialga, @zahialsan = @zahialsan," +
                            "@uldegdel_too = @uldegdel_too, @is_ignore_hasah_strict = @is_ignore_hasah_strict, @create_desc = @create_desc", Conn);
                    foreach (DataRow row in temp_dtb_fr_saleRows.Rows)
                    {
                        command.Parameters.Clear();
                        command.Parameters.Add("@nn_hodolgoon", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                        command.Parameters.Add("@date_hodolgoon", SqlDbType.DateTime).Value = StartTime;
                        command.Parameters.Add("@IUT_hodolgoon", SqlDbType.NVarChar, 200).Value = row["IUT"];
                        command.Parameters.Add("@negj_hodolgoon", SqlDbType.NVarChar, 200).Value = row["unit"];
                        command.Parameters.Add("@ner_hodolgoon", SqlDbType.NVarChar, 200).Value = row["npwm"];
                        command.Parameters.Add("@too_hodolgoon", SqlDbType.Decimal).Value = row["qty"];
                        command.Parameters.Add("@zardal_hodolgoon", SqlDbType.Decimal).Value = row["cost"];
                        command.Parameters.Add("@niit_zardal_hodolgoon", SqlDbType.Decimal).Value = row["total_cost"];
                        command.Parameters.Add("@hasah", SqlDbType.NVarChar, 200).Value = row["srok"];
                        command.Parameters.Add("@ajiltan_id_hodolgoon", SqlDbType.Int).Value = UserID;
                        // A blank or whitespace srok value is sent as DBNull rather than an empty
                        // string.
                        if (row["srok"].ToString().Trim().Length > 0)
                        {
                            command.Parameters.Add("@srok", SqlDbType.NVarChar, 100).Value = row["srok"];
                        }
                        else
                        {
                            command.Parameters.Add("@srok", SqlDbType.NVarChar, 100).Value = DBNull.Value;
                        }
                        if (!NULL.Contains(row["olgogdson_too"]))
                        {
                            command.Parameters.Add("@olgogdson_too", SqlDbType.Decimal).Value = row["olgogdson_too"];
                        }
                        else
                        {
                            command.Parameters.Add("@olgogdson_too", SqlDbType.Decimal).Value = DBNull.Value;
                        }
                        // An order date is passed only when it is non-null and not blank, so an
                        // empty string never reaches the DateTime parameter.
                        if ((!NULL.Contains(row["date_zahialga"])) && (row["date_zahialga"].ToString().Trim().Length > 0))
                        {
                            command.Parameters.Add("@date_zahialga", SqlDbType.DateTime).Value = row["date_zahialga"];
                        }
                        else
                        {
                            command.Parameters.Add("@date_zahialga", SqlDbType.DateTime).Value = DBNull.Value;
                        }
                        if (!NULL.Contains(row["zahialsan"]))
                        {
                            command.Parameters.Add("@zahialsan", SqlDbType.NVarChar, 200).Value = row["zahialsan"];
                        }
                        else
                        {
                            command.Parameters.Add("@zahialsan", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                        }
                        if (!NULL.Contains(row["comment"]))
                        {
                            command.Parameters.Add("@comment", SqlDbType.NVarChar, 200).Value = row["comment"];
                        }
                        else
                        {
                            command.Parameters.Add("@comment", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                        }
                        if (!NULL.Contains(row["uldegdel_too"]))
                        {
                            command.Parameters.Add("@uldegdel_too", SqlDbType.Decimal).Value = row["uldegdel_too"];
                        }
                        else
                        {
                            command.Parameters.Add("@uldegdel_too", SqlDbType.Decimal).Value = DBNull.Value;
                        }
                        // The strictness override comes from global settings, so every line of the
                        // document is inserted with the same value.
                        command.Parameters.Add("@is_ignore_hasah_strict", SqlDbType.Bit).Value = DefaultSettings.is_no_hasah_strict;
                        // The machine name and local_macAddress are stored with each line to
                        // record where it was created.
                        command.Parameters.Add("@create_desc", SqlDbType.NVarChar, 500).Value = "Created in computer: "
                            + SystemInformation.ComputerName + " and LAN ip address is:" + local_macAddress + " .";

                        // The first failing insert shows the error and leaves InitializeForm
                        // early. Rows inserted before it are not rolled back here, and IsDBChanged
                        // stays unset.
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SetOrShowErrMsg("Уг дотоод хөдөлгөөний форм хадгалахад алдаа гарлаа. Алдаа: " + ex.Message);
                            command.Dispose();
                            return;
                        }
                    }
                    command.Parameters.Clear();
                    command.Dispose();

                    // Flagged so that ValidateOnClose reports the lines as written and the caller
                    // knows to refresh.
                    IsDBChanged = true;
                }
                LoadTable();
                clearIdOnError = true;
                is_confirmed = false;
                // A source warehouse passed in from the sale takes priority. Otherwise the active
                // warehouse is preselected, but only if it appears in the picker's first table.
                if ((activeRowIndex > -1) && (from_wh_id > -1))
                {
                    bteFromWH._choosed_id = from_wh_id;
                }
                else if (bteFromWH.ds.Tables[0].Select("id = " + DefaultSettings.active_warehouse_id + "").Length > 0)
                {
                    bteFromWH._choosed_id = Convert.ToInt32(bteFromWH.ds.Tables[0].Select("id = " + DefaultSettings.active_warehouse_id + "")[0]["id"]);
                }
                // activeRowIndex above -1 means the form was opened from a sale, so the credit
                // amount starts as the full amount due.
                if (activeRowIndex > -1)
                {
                    CreditAmount.Value = AmountDue.Value;
                    // The registration number is copied only when the partner lookup is enabled
                    // and the partner has a real regno, meaning not empty and not the "noORseller"
                    // marker.
                    if ((IsPartnerLookupEnabled) && (!NULL.Contains(PartnerLookup.EditValue)) && (!NULL.Contains(PartnerLookup.GetColumnValue("regno"))) && (PartnerLookup.GetColumnValue("regno")).ToString().Trim() != string.Empty
                        && (PartnerLookup.GetColumnValue("regno")).ToString().Trim() != "noORseller")
                    {
                        RegNoEdit.EditValue = PartnerLookup.GetColumnValue("regno");
                        LastRegNo = (PartnerLookup.GetColumnValue("regno")).ToString();
                        CompanyNameEdit.Text = (PartnerLookup.GetColumnValue("OrgName")).ToString();
                        // The merchant TIN is fetched only when VAT is enabled or POS API version
                        // 1 is in use. A successful call that returns no data cancels the form. A
                        // failed call is ignored and the TIN is left blank.
                        if ((DefaultSettings.is_enable_VAT) || (DefaultSettings.posapi_Version == DefaultSettings.POSAPI_VERSION.Ver_1))
                        {
                            Common_Output co = GetMerchantTIN_by_regno((PartnerLookup.GetColumnValue("regno")).ToString());
                            if (co.is_succeeded)
                            {
                                if (co.data != null)
                                {
                                    MerchantTinEdit.Text = co.data.ToString().Trim();
                                }
                                else
                                {
                                    SetOrShowErrMsg((PartnerLookup.GetColumnValue("regno")).ToString() + " дугаартай харилцагч байхгүй. Харилцагчийн жагсаалтаас бүртгүүлээд дахин оролдоно уу.");
                                    DialogResult = DialogResult.Cancel;
                                    return;
                                }
                            }
                        }
                    }
                    // When opened from a sale, the source warehouse is locked and the receipt-fill,
                    // bag import, add-line and delete-line actions are disabled, so the lines stay
                    // those of the sale.
                    bteFromWH.Properties.ReadOnly = true;
                    BarItemFillFromReceipt.Enabled = false;
                    BarItemImportBag.Enabled = false;
                    BarItemAddLine.Enabled = false;
                    BarItemDeleteLine.Enabled = false;
                    menuDeleteLine.Enabled = false;
                }
            }
            else
            {
                Text = "Дотоод хөдөлгөөн засах цонх";
                bteFromWH.Properties.ReadOnly = true;
                // The header row is loaded into table "temp6" by a direct query when is_OF_DB is
                // true and by a stored procedure otherwise. Both are filtered by full_id.
                if (DefaultSettings.is_OF_DB)
                {
                    using (SqlDataAdapter daHeader = new SqlDataAdapter(
                        "SELECT fp.main_id, fp.format_id as 'format_id', mtbl.ddtd_no FROM [hodolgoon_tseverlel] AS fp (nolock) " +
                            "INNER JOIN [mtbl4] AS mtbl (nolock) ON fp.[main_id] = mtbl.[main_id] " +
                        "WHERE fp.[main_id] = @main_id AND mtbl.ddtd_no IS NOT NULL AND mtbl.ddtd_no <> '' " +
                        "ORDER BY transaction_date DESC, fp.main_id DESC", Conn))
                    {
                        daHeader.SelectCommand.Parameters.Add("@main_id", SqlDbType.NVarChar, 50).Value = full_id;
                        daHeader.Fill(Data, "temp6");
                    }
                }
                else
                {
                    using (SqlDataAdapter daHeader = new SqlDataAdapter("EXEC OF_DB_9.dbo.callASP21Bill_select @main_id", Conn))
                    {
                        daHeader.SelectCommand.Parameters.Add("@main_id", SqlDbType.NVarChar, 50).Value = full_id;
                        daHeader.Fill(Data, "temp6");
                    }
                }
                // Any error while reading isPromo is swallowed and lookupNameEdit keeps its
                // current text.
                try
                {
                    SqlDataAdapter da = new SqlDataAdapter("SELECT TOP 1 isPromo FROM dbo.nomin_hodolgoon_mtbl (nolock) WHERE nn_hodolgoon = @nn_hodolgoon", Conn);
                    da.SelectCommand.Parameters.Add("@nn_hodolgoon", SqlDbType.NVarChar, 50).Value = full_id;
                    DataTable dtbTemp = new DataTable();
                    da.Fill(dtbTemp);
                    da.Dispose();
                    if (dtbTemp.Rows.Count > 0)
                    {
                        lookupNameEdit.Text = dtbTemp.Rows[0]["isPromo"].ToString().Trim();
                    }
                }
                catch
                {
                }
                // The header query must return at least one row; if it returns none, Rows[0]
                // throws.
                DataRow rrow = Data.Tables["temp6"].Rows[0];
                if (!NULL.Contains(rrow["from_wh"]))
                {
                    activeRowIndex = Convert.ToInt32(rrow["from_wh"]);
                }
                if (!NULL.Contains(rrow["descr"]))
                {
                    titleEdit.EditValue = rrow["descr"];
                }
                deDate.EditValue = rrow["transaction_date"];
                RemarkMemo.Text = rrow["srok"].ToString();
                memoComment.Text = rrow["comment"].ToString();
                tbNdReceiptNumber.EditValue = rrow["ndatnnumber"];
                txtLogUser.EditValue = rrow["tran_note"];
                receiptTypeEdit.EditValue = rrow["printout_alldrug_sum"];
                referenceEdit.EditValue = rrow["internal_note"];
                phoneEdit.EditValue = rrow["total_shipment_cost"];
                addressEdit.EditValue = rrow["subsidy_sum_print"];
                contactEdit.EditValue = rrow["return_value_margin"];
                receiptCodeEdit.EditValue = rrow["receipt_code"];
                deNDReceiptDate.EditValue = rrow["ndatndate"];
                if (!NULL.Contains(rrow["ndatnnumber"]))
                {
                    // Only status values 1 and 2 change the label. Status 2 also reveals the
                    // reason fields and fills them when a reason is stored.
                    if ((!NULL.Contains(rrow["isTransFerred"])) && (Convert.ToInt32(rrow["isTransFerred"]) == 1))
                    {
                        receiptKindEdit.Text = "ДАМЖСАН";
                    }
                    if ((!NULL.Contains(rrow["isTransFerred"])) && (Convert.ToInt32(rrow["isTransFerred"]) == 2))
                    {
                        receiptKindEdit.Text = "ИЛГЭЭГДЭХГҮЙ";
                        lblNoSendReason.Visible = true;
                        noSendReasonEdit.Visible = true;
                        if (!NULL.Contains(rrow["noSendReason"]))
                        {
                            noSendReasonEdit.Text = rrow["noSendReason"].ToString();
                        }
                    }
                }
                if (!NULL.Contains(rrow["from_warehouse"]))
                {
                    bteFromWH._choosed_id = Convert.ToInt32(rrow["from_warehouse"]);
                }
                if (!NULL.Contains(rrow["pos"]))
                {
                    PartnerLookup.EditValue = Convert.ToInt32(rrow["pos"]);
                }
                if (!NULL.Contains(rrow["emp"]))
                {
                    ContactLookup.EditValue = Convert.ToInt32(rrow["emp"]);
                }
                // cartId keeps the cart the document was loaded with. On save, a change of cart
                // makes SaveAndClose recheck both the old cart and the new one.
                if (!NULL.Contains(rrow["cart"]))
                {
                    lueCart.EditValue = Convert.ToInt32(rrow["cart"]);
                    cartId = Convert.ToInt32(lueCart.EditValue);
                }
                RegNoEdit.EditValue = rrow["regno"];
                LastRegNo = rrow["regno"].ToString();
                CompanyNameEdit.EditValue = rrow["date_b"];
                MerchantTinEdit.EditValue = rrow["cost_b"];
                bankAccountEdit.EditValue = rrow["cost_a"];
                DeductionAmount.EditValue = rrow["guest_id"];
                TaxAmount.EditValue = rrow["discount_b"];
                CashAmount.EditValue = rrow["discount_e"];
                CardAmount.EditValue = rrow["cost"];
                BankAmount.EditValue = rrow["vat_sum"];
                CreditAmount.EditValue = rrow["date_add_dt"];
                ChangeAmount.EditValue = rrow["change_sum"];
                // The stored change amount is added back into the cash field. For example, cash
                // 9000 and change 1000 display as 10000.
                CashAmount.Value = CashAmount.Value + ChangeAmount.Value;
                if (DefaultSettings.is_OF_DB)
                {
                    if (!NULL.Contains(rrow["confirmed_emp_id"]))
                    {
                        CashLookup._choosed_id = Convert.ToInt32(rrow["confirmed_emp_id"]);
                    }
                    // The creator shown is created_by_emp_id when present, and
                    // created_by_dbl_emp_id only as a fallback.
                    if (!NULL.Contains(rrow["created_by_emp_id"]))
                    {
                        CreditLookup._choosed_id = Convert.ToInt32(rrow["created_by_emp_id"]);
                    }
                    else if (!NULL.Contains(rrow["created_by_dbl_emp_id"]))
                    {
                        CreditLookup._choosed_id = Convert.ToInt32(rrow["created_by_dbl_emp_id"]);
                    }
                    deDateEndAU.EditValue = rrow["date_zahialga"];
                }
                notesEdit.EditValue = rrow["FORMREPORTNUMB"];
                // INVOICENO takes priority over description as the lookup key. If both are empty,
                // lookupKey keeps its previous value.
                if (!NULL.Contains(rrow["INVOICENO"]) && rrow["INVOICENO"].ToString() != string.Empty)
                {
                    lookupKey = rrow["INVOICENO"].ToString();
                }
                else if (!NULL.Contains(rrow["description"]) && rrow["description"].ToString() != string.Empty)
                {
                    lookupKey = rrow["description"].ToString();
                }
                // Once a lookup key exists, the registration number and both company name fields
                // are locked against editing.
                if (lookupKey != string.Empty)
                {
                    RegNoEdit.Properties.ReadOnly = true;
                    CompanyNameEdit.Properties.ReadOnly = true;
                    bankAccountEdit.Properties.ReadOnly = true;
                }
                lookupKeyEdit.EditValue = lookupKey;
                if (!NULL.Contains(rrow["access_role_id"]))
                {
                    confirmDateEdit.EditValue = rrow["access_role_id"];
                }
                if (!NULL.Contains(rrow["isPromo"]))
                {
                    hasSettled = true;
                }
                // Confirmation is read by comparing the value's text with "1". Any other value,
                // including null, counts as unconfirmed.
                if (rrow["isConfirmed"].ToString() == "1")
                {
                    is_confirmed = true;
                }
                else
                {
                    is_confirmed = false;
                }
                if ((!NULL.Contains(rrow["ndatnnumber"])) && ((rrow["ndatnnumber"]).ToString().Trim() != string.Empty)
                    && (!NULL.Contains(rrow["editor_emp_id"])) && (rrow["editor_emp_id"]).ToString().Trim() != string.Empty)
                {
                    lblDateFrom.Visible = true;
                    lblDateFrom.Text = "Ажилтан сүлжээнээс бүлтүүлж баласан";
                }
                // The date stays editable only when both isEditable and allowEdit are true.
                deDate.Properties.ReadOnly = !(isEditable & allowEdit);
                LoadTable();
                // The lookup and journal refresh only when a receipt number was loaded.
                if (tbNdReceiptNumber.Text.Trim().Length > 0)
                {
                    RefreshLookUp();
                    RefreshNdJor();
                }
                LoadHeaderInfo();
                ReloadLines();
                // The extra line reload runs only when the chosen source warehouse has
                // is_preparation_wh set to true.
                if ((!NULL.Contains(bteFromWH._GetColumnValue("is_preparation_wh"))) && (Convert.ToBoolean(bteFromWH._GetColumnValue("is_preparation_wh"))))
                {
                    ReloadDigipayLines();
                }
            }
            ConfigureColumns();
            // Users without cost rights never see the cost and journal total bands, in either
            // mode.
            if (!is_can_see_cost)
            {
                this.bandCost.Visible = false;
                this.bandJournalTotals.Visible = false;
            }
            // The loading panel is disposed and cleared here. Clearing isLoading marks the form as
            // fully initialised.
            LoadingPanel.Dispose();
            LoadingPanel = null;
            isLoading = false;
        }

        private void ValidateOnClose(object sender, FormClosedEventArgs e)
        {
            // resultList hands full_id back in slot 0 and IsDBChanged in slot 1, each only if the
            // array is long enough to hold it.
            if (resultList != null)
            {
                if (resultList.Length > 0)
                {
                    resultList[0] = full_id;
                }
                if (resultList.Length > 1)
                {
                    resultList[1] = IsDBChanged;
                }
            }
            if (DialogResult == DialogResult.Cancel)
            {
                // Cancelling a new document runs the delete procedure with StartTime, the same
                // value that stamped each line inserted at creation.
                if (full_id == string.Empty)
                {
                    SqlCommand command = new SqlCommand("tmr_day_blocking_calendar_delete @date_hodolgoon", Conn);
                    command.Parameters.Add("@date_hodolgoon", SqlDbType.DateTime).Value = StartTime;
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SetOrShowErrMsg(ex.Message);
                    }
                    command.Dispose();
                }
                else
                {
                    // The cancel is blocked only when the payment is below the amount due and the
                    // two still differ after Convert.ToInt32 rounding. For example, 99.6 against
                    // 100.2 rounds to 100 and 100 and passes, while 99.4 against 99.6 rounds to 99
                    // and 100 and is blocked.
                    if ((PaymentTotal.Value < AmountDue.Value) && (Convert.ToInt32(PaymentTotal.Value) != Convert.ToInt32(AmountDue.Value)))
                    {
                        DialogResult = DialogResult.None;
                        SetOrShowErrMsg("Борлуулалтын үнийн дүн, Өртгийн дүн хэт өндөр.");
                        return;
                    }
                    // Written but unsaved changes also stop the close, and the message tells the
                    // user how to save and reload.
                    if (IsDBChanged)
                    {
                        DialogResult = DialogResult.None;
                        SetOrShowErrMsg("Өөрчлөлт хадгалагдаагүй байна. Та өөрчлөлтөө хадгалахын тулд цонхоос гараад НЭГ барааг мөр сонгоод хадгалах НЭГ дахин  шивээд дараа нь жагсаалтын цонхыг дахин ачааллаад Ctrl + F5 дарж харна уу.");
                    }
                }
            }
        }

        private bool RunSaveProcess()
        {
            // Succeeded starts as true. Whatever value the context's callbacks leave in it after
            // ShowLoading returns becomes this method's result.
            SaveContext context = new SaveContext();
            context.Owner = this;
            context.Succeeded = true;
            // The service amount is synced first, but only when activeRowIndex is positive.
            if (activeRowIndex > 0)
            {
                SyncServiceAmount();
            }
            ShowLoading(context.Process, context.OnSucceeded, context.OnError,
                "Баримт хадгалж байна. Түр хүлээнэ үү...");
            return context.Succeeded;
        }

        private void SaveAndClose(object sender, EventArgs e)
        {
            // Focus moves to the remark memo so that any control still being edited loses focus
            // before the save reads the values.
            RemarkMemo.Select();
            RemarkMemo.SelectAll();
            // The flag holds the save context's Succeeded value. When it is true, the cart limits
            // are rechecked and the dialog closes with OK.
            bool saved = RunSaveProcess();
            if (hasAmountErrors)
            {
                hasAmountErrors = false;
                mainTabControl.SelectedTabPage = pagePayments;
            }
            if (saved)
            {
                // -1 means no cart is selected now. cartId is the cart loaded with the document,
                // or -1 if there was none.
                int cart_id = -1;
                if (!NULL.Contains(lueCart.EditValue))
                {
                    cart_id = Convert.ToInt32(lueCart.EditValue);
                }
                // If the document moved to a different cart, the old cart is rechecked too. For
                // example, loaded cart 5 and selected cart 7 check 5 first, then 7.
                if (cartId != -1 && cart_id != cartId)
                {
                    Common_Output co = SharedActions.CheckAndUpdateCartBosgo(cartId, Conn);
                    // A failed check shows its message only when the message is non-empty.
                    if (!co.is_succeeded && co.msg != string.Empty)
                    {
                        SetOrShowErrMsg(co.msg);
                    }
                }
                if (cart_id != -1)
                {
                    Common_Output co = SharedActions.CheckAndUpdateCartBosgo(cart_id, Conn);
                    if (!co.is_succeeded && co.msg != string.Empty)
                    {
                        SetOrShowErrMsg(co.msg);
                    }
                }
            }
            if (saved)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void ConfirmDocument(object sender, EventArgs e)
        {
            RemarkMemo.Select();
            RemarkMemo.SelectAll();
            // The same command toggles the state: an unconfirmed document is posted and confirmed,
            // and a confirmed one has its confirmation cancelled.
            if (!is_confirmed)
            {
                if (activeRowIndex > 0)
                {
                    SyncServiceAmount();
                }
                ShowLoading(PostAndPut_from_DB, PostAndPut_from_DB_done,
                    "БАЙНГА болгож байна. Түр хүлээнэ үү...");
                if (hasAmountErrors)
                {
                    hasAmountErrors = false;
                    mainTabControl.SelectedTabPage = pagePayments;
                }
            }
            else
            {
                ShowLoading(PostAndPut_from_DB_cancel, PostAndPut_from_DB_cancel_done,
                    "Батлагаажилт цуцлах үйлдэл хийж байна. Түр хүлээнэ үү...");
            }
        }

        private void PrintBill(object sender, EventArgs e)
        {
            // Printing goes ahead only when the user answers Yes, after being reminded to save
            // first.
            if (MessageBox.Show("Та өөрчлөлтөө Хадгалсан эсэхээ шалгаад хэвлэхийг хүсч байгаа бол Тийм, үгүй бол Үгүй гэсэн сонголтыг сонгоно уу",
                "Санамж", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            ShowLoading(BillPrint_from_DB, "Загвар ачааллаж байна. Түр хүлээнэ үү...");
        }

        private void ReprintBarimt(object sender, EventArgs e)
        {
            // The reprint asks the user to check that changes are saved and the transfer is
            // confirmed, and goes ahead only on Yes.
            if (MessageBox.Show("Та өөрчлөлтөө Хадгалсан эсэхээ шалгаад хэвлэхийг хүсч байгаа бол Тийм дарна уу. Шилжүүлэг Батлагаажсан эсэхээ шалгаад хэвлэхийг хүсч байгаа бол Тийм дарна уу. Үгүй бол Үгүй дарна уу",
                "Санамж", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            ShowLoading(RePrint_from_DB, 
                "Ебаримт баримтын загвар ачааллаж байна. Түр хүлээнэ үү...");
        }
    }
}
