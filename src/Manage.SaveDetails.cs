/*
 * Saves and confirms one POS move record in SQL Server and handles the form's close, OK, save,
 * print and line buttons. SaveDetails runs inside a caller-supplied transaction. It validates the
 * payment and customer fields, checks the posting date, then inserts or updates the header row and
 * rewrites the item lines. The confirm, unconfirm, summary and header helpers run further
 * statements on the same record. The methods share full_id: empty means the header has not been
 * saved yet, and an insert fills it from ExecuteScalar. Every database helper rolls back the
 * transaction on a SqlException, shows a message and returns false, so a caller should stop at the
 * first false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

using PluginInterface;
using EBarimt_Staffs;

namespace Pos_Move
{
    public partial class Manage : FormPlugin
    {
        #region --Form events--

        /// <summary>
        /// On close, full_id and IsDBChanged are first copied into resultList for the caller, even
        /// when the close is later blocked. The rest applies only to Cancel. An unsaved draft has
        /// its rows deleted. A saved record stays open while payment is short or the database has
        /// changed.
        /// </summary>
        private void OnFormClosed(object sender, FormClosingEventArgs e)
        {
            // resultList may be null or shorter than two. Each slot is written only if it exists,
            // so a one-element array receives just the id.
            if (resultList != null)
            {
                if (resultList.Length > 0)
                {
                    resultList[0] = full_id; //FullID
                }
                if (resultList.Length > 1)
                {
                    resultList[1] = IsDBChanged;
                }
            }

            if (this.DialogResult == DialogResult.Cancel)
            {
                if (full_id == string.Empty)
                {
                    // An empty full_id means no header exists yet, so the draft rows are found by
                    // baseDateTime. SaveDetails passes the same value as createddate when it
                    // inserts a new header.
                    SqlCommand sc = new SqlCommand(Resources.DeleteItemMove, Conn);
                    sc.Parameters.Add(Resources.createddate, SqlDbType.DateTime).Value = baseDateTime;
                    try
                    {
                        sc.ExecuteNonQuery();
                    }
                    catch (SqlException exc)
                    {
                        // A failed delete only shows its message. The close still goes ahead.
                        SetOrShowErrMsg(exc.Message);
                    }
                }
                else
                {
                    // Blocks only when paidTotal is below dueAmount and the two also round to
                    // different integers. For example, 10.2 against 10.4 both round to 10, so the
                    // close goes ahead, while 10.2 against 10.6 (10 vs 11) is blocked.
                    if (paidTotal.Value < dueAmount.Value && Convert.ToInt32(paidTotal.Value) != Convert.ToInt32(dueAmount.Value))
                    {
                        // Setting DialogResult to None and cancelling the close keeps the form
                        // open, and the message explains why.
                        this.DialogResult = DialogResult.None;
                        e.Cancel = true;
                        SetOrShowErrMsg(Resources.EnoughDaratiLong);
                        
                        // Returning here skips the IsDBChanged check, so the user sees only one
                        // reason at a time.
                        return;
                    }

                    // Even when payment is sufficient, a changed database keeps the form open and
                    // asks for a refresh before closing.
                    if (IsDBChanged)
                    {
                        this.DialogResult = DialogResult.None;
                        e.Cancel = true;
                        SetOrShowErrMsg(Resources.DBHasChangedPleaseRefresh);

                        return;
                    }
                }
            }
        }

        #endregion --Form events--

        #region --Other functions--

        /// <summary>
        /// Presets Result to true on a new LoadingState and hands its Process, OnSucceeded and
        /// OnError methods to ShowLoading as the work, success and error actions. The value
        /// returned is whatever state.Result holds when ShowLoading returns. It stays true unless
        /// one of those state methods changes it.
        /// </summary>
        private bool RunWithLoading()
        {
            LoadingState state = new LoadingState();
            state.Owner = this;
            state.Result = true;

            ShowLoading(new FLoadingForm.TheProcess(state.Process),
                new FLoadingForm.TheActionIfSucceed(state.OnSucceeded),
                new FLoadingForm.TheActionIfErrorOccured(state.OnError),
                Resources.CheckingConnection);
            return state.Result;
        }

        /// <summary>
        /// Moves focus to memoNote and selects its text, then runs the loading process. On success
        /// it refreshes the old and new cart records and sets DialogResult to OK, which closes the
        /// form when it is shown modally.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            memoNote.Select();
            memoNote.SelectAll();
            bool bCommitAndClose = RunWithLoading();
            // hasValidationErrors is set by the money checks in SaveDetails. It is reset here and
            // the main tab is brought forward, so the next run starts clean and the user sees the
            // fields the messages refer to.
            if (hasValidationErrors)
            {
                hasValidationErrors = false;
                mainTabControl.SelectedTabPage = mainTabPage;
            }
            if (bCommitAndClose)
            {
                #region --Updaite BosgoCart if cart_id has changed	--

                // -1 means no cart is chosen, matching the -1 convention of loadedCartId.
                int cart_id = -1;
                // Any value listed in FormPlugin.NULL counts as no cart chosen, and cart_id then
                // stays -1.
                if (!FormPlugin.NULL.Contains(lueCart.EditValue))
                {
                    cart_id = Convert.ToInt32(lueCart.EditValue);
                }

                #region --Cart value--

                // A cart that was loaded and then changed must also be refreshed. With
                // loadedCartId 5 and cart_id 7, cart 5 is checked here and cart 7 at the next
                // step. With both at 5, only the next step runs, so cart 5 is updated once.
                if (loadedCartId != -1 && cart_id != loadedCartId)
                {
                    var common_output = PluginForms.SharedActions.CheckAndUpdateCartBosgo(loadedCartId, Conn);
                    // A failed cart update is reported only when it carries a message, and it does
                    // not stop DialogResult from being set to OK.
                    if (!common_output.is_succeeded && common_output.msg != string.Empty)
                    {
                        SetOrShowErrMsg(common_output.msg);
                    }
                }

                if (cart_id != -1)
                {
                    var common_output = PluginForms.SharedActions.CheckAndUpdateCartBosgo(cart_id, Conn);
                    if (!common_output.is_succeeded && common_output.msg != string.Empty)
                    {
                        SetOrShowErrMsg(common_output.msg);
                    }
                }

                #endregion --Cart value--

                #endregion --Updaite BosgoCart if cart_id has changed	--
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// is_confirmed chooses the branch. A confirmed record runs the cancel pair
        /// PostAndPut_from_DB_cancel and PostAndPut_from_DB_cancel_done. An unconfirmed one runs
        /// the plain save pair. Only the plain save branch resets hasValidationErrors and switches
        /// to the main tab afterwards.
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e)
        {
            memoNote.Select();
            memoNote.SelectAll();
            if (is_confirmed)
            {
                // The last argument is the message ShowLoading receives for this branch,
                // ErrorAtConfirmingOnlyOnline, as opposed to ErrorAtSave below.
                ShowLoading(
                    new FLoadingForm.TheProcess(PostAndPut_from_DB_cancel),
                    new FLoadingForm.TheActionIfSucceed(PostAndPut_from_DB_cancel_done),
                    Resources.ErrorAtConfirmingOnlyOnline);
            }
            else
            {
                ShowLoading(
                    new FLoadingForm.TheProcess(PostAndPut_from_DB),
                    new FLoadingForm.TheActionIfSucceed(PostAndPut_from_DB_done),
                    Resources.ErrorAtSave);
                if (hasValidationErrors)
                {
                    hasValidationErrors = false;
                    mainTabControl.SelectedTabPage = mainTabPage;
                }
            }
        }

        private void OnPrintBillClick(object sender, EventArgs e)
        {
            // Anything but an explicit Yes aborts the print.
            if (MessageBox.Show(Resources.AreYouSureYouWantToDeleteData, Resources.Question, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // This overload passes only the work method and a message, with no success action.
            ShowLoading(new FLoadingForm.TheProcess(BillPrint_from_DB), Resources.ErrorAtDelData);
        }

        #endregion --Other functions--

        /// <summary>
        /// Runs entirely on the given transaction and never commits it. Returning true leaves the
        /// transaction open for the caller to commit. Every false return has either rolled it back
        /// or shown why. The steps run in this order: fold the rounding shortfall into cashPayment,
        /// gather all validation messages, check the posting date, write the header, delete the old
        /// item lines, then insert the new item lines and the optional receiver line.
        /// </summary>
        private bool SaveDetails(SqlTransaction tran)
        {
            // When paidTotal is below dueAmount by less than a rounding step, the shortfall is
            // folded into cashPayment. For example, dueAmount 10.4 and paidTotal 10.2 both
            // round to 10, so 0.2 is added to the balance. Because this runs before the checks,
            // the rounding check below then passes.
            if (dueAmount.Value > paidTotal.Value && Convert.ToInt32(paidTotal.Value) == Convert.ToInt32(dueAmount.Value))
            {
                // The change to cashPayment stays on the control even if a later check rolls the
                // transaction back.
                cashPayment.Value = cashPayment.Value + (dueAmount.Value - paidTotal.Value);
            }
            #region

            // S collects the text of every failed check, so all problems are reported together in
            // one message. When it is still empty at the end, validation has passed.
            string S = string.Empty;

            // Only the money checks below set hasValidationErrors, the flag that sends the user
            // back to mainTabPage. The date, warehouse, customer, partner and credit messages do
            // not set it.
            if (deDate.Text == string.Empty)
            {
                S = S + Resources.PleaseChooseDate;
            }

            // A _choosed_id of -1 means no source warehouse has been picked.
            if (bteFromWH._choosed_id == -1)
            {
                S = S + Resources.IncorrectWarehouse;
            }

            // Any one of the five amounts below zero fails this check, and one message covers them
            // all.
            if (cashPayment.Value < 0 || cardPayment.Value < 0 || bankPayment.Value < 0 || loanPayment.Value < 0 || amountEdit.Value < 0)
            {
                S = S + Resources.MoneyIncorrect;

                hasValidationErrors = true;
            }

            // A shortfall larger than rounding still fails here. For example, dueAmount 10.6
            // against paidTotal 10.2 rounds to 11 against 10, so the fold above does not apply and
            // InsufficientFunds is added.
            if (paidTotal.Value < dueAmount.Value)
            {
                S = S + Resources.InsufficientFunds;
                hasValidationErrors = true;
            }

            // For example, baseAmount 100, amountEdit 20 and bonusAmount 10 give 130, which
            // exceeds grossAmount 120 and is rejected. A total equal to grossAmount passes.
            if (baseAmount.Value + amountEdit.Value + bonusAmount.Value > grossAmount.Value)
            {
                S = S + Resources.PaidAmountIncorrect;

                hasValidationErrors = true;
            }

            // The split over cardPayment, bankPayment and loanPayment may not exceed dueAmount.
            if (dueAmount.Value < cardPayment.Value + bankPayment.Value + loanPayment.Value)
            {
                // For example, dueAmount 100 with card 60, bank 30 and loan 20 gives 110, which is
                // rejected. A split of exactly 100 passes.
                S = S + Resources.ErrorMoneyDistribution;

                hasValidationErrors = true;
            }

            #region

            // The registration number and the company name must be given together. Each missing
            // half has its own message.
            if (regNumberEdit.Text.Trim().Length > 0 &&
                companyNameCombo.Text.Trim().Length == 0)
            {
                S = S + Resources.EnterPremiumCustomerNameTooi;
            }

            if (regNumberEdit.Text.Trim().Length == 0 &&
                companyNameCombo.Text.Trim().Length > 0)
            {
                S = S + Resources.EnterPremiumCustomerRegno;
            }

            // A registration number together with a code in codeText is rejected, whatever the
            // company name holds.
            if (regNumberEdit.Text.Trim() != string.Empty && codeText.Text.Trim() != string.Empty)
            {
                S = S + Resources.ErrorCompanyRegnononOrgTypeIsPerson;
            }

            #endregion Хүний регистрийн дугаар-ын валидац

            // Unless the text equals Resources.xx, the registration number is compared with the
            // branch number of the source warehouse. The warehouse id is appended to the query
            // text as an integer. When that warehouse has no branch number, the value comes from
            // the SELbranch_no query's MaxBranchNo column instead.
            if (regNumberEdit.Text.Trim().Length > 0 && regNumberEdit.Text.Trim() != Resources.xx)
            {
                string s = string.Empty;

                FormPlugin.DBRes.Fill(dataSet, PluginForms.SQLText.SelectWarehouseBranchNo + bteFromWH._choosed_id, Resources.mywarehouses,
                    CommandType.Text, false, base.Conn, tran);

                if (FormPlugin.NULL.Contains(dataSet.Tables[Resources.mywarehouses].Rows[0][Resources.HDRBranchNo]))
                {
                    FormPlugin.DBRes.Fill(dataSet, Resources.SELbranch_no, Resources.mywarehouses,
                        CommandType.Text, false, base.Conn, tran);

                    s = dataSet.Tables[Resources.mywarehouses].Rows[0][Resources.MaxBranchNo].ToString();
                }
                else
                {
                    s = dataSet.Tables[Resources.mywarehouses].Rows[0][Resources.HDRBranchNo].ToString();
                }

                // A match means the customer is the same as the sending company. This check rolls
                // back and returns at once, so any messages already collected in S are dropped.
                if (s == regNumberEdit.Text.Trim())
                {
                    tran.Rollback();
                    SetOrShowErrMsg(Resources.FromWarehouseCompanyRegNOCanNotBeTheSameAsMyCompany);
                    return false;
                }

                // Under POSAPI version V2, a customer with a registration number also needs
                // fiscalCodeText.
                if (FormPlugin.DefaultSettings.posapi_Version == FormPlugin.DefaultSettings.POSAPI_VERSION.V2)
                {
                    if (fiscalCodeText.Text.Trim() == string.Empty)
                    {
                        S += Resources.PleaseEnterForMultipleVATPayerCompanies;
                    }
                }
            }

            #region

            // IsRequirePartnerOnZeeleer decides which partner field a loan needs. When it is off,
            // loanPayment above zero requires text in memoNote, which is saved as CompanyNameTemp.
            // When it is on, a supplier must be picked in lookUpSupplier.
            if (!FormPlugin.DefaultSettings.IsRequirePartnerOnZeeleer)
            {
                if (loanPayment.Value > 0 && memoNote.Text.Trim().Length == 0)
                {
                    S = S + Resources.PartnerIsRequiredSinceThereIsColsProduct;
                }
            }
            else
            {
                if (loanPayment.Value > 0 && FormPlugin.NULL.Contains(lookUpSupplier.EditValue))
                {
                    S = S + Resources.PartnerIsRequiredSinceThereIsColsProduct1;
                }
            }
            #endregion

            // Checks the credit amount only when a location is entered. The new credit may not
            // fall below what has already been paid on this record. For example, with 300 already
            // paid, bankPayment 250 is rejected.
            if (locationEdit.Text.Trim().Length > 0)
            {
                // The adapter's command is enlisted in tran because SqlClient refuses to run a
                // command on a connection that has a pending local transaction unless the command
                // carries that transaction. For a new record full_id is empty, and the check only
                // proceeds if the query returns a non-null value.
                SqlDataAdapter da = new SqlDataAdapter(PluginForms.SQLText.SelectTotalPaidAmount, base.Conn) { SelectCommand = { Transaction = tran } };
                da.SelectCommand.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 50).Value = full_id;
                DataTable dt = new DataTable();
                da.Fill(dt);
                da.Dispose();

                if (dt.Rows.Count > 0)
                {
                    // A null total means nothing has been paid yet, so there is no lower bound on
                    // bankPayment.
                    if (!FormPlugin.NULL.Contains(dt.Rows[0][0]))
                    {
                        decimal dec = Convert.ToDecimal(dt.Rows[0][0]);
                        if (bankPayment.Value < dec)
                        {
                            S = S + Resources.NowCantEditCreditValue
                                + String.Format(Resources.AlreadyPaidCreditAmount, dec)
                                + Resources.CantBeSmallerThanConsumerCredit;
                        }
                    }
                }
            }

            // The rollback sits in an empty catch so that a failing rollback does not hide the
            // validation message shown next. The same pattern repeats after every failure below.
            if (S != string.Empty)
            {
                try
                {
                    tran.Rollback();
                }
                catch
                {
                }

                SetOrShowErrMsg(S);

                return false;
            }

            #endregion

            #region

            // Online, the posting day is compared with the last closed period read from the
            // database. Offline, only a posting day after today is rejected.
            if (FormPlugin.is_db_online)
            {
                // If the query fails, the transaction is rolled back. FromText is shown only when
                // FormPlugin.CheckForInternetConnection also reports no connection. Otherwise this
                // method returns false without a message of its own.
                if (!FormPlugin.DBRes.Fill(dataSet, Resources.SELlastclosedperiod, Resources.mywarehouses,
                    CommandType.Text, false, base.Conn, tran))
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    if (!FormPlugin.CheckForInternetConnection())
                    {
                        SetOrShowErrMsg(Resources.FromText);
                    }
                    return false;
                }

                #region

                if (dataSet.Tables[Resources.mywarehouses].Rows.Count > 0)
                {
                    if (!FormPlugin.NULL.Contains(
                        dataSet.Tables[Resources.mywarehouses].Rows[0][0]))
                    {
                        #region

                        DateTime dt =
                            Convert.ToDateTime(dataSet.Tables[Resources.mywarehouses].Rows[0][0]);
                        // Times of day are dropped from every date here, so the day differences
                        // below count whole days.
                        DateTime lastclosedperiod = new DateTime(dt.Year, dt.Month, dt.Day);

                        #endregion

                        #region

                        DateTime d = DateTime.Now;
                        DateTime now = new DateTime(d.Year, d.Month, d.Day);

                        #endregion

                        #region

                        DateTime dtd = deDate.DateTime;

                        #endregion

                        #region

                        // For example, with the closed period on day D, a posting on day D-1 gives
                        // 1 and is rejected, while a posting on day D gives 0 and is allowed.
                        TimeSpan dt1 = lastclosedperiod - new DateTime(dtd.Year, dtd.Month, dtd.Day);
                        // Rejects when the closed-period day minus the posting day rounds to one
                        // or more days.
                        if (Convert.ToInt32(dt1.TotalDays) >= 1)
                        {
                            try
                            {
                                tran.Rollback();
                            }
                            catch
                            {
                            }

                            // The message depends on the closed period itself. If the period
                            // closed today, the user gets DateIsNotInPeriod. Otherwise the date
                            // lies before an older closed period.
                            dt1 = lastclosedperiod - now;
                            if (Convert.ToInt32(dt1.TotalDays) == 0)
                            {
                                SetOrShowErrMsg(Resources.DateIsNotInPeriod);
                            }
                            else
                            {
                                SetOrShowErrMsg(Resources.DateIsBeforeLastClosedPeriod);
                            }
                            return false;
                        }

                        #endregion
                    }
                }

                #endregion
            }
            else
            {
                #region

                DateTime d = DateTime.Now;
                DateTime now = new DateTime(d.Year, d.Month, d.Day);

                #endregion

                #region

                DateTime dt = deDate.DateTime;

                #endregion

                #region

                // The posting day minus today: a posting tomorrow gives 1 and is rejected, while
                // today or any past day gives 0 or less and is saved.
                TimeSpan dt1 = new DateTime(dt.Year, dt.Month, dt.Day) - now;
                if (Convert.ToInt32(dt1.TotalDays) >= 1)
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }

                    SetOrShowErrMsg(Resources.DateIsNotInPeriod);
                    return false;
                }

                #endregion
            }

            #endregion

            #region

            // One command is reused for the header, the delete and every insert, with its
            // parameters cleared before each new statement. The transaction is attached for the
            // same SqlClient rule as the adapter above.
            SqlCommand sc = new SqlCommand(string.Empty, base.Conn);
            sc.Transaction = tran;

            #endregion

            // An empty full_id inserts a new header, keyed for the draft cleanup by createddate
            // set to baseDateTime. Otherwise the existing header named by full_id is updated.
            if (full_id == string.Empty)
            {
                #region

                sc.CommandText = PluginForms.SQLText.ProcPosMove;
                sc.Parameters.Add(Resources.createddate, SqlDbType.DateTime).Value = baseDateTime;

                #endregion
            }
            else
            {
                #region

                sc.CommandText = PluginForms.SQLText.UpsPosMove;
                sc.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 50).Value = full_id;

                #endregion
            }

            #region

            // The posting date is deDate passed through ReviseDateTime together with baseDateTime.
            sc.Parameters.Add(Resources.PosDate, SqlDbType.DateTime).Value =
                ReviseDateTime(deDate.DateTime, baseDateTime, false);

            if (bteFromWH._choosed_id > -1)
            {
                sc.Parameters.Add(Resources.branch_id, SqlDbType.Int).Value = bteFromWH._choosed_id;
            }
            else
            {
                sc.Parameters.Add(Resources.branch_id, SqlDbType.Int).Value = DBNull.Value;
            }
            sc.Parameters.Add(Resources.CompanyNameTemp, SqlDbType.NVarChar, 200).Value =
                ConvertAsciiToUnicode(memoNote.Text.Trim());
            sc.Parameters.Add(Resources.Note, SqlDbType.NVarChar, 200).Value =
                ConvertAsciiToUnicode(commentMemo.Text.Trim());
            sc.Parameters.Add(Resources.CashAmountTemp, SqlDbType.Decimal).Value = amountEdit.Value;
            sc.Parameters.Add(Resources.NonCashAmountTemp, SqlDbType.Decimal).Value =
                bonusAmount.Value;
            sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value =
                FormPlugin.UserID;

            if (!FormPlugin.NULL.Contains(lookUpSupplier.EditValue))
            {
                sc.Parameters.Add(Resources.PartnerID, SqlDbType.Int).Value = lookUpSupplier.EditValue;
            }
            else
            {
                sc.Parameters.Add(Resources.PartnerID, SqlDbType.Int).Value = DBNull.Value;
            }
            if (!FormPlugin.NULL.Contains(lueCart.EditValue))
            {
                sc.Parameters.Add(Resources.cart_id, SqlDbType.Int).Value = lueCart.EditValue;
            }
            else
            {
                sc.Parameters.Add(Resources.cart_id, SqlDbType.Int).Value = DBNull.Value;
            }

            if (regNumberEdit.Text.Trim().Length > 0)
            {
                sc.Parameters.Add(Resources.OrgRegNo, SqlDbType.NVarChar, 50).Value =
                    ConvertAsciiToUnicode(regNumberEdit.Text.Trim());
            }
            else
            {
                sc.Parameters.Add(Resources.OrgRegNo, SqlDbType.NVarChar, 50).Value = DBNull.Value;
            }

            if (companyNameCombo.Text.Trim().Length > 0)
            {
                #region

                // Names of 50 characters or more keep only their first 49 characters. A
                // 60-character name and a 50-character name both become 49 characters, while a
                // 49-character name is sent whole.
                if (companyNameCombo.Text.Trim().Length >= 50)
                {
                    sc.Parameters.Add(Resources.ClientName, SqlDbType.NVarChar, 200).Value =
                        ConvertAsciiToUnicode(companyNameCombo.Text.Trim().Substring(0, 49));
                }
                else
                {
                    sc.Parameters.Add(Resources.ClientName, SqlDbType.NVarChar, 200).Value =
                        ConvertAsciiToUnicode(companyNameCombo.Text.Trim());
                }

                #endregion
            }
            else
            {
                sc.Parameters.Add(Resources.ClientName, SqlDbType.NVarChar, 200).Value = DBNull.Value;
            }

            // offices_number is sent only under POSAPI version V2 with a fiscal code entered. In
            // every other case it is null.
            if (FormPlugin.DefaultSettings.posapi_Version == FormPlugin.DefaultSettings.POSAPI_VERSION.V2 && fiscalCodeText.Text.Trim() != string.Empty)
            {
                sc.Parameters.Add(Resources.offices_number, SqlDbType.NVarChar, 50).Value =
                    fiscalCodeText.Text.Trim();
            }
            else
            {
                sc.Parameters.Add(Resources.offices_number, SqlDbType.NVarChar, 50).Value = DBNull.Value;
            }

            if (codeText.Text.Trim().Length > 0)
            {
                sc.Parameters.Add(Resources.NDTemp, SqlDbType.NVarChar, 200).Value =
                    ConvertAsciiToUnicode(codeText.Text.Trim());
            }
            else
            {
                sc.Parameters.Add(Resources.NDTemp, SqlDbType.NVarChar, 200).Value = DBNull.Value;
            }

            if (!FormPlugin.NULL.Contains(startDateEdit.EditValue))
            {
                sc.Parameters.Add(Resources.TransactionDateTemp, SqlDbType.DateTime).Value =
                    startDateEdit.EditValue;
            }
            else
            {
                sc.Parameters.Add(Resources.TransactionDateTemp, SqlDbType.DateTime).Value =
                    DBNull.Value;
            }

            // lastDetailIndex governs two parameters. When it is 0 or more, the index and
            // nameEdit's value are sent as the EBarimt id. When it is negative, both are null.
            if (lastDetailIndex >= 0)
            {
                sc.Parameters.Add(Resources.INTTemp, SqlDbType.Int).Value = lastDetailIndex;
            }
            else
            {
                sc.Parameters.Add(Resources.INTTemp, SqlDbType.Int).Value = DBNull.Value;
            }

            if (lastDetailIndex >= 0)
            {
                sc.Parameters.Add(Resources.EBarimtIDTemp, SqlDbType.NVarChar, 20).Value =
                    nameEdit.EditValue.ToString();
            }
            else
            {
                sc.Parameters.Add(Resources.EBarimtIDTemp, SqlDbType.NVarChar, 20).Value =
                    DBNull.Value;
            }

            sc.Parameters.Add(Resources.suulgats_id, SqlDbType.Int).Value =
                FormPlugin.DefaultSettings.suulgats_id;
            // The contact person is sent only while its control is visible and a value is chosen.
            // A hidden selection is sent as null.
            if (!FormPlugin.NULL.Contains(contactPersonLookUp.EditValue) && isContactPersonVisible)
            {
                sc.Parameters.Add(Resources.employee_id, SqlDbType.Int).Value =
                    contactPersonLookUp.EditValue;
            }
            else
            {
                sc.Parameters.Add(Resources.employee_id, SqlDbType.Int).Value =
                    DBNull.Value;
            }
            // The log text records the computer name and local MAC address between fixed resource
            // fragments.
            sc.Parameters.Add(new SqlParameter(Resources.LogDescTemp, SqlDbType.NVarChar, 500)).Value =
                Resources.CreatedByComputerName + SystemInformation.ComputerName + Resources.ComputerNameMacID
                + FormPlugin.local_macAddress + Resources.Closed;

            #endregion

            #region

            try
            {
                if (full_id == string.Empty)
                {
                    // On insert, the first column returned by the statement becomes full_id. The
                    // delete and insert steps below need it.
                    full_id = sc.ExecuteScalar().ToString();
                }
                else
                {
                    sc.ExecuteNonQuery();
                }
            }

            #endregion

            catch (SqlException exc)
            {
                #region

                try
                {
                    tran.Rollback();
                }
                catch
                {
                }

                // When clearFullIdOnError is set, full_id goes back to empty. The rollback has
                // undone the inserted header, so the next attempt takes the insert branch again.
                // The same reset follows each later failure.
                if (clearFullIdOnError)
                {
                    full_id = string.Empty;
                }

                SetOrShowErrMsg(Resources.ErrorAtCreatingProductHeader + exc.Message);

                return false;

                #endregion
            }

            #region

            // The item steps run only with a header id, because every statement below is keyed by
            // full_id.
            if (full_id != string.Empty)
            {
                #region

                sc.Parameters.Clear();

                #endregion body deleteing

                #region

                // All existing lines of the record are deleted first, so each save rewrites the
                // lines from the grid. Saving twice does not duplicate them.
                sc.CommandText = PluginForms.SQLText.DelPosMoveItem;
                sc.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 200).Value = full_id;

                #endregion

                #region

                try
                {
                    sc.ExecuteNonQuery();
                }
                catch (SqlException exc)
                {
                    #region

                    if (clearFullIdOnError)
                    {
                        full_id = string.Empty;
                    }

                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }

                    SetOrShowErrMsg(Resources.ErrorAtPosMoveitemDelete + exc.Message);

                    return false;

                    #endregion
                }

                #endregion

                #region

                // Item lines are written only when cardPayment is non-zero. The rows matched by
                // the filter are inserted one by one. When no rows match, one stock line for the
                // warehouse and the amount is inserted instead.
                if (cardPayment.Value != 0)
                {
                    // Resources.item_id_cost is used as a DataTable.Select filter on the line
                    // table. Only the rows it matches are written.
                    DataRow[] dr = dataSet.Tables[lineTableName].Select(Resources.item_id_cost);
                    if (dr.Length > 0)
                    {
                        sc.CommandText = PluginForms.SQLText.InsPosMoveItem;
                        foreach (DataRow drs in dr)
                        {
                            #region

                            // Clearing before each row means every execution carries only that
                            // row's values.
                            sc.Parameters.Clear();

                            #endregion

                            #region

                            sc.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 200).Value = full_id;
                            sc.Parameters.Add(Resources.itemid, SqlDbType.Int).Value = drs[Resources.itemidCol];
                            if (!FormPlugin.NULL.Contains(drs[Resources.SupplierIDCol]))
                            {
                                sc.Parameters.Add(Resources.SupplierID, SqlDbType.Int).Value =
                                    drs[Resources.SupplierIDCol];
                            }
                            else
                            {
                                sc.Parameters.Add(Resources.SupplierID, SqlDbType.Int).Value = DBNull.Value;
                            }
                            sc.Parameters.Add(Resources.unitprice, SqlDbType.Decimal).Value =
                                drs[Resources.unitpriceCol];
                            sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value =
                                FormPlugin.UserID;

                            #endregion

                            #region

                            try
                            {
                                sc.ExecuteNonQuery();
                            }
                            catch (SqlException exc)
                            {
                                #region

                                if (clearFullIdOnError)
                                {
                                    full_id = string.Empty;
                                }

                                try
                                {
                                    tran.Rollback();
                                }
                                catch
                                {
                                }

                                // The message includes the item id of the failing row, so the user
                                // can find the line that broke the save.
                                SetOrShowErrMsg(Resources.ErrorAtPosMoveItemInsert + drs[Resources.itemidCol]
                                                                                                        + Resources.ta
                                                                                                        + exc.Message);
                                return false;

                                #endregion
                            }

                            #endregion
                        }
                    }
                    else
                    {
                        #region

                        sc.Parameters.Clear();

                        #endregion

                        #region

                        // With no matching rows, one stock line is written instead. It carries the
                        // warehouse id and cardPayment as its amount.
                        sc.CommandText = PluginForms.SQLText.InsPosMoveItemStockss;

                        #endregion

                        #region

                        sc.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 200).Value = full_id;
                        sc.Parameters.Add(Resources.MyWarehouseID, SqlDbType.Int).Value =
                            bteFromWH._choosed_id;
                        sc.Parameters.Add(Resources.AmountTemp, SqlDbType.Decimal).Value = cardPayment.Value;
                        sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value =
                            FormPlugin.UserID;

                        #endregion

                        #region

                        try
                        {
                            sc.ExecuteNonQuery();
                        }
                        catch (SqlException exc)
                        {
                            #region

                            if (clearFullIdOnError)
                            {
                                full_id = string.Empty;
                            }

                            try
                            {
                                tran.Rollback();
                            }
                            catch
                            {
                            }

                            SetOrShowErrMsg(Resources.ErrorAtPosMoveitemInsert + exc.Message);

                            return false;

                            #endregion
                        }

                        #endregion
                    }
                }

                #endregion

                #region Insert reciever warehouse

                // The receiver-warehouse line is written only for an OF database, a chosen
                // customer and a non-zero bankPayment. bankPayment serves as the price.
                if (FormPlugin.DefaultSettings.is_OF_DB && BankLookup._choosed_id > -1 && bankPayment.Value != 0)
                {
                    #region

                    // The command still holds parameters from the earlier statements, so they are
                    // cleared before the receiver line is built.
                    sc.Parameters.Clear();

                    #endregion

                    #region

                    sc.CommandText = PluginForms.SQLText.InsPosMoveItemStock;

                    #endregion

                    #region

                    sc.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 200).Value = full_id;
                    // The id chosen in BankLookup goes in as the SupplierID of the receiver line.
                    sc.Parameters.Add(Resources.SupplierID, SqlDbType.Int).Value = BankLookup._choosed_id;
                    sc.Parameters.Add(Resources.unitprice, SqlDbType.Decimal).Value = bankPayment.Value;
                    sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value = FormPlugin.UserID;

                    #endregion

                    #region

                    try
                    {
                        sc.ExecuteNonQuery();
                    }
                    catch (SqlException exc)
                    {
                        #region

                        if (clearFullIdOnError)
                        {
                            full_id = string.Empty;
                        }

                        try
                        {
                            tran.Rollback();
                        }
                        catch
                        {
                        }

                        SetOrShowErrMsg(Resources.ErrorPosMoveitemInsert + exc.Message);

                        return false;

                        #endregion
                    }

                    #endregion
                }
                #endregion
            }

            #endregion

            sc.Dispose();

            // Success leaves tran open with all of these statements pending. Committing them is
            // the caller's step.
            return true;
        }

        /// <summary>
        /// Builds the statement text by joining resource fragments with full_id, which appears
        /// twice. Every single quote in full_id is doubled before it is spliced in, and a null
        /// full_id becomes empty. Only the user id is passed as a parameter. A failure rolls back,
        /// optionally clears full_id, and returns false.
        /// </summary>
        private bool MarkConfirmed(SqlTransaction tran)
        {
            SqlCommand sc = new SqlCommand(string.Empty, base.Conn);
            sc.Transaction = tran;
            #region

            string escapedId = (full_id ?? string.Empty).Replace("'", "''");
            sc.CommandText = Resources.SPPosMove + escapedId + Resources.spppv + escapedId +
                                     Resources.StoredProcedurePosMoveItemLogs;
            sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value = FormPlugin.UserID;

            #endregion

            #region

            try
            {
                sc.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                try
                {
                    tran.Rollback();
                }
                catch
                {
                }

                if (clearFullIdOnError)
                {
                    full_id = string.Empty;
                }

                SetOrShowErrMsg(Resources.ErrorAtDeletingPosMoveitem + exc.Message);
                return false;
            }

            #endregion

            sc.Dispose();

            return true;
        }

        /// <summary>
        /// Same shape as MarkConfirmed, but the text starts from SPPosWal and a failure reports
        /// ErrorAtDeletingPosWal.
        /// </summary>
        private bool MarkUnconfirmed(SqlTransaction tran)
        {
            SqlCommand sc = new SqlCommand(string.Empty, base.Conn);
            sc.Transaction = tran;

            #region

            string escapedId = (full_id ?? string.Empty).Replace("'", "''");
            sc.CommandText = Resources.SPPosWal + escapedId + Resources.spppv + escapedId +
                Resources.StoredProcedurePosMoveItemLogs;
            sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value = FormPlugin.UserID;

            #endregion

            #region

            try
            {
                sc.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                #region

                try
                {
                    tran.Rollback();
                }
                catch
                {
                }

                if (clearFullIdOnError)
                {
                    full_id = string.Empty;
                }

                SetOrShowErrMsg(Resources.ErrorAtDeletingPosWal + exc.Message);

                return false;

                #endregion
            }

            #endregion

            sc.Dispose();

            return true;
        }

        /// <summary>
        /// Public entry point that only forwards to SaveSummary on the same transaction.
        /// </summary>
        public bool Save_Tulult_B(SqlTransaction tran)
        {
            return SaveSummary(tran);
        }

        /// <summary>
        /// Writes the payment totals for full_id on the given transaction. The first amount is cash
        /// net of change. For example, cashPayment 120 with changeDue 20 sends 100, while changeDue
        /// is also sent on its own. The is_resolve bit carries clearFullIdOnError.
        /// </summary>
        private bool SaveSummary(SqlTransaction tran)
        {
            SqlCommand sc = new SqlCommand(Resources.UpsPosMoveOnConfirmT, base.Conn);

            sc.Parameters.Add(Resources.WarehouseTempIDTemp, SqlDbType.Decimal).Value =
                cashPayment.Value - changeDue.Value;

            sc.Parameters.Add(Resources.AmountTemp, SqlDbType.Decimal).Value = cardPayment.Value;
            sc.Parameters.Add(Resources.amountTemp, SqlDbType.Decimal).Value = bankPayment.Value;

            sc.Parameters.Add(Resources.PaidCashAmountTemp, SqlDbType.Decimal).Value = loanPayment.Value;
            sc.Parameters.Add(Resources.my_cashamountTemp, SqlDbType.Decimal).Value = changeDue.Value;

            sc.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 50).Value =
                full_id;
            sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value =
                FormPlugin.UserID;
            sc.Parameters.Add(Resources.is_resolveTemp, SqlDbType.Bit).Value = clearFullIdOnError;
            sc.Parameters.Add(new SqlParameter(Resources.LogDescTemp, SqlDbType.NVarChar, 500)).Value =
                Resources.CreatedByComputerName + SystemInformation.ComputerName
                + Resources.ComputerNameMacID + FormPlugin.local_macAddress + Resources.Closed;
            // The transaction is attached after the parameters are built but before the command
            // runs, so the update joins the caller's pending work.
            sc.Transaction = tran;
            #region

            try
            {
                sc.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                #region

                try
                {
                    tran.Rollback();
                }
                catch
                {
                }

                if (clearFullIdOnError)
                {
                    full_id = string.Empty;
                }

                SetOrShowErrMsg(Resources.ErrorAtPosMoveConfirmUpdate + exc.Message);

                return false;

                #endregion
            }

            #endregion

            sc.Dispose();

            return true;
        }

        /// <summary>
        /// Accepts a null transaction or one that has already finished, whose Connection is null
        /// after a commit or rollback. In that case it opens its own transaction on Conn and
        /// commits it at the end. A live transaction passed in is left for the caller to commit. A
        /// failure rolls back whichever transaction is in use.
        /// </summary>
        private bool SaveHeader(SqlTransaction tran)
        {
            bool ownTransaction = false;
            if ((tran == null) || (tran.Connection == null))
            {
                ownTransaction = true;
            }
            if (ownTransaction)
            {
                tran = base.Conn.BeginTransaction();
            }

            SqlCommand sc = new SqlCommand(Resources.UpsPosMoveOnConfirm, base.Conn);

            sc.Parameters.Add(Resources.fullid, SqlDbType.NVarChar, 50).Value = full_id;

            // A _choosed_id of -1 in either wallet lookup means none is chosen and is sent as
            // null.
            if (CashLookup._choosed_id > -1)
            {
                sc.Parameters.Add(Resources.opos_wal_id, SqlDbType.Int).Value =
                    CashLookup._choosed_id;
            }
            else
            {
                sc.Parameters.Add(Resources.opos_wal_id, SqlDbType.Int).Value = DBNull.Value;
            }
            if (CreditLookup._choosed_id > -1)
            {
                sc.Parameters.Add(Resources.pos_wal_id, SqlDbType.Int).Value =
                    CreditLookup._choosed_id;
            }
            else
            {
                sc.Parameters.Add(Resources.pos_wal_id, SqlDbType.Int).Value = DBNull.Value;
            }
            sc.Parameters.Add(Resources.PaidCashAmountTemp, SqlDbType.Decimal).Value =
                loanPayment.Value;

            // The due date is taken from deDateEndAU. A value listed in FormPlugin.NULL is sent as
            // null.
            if (!FormPlugin.NULL.Contains(deDateEndAU.EditValue))
            {
                sc.Parameters.Add(Resources.Au_Due_DateTemp, SqlDbType.DateTime).Value =
                    deDateEndAU.EditValue;
            }
            else
            {
                sc.Parameters.Add(Resources.Au_Due_DateTemp, SqlDbType.DateTime).Value =
                    DBNull.Value;
            }

            sc.Parameters.Add(Resources.CreatedByID, SqlDbType.Int).Value =
                FormPlugin.UserID;
            sc.Parameters.Add(Resources.is_resolveTemp, SqlDbType.Bit).Value = clearFullIdOnError;
            #region

            sc.Transaction = tran;

            try
            {
                sc.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                #region

                try
                {
                    tran.Rollback();
                }
                catch
                {
                }

                if (clearFullIdOnError)
                {
                    full_id = string.Empty;
                }

                SetOrShowErrMsg(Resources.ErrorAtPosWalUpdate + exc.Message);

                return false;

                #endregion
            }

            #endregion

            sc.Dispose();

            #region

            // Commits only the transaction this method opened itself. A caller's transaction is
            // left pending.
            if (ownTransaction)
            {
                tran.Commit();
            }

            #endregion

            return true;
        }

        /// <summary>
        /// Passes nulls for sender and arguments, so EditLine runs as if called directly.
        /// </summary>
        private void OnEditLinesClick(object sender, EventArgs e)
        {
            EditLine(null, null);
        }

        private void OnDeleteLinesClick(object sender, EventArgs e)
        {
            // Passes nulls for sender and arguments, so DeleteLine runs as if called directly.
            DeleteLine(null, null);
        }

    }
}
