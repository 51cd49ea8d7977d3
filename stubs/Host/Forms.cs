// Stand-in for the host's PluginForms: shared actions, SQL texts and the small dialogs the plug-in opens.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;

namespace PluginForms
{
    /// <summary>
    /// Supplies the host-side helpers and dialogs that the plug-in calls: a cart-limit check, a
    /// receipt print, SQL texts for saving movement headers and lines, and small modal dialogs. In
    /// this stub the receipt print varies only the report title (copy or not) and the paper width.
    /// Every dialog derives from HostDialog, which lays its captioned fields out in a two-column
    /// table. Its OK button closes the form with DialogResult.OK only when the onOk delegate set by
    /// the subclass returns true. Dialogs that write data go through Save, which runs the work in
    /// one transaction on Conn. On success it commits and sets IsDBChanged; on an SqlException or a
    /// false result it rolls back, and an SqlException's message is shown. After the dialog closes,
    /// callers read the outcome from public fields such as answer_is, tbWeightPure, paper_size,
    /// company_name, or the row marked in the series table.
    /// </summary>
    public static class SharedActions
    {
        /// <summary>Rechecks a cart's limit after a save or delete: fails when the cart's rest is below zero.</summary>
        public static FormPlugin.Common_Output CheckAndUpdateCartBosgo(int cartId, SqlConnection conn)
        {
            var o = new FormPlugin.Common_Output { is_succeeded = true };
            if (cartId <= 0) return o;
            try
            {
                var c = new SqlCommand("SELECT rest_amount FROM ACC_CART_Ref_v WHERE id = @id", conn);
                c.Parameters.Add("@id", SqlDbType.Int).Value = cartId;
                o.data = c.ExecuteScalar();
                if (!FormPlugin.NULL.Contains(o.data) && Convert.ToDecimal(o.data) < 0)
                {
                    o.is_succeeded = false;
                    o.msg = "Картын үлдэгдэл хүрэлцэхгүй байна: " + o.data;
                }
            }
            catch (SqlException ex) { o.is_succeeded = false; o.msg = ex.Message; }
            return o;
        }

        /// <summary>Shows the receipt of a movement (plain copy or e-receipt) at the chosen paper width (-1 = the default).</summary>
        public static void ShowPosMoveBarimt(string fullId, bool flag, bool plainFormat, int paperSize)
        {
            var r = new DocReport { full_id = fullId, Title = plainFormat ? "Баримт (хуулбар)" : "Баримт" };
            r.PaperWidth = paperSize == -1 ? FormPlugin.DefaultSettings.PrinterPaperWidth : paperSize;
            FormPlugin.ShowPrint(r);
        }
    }

    /// <summary>SQL texts of the header/line save; parameters are named after the plug-in's Resources members.</summary>
    public static class SQLText
    {
        public const string SelectWarehouseBranchNo = "SELECT branch_no AS HDRBranchNo FROM tbl_warehouse WHERE id = ";
        public const string SelectTotalPaidAmount = "SELECT SUM(amount) FROM D02PosMoveLine WHERE full_id = @fullid";
        public const string ProcPosMove = "INSERT INTO D01PosMoveHead (systemdate, moveDate, from_wh_id, refCompanyName, memo, cashAmount, nonCashAmount, user_id, is_confirmed, suulgats_id, tat_emp_id, last_upd_by)"
            + " VALUES (@createddate, @PosDate, @branch_id, @CompanyNameTemp, @Note, @CashAmountTemp, @NonCashAmountTemp, @CreatedByID, 0, @suulgats_id, @employee_id, @CreatedByID) SELECT @@IDENTITY";
        public const string UpsPosMove = "UPDATE D01PosMoveHead SET moveDate = @PosDate, from_wh_id = @branch_id, refCompanyName = @CompanyNameTemp, memo = @Note, cashAmount = @CashAmountTemp,"
            + " nonCashAmount = @NonCashAmountTemp, suulgats_id = @suulgats_id, tat_emp_id = @employee_id, last_upd_by = @CreatedByID, is_confirmed = 0 WHERE full_id = @fullid";
        public const string DelPosMoveItem = "DELETE FROM D02PosMoveLine WHERE full_id = @fullid";
        public const string InsPosMoveItem = "INSERT INTO D02PosMoveLine (full_id, cost_center_id, accuser_id, amount, user_id) VALUES (@fullid, @itemid, @SupplierID, @unitprice, @CreatedByID)";
        public const string InsPosMoveItemStockss = "INSERT INTO D02PosMoveLine (full_id, wh_id, amount, user_id) VALUES (@fullid, @MyWarehouseID, @AmountTemp, @CreatedByID)";
        public const string InsPosMoveItemStock = "INSERT INTO D02PosMoveLine (full_id, accuser_id, amount, user_id) VALUES (@fullid, @SupplierID, @unitprice, @CreatedByID)";
    }

    /// <summary>Base of the host's dialogs: a column of captioned fields with OK and Cancel.</summary>
    public class HostDialog : FormPlugin
    {
        protected readonly TableLayoutPanel body = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
        protected Func<bool> onOk = () => true;

        public HostDialog(string title)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(body);
        }

        protected T Field<T>(string caption, T c) where T : Control
        {
            body.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            if (c.Width < 200) c.Width = 200;
            body.Controls.Add(c);
            return c;
        }

        protected void Buttons()
        {
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Болих", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => { if (onOk()) { DialogResult = DialogResult.OK; Close(); } };
            body.Controls.Add(ok);
            body.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Runs a command on Conn inside one transaction; shows the error and returns false on failure.</summary>
        protected bool Save(Func<SqlTransaction, bool> work)
        {
            SqlTransaction t = Conn.BeginTransaction();
            try
            {
                if (!work(t)) { t.Rollback(); return false; }
                t.Commit();
                IsDBChanged = true;
                return true;
            }
            catch (SqlException ex) { t.Rollback(); SetOrShowErrMsg(ex.Message); return false; }
        }
    }

    /// <summary>Asks what to do with an unknown barcode: 1 = attach it to a product, 2 = create a product.</summary>
    public class ProductChoiceForm : HostDialog
    {
        public int answer_is;
        readonly RadioButton attach = new RadioButton { Text = "Бараанд баркод нэмэх", Checked = true, AutoSize = true };
        readonly RadioButton create = new RadioButton { Text = "Шинэ бараа үүсгэх", AutoSize = true };

        public ProductChoiceForm() : base("Баркод олдсонгүй")
        {
            Field("", attach);
            Field("", create);
            Buttons();
            onOk = () => { answer_is = attach.Checked ? 1 : 2; return true; };
        }
    }

    /// <summary>Weight/quantity entry: the typed net weight comes back in tbWeightPure.</summary>
    public class FQtyCalc : HostDialog
    {
        public CalcEdit tbWeightPure = new CalcEdit();

        public FQtyCalc() : base("Жин")
        {
            Field("Цэвэр жин", tbWeightPure);
            Buttons();
            onOk = () => tbWeightPure.Value > 0;
        }
    }

    /// <summary>Attaches a barcode to a chosen product (T_PRODUCT_BARCODES).</summary>
    public class FAddBarcode : HostDialog
    {
        public TextEdit tbBarcode = new TextEdit();
        public LookUpEdit lueProductCode = new LookUpEdit(), lueProductName = new LookUpEdit();

        public FAddBarcode() : base("Баркод нэмэх")
        {
            Field("Баркод", tbBarcode);
            Field("Код", lueProductCode);
            Field("Нэр", lueProductName);
            Buttons();
            lueProductCode.EditValueChanged += (s, e) => lueProductName.EditValue = lueProductCode.EditValue;
            lueProductName.EditValueChanged += (s, e) => lueProductCode.EditValue = lueProductName.EditValue;
            onOk = Ok;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var t = lueProductCode.Properties.DataSource as DataTable;
            if (t == null || t.Columns.Count == 0) return;
            string key = t.Columns.Contains("id") ? "id" : t.Columns[0].ColumnName;
            var others = t.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(n => n != key).ToList();
            lueProductCode.Properties.ValueMember = lueProductName.Properties.ValueMember = key;
            lueProductCode.Properties.DisplayMember = others.Count > 0 ? others[0] : key;
            lueProductName.Properties.DisplayMember = others.Count > 1 ? others[1] : lueProductCode.Properties.DisplayMember;
        }

        bool Ok()
        {
            if (tbBarcode.Text.Trim() == "" || NULL.Contains(lueProductCode.EditValue)) { SetOrShowErrMsg("Баркод болон бараагаа сонгоно уу"); return false; }
            return Save(t =>
            {
                var c = new SqlCommand("INSERT INTO T_PRODUCT_BARCODES (product_id, barcode) VALUES (@product_id, @barcode)", Conn, t);
                c.Parameters.Add("@product_id", SqlDbType.NVarChar, 200).Value = lueProductCode.EditValue.ToString();
                c.Parameters.Add("@barcode", SqlDbType.NVarChar, 200).Value = tbBarcode.Text.Trim();
                c.ExecuteNonQuery();
                return true;
            });
        }
    }

    /// <summary>Creates a product with its barcode (T_PRODUCTS, T_PRODUCT_BARCODES).</summary>
    public class FCreateProduct : HostDialog
    {
        public TextEdit tbBarCode = new TextEdit(), tbName = new TextEdit();
        public int warehouse_id;

        public FCreateProduct() : base("Бараа үүсгэх")
        {
            Field("Баркод", tbBarCode);
            Field("Нэр", tbName);
            Buttons();
            onOk = Ok;
        }

        bool Ok()
        {
            if (!isEditable) { SetOrShowErrMsg("Засах эрхгүй байна"); return false; }
            if (tbName.Text.Trim() == "" || tbBarCode.Text.Trim() == "") { SetOrShowErrMsg("Нэр болон баркодоо оруулна уу"); return false; }
            return Save(t =>
            {
                var c = new SqlCommand("INSERT INTO T_PRODUCTS (code, name, warehouse_id, created_by) VALUES (@code, @name, @warehouse_id, @user_id) SELECT @@IDENTITY", Conn, t);
                c.Parameters.Add("@code", SqlDbType.NVarChar, 200).Value = tbBarCode.Text.Trim();
                c.Parameters.Add("@name", SqlDbType.NVarChar, 200).Value = tbName.Text.Trim();
                c.Parameters.Add("@warehouse_id", SqlDbType.Int).Value = warehouse_id;
                c.Parameters.Add("@user_id", SqlDbType.Int).Value = UserID;
                string id = Convert.ToString(c.ExecuteScalar());
                c = new SqlCommand("INSERT INTO T_PRODUCT_BARCODES (product_id, barcode) VALUES (@product_id, @barcode)", Conn, t);
                c.Parameters.Add("@product_id", SqlDbType.NVarChar, 200).Value = id;
                c.Parameters.Add("@barcode", SqlDbType.NVarChar, 200).Value = tbBarCode.Text.Trim();
                c.ExecuteNonQuery();
                return true;
            });
        }
    }

    /// <summary>Lists the batches (series) of a product in a warehouse (dbo.fn_product_series) and returns the chosen one:
    /// it is the focused row of gvSeries and the row whose first bool column is true.</summary>
    public class FChooseSeriesNo : HostDialog
    {
        public string group_num = "";
        public int warehouse_id;
        public DateTime date_end = DateTime.Today;
        public bool is_use_InQty;
        public CalcEdit tbQtyZarlaga = new CalcEdit();
        public DataSet ds = new DataSet();
        public string tSeries = "tSeries";
        public GridControl gcSeries = new GridControl { Width = 560, Height = 240 };
        public GridView gvSeries = new GridView();
        DataTable used;

        public FChooseSeriesNo() : base("Цуврал сонгох")
        {
            gcSeries.MainView = gvSeries;
            Field("Цуврал", gcSeries);
            Field("Тоо", tbQtyZarlaga);
            Buttons();
            gcSeries.MouseDoubleClick += (s, e) => { if (_static._MouseCheck(e, gvSeries) && Ok()) { DialogResult = DialogResult.OK; Close(); } };
            onOk = Ok;
        }

        /// <summary>Batches this line already uses; same columns as the series list.</summary>
        public DataTable dtTemp_Used_Series
        {
            get { if (used == null) { LoadSeries(); used = ds.Tables[tSeries].Clone(); } return used; }
        }

        void LoadSeries()
        {
            FormPlugin.DBRes.AddParam(new SqlParameter("@group_num", SqlDbType.NVarChar, 200)).Value = group_num;
            FormPlugin.DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.Int)).Value = warehouse_id;
            FormPlugin.DBRes.AddParam(new SqlParameter("@date_end", SqlDbType.DateTime)).Value = date_end;
            FormPlugin.DBRes.Fill(ds, "SELECT * FROM dbo.fn_product_series(@group_num, @warehouse_id, @date_end)", tSeries, CommandType.Text, true, Conn, null);
            DataTable t = ds.Tables[tSeries];
            if (!t.Columns.Cast<DataColumn>().Any(c => c.DataType == typeof(bool))) t.Columns.Add("choose", typeof(bool));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (used == null) LoadSeries();
            gcSeries.DataSource = ds.Tables[tSeries];
        }

        bool Ok()
        {
            DataRow r = gvSeries.GetFocusedDataRow();
            if (r == null) return false;
            DataColumn check = r.Table.Columns.Cast<DataColumn>().First(c => c.DataType == typeof(bool));
            foreach (DataRow x in r.Table.Rows) x[check] = x == r;
            return true;
        }
    }

    /// <summary>Company name of a registration number: this host has no tax-office link, so the user types it.</summary>
    public class FGetComnameFromTatvar : HostDialog
    {
        public string regno = "", company_name = "", merchantTin = "";
        readonly TextBox tbReg = new TextBox { ReadOnly = true }, tbName = new TextBox(), tbTin = new TextBox();

        public FGetComnameFromTatvar() : base("Татвар төлөгч")
        {
            Field("Регистр", tbReg);
            Field("Нэр", tbName);
            Field("ТТД", tbTin);
            Buttons();
            onOk = () => { company_name = tbName.Text.Trim(); merchantTin = tbTin.Text.Trim(); return company_name != ""; };
        }

        protected override void OnLoad(EventArgs e) { base.OnLoad(e); tbReg.Text = regno; }
    }

    /// <summary>Paper size (76, 56 mm or 5 = A5) and plain copy or e-receipt.</summary>
    public class FChoosePrintPaperSize : HostDialog
    {
        public int paper_size = FormPlugin.DefaultSettings.PrinterPaperWidth;
        public RadioButton rbIsEngiin = new RadioButton { Text = "Энгийн", AutoSize = true };
        readonly RadioButton rbEbarimt = new RadioButton { Text = "И-Баримт", Checked = true, AutoSize = true };
        readonly ComboBox size = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public FChoosePrintPaperSize() : base("Цаасны хэмжээ")
        {
            var kind = new FlowLayoutPanel { AutoSize = true };
            kind.Controls.Add(rbEbarimt);
            kind.Controls.Add(rbIsEngiin);
            Field("Төрөл", kind);
            size.Items.AddRange(new object[] { "76", "56", "A5" });
            size.SelectedIndex = paper_size == 56 ? 1 : paper_size == 5 ? 2 : 0;
            Field("Цаас", size);
            Buttons();
            onOk = () => { paper_size = new[] { 76, 56, 5 }[size.SelectedIndex]; return true; };
        }
    }
}
