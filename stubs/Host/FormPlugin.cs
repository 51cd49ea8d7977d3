// Stand-in for the host's PluginInterface.FormPlugin: the plug-in form base with the host's statics, settings and query helper (DBRes).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;

namespace PluginInterface
{
    public class FormPlugin : XtraForm
    {
        // ---- statics the host sets ----
        public static int UserID = 1;
        public static string local_macAddress = "";
        public static bool is_db_online;
        public static List<object> NULL = new List<object> { null, DBNull.Value };
        /// <summary>Last message given to SetOrShowErrMsg (tests read it).</summary>
        public static string LastErrMsg;
        /// <summary>True when no message boxes may be shown (POS_MOVE_NO_DIALOGS=1).</summary>
        public static bool NoDialogs = Environment.GetEnvironmentVariable("POS_MOVE_NO_DIALOGS") == "1";

        // ---- instance members the host or the parent form sets ----
        public SqlConnection Conn = DBRes.Connection;
        public object[] paramList;
        public object[] resultList;
        public bool isEditable = true, is_only_can_insert, isBatlah = true, isDeletable = true, is_can_see_cost = true, is_can_repair_others = true;
        public List<string> UserRole = new List<string>();
        public bool IsDBChanged;
        public bool isLoading = true;

        public static class DefaultSettings
        {
            public enum POSAPI_VERSION { v1 = 1, Ver_1 = 1, _1 = 1, V2 = 2, V3 = 3, _3 = 3 }
            public enum EMDJOR_VERSION { v1 = 1, v2 = 2 }
            public static int PrinterPaperWidth = 76, BarimtMarginLeft, BarimtMarginRight, active_warehouse_id = 1, suulgats_id;
            public static bool is_OF_DB, is_no_hasah_strict, is_enable_VAT, is_VAT_tulugch, IsJorBarigchCanEditTsahim, IsRequirePartnerOnZeeleer, is_only_import_price_from_0, IsEPosConnected;
            public static POSAPI_VERSION posapi_Version = POSAPI_VERSION.v1;
            public static EMDJOR_VERSION emdjor_Version = EMDJOR_VERSION.v1;
            public static string printer_name = "", nd_username = "", nd_password = "";
        }

        public class Common_Output
        {
            public bool is_succeeded;
            public string msg = "";
            public object data;
        }

        public static class MiniFunc
        {
            public static bool isFloat(string s)
            {
                double d;
                return double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d) || double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            }
        }

        /// <summary>The host's query helper: queued parameters, then Fill on a connection.</summary>
        public static class DBRes
        {
            /// <summary>The host's own open connection (the start program sets it).</summary>
            public static SqlConnection Connection;
            public static List<SqlParameter> Params = new List<SqlParameter>();

            public static SqlParameter AddParam(SqlParameter p) { Params.Add(p); return p; }

            public static bool Fill(DataSet ds, string cmd) { return Fill(ds, cmd, "Table", CommandType.Text, true, null, null); }
            public static bool Fill(DataSet ds, string cmd, string table) { return Fill(ds, cmd, table, CommandType.Text, true, null, null); }
            public static bool Fill(DataSet ds, string cmd, string table, CommandType type) { return Fill(ds, cmd, table, type, true, null, null); }

            /// <summary>Runs cmd with the queued parameters (then clears them) and puts the result in a fresh table of that name.
            /// The command type is decided from the text: one word is a stored procedure, anything else is text.
            /// On a failure the table is left empty and false is returned.</summary>
            public static bool Fill(DataSet ds, string cmd, string table, CommandType type, bool showError, SqlConnection conn, SqlTransaction tran)
            {
                SqlParameter[] ps = Params.ToArray();
                Params.Clear();
                try
                {
                    Run(ds, cmd, table, conn ?? (tran != null ? tran.Connection : Connection), tran, ps);
                    return true;
                }
                catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
                {
                    if (ds.Tables.Contains(table)) ds.Tables.Remove(table);
                    ds.Tables.Add(table);
                    if (showError) SetOrShowErrMsg(ex.Message);
                    return false;
                }
            }

            internal static void Run(DataSet ds, string cmd, string table, SqlConnection conn, SqlTransaction tran, params SqlParameter[] ps)
            {
                using (var c = new SqlCommand(cmd, conn, tran))
                {
                    c.CommandType = cmd.Trim().Any(char.IsWhiteSpace) ? CommandType.Text : CommandType.StoredProcedure;
                    foreach (var p in ps) c.Parameters.Add(p);
                    if (cmd.IndexOf("@MacAddress", StringComparison.OrdinalIgnoreCase) >= 0 && !c.Parameters.Contains("@MacAddress"))
                        c.Parameters.Add("@MacAddress", SqlDbType.NVarChar, 100).Value = local_macAddress ?? "";
                    var t = new DataTable(table);
                    try { new SqlDataAdapter(c).Fill(t); }
                    finally { c.Parameters.Clear(); }
                    if (ds.Tables.Contains(table)) ds.Tables.Remove(table);
                    ds.Tables.Add(t);
                }
            }
        }

        // ---- static helpers ----
        public static void SetOrShowErrMsg(string msg)
        {
            LastErrMsg = msg;
            if (NoDialogs) return;
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (owner != null && owner.InvokeRequired) owner.Invoke((Action)(() => MessageBox.Show(msg)));
            else MessageBox.Show(msg);
        }

        public static bool CheckForInternetConnection() { return NetworkInterface.GetIsNetworkAvailable(); }

        public static void ShowLoading(FLoadingForm.TheProcess p) { ShowLoading(p, null, null, ""); }
        public static void ShowLoading(FLoadingForm.TheProcess p, string msg) { ShowLoading(p, null, null, msg); }
        public static void ShowLoading(FLoadingForm.TheProcess p, FLoadingForm.TheActionIfSucceed ok) { ShowLoading(p, ok, null, ""); }
        public static void ShowLoading(FLoadingForm.TheProcess p, FLoadingForm.TheActionIfSucceed ok, string msg) { ShowLoading(p, ok, null, msg); }

        /// <summary>Runs the process on the calling thread behind a shown loading window, then the success or the error action.</summary>
        public static void ShowLoading(FLoadingForm.TheProcess p, FLoadingForm.TheActionIfSucceed ok, FLoadingForm.TheActionIfErrorOccured err, string msg)
        {
            Exception error = null;
            using (var f = new FLoadingForm(msg))
            {
                f.Show();
                f.Refresh();
                try { p(); } catch (Exception ex) { error = ex; }
                f.Close();
            }
            if (error == null) ok?.Invoke();
            else if (err != null) err(error);
            else SetOrShowErrMsg(error.Message);
        }

        /// <summary>Opens a host module; this host has no modules, so each answers nothing: its resultList stays null.</summary>
        public static FormPlugin ShowModule(string module, object[] args) { return new FormPlugin { paramList = args }; }

        public static void ShowPrint(XtraReport r) { r.ShowPreview(); }

        /// <summary>Shows the grid's visible rows with a title in a plain window.</summary>
        public static void ShowPrint(GridControl g, string title)
        {
            var f = new Form { Text = title, Width = 800, Height = 500, StartPosition = FormStartPosition.CenterScreen };
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = GridTable(g) };
            f.Controls.Add(grid);
            f.Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font(f.Font.FontFamily, 11f) });
            f.Show();
        }

        /// <summary>The grid's visible columns and rows as text, in view order.</summary>
        public static DataTable GridTable(GridControl g)
        {
            var t = new DataTable("grid");
            var v = g.MainView as ColumnView;
            if (v == null) return t;
            var cols = v.VisibleColumns;
            foreach (var c in cols) t.Columns.Add(c.GetCaption() + (t.Columns.Contains(c.GetCaption()) ? "_" + t.Columns.Count : ""));
            for (int i = 0; i < v.RowCount; i++) t.Rows.Add(cols.Select(c => (object)v.GetRowCellDisplayText(i, c)).ToArray());
            return t;
        }

        /// <summary>Writes the grid's visible rows to a CSV file (fileName + ".csv", in the temp folder unless a path is given).</summary>
        public static void ToExcel(string fileName, GridControl grid)
        {
            string path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(Path.GetTempPath(), fileName);
            if (Path.GetExtension(path) == "") path += ".csv";
            DataTable t = GridTable(grid);
            var sb = new StringBuilder();
            Func<object, string> q = o => "\"" + Convert.ToString(o).Replace("\"", "\"\"") + "\"";
            sb.AppendLine(string.Join(",", t.Columns.Cast<DataColumn>().Select(c => q(c.ColumnName))));
            foreach (DataRow r in t.Rows) sb.AppendLine(string.Join(",", r.ItemArray.Select(q)));
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));
            if (!NoDialogs) MessageBox.Show(path);
        }

        public static string EscapeLikeValue(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '[' || c == ']' || c == '%' || c == '*') sb.Append('[').Append(c).Append(']');
                else if (c == '\'') sb.Append("''");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static string EscapeEqualOperator(string s) { return s.Replace("'", "''"); }

        /// <summary>Tax-office lookup of a registration number: this host has no tax-office link, so the call fails.</summary>
        public static Common_Output GetMerchantTIN_by_regno(string regNo)
        {
            return new Common_Output { is_succeeded = false, msg = "no tax-office connection: " + regNo };
        }

        /// <summary>The host's phrase by number; this host has no phrase table, so the number itself.</summary>
        public static string GetPhrase(int id) { return id.ToString(); }

        // ---- instance helpers ----
        /// <summary>Gives this user every permission of the module (the host keeps no permission table).</summary>
        public void SetPermissionVars()
        {
            isEditable = isBatlah = isDeletable = is_can_see_cost = is_can_repair_others = true;
            is_only_can_insert = false;
        }

        /// <summary>Focuses the row of the view whose keyColumn equals key.</summary>
        public void SetFocusNewRow_OnGrid(GridView v, DataTable t, object key, string keyColumn, bool keyIsString = false)
        {
            string k = Convert.ToString(key);
            for (int i = 0; i < v.RowCount; i++)
                if (Convert.ToString(v.GetRowCellValue(i, keyColumn)) == k) { v.FocusedRowHandle = i; return; }
        }

        /// <summary>Text is already Unicode here: returned as it is.</summary>
        public string ConvertAsciiToUnicode(string s) { return s; }

        /// <summary>The picked day at the form's start time.</summary>
        public DateTime ReviseDateTime(DateTime picked, DateTime start, bool flag) { return picked.Date + start.TimeOfDay; }
    }

    /// <summary>Host localisation strings.</summary>
    public static class DevLang
    {
        public static string repStaff_lkAppUserInfo_err = "Борлуулалтын цэг сонгоно уу";
    }

    public static class lng
    {
        public static string no_data = "Жагсаалт хоосон байна";
        public static string erSelectData = "Сонголт авахад алдаа гарлаа: ";
        public static string erFill = "Хөдөлгөөн үүсгэхэд алдаа гарлаа. ";
        public static string dberr = "Өгөгдлийн сангийн алдаа: ";
        public static string erNoJsonFill = "Сонгогдсон баримт олдсонгүй";
    }

    /// <summary>The host's start-up part: the connection and the statics the forms read.</summary>
    public static class HostStart
    {
        public static string ConnectionString()
        {
            string s = Environment.GetEnvironmentVariable("POS_MOVE_CONNECTION");
            if (!string.IsNullOrEmpty(s)) return s;
            string port = Environment.GetEnvironmentVariable("POS_MOVE_DB_PORT");
            return "Data Source=127.0.0.1," + (string.IsNullOrEmpty(port) ? "11433" : port) + ";Initial Catalog=Pos_Move;User ID=sa;Password=sa;Encrypt=False";
        }

        /// <summary>Shows an exception that an event handler let out, as WinForms does on .NET, and lets the program go on.</summary>
        public static void ShowHandlerErrors()
        {
            Application.ThreadException += (s, e) => { Console.Error.WriteLine(e.Exception); FormPlugin.SetOrShowErrMsg(e.Exception.Message); };
        }

        /// <summary>Opens the connection and sets the statics; returns the connection (open, or closed when the open failed).</summary>
        public static SqlConnection Connect(string connStr)
        {
            var conn = new SqlConnection(connStr);
            try { conn.Open(); }
            catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
            {
                if (!FormPlugin.NoDialogs) MessageBox.Show(ex.Message);
                FormPlugin.LastErrMsg = ex.Message;
            }
            FormPlugin.DBRes.Connection = conn;
            FormPlugin.is_db_online = conn.State == ConnectionState.Open;
            Env("POS_MOVE_USER_ID", ref FormPlugin.UserID);
            Env("POS_MOVE_WAREHOUSE_ID", ref FormPlugin.DefaultSettings.active_warehouse_id);
            Env("POS_MOVE_PAPER_WIDTH", ref FormPlugin.DefaultSettings.PrinterPaperWidth);
            Env("POS_MOVE_BARIMT_MARGIN_LEFT", ref FormPlugin.DefaultSettings.BarimtMarginLeft);
            Env("POS_MOVE_BARIMT_MARGIN_RIGHT", ref FormPlugin.DefaultSettings.BarimtMarginRight);
            Env("POS_MOVE_SUULGATS_ID", ref FormPlugin.DefaultSettings.suulgats_id);
            Env("POS_MOVE_IS_OF_DB", ref FormPlugin.DefaultSettings.is_OF_DB);
            Env("POS_MOVE_IS_NO_HASAH_STRICT", ref FormPlugin.DefaultSettings.is_no_hasah_strict);
            Env("POS_MOVE_IS_ENABLE_VAT", ref FormPlugin.DefaultSettings.is_enable_VAT);
            Env("POS_MOVE_IS_VAT_TULUGCH", ref FormPlugin.DefaultSettings.is_VAT_tulugch);
            Env("POS_MOVE_IS_JOR_BARIGCH_CAN_EDIT_TSAHIM", ref FormPlugin.DefaultSettings.IsJorBarigchCanEditTsahim);
            Env("POS_MOVE_IS_REQUIRE_PARTNER_ON_ZEELEER", ref FormPlugin.DefaultSettings.IsRequirePartnerOnZeeleer);
            Env("POS_MOVE_IS_ONLY_IMPORT_PRICE_FROM_0", ref FormPlugin.DefaultSettings.is_only_import_price_from_0);
            Env("POS_MOVE_IS_EPOS_CONNECTED", ref FormPlugin.DefaultSettings.IsEPosConnected);
            Env("POS_MOVE_POSAPI_VERSION", ref FormPlugin.DefaultSettings.posapi_Version);
            Env("POS_MOVE_EMDJOR_VERSION", ref FormPlugin.DefaultSettings.emdjor_Version);
            Env("POS_MOVE_PRINTER_NAME", ref FormPlugin.DefaultSettings.printer_name);
            Env("POS_MOVE_ND_USERNAME", ref FormPlugin.DefaultSettings.nd_username);
            Env("POS_MOVE_ND_PASSWORD", ref FormPlugin.DefaultSettings.nd_password);
            FormPlugin.local_macAddress = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(a => a != "") ?? "000000000000";
            return conn;
        }

        /// <summary>Sets field from the setting of that name (a number, 1 for true, an enum name or number, or text);
        /// leaves the field as it is when the setting is unset or unreadable.</summary>
        static void Env<T>(string name, ref T field)
        {
            string s = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrEmpty(s)) return;
            if (typeof(T) == typeof(bool)) { field = (T)(object)(s == "1"); return; }
            try { field = typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), s, true) : (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture); }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is OverflowException) { }
        }
    }
}
