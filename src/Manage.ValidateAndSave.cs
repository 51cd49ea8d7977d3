/*
 * Validates the form's payment amounts, document date, warehouse and paired text fields, then
 * writes one move header to D01PosMoveHead (an insert that returns the new identity, or an update
 * keyed by full_id) inside a transaction supplied by the caller. It then replaces the document's
 * D02PosMoveLine rows with cost-center and debt lines. Every database step follows one pattern: on
 * a SqlException it rolls back the shared transaction, empties full_id when clearIdOnError is set,
 * shows a message and returns false, so callers must stop on false and not commit. Other methods
 * set the header's confirmation flag, send the payment breakdown and terms through stored
 * procedures, and add, edit or delete lines. full_id is the shared document key, and an empty
 * value means the header has not been saved yet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;

namespace Pos_Move
{
    public partial class Manage : PluginInterface.FormPlugin
    {
        /// <summary>
        /// Returns true with the transaction still open and full_id set; returns false after it has
        /// already rolled back and shown a message. Validation runs first and collects every
        /// failure into one message; the header write, line deletion and cost-center writes follow
        /// only if nothing was collected.
        /// </summary>
        private bool ValidateAndSave(System.Data.SqlClient.SqlTransaction tran)
        {
            // Absorbs a fractional shortfall into cash. Both casts truncate, so AmountDue 1000.40
            // against PaymentTotal 1000.00 gives 1000 == 1000, and CashAmount grows by 0.40. A gap
            // of a whole unit or more, such as 1001.00 against 1000.00, is left for the
            // payment-total check below to reject.
            if (AmountDue.Value > PaymentTotal.Value
                 && (int)PaymentTotal.Value == (int)AmountDue.Value
                 )
            {
                CashAmount.Value += AmountDue.Value - PaymentTotal.Value;
            }
            SqlCommand comm;
            // Each failed rule appends a newline-prefixed message, so the user sees every problem
            // at once. Only the move-id match below and database failures return early.
            string err_msg = string.Empty;
            if (deDate.Text == string.Empty)
            {
                err_msg += "\n Баримтын огноог сонгоно уу!";
            }
            // -1 means no warehouse was picked. Because this rule stops the save, the header later
            // always gets a real warehouse id in the normal path.
            if (bteFromWH._choosed_id == -1)
            {
                err_msg += "\n Агуулах базаас нэг агуулахыг сонгоно уу!";
            }
            // This check and the next three also set hasAmountErrors to true. The other checks leave
            // it unchanged.
            if (CashAmount.Value < 0 || CardAmount.Value < 0 || BankAmount.Value < 0 || CreditAmount.Value < 0 || TaxAmount.Value < 0)
            {
                err_msg += "\nБичсэн дүнгүүдийг шалгана уу! Сөрөг дүнтэй утга бичсэн байна.";
                hasAmountErrors = true;
            }
            // Compares PaymentTotal as it stands after the rounding adjustment above.
            if (PaymentTotal.Value < AmountDue.Value)
            {
                err_msg += "\nТооллогын дүн бодит дүнгээс бага байна.";
                hasAmountErrors = true;
            }
            // Discount, tax and deduction together may not exceed the total. With total 100,
            // discount 30, tax 50 and deduction 30, the sum is 110 and the save is rejected.
            if (DiscountAmount.Value + TaxAmount.Value + DeductionAmount.Value > TotalAmount.Value)
            {
                err_msg += "\nЭхний үлдэгдлээс их хэмжээний шилжилт үүсгэхгүй.";
                hasAmountErrors = true;
            }
            // Card, bank and credit together may not exceed the amount due. Cash is not part of
            // this sum.
            if (AmountDue.Value < CardAmount.Value + BankAmount.Value + CreditAmount.Value)
            {
                err_msg += "\nЗөвхөн НӨАТ үлдэгдлээс  их хэмжээний шилжилт үүсгэхгүй.";
                hasAmountErrors = true;
            }
            // This rule and the next require RegNoEdit and CompanyNameEdit to be filled together
            // or left empty together.
            if (RegNoEdit.Text.Trim().Length > 0 && CompanyNameEdit.Text.Trim().Length == 0)
            {
                err_msg += "\nТөлөвлөсөн огноо сонгоно уу!";
            }
            if (RegNoEdit.Text.Trim().Length == 0 && CompanyNameEdit.Text.Trim().Length > 0)
            {
                err_msg += "\nТөлбөр төлөгдөхөөр төлөвлөсөн мөнгөн дүн ямар ч утгагүй байна.";
            }
            // This compares RegNoEdit with bankAccountEdit, a different control from
            // CompanyNameEdit above. Both of them may not hold text at the same time.
            if (RegNoEdit.Text.Trim() != string.Empty && bankAccountEdit.Text.Trim() != string.Empty)
            {
                err_msg += "\nЖишээ: 1) Мөнгө захиалагчаас бэлнээр авсан, 2) Захиалагчаас мөнгө банкаар орсон - ийг хоёуланг нь бөглөж болохгүй.";
            }
            // Runs only when RegNoEdit has text and that text differs from the one-character
            // string built from code 44228.
            if (RegNoEdit.Text.Trim().Length > 0 && RegNoEdit.Text.Trim() != ((char)44228).ToString())
            {
                string last_move_id = string.Empty;
                // Results land in the shared Data set under t_maxid, inside the same transaction.
                // The online date check below reuses and overwrites this table name.
                DBRes.Fill(Data, "SELECT dbo.KernelGetMaxMoveID(" + bteFromWH._choosed_id.ToString() + ")", "t_maxid", CommandType.Text, false, base.Conn, tran);
                if (!NULL.Contains(Data.Tables["t_maxid"].Rows[0][0]))
                {
                    last_move_id = Data.Tables["t_maxid"].Rows[0][0].ToString();
                }
                else
                {
                    // When the first cell is null, a fixed literal is selected into t_maxid
                    // instead, so last_move_id always gets a non-empty value to compare.
                    DBRes.Fill(Data, "SELECT '004_0000000000'", "t_maxid", CommandType.Text, false, base.Conn, tran);
                    last_move_id = Data.Tables["t_maxid"].Rows[0][0].ToString();
                }
                // A match rolls back at once and returns without showing the collected err_msg
                // text.
                if (last_move_id == RegNoEdit.Text.Trim())
                {
                    tran.Rollback();
                    PluginInterface.FormPlugin.SetOrShowErrMsg("Баримт дээр төлөвлөгөөгөөр төлөгдөх хугацаа шаардлагагүй байна. Зөвхөн огноог бичнэ үү!");
                    return false;
                }
                // Under the V3 POS API setting, MerchantTinEdit must be filled whenever RegNoEdit
                // qualifies above.
                if (PluginInterface.FormPlugin.DefaultSettings.posapi_Version == PluginInterface.FormPlugin.DefaultSettings.POSAPI_VERSION.V3 && MerchantTinEdit.Text.Trim() == string.Empty)
                {
                    err_msg += "\n НӨАТ тайлан хариуцагчаас сонгоно уу!";
                }
            }
            // The setting picks what a credit amount needs. When a partner is not required,
            // RemarkMemo must have text. Otherwise PartnerLookup must hold a value that
            // NULL.Contains does not reject.
            if (!PluginInterface.FormPlugin.DefaultSettings.IsRequirePartnerOnZeeleer)
            {
                if (CreditAmount.Value > 0 && RemarkMemo.Text.Trim().Length == 0)
                {
                    err_msg += "\nЗээлийн төрөл сонгоно уу!";
                }
            }
            else
            {
                if (CreditAmount.Value > 0 && NULL.Contains(PartnerLookup.EditValue))
                {
                    err_msg += "\nЗээлэх зүйлийн дүнг хамаарал үүсгэж өгнө үү!";
                }
            }
            // When lookupNameEdit has text, a previous amount is read for this full_id and
            // BankAmount must not be below it. For example, a stored 5000 with BankAmount 4000
            // adds a message showing 5000 formatted with amountFormat.
            if (lookupNameEdit.Text.Trim().Length > 0)
            {
                SqlDataAdapter da = new SqlDataAdapter("dbo.POS_MOVE_LAST_ZEELUSD @full_id", base.Conn);
                da.SelectCommand.Transaction = tran;
                da.SelectCommand.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 50).Value = full_id;
                DataTable dt_last_zeelusd = new DataTable();
                da.Fill(dt_last_zeelusd);
                // The adapter is disposed right after Fill. dt_last_zeelusd is only read
                // afterwards.
                da.Dispose();
                if (dt_last_zeelusd.Rows.Count > 0 && !NULL.Contains(dt_last_zeelusd.Rows[0][0]))
                {
                    decimal last_zeelus_un = Convert.ToDecimal(dt_last_zeelusd.Rows[0][0]);
                    if (BankAmount.Value < last_zeelus_un)
                    {
                        err_msg += "\n Бодит дүн нь цаг үйл явдлын агшинд өөр ажилчны үүсгэсэн зээлийн дүнгээс бага байна: " + string.Format(amountFormat, last_zeelus_un) + " төгрөг";
                    }
                }
            }
            // The rollback is wrapped in an empty catch, so a transaction that is already finished
            // does not hide the validation message.
            if (err_msg != string.Empty)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                PluginInterface.FormPlugin.SetOrShowErrMsg(err_msg);
                return false;
            }
            // Online, the new date is compared with the latest stored move date. Offline, it is
            // compared with today's date.
            if (PluginInterface.FormPlugin.is_db_online)
            {
                // If Fill reports failure, the transaction is rolled back and false is returned.
                // The network message appears only when CheckForInternetConnection also fails;
                // otherwise the method returns false silently.
                if (!DBRes.Fill(Data, "SELECT dbo.KernelGetMaxMoveID()", "t_maxid", CommandType.Text, false, base.Conn, tran))
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    if (!PluginInterface.FormPlugin.CheckForInternetConnection())
                    {
                        PluginInterface.FormPlugin.SetOrShowErrMsg("Сүлжээтэй холбогдсоны дараа дахин оролдоно уу!");
                    }
                    return false;
                }
                if (Data.Tables["t_maxid"].Rows.Count > 0 && !NULL.Contains(Data.Tables["t_maxid"].Rows[0][0]))
                {
                    DateTime last_move_dt_part = Convert.ToDateTime(Data.Tables["t_maxid"].Rows[0][0]);
                    // All three dates are cut to midnight, so only whole calendar days count and
                    // TotalDays is an integer before Convert.ToInt32.
                    DateTime last_move_dt = new DateTime(last_move_dt_part.Year, last_move_dt_part.Month, last_move_dt_part.Day);
                    DateTime now_move_dt = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                    DateTime new_move_dt = new DateTime(deDate.DateTime.Year, deDate.DateTime.Month, deDate.DateTime.Day);

                    var diffOfDates = last_move_dt - new_move_dt;
                    // Rejects a document dated one or more days before the last stored move. For
                    // example, a last move on the 12th with a new date on the 10th gives 2, so the
                    // save is rejected.
                    if (Convert.ToInt32(diffOfDates.TotalDays) >= 1)
                    {
                        try
                        {
                            tran.Rollback();
                        }
                        catch { }
                        // Picks the message by whether the last stored move is dated today: a
                        // difference of 0 shows the first text, and any other value shows the
                        // second.
                        diffOfDates = last_move_dt - now_move_dt;
                        if (Convert.ToInt32(diffOfDates.TotalDays) == 0)
                        {
                            PluginInterface.FormPlugin.SetOrShowErrMsg("Өмнөх өдрийн баримтаас эхний үлдэгдлийг эхлээд бүртгээд, дараа нь өнөөдрийн баримтад эхний үлдэгдлийг бүртгэнэ үү!");
                        }
                        else
                        {
                            PluginInterface.FormPlugin.SetOrShowErrMsg("Сүүлчийн баримтын огнооноос өмнөх огноогоор баримт бүртгэж болохгүй!");
                        }
                        return false;
                    }
                }
            }
            else
            {
                DateTime now_move_dt = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                DateTime new_move_dt = new DateTime(deDate.DateTime.Year, deDate.DateTime.Month, deDate.DateTime.Day);
                var diffOfDates = new_move_dt - now_move_dt;
                // Offline, a document date one or more days after today is rejected. Today's date
                // and earlier dates pass.
                if (Convert.ToInt32(diffOfDates.TotalDays) >= 1)
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    PluginInterface.FormPlugin.SetOrShowErrMsg("Өмнөх өдрийн баримтаас эхний үлдэгдлийг эхлээд бүртгээд, дараа нь өнөөдрийн баримтад эхний үлдэгдлийг бүртгэнэ үү!");
                    return false;
                }
            }
            // One command object serves the header write, the line delete and every cost-center
            // write. Its parameters are cleared before each reuse.
            comm = new SqlCommand(string.Empty, base.Conn);
            comm.Transaction = tran;
            // An empty full_id means the document is new and its header is inserted. Otherwise the
            // existing header row is updated.
            if (full_id == string.Empty)
            {
                comm.CommandText = "INSERT INTO [D01PosMoveHead] ("
                    + "systemdate"
                    + ", moveDate"
                    + ", from_wh_id"
                    + ", memo"
                    + ", refCompanyName"
                    + ", cashAmount"
                    + ", nonCashAmount"
                    + ", user_id"
                    + ", deleted_user_id"
                    + ", is_confirmed"
                    + ", accuser_id, accCardNumber"
                    + ", suulgats_id"
                    + ", tat_emp_id"
                    + ", last_upd_by) VALUES ("
                    + "@" + fld_systemdate
                    + ",@" + fld_moveDate
                    + ",@" + fld_from_wh_id
                    + ",@" + fld_memo
                    + ",@" + fld_refCompanyName
                    + ",@" + fld_cashAmount
                    + ",@" + fld_nonCashAmount
                    + ",@" + fld_user_id
                    + ",NULL,0"
                    + ", @" + fld_accuser_id + ",@" + fld_accCardNumber
                    + ",@" + fld_suulgats_id
                    + ", @" + fld_tat_emp_id
                    + ",@" + fld_last_upd_by;
                // SELECT @@IDENTITY returns the new row's identity, which ExecuteScalar reads into
                // full_id. systemdate is written only on insert, from StartTime.
                comm.CommandText += ") SELECT @@IDENTITY";
                comm.Parameters.Add("@" + fld_systemdate, SqlDbType.DateTime).Value = StartTime;
            }
            else
            {
                // Both the insert and the update set deleted_user_id to NULL and is_confirmed to
                // 0. Re-saving a confirmed document therefore leaves it unconfirmed.
                comm.CommandText =
                    "UPDATE [D01PosMoveHead] SET "
                    + "moveDate=@" + fld_moveDate
                    + ", from_wh_id=@" + fld_from_wh_id
                    + ",memo=@" + fld_memo
                    + ",refCompanyName=@" + fld_refCompanyName
                    + ",cashAmount=@" + fld_cashAmount
                    + ",nonCashAmount=@" + fld_nonCashAmount
                    + ",user_id=@" + fld_user_id
                    + ",deleted_user_id=NULL,is_confirmed=0"
                    + ",accuser_id=@" + fld_accuser_id + ",accCardNumber=@" + fld_accCardNumber
                    + ",suulgats_id=@" + fld_suulgats_id
                    + ",tat_emp_id=@" + fld_tat_emp_id
                    + ",last_upd_by=@" + fld_last_upd_by
                    + " WHERE " + fld_full_id
                    + " = @" + fld_full_id;
                comm.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 50).Value = full_id;
            }
            // moveDate is built by base.ReviseDateTime from the picked date and StartTime, not
            // taken from the picker directly.
            comm.Parameters.Add("@" + fld_moveDate, SqlDbType.DateTime).Value = base.ReviseDateTime(deDate.DateTime, StartTime, false);
            if (bteFromWH._choosed_id > -1)
            {
                comm.Parameters.Add("@" + fld_from_wh_id, SqlDbType.Int).Value = bteFromWH._choosed_id;
            }
            else
            {
                comm.Parameters.Add("@" + fld_from_wh_id, SqlDbType.Int).Value = System.DBNull.Value;
            }
            comm.Parameters.Add("@" + fld_memo, SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(RemarkMemo.Text.Trim());
            comm.Parameters.Add("@" + fld_refCompanyName, SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(memoComment.Text.Trim());
            // The header's cashAmount column receives TaxAmount and nonCashAmount receives
            // DeductionAmount. The CashAmount and CardAmount fields are sent later through
            // SaveSummaryRecord.
            comm.Parameters.Add("@" + fld_cashAmount, SqlDbType.Decimal).Value = TaxAmount.Value;
            comm.Parameters.Add("@" + fld_nonCashAmount, SqlDbType.Decimal).Value = DeductionAmount.Value;
            comm.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
            // In this block, any value that NULL.Contains accepts is sent as DBNull instead of the
            // control's value.
            if (!NULL.Contains(PartnerLookup.EditValue))
            {
                comm.Parameters.Add("@" + fld_spec_id, SqlDbType.Int).Value = PartnerLookup.EditValue;
            }
            else
            {
                comm.Parameters.Add("@" + fld_spec_id, SqlDbType.Int).Value = System.DBNull.Value;
            }
            if (!NULL.Contains(lueCart.EditValue))
            {
                comm.Parameters.Add("@" + fld_cart_id, SqlDbType.Int).Value = lueCart.EditValue;
            }
            else
            {
                comm.Parameters.Add("@" + fld_cart_id, SqlDbType.Int).Value = System.DBNull.Value;
            }
            if (RegNoEdit.Text.Trim().Length > 0)
            {
                comm.Parameters.Add("@" + fld_proposedPaymentDate, SqlDbType.NVarChar, 50).Value = base.ConvertAsciiToUnicode(RegNoEdit.Text.Trim());
            }
            else
            {
                comm.Parameters.Add("@" + fld_proposedPaymentDate, SqlDbType.NVarChar, 50).Value = System.DBNull.Value;
            }
            if (CompanyNameEdit.Text.Trim().Length > 0)
            {
                // Names of 50 or more characters are cut to their first 49. A 60-character name
                // keeps 49, while a 49-character name passes through whole.
                if (CompanyNameEdit.Text.Trim().Length >= 50)
                {
                    comm.Parameters.Add("@" + fld_proposedPaymentCompanyName, SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(CompanyNameEdit.Text.Trim().Substring(0, 49));
                }
                else
                {
                    comm.Parameters.Add("@" + fld_proposedPaymentCompanyName, SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(CompanyNameEdit.Text.Trim());
                }
            }
            else
            {
                comm.Parameters.Add("@" + fld_proposedPaymentCompanyName, SqlDbType.NVarChar, 200).Value = System.DBNull.Value;
            }
            if (PluginInterface.FormPlugin.DefaultSettings.posapi_Version == PluginInterface.FormPlugin.DefaultSettings.POSAPI_VERSION.V3 && MerchantTinEdit.Text.Trim() != string.Empty)
            {
                comm.Parameters.Add("@asigned", SqlDbType.NVarChar, 50).Value = MerchantTinEdit.Text.Trim();
            }
            else
            {
                comm.Parameters.Add("@asigned", SqlDbType.NVarChar, 50).Value = System.DBNull.Value;
            }
            if (bankAccountEdit.Text.Trim().Length > 0)
            {
                comm.Parameters.Add("@" + fld_refBankAccount, SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(bankAccountEdit.Text.Trim());
            }
            else
            {
                comm.Parameters.Add("@" + fld_refBankAccount, SqlDbType.NVarChar, 200).Value = System.DBNull.Value;
            }

            if (!NULL.Contains(confirmDateEdit.EditValue))
            {
                comm.Parameters.Add("@" + fld_expiredDate, SqlDbType.DateTime).Value = confirmDateEdit.EditValue;
            }
            else
            {
                comm.Parameters.Add("@" + fld_expiredDate, SqlDbType.DateTime).Value = System.DBNull.Value;
            }
            // accuser_id receives activeRowIndex itself. accCardNumber comes from titleEdit, and
            // both fall back to DBNull when activeRowIndex is -1.
            if (activeRowIndex > -1)
            {
                comm.Parameters.Add("@" + fld_accuser_id, SqlDbType.Int).Value = activeRowIndex;
            }
            else
            {
                comm.Parameters.Add("@" + fld_accuser_id, SqlDbType.Int).Value = System.DBNull.Value;
            }
            if (activeRowIndex > -1)
            {
                comm.Parameters.Add("@" + fld_accCardNumber, SqlDbType.NVarChar, 20).Value = titleEdit.EditValue.ToString();
            }
            else
            {
                comm.Parameters.Add("@" + fld_accCardNumber, SqlDbType.NVarChar, 20).Value = System.DBNull.Value;
            }
            comm.Parameters.Add("@" + fld_suulgats_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.DefaultSettings.suulgats_id;
            // tat_emp_id is filled only while ContactLookup is shown and holds a value. Otherwise it
            // is DBNull.
            if (!NULL.Contains(ContactLookup.EditValue) && IsContactLookupVisible)
            {
                comm.Parameters.Add("@" + fld_tat_emp_id, SqlDbType.Int).Value = ContactLookup.EditValue;
            }
            else
            {
                comm.Parameters.Add("@" + fld_tat_emp_id, SqlDbType.Int).Value = System.DBNull.Value;
            }
            // last_upd_by records the computer name and the POS MAC address, not the user id.
            comm.Parameters.Add("@" + fld_last_upd_by, SqlDbType.NVarChar, 500).Value = "Computer name: " + SystemInformation.ComputerName + ", POS MAC ADDRESS:" + PluginInterface.FormPlugin.local_macAddress + "";
            try
            {
                if (full_id == string.Empty)
                {
                    // For a new header, full_id becomes the identity text returned by the insert.
                    // Everything after this point keys on it.
                    full_id = comm.ExecuteScalar().ToString();
                }
                else
                {
                    comm.ExecuteNonQuery();
                }
            }
            catch (SqlException er)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                // Clearing full_id makes the next attempt insert again instead of updating a
                // header that the rollback removed.
                if (clearIdOnError) { full_id = string.Empty; }
                PluginInterface.FormPlugin.SetOrShowErrMsg("\n Агуулах хоорондын шилжүүлэлт үүсгэхэд Header баазад үндсэн датаг үүсгэхэд алдаа гарлаа.Дахин оролдоно уу." + er.Message);
                return false;
            }
            if (full_id != string.Empty)
            {
                comm.Parameters.Clear();
                // The document's cost-centre lines (D02PosMoveLine rows with no product) are deleted
                // first, so a re-save rebuilds them instead of adding duplicates.
                comm.CommandText = "DELETE FROM [D02PosMoveLine] WHERE product_id IS NULL AND " + fld_full_id + "=@" + fld_full_id;
                comm.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 200).Value = full_id;
                try
                {
                    comm.ExecuteNonQuery();
                }
                catch (SqlException er)
                {
                    if (clearIdOnError) { full_id = string.Empty; }
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    PluginInterface.FormPlugin.SetOrShowErrMsg("\n Үүсгэсэн мөрүүдийг арилгах явцад алдаа гарлаа: " + er.Message);
                    return false;
                }
                // Cost-center lines are written only when CardAmount is nonzero. Either each
                // non-deleted summary row gets its own line, or one default line for the warehouse
                // carries the whole CardAmount.
                if (CardAmount.Value != 0)
                {
                    if (Data.Tables[SummaryTableName].Select(filter_not_deleted).Length > 0)
                    {
                        comm.CommandText = upd_qry_fixed_cost_centers;
                        foreach (DataRow row in Data.Tables[SummaryTableName].Select(filter_not_deleted))
                        {
                            // The parameters are cleared on every pass because each row adds the
                            // same names again.
                            comm.Parameters.Clear();//Praram цэвэрлэнэ!
                            comm.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 200).Value = full_id;
                            comm.Parameters.Add("@" + fld_diffLineID, SqlDbType.Int).Value = row[fld_diffLineID];
                            if (!NULL.Contains(row[fld_costCenterLineID]))
                            {
                                comm.Parameters.Add("@" + fld_change_cost_center_line_id, SqlDbType.Int).Value = row[fld_costCenterLineID];
                            }
                            else
                            {
                                comm.Parameters.Add("@" + fld_change_cost_center_line_id, SqlDbType.Int).Value = System.DBNull.Value;
                            }
                            // Each line's amount comes from the row's fld_ndvat_amt_addtional column,
                            // while the row's cost-center id may be DBNull.
                            comm.Parameters.Add("@" + fld_amount, SqlDbType.Decimal).Value = row[fld_ndvat_amt_addtional];
                            comm.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
                            try
                            {
                                comm.ExecuteNonQuery();
                            }
                            catch (SqlException er)
                            {
                                if (clearIdOnError) { full_id = string.Empty; }
                                try
                                {
                                    tran.Rollback();
                                }
                                catch { }
                                // The message includes the failing row's diffLineID, so it shows
                                // which summary row stopped the save.
                                PluginInterface.FormPlugin.SetOrShowErrMsg("\nЭрүүл мэнд обьектийн өртгийн төвийг үүсгэхэд алдаа гарлаа.\n" + row[fld_diffLineID].ToString() + " = " + er.Message);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        comm.Parameters.Clear();
                        comm.CommandText = upd_qry_fixed_cost_center_default_wh;
                        comm.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 200).Value = full_id;
                        comm.Parameters.Add("@" + fld_wh_id, SqlDbType.Int).Value = bteFromWH._choosed_id;
                        comm.Parameters.Add("@nonCashAmount", SqlDbType.Decimal).Value = CardAmount.Value;
                        comm.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
                        try
                        {
                            comm.ExecuteNonQuery();
                        }
                        catch (SqlException er)
                        {
                            if (clearIdOnError) { full_id = string.Empty; }
                            try
                            {
                                tran.Rollback();
                            }
                            catch { }
                            PluginInterface.FormPlugin.SetOrShowErrMsg("\nЭрүүл мэнд обьектийн өртгийн төвийг үүсгэхэд алдаа гарлаа." + er.Message);
                            return false;
                        }
                    }
                }
                // A debt line is added only under the is_OF_DB setting, with a bank cost center
                // chosen and a nonzero BankAmount. It carries BankAmount against BankLookup's id.
                if (PluginInterface.FormPlugin.DefaultSettings.is_OF_DB && BankLookup._choosed_id > -1 && BankAmount.Value != 0)
                {
                    comm.Parameters.Clear();
                    comm.CommandText = upd_qry_fixed_cost_center_for_debt;
                    comm.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 200).Value = full_id;
                    comm.Parameters.Add("@" + fld_change_cost_center_line_id, SqlDbType.Int).Value = BankLookup._choosed_id;
                    comm.Parameters.Add("@" + fld_amount, SqlDbType.Decimal).Value = BankAmount.Value;
                    comm.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (SqlException er)
                    {
                        if (clearIdOnError) { full_id = string.Empty; }
                        try
                        {
                            tran.Rollback();
                        }
                        catch { }
                        PluginInterface.FormPlugin.SetOrShowErrMsg("\n Үүсгэсэн зээлийн мөрөөс алдаа гарлаа. " + er.Message);
                        return false;
                    }
                }
            }
            // On success the transaction is left open. The caller commits it after any further
            // steps.
            comm.Dispose();
            return true;
        }

        /// <summary>
        /// Sets is_confirmed to 1 on the header and clears the wrong_* fields. No line rows are
        /// deleted here. The verbatim literal puts a line break and tabs before full_id in
        /// last_upd_by, with a trailing space after it.
        /// </summary>
        private bool SetConfirmed(System.Data.SqlClient.SqlTransaction tran)
        {
            SqlCommand com = new SqlCommand(string.Empty, base.Conn);
            com.Transaction = tran;
            com.CommandText = @"UPDATE [dbo].[D01PosMoveHead] SET is_confirmed=1, wrong_confirmed=0, 
						wrong_dsc=NULL, wrong_confirmed_user_id=NULL, wrong_confirmed_time=NULL,last_upd_by= '
						' + @" + fld_full_id + @" + ' ' WHERE " + fld_full_id + "  = @" + fld_full_id + @";";
            com.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 50).Value = full_id;
            com.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
            try
            {
                com.ExecuteNonQuery();
            }
            catch (SqlException er)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                if (clearIdOnError) { full_id = string.Empty; }
                PluginInterface.FormPlugin.SetOrShowErrMsg("\n Агуулах хоорондын шилжүүлэлтийн баримт баталгаажуулах явцад алдаа гарлаа: " + er.Message);
                return false;
            }
            com.Dispose();
            return true;
        }

        /// <summary>
        /// Does the same as SetConfirmed, but sets is_confirmed back to 0. No line rows are
        /// removed.
        /// </summary>
        private bool SetUnconfirmed(System.Data.SqlClient.SqlTransaction tran)
        {
            SqlCommand com = new SqlCommand(string.Empty, base.Conn);
            com.Transaction = tran;
            com.CommandText = @"UPDATE [dbo].[D01PosMoveHead] SET is_confirmed=0, wrong_confirmed=0, 
					wrong_dsc=NULL, wrong_confirmed_user_id=NULL, wrong_confirmed_time=NULL,last_upd_by= '
					' + @" + fld_full_id + @" + ' ' WHERE " + fld_full_id + "  = @" + fld_full_id + @";";
            com.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 50).Value = full_id;
            com.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
            try
            {
                com.ExecuteNonQuery();
            }
            catch (SqlException er)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                if (clearIdOnError) { full_id = string.Empty; }
                PluginInterface.FormPlugin.SetOrShowErrMsg("\nАгуулах хоорондын шилжүүлэлтийг буцаах явцад алдаа гарлаа: " + er.Message);
                return false;
            }
            com.Dispose();
            return true;
        }

        /// <summary>
        /// Public entry to SaveSummaryRecord, so other code can recompute the summary in its own
        /// transaction. DeleteLine uses it after removing a line.
        /// </summary>
        public bool Save_Tulult(SqlTransaction tran)
        {
            return SaveSummaryRecord(tran);
        }
        private bool SaveSummaryRecord(System.Data.SqlClient.SqlTransaction tran)
        {
            // The procedure takes its arguments by position, so the order in this EXEC text must
            // match the procedure's parameter order.
            SqlCommand comm = new SqlCommand("EXEC [dbo].[POS_MOVE_UZUULELT_UURCHLOH] @cashAmount, @nonCashAmount, @cashAmountNoVAT, @zeel_usd,@firstremainder_zeelus, @" + fld_full_id + ", @" + fld_user_id + ", @delete_line_cos_name",
            base.Conn);
            // Cash is sent net of change. CashAmount 50000 with ChangeAmount 2000 sends 48000, and
            // the 2000 is also sent separately as firstremainder_zeelus.
            comm.Parameters.Add("@cashAmount", SqlDbType.Decimal).Value = CashAmount.Value - ChangeAmount.Value;
            comm.Parameters.Add("@nonCashAmount", SqlDbType.Decimal).Value = CardAmount.Value;
            // BankAmount is sent as cashAmountNoVAT and CreditAmount as zeel_usd.
            comm.Parameters.Add("@cashAmountNoVAT", SqlDbType.Decimal).Value = BankAmount.Value;
            comm.Parameters.Add("@zeel_usd", SqlDbType.Decimal).Value = CreditAmount.Value;
            comm.Parameters.Add("@firstremainder_zeelus", SqlDbType.Decimal).Value = ChangeAmount.Value;
            comm.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 50).Value = full_id;
            comm.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
            // clearIdOnError is passed as the delete_line_cos_name bit, so the same flag that
            // controls clearing full_id here also reaches the procedure.
            comm.Parameters.Add("@delete_line_cos_name", SqlDbType.Bit).Value = clearIdOnError;
            comm.Parameters.Add("@" + fld_last_upd_by, SqlDbType.NVarChar, 500).Value = "Computer name: " + SystemInformation.ComputerName + ", POS MAC ADDRESS:" + PluginInterface.FormPlugin.local_macAddress + "";
            comm.Transaction = tran;
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (SqlException er)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                if (clearIdOnError) { full_id = string.Empty; }
                PluginInterface.FormPlugin.SetOrShowErrMsg("\nАгуулах хоорондын шилжүүлэлтийн төлөв уусгэлт үүсгэх явцад алдаа гарлаа: " + er.Message);
                return false;
            }
            comm.Dispose();
            return true;
        }

        /// <summary>
        /// Joins the caller's transaction when it still has a connection; a committed or
        /// rolled-back SqlTransaction reports a null Connection. Otherwise it opens its own
        /// transaction and commits it only on success. On failure it rolls back whichever
        /// transaction it used, including the caller's.
        /// </summary>
        private bool SaveTerms(System.Data.SqlClient.SqlTransaction tran)
        {
            bool ext_tran = false;
            if (tran != null && tran.Connection != null) { ext_tran = true; }
            if (!ext_tran) { tran = base.Conn.BeginTransaction(); }
            SqlCommand comm = new SqlCommand("EXEC [dbo].[POS_MOVE_FIRST_ACC_DTL_UPD] @" + fld_full_id + ", @" + fld_accurer_emp_id + ", @" + fld_cost_center_id + ", @zeel_usd,@" + fld_firstzeelusd_en + ", @" + fld_user_id + ", @delete_line_cos_name",
            base.Conn);
            comm.Parameters.Add("@" + fld_full_id, SqlDbType.NVarChar, 50).Value = full_id;
            // A lookup id of -1 means nothing was chosen and is sent as DBNull. CreditLookup below
            // follows the same rule.
            if (CashLookup._choosed_id > -1)
            {
                comm.Parameters.Add("@" + fld_accurer_emp_id, SqlDbType.Int).Value = CashLookup._choosed_id;
            }
            else
            {
                comm.Parameters.Add("@" + fld_accurer_emp_id, SqlDbType.Int).Value = System.DBNull.Value;
            }
            if (CreditLookup._choosed_id > -1)
            {
                comm.Parameters.Add("@" + fld_cost_center_id, SqlDbType.Int).Value = CreditLookup._choosed_id;
            }
            else
            {
                comm.Parameters.Add("@" + fld_cost_center_id, SqlDbType.Int).Value = System.DBNull.Value;
            }
            comm.Parameters.Add("@zeel_usd", SqlDbType.Decimal).Value = CreditAmount.Value;
            // The end date is sent as DBNull when deDateEndAU has no usable value.
            if (!NULL.Contains(deDateEndAU.EditValue))
            {
                comm.Parameters.Add("@" + fld_firstzeelusd_en, SqlDbType.DateTime).Value = deDateEndAU.EditValue;
            }
            else
            {
                comm.Parameters.Add("@" + fld_firstzeelusd_en, SqlDbType.DateTime).Value = System.DBNull.Value;
            }
            comm.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
            comm.Parameters.Add("@delete_line_cos_name", SqlDbType.Bit).Value = clearIdOnError;
            comm.Transaction = tran;
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (SqlException er)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                if (clearIdOnError) { full_id = string.Empty; }
                PluginInterface.FormPlugin.SetOrShowErrMsg("\nЭхний үлдэгдлийн дэлгэрэнгүй хадгалах явцад алдаа гарлаа: " + er.Message);
                return false;
            }
            comm.Dispose();
            if (!ext_tran) { tran.Commit(); }
            return true;
        }

        /// <summary>
        /// Does nothing unless KeepOpen is set. Then it makes CreditAmount equal to AmountDue, so
        /// the whole amount due is recorded as credit.
        /// </summary>
        void SyncServiceAmount()
        {
            if (!KeepOpen) { return; }
            CreditAmount.Value = AmountDue.Value;
        }

        /// <summary>
        /// Menu adapter. EditLine ignores its arguments, so nulls are passed.
        /// </summary>
        void EditLineClick(object sender, EventArgs e)
        {
            EditLine(null, null);
        }

        /// <summary>
        /// Menu adapter that calls DeleteLine the same way, with null arguments.
        /// </summary>
        void DeleteLineClick(object sender, EventArgs e)
        {
            DeleteLine(null, null);
        }

        /// <summary>
        /// Opens ManageLine for a new line. The dialog gets the document key, StartTime and the
        /// shared connection, so a line can be added before the header exists.
        /// </summary>
        void AddLine(object sender, ItemClickEventArgs e)
        {
            //Шилжүүлэх агуулахыг сонгоогүй бол анхааруулга
            if (bteFromWH._choosed_id == -1)
            {
                PluginInterface.FormPlugin.SetOrShowErrMsg("Шилжүүлэх агуулахыг сонго!");
                return;
            }
            ManageLine manageLine = new ManageLine();
            manageLine.full_id = this.full_id;
            manageLine.systemdate = this.StartTime;
            manageLine.Conn = base.Conn;
            // A receipt number in tbNdReceiptNumber always makes the dialog editable. Without one,
            // editing needs base.isEditable and an unconfirmed document, and an unsaved document
            // also allows is_only_can_insert.
            if (!NULL.Contains(tbNdReceiptNumber.EditValue) && tbNdReceiptNumber.EditValue.ToString().Trim().Length > 0)
            {
                manageLine.isEditable = true;
            }
            else
            {
                manageLine.isEditable = (base.isEditable && !this.is_confirmed);
                if (this.full_id == string.Empty)
                {
                    manageLine.isEditable = (base.isEditable && !this.is_confirmed) || base.is_only_can_insert;
                }
            }
            manageLine.parent_form = this;
            manageLine.ShowDialog();
            // The form is refreshed and marked dirty only when the dialog reports a database
            // change. Closing without changes leaves everything as it was.
            if (manageLine.IsDBChanged)
            {
                this.IsDBChanged = true;
                RefreshNdJor();
                RefreshSide();
                this.IsDirty = true;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            manageLine.Dispose();
        }

        /// <summary>
        /// Opens ManageLine on the focused grid row. hasSettled blocks editing in every branch
        /// except the unsaved-document case.
        /// </summary>
        void EditLine(object sender, ItemClickEventArgs e)
        {
            int i_ID = -1;
            //Захиалгын мөр Id татах
            try
            {
                // With no focused row, or an ID that cannot convert, the exception is caught and
                // the method returns without any message.
                i_ID = Convert.ToInt32(this.gvGrid.GetFocusedDataRow()[this.fld_D02PosMoveLine_ID]);
            }
            catch
            {
                return;
            }
            ManageLine manageLine = new ManageLine();
            manageLine.i_ID = i_ID;
            manageLine.full_id = this.full_id;
            manageLine.Conn = base.Conn;
            // Without a receipt number, editing needs base.isEditable, an unconfirmed document and
            // no settlement. With a receipt number, only settlement blocks editing.
            if (NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.EditValue.ToString().Trim().Length == 0)
            {
                manageLine.isEditable = (base.isEditable && !this.is_confirmed && !this.hasSettled);
                if (this.full_id == string.Empty)
                {
                    manageLine.isEditable = (base.isEditable && !this.is_confirmed) || base.is_only_can_insert;
                }
            }
            else
            {
                manageLine.isEditable = !this.hasSettled;
            }
            manageLine.is_confirmed = is_confirmed;
            manageLine.parent_form = this;
            manageLine.ShowDialog();
            // After a change, the grid is reloaded through LoadTable before the other panels are
            // refreshed.
            if (manageLine.IsDBChanged)
            {
                this.LoadTable();
                RefreshNdJor();
                this.IsDBChanged = true;
                IsDirty = true;
            }
            manageLine.Dispose();
        }

        /// <summary>
        /// Deletes the focused line and recomputes the summary in one transaction, so both are
        /// committed together or not at all.
        /// </summary>
        void DeleteLine(object sender, ItemClickEventArgs e)
        {
            int i_ID = -1;
            //Захиалгын мөр Id татах
            try
            {
                i_ID = Convert.ToInt32(this.gvGrid.GetFocusedDataRow()[this.fld_D02PosMoveLine_ID]);
            }
            catch
            {
                return;
            }
            //Устгах эсэхийг асууна
            if (MessageBox.Show("Сонгосон мөрийг устгах уу?", "Дамжуулагч", MessageBoxButtons.YesNo) != DialogResult.Yes) { return; }
            SqlTransaction tran = base.Conn.BeginTransaction();
            SqlCommand com = new SqlCommand("DELETE FROM [dbo].[D02PosMoveLine] WHERE (" + fld_full_id + " =@" + fld_full_id + " OR " + fld_full_id + " IS NULL AND @" + fld_full_id + " IS NULL) AND " + fld_D02PosMoveLine_ID + "=@" + fld_D02PosMoveLine_ID, base.Conn);
            com.Transaction = tran;
            // An unsaved document sends DBNull for full_id, which matches its lines that have no
            // document yet.
            if (full_id != string.Empty)
            {
                com.Parameters.Add("@" + fld_full_id, SqlDbType.VarChar, 20).Value = full_id;
            }
            else
            {
                com.Parameters.Add("@" + fld_full_id, SqlDbType.VarChar, 20).Value = System.DBNull.Value;
            }
            com.Parameters.Add("@" + fld_D02PosMoveLine_ID, SqlDbType.Int).Value = i_ID;
            com.Parameters.Add("@" + fld_user_id, SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
            com.Parameters.Add("@" + fld_last_upd_by, SqlDbType.NVarChar, 500).Value = "Computer name: " + SystemInformation.ComputerName + ", POS MAC ADDRESS:" + PluginInterface.FormPlugin.local_macAddress + "";
            try
            {
                com.ExecuteNonQuery();
            }
            catch (SqlException er)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                PluginInterface.FormPlugin.SetOrShowErrMsg("\n Захиалагч, агуулах хоорондын шилжүүлэлт үүсгэх мөрийг устгахад алдаа гарлаа: " + er.Message);
                return;
            }
            com.Dispose();
            // The summary is recomputed only for a saved document. If Save_Tulult fails, it has
            // already rolled back and shown its message, so the method returns without committing.
            if (full_id != string.Empty && !Save_Tulult(tran))
            {
                return;
            }
            // Commits the delete, then reloads the grid and side panels so they show the removed
            // line.
            tran.Commit();
            IsDBChanged = true;
            LoadTable();
            RefreshNdJor();
            RefreshSide();
            IsDirty = true;
        }
    }
}
