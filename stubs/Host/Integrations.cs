// Stand-in for the host's integration clients (tax e-receipt, health insurance, payment service, bank terminal): no network; they answer from their inputs, payments and terminals decline.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using PluginInterface;

namespace EBarimt_Staffs
{
    /// <summary>
    /// Answers the plug-in's calls to its e-receipt, health-insurance, payment and card-terminal
    /// clients from local data, with no network. PUT_VAT reads a movement's header and lines,
    /// stores the built receipt in vatDataResult and remembers its id in memory. ReturnBill
    /// succeeds only for a remembered id and removes it, so a second return of the same id fails.
    /// EMD_Send_Bill serializes the sale's tulluh_ rows, and EMD_Get_Token derives its token from
    /// the user name. The Digipay and EPOS loading windows share DeclineForm, which shows a decline
    /// message when first shown and closes with Cancel. DTBvoidTransaction returns a response whose
    /// status is false.
    /// </summary>
    public class VAT_Common_Output
    {
        public bool is_succeeded;
        public string msg = "";
    }

    public static class Actions
    {
        /// <summary>The last receipt built by PUT_VAT.</summary>
        public static object vatDataResult;

        /// <summary>The ids of the receipts PUT_VAT issued and nothing has returned yet.</summary>
        static readonly HashSet<string> issued = new HashSet<string>();

        /// <summary>Builds the e-receipt JSON of a movement from its header and lines (D01PosMoveHead, D02PosMoveLine).</summary>
        public static VAT_Common_Output PUT_VAT(string fullId, SqlConnection c, SqlTransaction t, string s1, bool b1, string s2, bool b2, string accessToken = null)
        {
            try
            {
                DataTable head = Read(c, t, "SELECT * FROM D01PosMoveHead WHERE full_id = @full_id", fullId);
                if (head.Rows.Count == 0) return new VAT_Common_Output { msg = "Баримт олдсонгүй: " + fullId };
                DataRow h = head.Rows[0];
                decimal cash = Num(h, "cash_paid"), nonCash = Num(h, "card_paid");
                var receipt = new Dictionary<string, object>
                {
                    { "billId", fullId },
                    { "date", h.Table.Columns.Contains("moveDate") ? h["moveDate"] : DateTime.Now },
                    { "amount", cash + nonCash },
                    { "cashAmount", cash },
                    { "nonCashAmount", nonCash },
                    { "stocks", Read(c, t, "SELECT * FROM D02PosMoveLine WHERE full_id = @full_id", fullId) },
                };
                if (accessToken != null) receipt["accessToken"] = accessToken;
                vatDataResult = receipt;
                issued.Add(fullId);
                return new VAT_Common_Output { is_succeeded = true, msg = JsonConvert.SerializeObject(receipt) };
            }
            catch (SqlException ex) { return new VAT_Common_Output { msg = ex.Message }; }
        }

        /// <summary>Reverses a receipt that PUT_VAT issued; any other id is declined.</summary>
        public static VAT_Common_Output ReturnBill(string fullId, SqlConnection c, SqlTransaction t)
        {
            if (fullId == null || !issued.Remove(fullId)) return new VAT_Common_Output { msg = "Баримт олдсонгүй: " + fullId };
            return new VAT_Common_Output { is_succeeded = true, msg = JsonConvert.SerializeObject(new { returnBillId = fullId, date = DateTime.Now }) };
        }

        internal static DataTable Read(SqlConnection c, SqlTransaction t, string sql, string fullId)
        {
            var cmd = new SqlCommand(sql, c, t);
            cmd.Parameters.Add("@full_id", SqlDbType.NVarChar, 50).Value = fullId;
            var d = new DataTable();
            new SqlDataAdapter(cmd).Fill(d);
            return d;
        }

        static decimal Num(DataRow r, string col)
        {
            return r.Table.Columns.Contains(col) && !FormPlugin.NULL.Contains(r[col]) ? Convert.ToDecimal(r[col]) : 0m;
        }
    }
}

namespace EMD_Staffs
{
    public class EMD_Common_Output
    {
        public bool is_succeeded;
        public string msg = "";
    }

    public class EMD_Token { public string access_token = ""; }

    public class EMD3_Receipt_Detail
    {
        public int id, tbltId, tbltSize;
        public string tbltDesc, tbltName;
        public bool? isDiscount;
    }

    public class EMD3_Receipt_Result { public List<EMD3_Receipt_Detail> receiptDetails = new List<EMD3_Receipt_Detail>(); }

    public class EMD3_Receipt_Head { public EMD3_Receipt_Result result; }

    public static class Actions
    {
        public static EMD_Token emd_token = new EMD_Token();

        /// <summary>The health-insurance bill of a sale: its order rows (tulluh_) as JSON.</summary>
        public static EMD_Common_Output EMD_Send_Bill(string fullId, SqlConnection c, SqlTransaction t, bool b)
        {
            try
            {
                DataTable rows = EBarimt_Staffs.Actions.Read(c, t, "SELECT * FROM tulluh_ WHERE full_id = @full_id", fullId);
                if (rows.Rows.Count == 0) return new EMD_Common_Output { msg = "Баримт олдсонгүй: " + fullId };
                return new EMD_Common_Output { is_succeeded = true, msg = JsonConvert.SerializeObject(new { receiptNumber = fullId, receiptDetails = rows }) };
            }
            catch (SqlException ex) { return new EMD_Common_Output { msg = ex.Message }; }
        }

        /// <summary>A local token made from the user name; refused without credentials.</summary>
        public static EMD_Common_Output EMD_Get_Token(string user, string password)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
                return new EMD_Common_Output { msg = "ЭМД-ийн нэвтрэх нэр, нууц үг тохируулаагүй байна" };
            emd_token = new EMD_Token { access_token = Convert.ToBase64String(Encoding.UTF8.GetBytes(user)) };
            return new EMD_Common_Output { is_succeeded = true, msg = emd_token.access_token };
        }
    }
}

namespace PluginInterface
{
    /// <summary>A request window of a payment device or service: none is connected, so it reports the decline and closes.</summary>
    public class DeclineForm : Form
    {
        public SqlConnection Conn;
        public string full_id = "";
        protected string service = "";

        public DeclineForm()
        {
            Size = new Size(320, 90);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            FormPlugin.SetOrShowErrMsg(service + ": холболтгүй, хүсэлт татгалзагдлаа (" + full_id + ")");
            DialogResult = DialogResult.Cancel;
            BeginInvoke((Action)Close);
        }
    }
}

namespace Digipay_Staffs
{
    public class FLoading : DeclineForm
    {
        public enum EPOS_ACTION { SEND_REQUEST, SEND_REQUEST_FOR_RET }
        public EPOS_ACTION which_action;
        public int digipay_row_id;
        public FLoading() { service = "Digipay"; }
    }
}

namespace EPos_Kanb_Staffs
{
    public class FLoading : DeclineForm
    {
        public enum EPOS_ACTION { SALE_EPOS, VOID_EPOS }
        public EPOS_ACTION which_action;
        public string db_ref_no_for_void = "";
        public FLoading() { service = "EPOS"; }
    }
}

namespace PluginForms.DTBStruct
{
    public class DTBException { public string ErrorCode = "", ErrorMessage = ""; }

    public class DTBResponse
    {
        public string response_code = "", response_msg = "", trace_no, rrn, auth_code, entry_mode, terminal_id, merchant_id, merchant_name, pan, card_holder_name, batch_no, aid, app_name, tc;
        public decimal amount;
        public DTBException Exception;
    }

    public class DTBSaleResp
    {
        public bool status;
        public DTBResponse response = new DTBResponse();
    }

    public static class DTBConnClient
    {
        /// <summary>No card terminal is connected: the call fails.</summary>
        public static DTBSaleResp DTBvoidTransaction(string eposId, string transId)
        {
            return new DTBSaleResp { response = new DTBResponse { Exception = new DTBException { ErrorCode = "NO_TERMINAL", ErrorMessage = "Картын терминал холбогдоогүй (" + eposId + "/" + transId + ")" } } };
        }
    }
}
