/*
 * Shows the bundles of one warehouse that are valid on a date and, on confirmation, loads the
 * chosen bundle's items into ds for the caller. The caller sets warehouse_id and date before
 * showing the form, and Load reads them into dsBagts. The Select button, Enter and a double click
 * on the grid all run btnProceed_Click, which closes with OK only when the focused bundle has at
 * least one item.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Pos_Move
{
    /// <summary>
    /// Lists the bundles of warehouse_id valid on date; on OK, ds.Tables[0] holds the chosen
    /// bundle's items, one row per product.
    /// </summary>
    public class FBagtsDuudah : FormPlugin
    {
        /// <summary>
        /// Read only in frm_Load, so it must be set before the form is shown; a later change does
        /// not alter the list.
        /// </summary>
        public int warehouse_id = -1;
        public DateTime date = DateTime.Today;
        public DataSet ds = new DataSet();
        DataSet dsBagts = new DataSet();

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnProceed;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraGrid.GridControl gcBagts;
        private DevExpress.XtraGrid.Views.Grid.GridView bagtsView;
        private DevExpress.XtraGrid.Columns.GridColumn gcCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;

        public FBagtsDuudah()
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.Int)).Value = warehouse_id;
            DBRes.AddParam(new SqlParameter("@date", SqlDbType.DateTime)).Value = date;
            // Both ends of the range are inclusive, so a bundle whose end_date equals date is
            // still listed; rows come sorted by code.
            DBRes.Fill(dsBagts, "SELECT id, code, name FROM bagts WHERE warehouse_id = @warehouse_id AND start_date <= @date AND end_date >= @date ORDER BY code", "bagts");
            gcBagts.DataSource = dsBagts.Tables["bagts"];
        }

        /// <summary>
        /// Reads the chosen bundle's items. Each value is returned under the column names of both
        /// callers: ImportBagItems reads nomlol_id, nomlol_name, nomlol_code, price (the quantity),
        /// con_val, tot_price and vat_amt; ImportFromBatch reads nhnscode, name1, cnt, qty, otoos,
        /// tulsunvnuniidvat, nizhsbhtulsunvnvat and trq (here the bundle's name).
        /// </summary>
        private void btnProceed_Click(object sender, EventArgs e)
        {
            // A negative handle means no row is focused, as when the list is empty.
            if (bagtsView.FocusedRowHandle < 0)
            {
                SetOrShowErrMsg("Багц сонгоно уу!");
                return;
            }
            DBRes.AddParam(new SqlParameter("@bagts_id", SqlDbType.Int)).Value = bagtsView.GetFocusedDataRow()["id"];
            // The join copies the bundle's name into every item row, and ORDER BY i.id keeps the
            // items in the order they were stored.
            DBRes.Fill(ds, "SELECT i.product_id AS nomlol_id, i.product_name AS nomlol_name, i.product_code AS nomlol_code, i.qty AS price, i.unit_qty AS con_val, i.amount AS tot_price, i.vat_amount AS vat_amt, "
                + "i.product_id AS nhnscode, i.product_name AS name1, i.product_code AS cnt, i.qty, i.unit_qty AS otoos, i.amount AS tulsunvnuniidvat, i.vat_amount AS nizhsbhtulsunvnvat, b.name AS trq "
                + "FROM bagts_item i INNER JOIN bagts b ON b.id = i.bagts_id WHERE i.bagts_id = @bagts_id ORDER BY i.id", "items");
            // An empty bundle leaves the dialog open so that another one can be picked.
            if (ds.Tables["items"].Rows.Count == 0)
            {
                SetOrShowErrMsg("Сонгосон багцад бараа алга байна.");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void gcBagts_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click on any part of the grid runs the same checks, so with nothing focused
            // it only shows the message.
            btnProceed_Click(null, null);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnProceed = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gcBagts = new DevExpress.XtraGrid.GridControl();
            this.bagtsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnProceed);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(451, 46);
            // 
            // btnProceed
            // 
            this.btnProceed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnProceed.Location = new System.Drawing.Point(253, 11);
            this.btnProceed.Name = "btnProceed";
            this.btnProceed.Size = new System.Drawing.Size(91, 23);
            this.btnProceed.TabIndex = 0;
            this.btnProceed.Text = "Сонгох";
            this.btnProceed.Click += new System.EventHandler(this.btnProceed_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(350, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Цуцлах";
            // 
            // gcBagts
            // 
            this.gcBagts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcBagts.MainView = this.bagtsView;
            this.gcBagts.Name = "gcBagts";
            this.gcBagts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.bagtsView });
            this.gcBagts.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcBagts_MouseDoubleClick);
            // 
            // bagtsView
            // 
            this.bagtsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gcCode, this.gcName });
            this.bagtsView.GridControl = this.gcBagts;
            this.bagtsView.Name = "bagtsView";
            this.bagtsView.OptionsBehavior.Editable = false;
            this.bagtsView.OptionsView.ShowGroupPanel = false;
            // 
            // gcCode
            // 
            this.gcCode.Caption = "Код";
            this.gcCode.FieldName = "code";
            this.gcCode.Name = "gcCode";
            this.gcCode.Visible = true;
            this.gcCode.VisibleIndex = 0;
            this.gcCode.Width = 100;
            // 
            // gcName
            // 
            this.gcName.Caption = "Багцын нэр";
            this.gcName.FieldName = "name";
            this.gcName.Name = "gcName";
            this.gcName.Visible = true;
            this.gcName.VisibleIndex = 1;
            this.gcName.Width = 300;
            // 
            // FBagtsDuudah
            // 
            this.AcceptButton = this.btnProceed;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(451, 300);
            this.Controls.Add(this.gcBagts);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FBagtsDuudah";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Багц дуудах";
            this.Load += new System.EventHandler(this.frm_Load);
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
