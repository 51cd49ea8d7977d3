/*
 * Event handlers of the Manage plugin form that work over its shared dataSet, DBRes, Conn and
 * full_id. EditShares sends the line table's per-machine amounts as JSON to the "pos.pay2.widget"
 * module. It writes the returned amounts back into the table, into cardPayment and into a summary
 * label. ImportEmdReceiptDetails reads a receipt JSON for full_id and inserts its details into
 * EMD_Receipt_Detail, then rebinds the detail source. ShowPayInfo opens a modal payment dialog,
 * and Dispose_B releases the form's components.
 */
using PluginInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Pos_Move
{
    public partial class Manage : FormPlugin
    {
        /// <summary>
        /// Builds a PosPayBatch with one share per line row, keyed by pos_machine_id and labelled
        /// with the trimmed posName.
        /// </summary>
        private void EditShares(object sender, EventArgs e)
        {
            string result = String.Empty;
            PosPayBatch pps = new PosPayBatch();
            pps.shares = new List<cPosPayShare>();
            cPosPayShare ppshare;
            foreach (DataRow row in dataSet.Tables[lineTableName].Rows)
            {
                ppshare = new cPosPayShare();
                ppshare.pos_machine_id = Convert.ToInt32(row["pos_machine_id"]);
                ppshare.name = row["posName"].ToString().Trim();
                // An amt found in NULL is left unset, so that share keeps the default amount of
                // cPosPayShare.
                if (!NULL.Contains(row["amt"]))
                {
                    ppshare.amt = Convert.ToDecimal(row["amt"]);
                }
                pps.shares.Add(ppshare);
            }
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(pps);
            pps.shares.Clear();
            pps = null;

            // The first element of resultList is read as the edited batch JSON. A null or empty
            // result leaves the table, cardPayment and the label untouched.
            object[] retVal = ShowModule("pos.pay2.widget", new object[] { json }).resultList;
            if (retVal != null && retVal.Length > 0)
            {
                PosPayBatch r = Newtonsoft.Json.JsonConvert.DeserializeObject<PosPayBatch>(retVal[0].ToString());

                decimal sum = 0;
                foreach (cPosPayShare p in r.shares)
                {
                    // Every returned pos_machine_id must match a row in the line table, otherwise
                    // indexing the Select result with [0] throws.
                    dataSet.Tables[lineTableName].Select("pos_machine_id=" + p.pos_machine_id.ToString())[0]["amt"] = p.amt;
                    sum += p.amt;
                }
                // cardPayment receives the sum of all returned shares. For example, shares of
                // 10.00, 0 and 5.50 give 15.50.
                cardPayment.Value = sum;
                r.shares.Clear();
                r = null;

                result = String.Empty;

                // Only rows with a positive amt appear in the summary, such as "A: 10.00, B:
                // 5.50". The leading ", " of the first entry is cut off by Substring(2).
                foreach (DataRow row in dataSet.Tables[lineTableName].Select("amt>0"))
                {
                    result += ", " + row["posName"].ToString().Trim() + ": " + String.Format("{0:n2}", row["amt"]);
                }
                if (result != string.Empty)
                {
                    result = result.Substring(2);
                }

                shareSummaryLabel.Text = result;
            }
        }

        private void ImportEmdReceiptDetails(object sender, EventArgs e)
        {
            // Nothing is imported without a receipt number and a current full_id.
            if (NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.Text.Trim() == string.Empty || full_id == string.Empty)
            {
                return;
            }

            // The full_id parameter is attached right before the Fill that uses it, so
            // SELECTED_FEE runs for this record.
            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(dataSet, SELECTED_FEE, DEFAULT_TBL);

            //check
            string jsonStr = dataSet.Tables[DEFAULT_TBL].Rows[0][0].ToString();
            // The first cell of the first row holds the whole receipt JSON, and a blank value
            // means there is nothing to import.
            if (jsonStr.Trim() == string.Empty)
            {
                SetOrShowErrMsg(lng.no_data);
                return;
            }
            EMD_Staffs.EMD3_Receipt_Head emd3_receipt_head = null;
            try
            {
                emd3_receipt_head = Newtonsoft.Json.JsonConvert.DeserializeObject<EMD_Staffs.EMD3_Receipt_Head>(jsonStr);
            }
            catch (Exception ee)
            {
                SetOrShowErrMsg(lng.erSelectData + ee.Message);
                return;
            }

            //get receipt's relation table ids
            string table = "Receipt";
            // The Receipt table supplies the takeCostVat and takeCostVat1 prices, which are looked
            // up by id for each detail.
            DBRes.Fill(dataSet, SELECTED_FEE_RES, table, CommandType.StoredProcedure);

            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            // The tableType rows filled for full_id are used below to skip details whose id is
            // already listed there.
            DBRes.Fill(dataSet, EMD_MAX_TBLT, "tableType");

            // One command is reused for every detail, and its parameters are cleared at the start
            // of each pass.
            SqlCommand cmd = new SqlCommand(string.Empty, Conn);
            cmd.CommandText = "insert into EMD_Receipt_Detail " +
                "(full_id, PRD_ID, tbltType, tbltSize, memberId, memberType, deliveryAmt, shareAmt, description, tbltName, sys_id, repeat_sys_id) values " +
                "(@full_id ,@PRD_ID,@tbltType,@tbltSize,@memberId,@memberType,@deliveryAmt,@shareAmt,@description,@tbltName, @sys_id,@repeat_sys_id )";
            int inserted = 0;
            foreach (EMD_Staffs.EMD3_Receipt_Detail rec in emd3_receipt_head.result.receiptDetails)
            {
                // A detail whose id already appears as a tbltId in tableType is skipped, which
                // keeps repeated imports from adding it again.
                if (dataSet.Tables["tableType"].Select("tbltId=" + rec.id.ToString()).Length != 0)
                {
                    continue;
                }

                // A detail with no Receipt row for its tbltId is skipped, because its delivery and
                // share amounts come from that row.
                DataRow[] rows = dataSet.Tables[table].Select("id=" + rec.tbltId.ToString());
                if (rows.Length == 0)
                {
                    continue;
                }
                inserted++;

                cmd.Parameters.Clear();
                cmd.Parameters.Add("@full_id", SqlDbType.NVarChar, 200).Value = full_id;
                // PRD_ID counts only inserted details, so skipped details leave no gaps. For
                // example, the first and second inserts get "_3_r1_1" and "_3_r1_2".
                cmd.Parameters.Add("@PRD_ID", SqlDbType.NVarChar, 200).Value = "_3_r1_" + inserted.ToString();
                cmd.Parameters.Add("@tbltType", SqlDbType.Int).Value = rec.tbltId;
                cmd.Parameters.Add("@tbltSize", SqlDbType.Int).Value = rec.tbltSize;
                cmd.Parameters.Add("@deliveryAmt", SqlDbType.Decimal).Value = rows[0]["takeCostVat"];
                cmd.Parameters.Add("@shareAmt", SqlDbType.Decimal).Value = rows[0]["takeCostVat1"];

                if (rec.tbltDesc != null && rec.tbltDesc.ToString().Length > 0)
                {
                    cmd.Parameters.Add("@description", SqlDbType.NVarChar, 500).Value = rec.tbltDesc;
                }
                else
                {
                    cmd.Parameters.Add("@description", SqlDbType.NVarChar, 500).Value = DBNull.Value;
                }

                if (!NULL.Contains(rec.id))
                {
                    cmd.Parameters.Add("@sys_id", SqlDbType.Int).Value = rec.id;
                }
                else
                {
                    cmd.Parameters.Add("@sys_id", SqlDbType.Int).Value = DBNull.Value;
                }

                if (!NULL.Contains(rec.isDiscount))
                {
                    // isDiscount is stored in repeat_sys_id, and a value in NULL is replaced by
                    // false.
                    cmd.Parameters.Add("@repeat_sys_id", SqlDbType.Bit).Value = rec.isDiscount;
                }
                else
                {
                    cmd.Parameters.Add("@repeat_sys_id", SqlDbType.Bit).Value = false;
                }

                cmd.Parameters.Add("@memberId", SqlDbType.Decimal).Value = rec.tbltSize;
                if (rec.tbltName != null && rec.tbltName.ToString() != string.Empty)
                {
                    cmd.Parameters.Add("@tbltName", SqlDbType.NVarChar, 200).Value = rec.tbltName;
                }
                else
                {
                    cmd.Parameters.Add("@tbltName", SqlDbType.NVarChar, 200).Value = DBNull.Value;
                }
                // memberType receives the form date as adjusted by ReviseDateTime against
                // baseDateTime.
                cmd.Parameters.Add("@memberType", SqlDbType.DateTime).Value = ReviseDateTime(deDate.DateTime, baseDateTime, false);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException er)
                {
                    // A failing insert ends the import. Rows inserted before it remain, and
                    // IsDBChanged is not set.
                    SetOrShowErrMsg(lng.erFill + lng.dberr + er.Message);
                    cmd.Dispose();
                    return;
                }
            }
            cmd.Dispose();
            // When every detail was skipped, an error is shown and the detail source is not
            // rebound.
            if (inserted == 0)
            {
                SetOrShowErrMsg(lng.erNoJsonFill);
                return;
            }
            IsDBChanged = true;
            BindDetailSource();
        }

        private void ShowPayInfo(object sender, EventArgs e)
        {
            // The dialog needs a saved record. It is modal, owned by this form and uses the same
            // connection.
            if (full_id == string.Empty) return;
            FQPayInfo f = new FQPayInfo();
            f.Conn = Conn;
            f.full_id = full_id;
            f.Owner = this;
            f.ShowDialog();
            f.Dispose();
        }

        protected void Dispose_B(bool disposing)
        {
            // Components are disposed only on an explicit dispose, and the base class is called in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
