/*
 * Shows a modal picker of journal lines for one identifier and returns the line the user chooses.
 * The caller sets full_id before the form loads; the Load handler passes it as a query parameter
 * and binds the returned rows to the grid. Pressing the proceed button, pressing Enter, or
 * double-clicking the grid reads joritem_id from the focused row into the public field and closes
 * the dialog with OK. Cancel closes with Cancel and leaves joritem_id as it was.
 */
using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using System.Data.SqlClient;

using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using DevExpress.Utils;


using PluginInterface;

namespace Pos_Move
{
    public class FEJorChooseLine : FormPlugin
    {
        DataSet ds = new DataSet();
        /// <summary>
        /// Read only when the form loads, so it must be assigned before Show or ShowDialog.
        /// </summary>
        public string full_id = String.Empty;
        string tab_name = "tab0";
        /// <summary>
        /// Holds the chosen row's id after an OK result; otherwise it keeps its prior value, empty
        /// by default.
        /// </summary>
        public string joritem_id = String.Empty;

        private IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnProceed;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl lblCaption;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl gcEJor;
        private DevExpress.XtraGrid.Columns.GridColumn gcJorLineNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcReportNumber;
        public DevExpress.XtraGrid.Views.Grid.GridView lineView;
        private DevExpress.XtraGrid.Columns.GridColumn gcTotalAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gcJorItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;



        public FEJorChooseLine()
        {
            InitializeComponent();
        }

        private void frm_Load(object sender, EventArgs e)
        {
            displayDataGC();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Display Data

        private void displayDataGC()
        {
            DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar, 50)).Value = full_id;
            DBRes.Fill(ds, "SELECT * FROM mti_get_j_or_all_item(@full_id)", tab_name);

            gcEJor.DataSource = ds.Tables[tab_name];
        }

        #endregion

        #region Actions
        private void btnProceed_Click(object sender, EventArgs e)
        {
            // A negative handle means no data row is focused, as when the query returned nothing,
            // so the dialog stays open and shows a message.
            if ((this.lineView.FocusedRowHandle) < 0)
            {
                SetOrShowErrMsg("Тухайн Z тайланд мэдээлэл байхгүй байна.");
                return;
            }

            joritem_id = lineView.GetFocusedDataRow()["joritem_id"].ToString();
           
            
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
           
        }

        

        private void gcEJor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Reuses the proceed logic; that handler ignores its arguments, so null is passed.
            btnProceed_Click(null, null);
        }
        #endregion

        #region Designer Generated Code
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnProceed = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblCaption = new DevExpress.XtraEditors.LabelControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gcEJor = new DevExpress.XtraGrid.GridControl();
            this.lineView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcJorLineNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReportNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTotalAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcJorItem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcEJor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnProceed);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 194);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(601, 46);
            this.panelControl1.TabIndex = 2;
            // 
            // btnProceed
            // 
            this.btnProceed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProceed.Location = new System.Drawing.Point(403, 11);
            this.btnProceed.Name = "btnProceed";
            this.btnProceed.Size = new System.Drawing.Size(91, 23);
            this.btnProceed.TabIndex = 0;
            this.btnProceed.Text = "Сонгох";
            this.btnProceed.Click += new System.EventHandler(this.btnProceed_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(500, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Цуцлах";
            // 
            // lblCaption
            // 
            this.lblCaption.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblCaption.Location = new System.Drawing.Point(12, 12);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(413, 13);
            this.lblCaption.TabIndex = 3;
            this.lblCaption.Text = "Журналын хүснэгтийн дугаар-p /p нь Z тайлангийн дугаар/";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblCaption);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(601, 37);
            this.panel2.TabIndex = 4;
            // 
            // gcEJor
            // 
            this.gcEJor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcEJor.Location = new System.Drawing.Point(0, 37);
            this.gcEJor.MainView = this.lineView;
            this.gcEJor.Name = "gcEJor";
            this.gcEJor.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit2});
            this.gcEJor.Size = new System.Drawing.Size(601, 157);
            this.gcEJor.TabIndex = 7;
            this.gcEJor.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.lineView});
            this.gcEJor.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcEJor_MouseDoubleClick);
            // 
            // lineView
            // 
            this.lineView.Appearance.OddRow.BackColor = System.Drawing.Color.AliceBlue;
            this.lineView.Appearance.OddRow.Options.UseBackColor = true;
            this.lineView.ColumnPanelRowHeight = 35;
            this.lineView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcJorLineNumber,
            this.gcReportNumber,
            this.gcTotalAmount,
            this.gcJorItem});
            this.lineView.GridControl = this.gcEJor;
            this.lineView.Name = "gvEJor";
            this.lineView.OptionsBehavior.Editable = false;
            this.lineView.OptionsLayout.Columns.StoreAllOptions = true;
            this.lineView.OptionsLayout.Columns.StoreAppearance = true;
            this.lineView.OptionsLayout.StoreAllOptions = true;
            this.lineView.OptionsLayout.StoreAppearance = true;
            this.lineView.OptionsSelection.MultiSelect = true;
            this.lineView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.lineView.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateFocusedItem;
            this.lineView.OptionsView.ColumnAutoWidth = false;
            this.lineView.OptionsView.EnableAppearanceOddRow = true;
            this.lineView.OptionsView.RowAutoHeight = true;
            this.lineView.OptionsView.ShowGroupPanel = false;
            // 
            // gcJorLineNumber
            // 
            this.gcJorLineNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gcJorLineNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcJorLineNumber.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gcJorLineNumber.Caption = "Журналын дугаар";
            this.gcJorLineNumber.FieldName = "joritem_id";
            this.gcJorLineNumber.Name = "gcJorLineNumber";
            this.gcJorLineNumber.Visible = true;
            this.gcJorLineNumber.VisibleIndex = 0;
            this.gcJorLineNumber.Width = 100;
            // 
            // gcReportNumber
            // 
            this.gcReportNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gcReportNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcReportNumber.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gcReportNumber.Caption = "Тайлангийн дугаар";
            this.gcReportNumber.FieldName = "print_id";
            this.gcReportNumber.Name = "gcReportNumber";
            this.gcReportNumber.OptionsColumn.AllowEdit = false;
            this.gcReportNumber.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcReportNumber.OptionsColumn.AllowMove = false;
            this.gcReportNumber.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcReportNumber.OptionsFilter.AllowAutoFilter = false;
            this.gcReportNumber.OptionsFilter.AllowFilter = false;
            this.gcReportNumber.Visible = true;
            this.gcReportNumber.VisibleIndex = 1;
            this.gcReportNumber.Width = 150;
            // 
            // gcTotalAmount
            // 
            this.gcTotalAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.gcTotalAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcTotalAmount.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gcTotalAmount.Caption = "Огноо";
            this.gcTotalAmount.DisplayFormat.FormatString = "f0";
            this.gcTotalAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTotalAmount.FieldName = "aa";
            this.gcTotalAmount.Name = "gcTotalAmount";
            this.gcTotalAmount.OptionsColumn.AllowEdit = false;
            this.gcTotalAmount.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcTotalAmount.OptionsColumn.AllowMove = false;
            this.gcTotalAmount.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcTotalAmount.OptionsFilter.AllowAutoFilter = false;
            this.gcTotalAmount.OptionsFilter.AllowFilter = false;
            this.gcTotalAmount.Visible = true;
            this.gcTotalAmount.VisibleIndex = 2;
            this.gcTotalAmount.Width = 50;
            // 
            // gcJorItem
            // 
            this.gcJorItem.AppearanceHeader.Options.UseTextOptions = true;
            this.gcJorItem.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcJorItem.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gcJorItem.Caption = "Журналын мөр";
            this.gcJorItem.ColumnEdit = this.repositoryItemMemoEdit2;
            this.gcJorItem.FieldName = "journal_item";
            this.gcJorItem.Name = "gcJorItem";
            this.gcJorItem.Visible = true;
            this.gcJorItem.VisibleIndex = 3;
            this.gcJorItem.Width = 250;
            //
            //repositoryItemMemoEdit2
            //
            this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
            // 
            // FEJorChooseLine
            // 
            this.AcceptButton = this.btnProceed;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(601, 240);
            this.Controls.Add(this.gcEJor);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEJorChooseLine";
            this.ShowIcon = false;
            this.Text = "Журналын тайлантай холбох";
            this.Load += new System.EventHandler(this.frm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcEJor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
