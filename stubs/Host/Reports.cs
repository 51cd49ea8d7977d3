// Stand-in for the host's PluginForms reports: XtraReports whose BeforePrint fills a title and a table from the document they are given.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using PluginInterface;

namespace PluginForms
{
    /// <summary>Base of the host's reports: a title and a two-or-more column table, filled in BeforePrint.</summary>
    public class HostReport : XtraReport
    {
        public string Title = "";
        /// <summary>Paper width in mm; 5 means A5.</summary>
        public int PaperWidth = 76;
        protected readonly XRLabel title = new XRLabel { Font = new Font("Arial", 10f, FontStyle.Bold) };
        protected readonly XRTable table = new XRTable { Font = new Font("Arial", 8f) };
        readonly List<object[]> rows = new List<object[]>();

        public HostReport()
        {
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Dpi = 254f;
            var detail = new DetailBand();
            detail.Controls.AddRange(new XRControl[] { title, table });
            Bands.AddRange(new Band[] { detail });
            BeforePrint += (s, e) => Build();
        }

        void Build()
        {
            rows.Clear();
            table.Rows.Clear();
            Fill();
            float w = (PaperWidth == 5 ? 1480 : PaperWidth * 10) - Margins.Left - Margins.Right;
            if (w < 300) w = 300;
            PageWidth = (int)w + Margins.Left + Margins.Right;
            title.Text = Title;
            title.LocationFloat = new DevExpress.Utils.PointFloat(0, 0);
            title.SizeF = new SizeF(w, 60);
            foreach (var r in rows)
            {
                var row = new XRTableRow { Weight = 1 };
                row.Cells.AddRange(r.Select(c => new XRTableCell { Text = Convert.ToString(c), Weight = 1 }).ToArray());
                table.Rows.Add(row);
            }
            table.LocationFloat = new DevExpress.Utils.PointFloat(0, 70);
            table.SizeF = new SizeF(w, 45 * Math.Max(rows.Count, 1));
        }

        /// <summary>Adds the report's rows (Add/AddRecord/AddTable).</summary>
        protected virtual void Fill() { }

        protected void Add(params object[] cells) { rows.Add(cells); }

        /// <summary>One caption/value row per column of r.</summary>
        protected void AddRecord(DataRow r)
        {
            if (r != null) foreach (DataColumn c in r.Table.Columns) Add(c.ColumnName, r[c]);
        }

        /// <summary>A header row of column names, then one row per data row.</summary>
        protected void AddTable(DataTable t)
        {
            if (t == null || t.Columns.Count == 0) return;
            Add(t.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName).ToArray());
            foreach (DataRow r in t.Rows) Add(r.ItemArray);
        }

        /// <summary>Runs a query with one parameter on the host's connection; null (and the error shown) on failure.</summary>
        protected static DataTable Query(string sql, string param, SqlDbType type, object value)
        {
            var ds = new DataSet();
            FormPlugin.DBRes.AddParam(new SqlParameter(param, type, 200)).Value = value ?? (object)DBNull.Value;
            return FormPlugin.DBRes.Fill(ds, sql, "t") ? ds.Tables["t"] : null;
        }

        protected static DataRow First(DataTable t) { return t != null && t.Rows.Count > 0 ? t.Rows[0] : null; }
    }

    /// <summary>A movement document: its header (D01PosMoveHead) and lines (D02PosMoveLine) by full_id.</summary>
    public class DocReport : HostReport
    {
        public string full_id = "";

        public DocReport() { Title = "Баримт"; }

        protected override void Fill()
        {
            Add("full_id", full_id);
            AddRecord(First(Query("SELECT * FROM D01PosMoveHead WHERE full_id = @full_id", "@full_id", SqlDbType.NVarChar, full_id)));
            AddTable(Query("SELECT * FROM D02PosMoveLine WHERE full_id = @full_id", "@full_id", SqlDbType.NVarChar, full_id));
        }
    }

    public class repZarlagaA5 : DocReport
    {
        public bool IsEBarimt, is_With_Ext;

        public repZarlagaA5() { Title = "Зарлагын баримт"; PaperWidth = 5; }

        protected override void Fill()
        {
            base.Fill();
            Add("И-Баримт", IsEBarimt ? "тийм" : "үгүй");
        }
    }

    /// <summary>Invoice with the chosen bank accounts.</summary>
    public class repNehemjlehA5 : DocReport
    {
        public List<int> dans_ids = new List<int>();

        public repNehemjlehA5() { Title = "Нэхэмжлэх"; PaperWidth = 5; }

        protected override void Fill()
        {
            base.Fill();
            Add("Данс", string.Join(", ", dans_ids));
        }
    }

    public class repNehemjlehSmall : repNehemjlehA5 { public repNehemjlehSmall() { PaperWidth = 76; } }

    /// <summary>Card slip of a terminal record (m_move_pump_epos by epos_id).</summary>
    public class repBankTalon56 : HostReport
    {
        public int epos_id;

        public repBankTalon56() { Title = "Картын баримт"; PaperWidth = 56; }

        protected override void Fill()
        {
            Add("epos_id", epos_id);
            AddRecord(First(Query("SELECT * FROM m_move_pump_epos WHERE epos_id = @epos_id", "@epos_id", SqlDbType.Int, epos_id)));
        }
    }

    public class repBankTalon75 : repBankTalon56 { public repBankTalon75() { PaperWidth = 75; } }
    public class repBankTalon56Void : repBankTalon56 { public repBankTalon56Void() { Title = "Картын баримт (цуцлалт)"; } }
    public class repBankTalon75Void : repBankTalon56Void { public repBankTalon75Void() { PaperWidth = 75; } }

    /// <summary>Payment-service slip (Dgpy_Request_v by id).</summary>
    public class repBankTalon56DigiPay : HostReport
    {
        public int line_id;

        public repBankTalon56DigiPay() { Title = "Төлбөрийн баримт"; PaperWidth = 56; }

        protected override void Fill()
        {
            Add("line_id", line_id);
            AddRecord(First(Query("SELECT * FROM Dgpy_Request_v WHERE id = @id", "@id", SqlDbType.Int, line_id)));
        }
    }

    public class repBankTalon75DigiPay : repBankTalon56DigiPay { public repBankTalon75DigiPay() { PaperWidth = 75; } }
    public class repBankTalon56DigiPayVoid : repBankTalon56DigiPay { public repBankTalon56DigiPayVoid() { Title = "Төлбөрийн баримт (цуцлалт)"; } }
    public class repBankTalon75DigiPayVoid : repBankTalon56DigiPayVoid { public repBankTalon75DigiPayVoid() { PaperWidth = 75; } }

    /// <summary>Cash receipt order: printed from the values it is given.</summary>
    public class repCashOrlogo : HostReport
    {
        public int line_id, account_id_cash;
        public decimal PrintAmount;
        public string Note = "";
        public DateTime date = DateTime.Today;

        public repCashOrlogo() { Title = "Кассын орлогын баримт"; PaperWidth = 5; }

        protected override void Fill()
        {
            Add("Огноо", date.ToString("yyyy-MM-dd"));
            Add("Дугаар", line_id);
            Add("Касс", account_id_cash);
            Add("Дүн", PrintAmount.ToString("N2"));
            Add("Гүйлгээний утга", Note);
        }
    }

    public class repCashOrlogo56 : repCashOrlogo { public repCashOrlogo56() { PaperWidth = 56; } }
    public class repCashOrlogo76 : repCashOrlogo { public repCashOrlogo76() { PaperWidth = 76; } }
    public class repCashZarlaga : repCashOrlogo { public repCashZarlaga() { Title = "Кассын зарлагын баримт"; } }
    public class repCashZarlaga56 : repCashZarlaga { public repCashZarlaga56() { PaperWidth = 56; } }
    public class repCashZarlaga76 : repCashZarlaga { public repCashZarlaga76() { PaperWidth = 76; } }
}
