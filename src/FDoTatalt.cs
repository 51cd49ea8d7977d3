/*
 * Lists records from a stored procedure in a checkable DevExpress grid and writes the checked ones
 * as one batch to the database. Showing the form loads the data set behind a loading dialog and
 * binds its table to the grid. The toolbar buttons set or clear every row's "selected" flag. The
 * action button inserts one header row and one detail row per checked record in a single
 * transaction. After the commit it opens a follow-up dialog for the same timestamp and reloads the
 * grid if that dialog reports a change.
 */
using PluginInterface;
using System;
using System.Windows.Forms;

namespace Pos_Move
{
    public class FDoTatalt : FormPlugin
    {
        /// <summary>
        /// Holds the table that the loader fills, the grid shows and the click handlers read and
        /// change.
        /// </summary>
        public System.Data.DataSet dataSet = new System.Data.DataSet();
        /// <summary>
        /// Used both as the name the loader fills and as the key for every later table lookup, so
        /// the two must agree.
        /// </summary>
        public string tMainTable = "Pos_Move";

        public FDoTatalt()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FDoTatalt));
            this.panel_bottom = new System.Windows.Forms.Panel();
            this.BtnCheckAll = new DevExpress.XtraEditors.SimpleButton();
            this.BtnUnCheckAll = new DevExpress.XtraEditors.SimpleButton();
            this.BtnDo = new DevExpress.XtraEditors.SimpleButton();
            this.BtnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl_List = new DevExpress.XtraGrid.GridControl();
            this.gridView_List = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_check = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn_code = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_date = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_orgprice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_quantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel_bottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_List)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_List)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_bottom
            // 
            this.panel_bottom.Controls.Add(this.BtnCheckAll);
            this.panel_bottom.Controls.Add(this.BtnUnCheckAll);
            this.panel_bottom.Controls.Add(this.BtnDo);
            this.panel_bottom.Controls.Add(this.BtnCancel);
            this.panel_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_bottom.Location = new System.Drawing.Point(0, 369);
            this.panel_bottom.Name = "panel_bottom";
            this.panel_bottom.Size = new System.Drawing.Size(513, 45);
            this.panel_bottom.TabIndex = 1;
            // 
            // BtnCheckAll
            // 
            this.BtnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("BtnCheckAll.Image")));
            this.BtnCheckAll.Location = new System.Drawing.Point(42, 11);
            this.BtnCheckAll.Name = "BtnCheckAll";
            this.BtnCheckAll.Size = new System.Drawing.Size(24, 23);
            this.BtnCheckAll.TabIndex = 8;
            this.BtnCheckAll.ToolTip = "Бүгдийг Сонгох";
            this.BtnCheckAll.Click += new System.EventHandler(this.Clicked_BtnCheckAll);
            // 
            // BtnUnCheckAll
            // 
            this.BtnUnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("BtnUnCheckAll.Image")));
            this.BtnUnCheckAll.Location = new System.Drawing.Point(12, 11);
            this.BtnUnCheckAll.Name = "BtnUnCheckAll";
            this.BtnUnCheckAll.Size = new System.Drawing.Size(24, 23);
            this.BtnUnCheckAll.TabIndex = 7;
            this.BtnUnCheckAll.ToolTip = "Бүгдийг Болих";
            this.BtnUnCheckAll.Click += new System.EventHandler(this.Clicked_BtnUnCheckAll);
            // 
            // BtnDo
            // 
            this.BtnDo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDo.Location = new System.Drawing.Point(262, 11);
            this.BtnDo.Name = "BtnDo";
            this.BtnDo.Size = new System.Drawing.Size(158, 23);
            this.BtnDo.TabIndex = 1;
            this.BtnDo.Text = "Тат алт хийх";
            this.BtnDo.Click += new System.EventHandler(this.Clicked_DoTatalt);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(426, 11);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 0;
            this.BtnCancel.Text = "Болих";
            // 
            // gridControl_List
            // 
            this.gridControl_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_List.Location = new System.Drawing.Point(0, 0);
            this.gridControl_List.MainView = this.gridView_List;
            this.gridControl_List.Name = "gridControl_List";
            this.gridControl_List.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gridControl_List.Size = new System.Drawing.Size(513, 369);
            this.gridControl_List.TabIndex = 34;
            this.gridControl_List.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_List});
            // 
            // gridView_List
            // 
            this.gridView_List.Appearance.OddRow.BackColor = System.Drawing.Color.AliceBlue;
            this.gridView_List.Appearance.OddRow.Options.UseBackColor = true;
            this.gridView_List.ColumnPanelRowHeight = 35;
            this.gridView_List.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_check,
            this.gridColumn_code,
            this.gridColumn_date,
            this.gridColumn_orgprice,
            this.gridColumn_quantity});
            this.gridView_List.GridControl = this.gridControl_List;
            this.gridView_List.Name = "gridView_List";
            this.gridView_List.OptionsMenu.EnableFooterMenu = false;
            this.gridView_List.OptionsPrint.AutoWidth = false;
            this.gridView_List.OptionsView.ColumnAutoWidth = false;
            this.gridView_List.OptionsView.ShowFooter = true;
            this.gridView_List.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn_check
            // 
            this.gridColumn_check.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn_check.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn_check.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridColumn_check.Caption = "Сонгох";
            this.gridColumn_check.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumn_check.FieldName = "selected";
            this.gridColumn_check.Name = "gridColumn_check";
            this.gridColumn_check.Visible = true;
            this.gridColumn_check.VisibleIndex = 0;
            this.gridColumn_check.Width = 60;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gridColumn_code
            // 
            this.gridColumn_code.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn_code.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn_code.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridColumn_code.Caption = "Барааны код";
            this.gridColumn_code.FieldName = "goods_code";
            this.gridColumn_code.Name = "gridColumn_code";
            this.gridColumn_code.OptionsColumn.AllowEdit = false;
            this.gridColumn_code.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn_code.OptionsColumn.AllowMove = false;
            this.gridColumn_code.Visible = true;
            this.gridColumn_code.VisibleIndex = 1;
            this.gridColumn_code.Width = 100;
            // 
            // gridColumn_date
            // 
            this.gridColumn_date.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn_date.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn_date.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridColumn_date.Caption = "Барааны нэр";
            this.gridColumn_date.DisplayFormat.FormatString = "i";
            this.gridColumn_date.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumn_date.FieldName = "doc_date";
            this.gridColumn_date.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.gridColumn_date.Name = "gridColumn_date";
            this.gridColumn_date.OptionsColumn.AllowEdit = false;
            this.gridColumn_date.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn_date.OptionsColumn.AllowMove = false;
            this.gridColumn_date.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "doc_date", "{0:d0}")});
            this.gridColumn_date.Visible = true;
            this.gridColumn_date.VisibleIndex = 2;
            this.gridColumn_date.Width = 100;
            // 
            // gridColumn_orgprice
            // 
            this.gridColumn_orgprice.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn_orgprice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn_orgprice.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridColumn_orgprice.Caption = "Зарах үнэ";
            this.gridColumn_orgprice.DisplayFormat.FormatString = "n2";
            this.gridColumn_orgprice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn_orgprice.FieldName = "orgprice";
            this.gridColumn_orgprice.Name = "gridColumn_orgprice";
            this.gridColumn_orgprice.OptionsColumn.AllowEdit = false;
            this.gridColumn_orgprice.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn_orgprice.OptionsColumn.AllowMove = false;
            this.gridColumn_orgprice.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "orgprice", "{0:n2}")});
            this.gridColumn_orgprice.Visible = true;
            this.gridColumn_orgprice.VisibleIndex = 3;
            // 
            // gridColumn_quantity
            // 
            this.gridColumn_quantity.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.gridColumn_quantity.AppearanceCell.Options.UseBackColor = true;
            this.gridColumn_quantity.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn_quantity.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn_quantity.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridColumn_quantity.Caption = "Тоо";
            this.gridColumn_quantity.DisplayFormat.FormatString = "n2";
            this.gridColumn_quantity.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn_quantity.FieldName = "quantity";
            this.gridColumn_quantity.Name = "gridColumn_quantity";
            this.gridColumn_quantity.OptionsColumn.AllowEdit = false;
            this.gridColumn_quantity.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn_quantity.OptionsColumn.AllowMove = false;
            this.gridColumn_quantity.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "quantity", "{0:n2}", "")});
            this.gridColumn_quantity.Visible = true;
            this.gridColumn_quantity.VisibleIndex = 4;
            this.gridColumn_quantity.Width = 100;
            // 
            // FDoTatalt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(513, 414);
            this.Controls.Add(this.gridControl_List);
            this.Controls.Add(this.panel_bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FDoTatalt";
            this.ShowIcon = false;
            this.Text = "Тат Алт буцаах гүйгээ";
            this.Load += new System.EventHandler(this.Event_LoadForm);
            this.Shown += new System.EventHandler(this.Shown_Form);
            this.panel_bottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_List)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_List)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        private void Event_LoadForm(object sender, System.EventArgs e)
        {
            
        }

        private void Shown_Form(object sender, EventArgs e)
        {
            // Loading runs on Shown, so the empty form is already visible while the loading dialog
            // runs.
            Fill_Grid();
        }

        void Load_Data()
        {
            DBRes.Fill(this.dataSet, "Pos_Move.dbo.sp_PosMove_Select", this.tMainTable);
        }

        void Fill_Grid()
        {
            // The grid is bound only after the loader has returned, so it binds the filled table.
            FormPlugin.ShowLoading(new FLoadingForm.TheProcess(Load_Data));

            this.gridControl_List.DataSource = this.dataSet.Tables[this.tMainTable];
        }

        void Clicked_DoTatalt(object sender, EventArgs e)
        {
            //tat_alt хийх
            if (this.dataSet.Tables[tMainTable].Select("selected = 'true'").Length == 0)
            {
                // Nothing is written when no row is checked.
                SetOrShowErrMsg("Та тат алт хийх барааг сонгоно уу!");
                return;
            }


            System.Data.SqlClient.SqlCommand cmd;
            // Taken once, this timestamp goes into the header, every detail row and the follow-up
            // dialog, which ties them together.
            DateTime tatalt_date  = System.DateTime.Now;
            // The header and its detail rows are written in one transaction.
            System.Data.SqlClient.SqlTransaction tran = base.Conn.BeginTransaction();
            cmd = new System.Data.SqlClient.SqlCommand("INSERT INTO Pos_Move.dbo.Pos_Move_tatalt (tatalt_date,employee_id) values(@tatalt_date,@employee_id)", base.Conn, tran);
            cmd.Parameters.Add("@tatalt_date", System.Data.SqlDbType.DateTime).Value = tatalt_date;
            cmd.Parameters.Add("@employee_id", System.Data.SqlDbType.Int).Value = FormPlugin.UserID;

            try
            {
                // A header failure rolls back and stops before any detail row is written.
                cmd.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException exception)
            {
                tran.Rollback();
                FormPlugin.SetOrShowErrMsg("Pos_Move.dbo.Post_Move_tatalt cannot be inserted operation fail: " + exception.Message);
                return;
            }

            cmd.Parameters.Clear();
            cmd.CommandText = "INSERT INTO Pos_Move.dbo.Pos_Move_tatalt_detail (tatalt_date, doc_date, doc_id) values(@tatalt_date,@doc_date,@doc_id)";
            foreach (System.Data.DataRow row in this.dataSet.Tables[tMainTable].Select("selected = 'true'"))
            {
                // Parameters are rebuilt for each row so that every insert carries only that row's
                // values.
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@tatalt_date", System.Data.SqlDbType.DateTime).Value = tatalt_date;
                cmd.Parameters.Add("@doc_date", System.Data.SqlDbType.DateTime).Value = row["doc_date"];
                cmd.Parameters.Add("@doc_id", System.Data.SqlDbType.Int).Value = row["doc_id"];
                cmd.Parameters.Add("@employee_id", System.Data.SqlDbType.Int).Value = FormPlugin.UserID;

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException exception)
                {
                    tran.Rollback();
                    FormPlugin.SetOrShowErrMsg("Pos_Move.dbo.Pos_Move_tatalt_detail cannot be inserted operation fail: " + exception.Message);
                    // A failure stops the loop and skips the progress dialog. The header and the
                    // detail rows inserted before it are rolled back.
                    return;
                }
            }
            // The commit is reached only after every checked row has been inserted.
            tran.Commit();

            // The dialog opens only after the commit and gets the same connection and timestamp.
            FDoTatalt_Loading form = new FDoTatalt_Loading();
            form.Conn = base.Conn;
            form.parent_form = this;
            form.tatalt_date = tatalt_date;

            form.ShowDialog();
            // The grid reloads and this form reports a change only when the dialog reports one.
            if (form.IsDBChanged == true)
            {
                this.IsDBChanged = true;
                Fill_Grid();
            }
            // ShowDialog leaves the form alive, so it is disposed here.
            form.Dispose();

        }

        void Clicked_BtnCheckAll(object sender, EventArgs e)
        {
            // Changes the bound rows directly, and the grid's check boxes follow through the
            // binding.
            foreach (System.Data.DataRow drow in this.dataSet.Tables[this.tMainTable].Rows)
            {
                drow["selected"] = true;
            }
        }

        void Clicked_BtnUnCheckAll(object sender, EventArgs e)
        {
            foreach (System.Data.DataRow drow in this.dataSet.Tables[this.tMainTable].Rows)
            {
                drow["selected"] = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel_bottom;
        private DevExpress.XtraEditors.SimpleButton BtnDo;
        private DevExpress.XtraEditors.SimpleButton BtnCancel;
        private DevExpress.XtraGrid.GridControl gridControl_List;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_List;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_check;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_code;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_date;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_orgprice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_quantity;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.SimpleButton BtnCheckAll;
        private DevExpress.XtraEditors.SimpleButton BtnUnCheckAll;
    }
}
