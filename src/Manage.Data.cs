/*
 * Manage's column names, SQL texts and the processes it runs behind the host's loading window:
 * loading the lookups, saving, confirming and cancelling confirmation, and printing. Each process
 * calls the existing steps (ValidateAndSave, Save_Tulult, SaveTerms, SetConfirmed, ... or their
 * set-B twins) inside one transaction; a step that fails has already rolled back and shown its
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PluginForms;

namespace Pos_Move
{
    public partial class Manage
    {
        // A fld_X field holds the column name X; ndvat_amt_addtional is the summary row's column that OnCardPaidChanged writes.
        private string fld_systemdate = "systemdate", fld_moveDate = "moveDate", fld_from_wh_id = "from_wh_id", fld_memo = "memo",
            fld_refCompanyName = "refCompanyName", fld_cashAmount = "cashAmount", fld_nonCashAmount = "nonCashAmount",
            fld_user_id = "user_id", fld_accuser_id = "accuser_id", fld_accCardNumber = "accCardNumber",
            fld_suulgats_id = "suulgats_id", fld_tat_emp_id = "tat_emp_id", fld_last_upd_by = "last_upd_by", fld_full_id = "full_id",
            fld_spec_id = "spec_id", fld_cart_id = "cart_id", fld_proposedPaymentDate = "proposedPaymentDate",
            fld_proposedPaymentCompanyName = "proposedPaymentCompanyName", fld_refBankAccount = "refBankAccount",
            fld_expiredDate = "expiredDate", fld_diffLineID = "diffLineID", fld_change_cost_center_line_id = "change_cost_center_line_id",
            fld_costCenterLineID = "costCenterLineID", fld_amount = "amount", fld_ndvat_amt_addtional = "ndvat_amt_addtional", fld_wh_id = "wh_id",
            fld_accurer_emp_id = "accurer_emp_id", fld_cost_center_id = "cost_center_id", fld_firstzeelusd_en = "firstzeelusd_en",
            fld_D02PosMoveLine_ID = "D02PosMoveLine_ID";

        // Amount format of the messages; the summary rows that get a cost-centre line of their own.
        private string amountFormat = "{0:n2}", filter_not_deleted = "is_deleted = false";

        // Cost-centre and debt lines written by ValidateAndSave after it has deleted the document's lines.
        private string upd_qry_fixed_cost_centers = "INSERT INTO [D02PosMoveLine] (full_id, diffLineID, change_cost_center_line_id, amount, user_id) VALUES (@full_id, @diffLineID, @change_cost_center_line_id, @amount, @user_id)",
            upd_qry_fixed_cost_center_default_wh = "INSERT INTO [D02PosMoveLine] (full_id, wh_id, amount, user_id) VALUES (@full_id, @wh_id, @nonCashAmount, @user_id)",
            upd_qry_fixed_cost_center_for_debt = "INSERT INTO [D02PosMoveLine] (full_id, change_cost_center_line_id, amount, user_id) VALUES (@full_id, @change_cost_center_line_id, @amount, @user_id)";

        // The receipt import's queries and table (set A uses the same calls in ImportReceiptDetails).
        private string SELECTED_FEE = StringLookup.bz(-69695844), SELECTED_FEE_RES = StringLookup.bz(-69697080),
            EMD_MAX_TBLT = StringLookup.bz(-69697070), DEFAULT_TBL = StringLookup.bz(-69713441);

        /// <summary>Whether the last confirm or cancel process committed; its _done action reads it.</summary>
        private bool processOk;

        /// <summary>
        /// Runs the steps in one transaction on Conn and commits when all return true. A step that
        /// returns false has rolled back already; anything left open is rolled back here.
        /// </summary>
        private bool InTransaction(Func<SqlTransaction, bool> steps)
        {
            SqlTransaction tran = Conn.BeginTransaction();
            bool ok = false;
            try
            {
                ok = steps(tran);
                if (ok) tran.Commit();
            }
            finally
            {
                if (!ok && tran.Connection != null) tran.Rollback();
            }
            return ok;
        }

        /// <summary>Set A's save: header and lines, payments, terms.</summary>
        private bool SaveDocument(SqlTransaction tran)
        {
            return ValidateAndSave(tran) && SaveSummaryRecord(tran) && SaveTerms(tran);
        }

        /// <summary>
        /// Loads the partner, contact and cart lists that the Shown handler binds to its lookups.
        /// </summary>
        private void LoadData_from_DB()
        {
            string partners = "SELECT a.id,a.name,a.rest_amount,a.regno,a.OrgName FROM ACC_CART_Ref_v a WHERE a.warehouse_id=@full_id ORDER BY a.name";
            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(Data, partners, PartnerTableName);
            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(Data, partners, ContactTableName);
            DBRes.Fill(Data, "SELECT c.id,c.name,c.discount_percent,c.customer_id FROM ACC_CART_v c ORDER BY c.name", cartTableName);
        }

        /// <summary>Saves the document and confirms it, in one transaction.</summary>
        private void PostAndPut_from_DB()
        {
            processOk = InTransaction(t => SaveDocument(t) && SetConfirmed(t));
        }

        private void PostAndPut_from_DB_done()
        {
            if (!processOk) return;
            IsDBChanged = true;
            is_confirmed = true;
        }

        /// <summary>Cancels the document's confirmation.</summary>
        private void PostAndPut_from_DB_cancel()
        {
            processOk = InTransaction(SetUnconfirmed);
        }

        private void PostAndPut_from_DB_cancel_done()
        {
            if (!processOk) return;
            IsDBChanged = true;
            is_confirmed = false;
        }

        /// <summary>Prints the saved document's receipt in the ordinary layout (as F11 does).</summary>
        private void BillPrint_from_DB()
        {
            if (full_id == string.Empty)
            {
                SetOrShowErrMsg(StringLookup.bz(-69696179));
                return;
            }
            SharedActions.ShowPosMoveBarimt(full_id, false, true, -1);
        }

        /// <summary>Shows the saved document's e-receipt (as F12 does).</summary>
        private void RePrint_from_DB()
        {
            OnBarimtClick(null, null);
        }

        /// <summary>
        /// The save behind the loading window (set A's RunSaveProcess; set B's RunWithLoading as
        /// LoadingState). Succeeded is what the caller reads after ShowLoading returns.
        /// </summary>
        private class SaveContext
        {
            public Manage Owner;
            public bool Succeeded;
            /// <summary>The save's steps; set A's SaveDocument when none are given.</summary>
            public Func<SqlTransaction, bool> Steps;

            public void Process()
            {
                Succeeded = Owner.InTransaction(Steps ?? Owner.SaveDocument);
            }

            public void OnSucceeded()
            {
                if (Succeeded) Owner.IsDBChanged = true;
            }

            public void OnError(Exception ex)
            {
                Succeeded = false;
                SetOrShowErrMsg(ex.Message);
            }
        }

        /// <summary>Set B's name for SaveContext: SaveDetails, SaveSummary, SaveHeader.</summary>
        private class LoadingState : SaveContext
        {
            public bool Result { get { return Succeeded; } set { Succeeded = value; } }

            public LoadingState()
            {
                Steps = t => Owner.SaveDetails(t) && Owner.SaveSummary(t) && Owner.SaveHeader(t);
            }
        }
    }

    /// <summary>The card-payment split exchanged as JSON with the "pos.pay2.widget" module.</summary>
    public class PaymentSplit
    {
        public List<cPosPayShare> shares;
    }

    /// <summary>Set B's name for the same split.</summary>
    public class PosPayBatch : PaymentSplit
    {
    }

    /// <summary>One POS machine's share of the card amount.</summary>
    public class cPosPayShare
    {
        public int pos_machine_id;
        public string name;
        public decimal amt;
    }
}
