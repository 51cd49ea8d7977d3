/*
 * Lets the user tick one or more accounts and returns their ids. Load adds a boolean tick column
 * to the caller's table dt and binds it; Select commits any open edit, collects the ticked ids
 * into dans_ids and closes with OK only if at least one was ticked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PluginInterface;

namespace Pos_Move
{
    /// <summary>
    /// Shows the customer's accounts (dt, a copy the caller hands in) with a tick column; on OK,
    /// dans_ids holds the ids of the ticked accounts for the invoice.
    /// </summary>
    public class FChooseDansForInvoice : FormPlugin
    {
        /// <summary>
        /// Must be set before the form is shown, because frm_Load adds the selected column to this
        /// table.
        /// </summary>
        public DataTable dt;
        public List<int> dans_ids = new List<int>();

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnProceed;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraGrid.GridControl gcDans;
        private DevExpress.XtraGrid.Views.Grid.GridView dansView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

        public FChooseDansForInvoice()
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            // The tick column is added to the copy in first place; the view has no designer
            // columns, so it shows it followed by every account column.
            DataColumn selected = dt.Columns.Add("selected", typeof(bool));
            selected.DefaultValue = false;
            selected.SetOrdinal(0);
            // DefaultValue is set after the column is added, so rows already in the table hold
            // DBNull; this loop gives them false so that the filter in btnProceed_Click compares
            // booleans.
            foreach (DataRow row in dt.Rows)
                row["selected"] = false;
            gcDans.DataSource = dt;
            // The grid creates its columns when DataSource is assigned, so these two lines must
            // follow that assignment.
            dansView.Columns["selected"].Caption = "Сонгох";
            dansView.Columns["selected"].ColumnEdit = repositoryItemCheckEdit1;
        }

        private void btnProceed_Click(object sender, EventArgs e)
        {
            // Posts a tick still open in the cell editor into dt, so the last box clicked is seen
            // by Select.
            dansView.CloseEditor();
            dans_ids.Clear();
            // The ids come from the column the caller's other tables are read by.
            foreach (DataRow row in dt.Select("selected = true"))
                dans_ids.Add(Convert.ToInt32(row[StringDecoder.bx(529915154)]));
            if (dans_ids.Count == 0)
            {
                SetOrShowErrMsg("Нэхэмжлэхэд хэвлэх дансаа сонгоно уу!");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnProceed = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gcDans = new DevExpress.XtraGrid.GridControl();
            this.dansView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnProceed);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(501, 46);
            // 
            // btnProceed
            // 
            this.btnProceed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnProceed.Location = new System.Drawing.Point(303, 11);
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
            this.btnCancel.Location = new System.Drawing.Point(400, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Цуцлах";
            // 
            // gcDans
            // 
            this.gcDans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDans.MainView = this.dansView;
            this.gcDans.Name = "gcDans";
            this.gcDans.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemCheckEdit1 });
            this.gcDans.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.dansView });
            // 
            // dansView
            // 
            this.dansView.GridControl = this.gcDans;
            this.dansView.Name = "dansView";
            this.dansView.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // FChooseDansForInvoice
            // 
            this.AcceptButton = this.btnProceed;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(501, 240);
            this.Controls.Add(this.gcDans);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FChooseDansForInvoice";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Данс сонгох";
            this.Load += new System.EventHandler(this.frm_Load);
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
