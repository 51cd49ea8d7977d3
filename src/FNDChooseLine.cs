/*
 * Shows the receipt lines returned for document full_id and returns the id of the line the user
 * picks. The caller sets full_id before showing the form; the Select button, Enter or a double
 * click confirms the focused row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Pos_Move
{
    /// <summary>
    /// Lists the receipt lines of document full_id (procedure FND_Choose_Line, the same one the
    /// callers use to count them); on OK, nd_line_id holds the chosen line's id.
    /// </summary>
    public class FNDChooseLine : FormPlugin
    {
        DataSet ds = new DataSet();
        public string full_id = string.Empty;
        /// <summary>
        /// Stays -1 unless the dialog closes with OK.
        /// </summary>
        public int nd_line_id = -1;

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnProceed;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraGrid.GridControl gcLines;
        private DevExpress.XtraGrid.Views.Grid.GridView lineView;

        public FNDChooseLine()
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            // The view has no designer columns, so it shows every column the procedure returns.
            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(ds, "FND_Choose_Line", "choose");
            gcLines.DataSource = ds.Tables["choose"];
        }

        private void btnProceed_Click(object sender, EventArgs e)
        {
            // No focused row, as when the procedure returned no lines, keeps the dialog open.
            if (lineView.FocusedRowHandle < 0)
            {
                SetOrShowErrMsg("Оруулалтын мөр олдсонгүй");
                return;
            }
            // The result set must contain an id column, and its value is converted to int.
            nd_line_id = Convert.ToInt32(lineView.GetFocusedDataRow()["id"]);
            DialogResult = DialogResult.OK;
        }

        private void gcLines_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnProceed_Click(null, null);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnProceed = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gcLines = new DevExpress.XtraGrid.GridControl();
            this.lineView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnProceed);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(601, 46);
            // 
            // btnProceed
            // 
            this.btnProceed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnProceed.Location = new System.Drawing.Point(403, 11);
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
            this.btnCancel.Location = new System.Drawing.Point(500, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Цуцлах";
            // 
            // gcLines
            // 
            this.gcLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcLines.MainView = this.lineView;
            this.gcLines.Name = "gcLines";
            this.gcLines.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.lineView });
            this.gcLines.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcLines_MouseDoubleClick);
            // 
            // lineView
            // 
            this.lineView.GridControl = this.gcLines;
            this.lineView.Name = "lineView";
            this.lineView.OptionsBehavior.Editable = false;
            this.lineView.OptionsView.ShowGroupPanel = false;
            // 
            // FNDChooseLine
            // 
            this.AcceptButton = this.btnProceed;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(601, 240);
            this.Controls.Add(this.gcLines);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNDChooseLine";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Орлогын мөр сонгох";
            this.Load += new System.EventHandler(this.frm_Load);
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
