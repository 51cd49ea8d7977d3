// Stand-in for the host's PluginInterface controls: the loading window, _static helpers, the _btnEdit lookup and _dateEdit.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace PluginInterface
{
    /// <summary>The small window shown while ShowLoading runs its process; when it closes, the form that was active gets the focus back.</summary>
    public class FLoadingForm : Form
    {
        public delegate void TheProcess();
        public delegate void TheActionIfSucceed();
        public delegate void TheActionIfErrorOccured(Exception ex);

        // Without a window manager Mono keeps no active form; the form holding the focus stands for it.
        readonly Form active = ActiveForm ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.ContainsFocus);

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (active == null || active.IsDisposed) return;
            active.Activate();
            active.ActiveControl?.Focus();
        }

        public FLoadingForm(string msg)
        {
            Text = "";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(320, 90);
            Controls.Add(new Label { Text = string.IsNullOrEmpty(msg) ? "..." : msg, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }

    public static class _static
    {
        /// <summary>The host's image resources; this host has none, so every key gives null.</summary>
        public static ResourceManager rm = new NoImages();

        class NoImages : ResourceManager
        {
            public override object GetObject(string name) { return null; }
            public override object GetObject(string name, CultureInfo culture) { return null; }
        }

        /// <summary>True when the mouse is over a data row of the view.</summary>
        public static bool _MouseCheck(MouseEventArgs e, GridView view)
        {
            return view != null && view.CalcHitInfo(new Point(e.X, e.Y)).InRow;
        }
    }

    /// <summary>The host's lookup editor: a LookUpEdit filled by its own SQL (_sSQL) through the host's connection.</summary>
    public class _btnEdit : LookUpEdit
    {
        public delegate void topmost();
        public delegate void dbchange();
        public delegate void valuechanged(object[] answers);
        public event topmost _topmost;
        public event dbchange _dbchange;
        public event valuechanged _valuechanged;

        public DataSet ds = Empty();
        public string _moduleName = "";
        public int _user_id = -1;
        public bool IsForBarcode;
        string sql = "", view = "";

        public _btnEdit()
        {
            EditValueChanged += (s, e) => _valuechanged?.Invoke(Row() != null ? Row().Row.ItemArray : new object[0]);
        }

        static DataSet Empty() { var d = new DataSet(); d.Tables.Add("Table"); return d; }
        DataRowView Row() { return Properties.FindRow(EditValue); }

        /// <summary>The list's SQL; setting it (even to the same text) reloads ds.</summary>
        public string _sSQL
        {
            get { return sql; }
            set
            {
                sql = value ?? "";
                var d = Empty();
                if (sql.Trim() != "")
                    try { FormPlugin.DBRes.Run(d, sql, "Table", FormPlugin.DBRes.Connection, null); }
                    catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException) { FormPlugin.SetOrShowErrMsg(ex.Message); }
                Bind(d);
            }
        }

        /// <summary>The column shown in the editor.</summary>
        public string _sViewValue
        {
            get { return view; }
            set { view = value ?? ""; Bind(ds); }
        }

        public void initialize(string sql) { _sSQL = sql; }

        /// <summary>Shows a copy of an already loaded table and remembers the SQL, without querying.</summary>
        public void SetWithoutLoad(DataTable t, string sql)
        {
            this.sql = sql ?? "";
            var d = new DataSet();
            d.Tables.Add(t.Copy());
            Bind(d);
        }

        void Bind(DataSet d)
        {
            object key = EditValue;
            ds = d;
            DataTable t = d.Tables[0];
            string vm = t.Columns.Contains("id") ? "id" : t.Columns.Count > 0 ? t.Columns[0].ColumnName : "";
            string dm = t.Columns.Contains(view) ? view : t.Columns.Contains("name") ? "name" : t.Columns.Count > 1 ? t.Columns[1].ColumnName : vm;
            Properties.ValueMember = vm;
            Properties.DisplayMember = dm;
            Properties.DataSource = t;
            if (Properties.FindRow(key) == null) EditValue = null;
        }

        /// <summary>The selected key, -1 when nothing is selected.</summary>
        public int _choosed_id
        {
            get
            {
                int v;
                return EditValue != null && int.TryParse(Convert.ToString(EditValue, CultureInfo.InvariantCulture), out v) ? v : -1;
            }
            set
            {
                DataRowView r = value == -1 ? null : Properties.FindRow(value);
                EditValue = r != null ? r[Properties.ValueMember] : null;
            }
        }

        public object _GetColumnValue(string column) { return GetColumnValue(column); }
    }

    public class _dateEdit : DateEdit { }
}
