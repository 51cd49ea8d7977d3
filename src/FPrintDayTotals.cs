/*
 * Shows a dialog that, on load, fills the shared DataSet ds from two stored procedures, binds the
 * results to the driver and sales point lookups, and picks default selections. The print handler
 * reads the current editor values at click time. It copies them into one of three report objects,
 * chosen by printer paper width, and shows that report. Changing cbIsFullDay's index at the end of
 * Load fires its change handler, which sets both date editors to date-only or date-time masks.
 * Nothing is cached between clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using PluginInterface;

using DevExpress.XtraReports.UI;

namespace Pos_Move
{
    public class FPrintDayTotals : FormPlugin
    {
        #region ####  Төрөл  ####

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.LabelControl lbHeader;
        private DevExpress.XtraEditors.LabelControl lb1;
        private DevExpress.XtraEditors.LabelControl lb2;
        private DevExpress.XtraEditors.LookUpEdit lkWarehouse;
        private DevExpress.XtraEditors.LabelControl lb3;
        private DevExpress.XtraEditors.LabelControl lb4;
        private DevExpress.XtraEditors.LookUpEdit lkCashier;
        private DevExpress.XtraEditors.ComboBoxEdit cbTT;
        

        #endregion
        #region ####  Хувьсагч  ####

        /// <summary>
        /// Holds EmployeesTBL and warehousesTBL after Load, and both lookups bind straight to these
        /// tables, so they must stay filled while the form is open.
        /// </summary>
        System.Data.DataSet ds = new System.Data.DataSet();
        public int warehouse_id = -1;

        #endregion
        #region ####  Эхлэл  ####

        public FPrintDayTotals()
        {
            InitializeComponent();
            // Set after InitializeComponent, because btnPrint only exists once that call has
            // run.
            btnPrint.Image = (Image)_static.rm.GetObject("icons8_Print_16px_16");
        }
        private void LoadMainProcess(object sender, EventArgs e)
        {
            // Both dates start at the current moment, and the time part stays in the value even
            // when only the date is shown.
            deDateStart.EditValue = DateTime.Now;
            deDateEnd.EditValue = DateTime.Now;

            // The selected index, 0 to 2, is passed on unchanged as the report's TransactionType.
            cbTT.SelectedIndex = 0;

            //Хэрэглэгчийг дамжуулж өгөв
            DBRes.AddParam(new SqlParameter("@user_id", System.Data.SqlDbType.Int)).Value = UserID;

            //Ээлж нээсэн хэрэглэгчийг авна
            DBRes.Fill(ds, "sp_delivery_employee_for_report", "EmployeesTBL");

            lkCashier.Properties.DataSource = ds.Tables["EmployeesTBL"];
            // Preselects the first returned row. With no shift open no row returns and the cashier
            // stays empty.
            if (ds.Tables["EmployeesTBL"].Rows.Count > 0)
                lkCashier.EditValue = ds.Tables["EmployeesTBL"].Rows[0]["user_id"];

            //Хэрэглэгчийг дамжуулж өгөв
            DBRes.AddParam(new SqlParameter("@user_id", System.Data.SqlDbType.Int)).Value = UserID;
        
            //Хэрэглэгчийн үйл ажиллагаатай холбоотой 
            DBRes.Fill(ds, "sp_report_warehouses", "warehousesTBL");
            
            lkWarehouse.Properties.DataSource = ds.Tables["warehousesTBL"];

            // The active sales point is preselected only if it is among the returned rows,
            // otherwise the first row is used. For example, with active id 3 and rows 1 and 3, 3
            // is chosen; with rows 1 and 2, 1 is chosen.
            if (this.ds.Tables["warehousesTBL"].Select("warehouse_id=" + DefaultSettings.active_warehouse_id).Length > 0)
            {
                lkWarehouse.EditValue = DefaultSettings.active_warehouse_id;
            }
            else if (this.ds.Tables["warehousesTBL"].Rows.Count > 0)
            {
                lkWarehouse.EditValue = this.ds.Tables["warehousesTBL"].Rows[0]["warehouse_id"];
            }

            // Moving the index from -1 to 0 fires cbIsFullDay_SelectedIndexChanged, which applies
            // the date-only masks.
            cbIsFullDay.SelectedIndex = 0;
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing stops with a message when the sales point value is one of NULL's entries.
            if (NULL.Contains(lkWarehouse.EditValue))
            {
                SetOrShowErrMsg(DevLang.repStaff_lkAppUserInfo_err);
                return;
            }
            // Nor without a cashier, as when no shift is open and the cashier list is empty.
            if (NULL.Contains(lkCashier.EditValue))
            {
                SetOrShowErrMsg(lng.no_data);
                return;
            }
            // Only widths 76, 56 and 5 print anything, and any other width silently does nothing.
            // The three blocks are the same apart from the report type, so a new parameter must be
            // added to all three.
            if (DefaultSettings.PrinterPaperWidth == 76)
            {
                repDayTotals76 d = new repDayTotals76();
                d.warehouse_id = Convert.ToInt32(lkWarehouse.EditValue);
                d.date_start = deDateStart.DateTime;
                d.date_end = deDateEnd.DateTime;
                d.JorUserID = Convert.ToInt32(lkCashier.EditValue);
                d.JorUserName = lkCashier.GetColumnValue("user_name").ToString();
                d.TransactionType = cbTT.SelectedIndex;

                // IsFullDay is only ever set to false here, so index 0 leaves whatever value the
                // report object starts with.
                if (cbIsFullDay.SelectedIndex == 1)
                {
                    d.IsFullDay = false;
                }
                ShowPrint(d);
            }
            if (DefaultSettings.PrinterPaperWidth == 56)
            {
                repDayTotals56 d = new repDayTotals56();
                d.warehouse_id = Convert.ToInt32(lkWarehouse.EditValue);
                d.date_start = deDateStart.DateTime;
                d.date_end = deDateEnd.DateTime;
                d.JorUserID = Convert.ToInt32(lkCashier.EditValue);
                d.JorUserName = lkCashier.GetColumnValue("user_name").ToString();
                d.TransactionType = cbTT.SelectedIndex;

                if (cbIsFullDay.SelectedIndex == 1)
                {
                    d.IsFullDay = false;
                }
                ShowPrint(d);
            }
            if (DefaultSettings.PrinterPaperWidth == 5)
            {
                repDayTotalsA5 d = new repDayTotalsA5();
                d.warehouse_id = Convert.ToInt32(lkWarehouse.EditValue);
                d.date_start = deDateStart.DateTime;
                d.date_end = deDateEnd.DateTime;
                d.JorUserID = Convert.ToInt32(lkCashier.EditValue);
                d.JorUserName = lkCashier.GetColumnValue("user_name").ToString();
                d.TransactionType = cbTT.SelectedIndex;

                if (cbIsFullDay.SelectedIndex == 1)
                {
                    d.IsFullDay = false;
                }
                ShowPrint(d);
            }  
        }
        /// <summary>
        /// Only the masks and formats change, not the stored DateTime. A value entered in time mode
        /// keeps its hours after switching back to full day.
        /// </summary>
        private void cbIsFullDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbIsFullDay.SelectedIndex == 0)
            {
                deDateStart.Properties.EditMask = "yyyy-MM-dd";
                deDateStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
                deDateStart.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";

                deDateEnd.Properties.EditMask = "yyyy-MM-dd";
                deDateEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
                deDateEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            }
            else
            {
                deDateStart.Properties.EditMask = "yyyy-MM-dd HH:mm:ss";
                deDateStart.Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                deDateStart.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";

                deDateEnd.Properties.EditMask = "yyyy-MM-dd HH:mm:ss";
                deDateEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                deDateEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            }
        }

        #endregion
        #region ####  Өмнөх кодоор хөгжүүлсэн хэсэг  ####

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Wires Load and cbIsFullDay's change handler. deDateStart and deDateEnd start with
        /// date-time masks until Load switches the mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lbHeader = new DevExpress.XtraEditors.LabelControl();
            this.lb1 = new DevExpress.XtraEditors.LabelControl();
            this.lb2 = new DevExpress.XtraEditors.LabelControl();
            this.lkWarehouse = new DevExpress.XtraEditors.LookUpEdit();
            this.lb3 = new DevExpress.XtraEditors.LabelControl();
            this.lb4 = new DevExpress.XtraEditors.LabelControl();
            this.lkCashier = new DevExpress.XtraEditors.LookUpEdit();
            this.cbTT = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbIsFullDay = new DevExpress.XtraEditors.ComboBoxEdit();
            this.deDateStart = new DevExpress.XtraEditors.DateEdit();
            this.deDateEnd = new DevExpress.XtraEditors.DateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lkWarehouse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkCashier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsFullDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateEnd.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnPrint);
            this.panelControl1.Controls.Add(this.btnClose);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 172);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(379, 46);
            this.panelControl1.TabIndex = 6;
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(181, 11);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(91, 23);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Хэвлэх";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(278, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(91, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Хаах";
            // 
            // lbHeader
            // 
            this.lbHeader.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbHeader.Location = new System.Drawing.Point(56, 12);
            this.lbHeader.Name = "lbHeader";
            this.lbHeader.Size = new System.Drawing.Size(286, 26);
            this.lbHeader.TabIndex = 36;
            this.lbHeader.Text = "Өдрийн тайлан хэвлэх";
            // 
            // lb1
            // 
            this.lb1.Location = new System.Drawing.Point(66, 69);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(38, 13);
            this.lb1.TabIndex = 37;
            this.lb1.Text = "Эхлэх :";
            // 
            // lb2
            // 
            this.lb2.Location = new System.Drawing.Point(226, 69);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(4, 13);
            this.lb2.TabIndex = 40;
            this.lb2.Text = "-";
            // 
            // lkWarehouse
            // 
            this.lkWarehouse.Location = new System.Drawing.Point(110, 88);
            this.lkWarehouse.Name = "lkWarehouse";
            this.lkWarehouse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lkWarehouse.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("warehouse_name", "Нэр")});
            this.lkWarehouse.Properties.DisplayMember = "warehouse_name";
            this.lkWarehouse.Properties.NullText = "";
            this.lkWarehouse.Properties.ValueMember = "warehouse_id";
            this.lkWarehouse.Size = new System.Drawing.Size(236, 20);
            this.lkWarehouse.TabIndex = 3;
            // 
            // lb3
            // 
            this.lb3.Location = new System.Drawing.Point(10, 91);
            this.lb3.Name = "lb3";
            this.lb3.Size = new System.Drawing.Size(94, 13);
            this.lb3.TabIndex = 42;
            this.lb3.Text = "Тайлан харуулах цэг:";
            // 
            // lb4
            // 
            this.lb4.Location = new System.Drawing.Point(10, 113);
            this.lb4.Name = "lb4";
            this.lb4.Size = new System.Drawing.Size(94, 13);
            this.lb4.TabIndex = 47;
            this.lb4.Text = "Жолооч:";
            // 
            // lkCashier
            // 
            this.lkCashier.Location = new System.Drawing.Point(110, 110);
            this.lkCashier.Name = "lkCashier";
            this.lkCashier.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lkCashier.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("user_name", "Хэрэглэгчийн нэр")});
            this.lkCashier.Properties.DisplayMember = "user_name";
            this.lkCashier.Properties.NullText = "";
            this.lkCashier.Properties.ValueMember = "user_id";
            this.lkCashier.Size = new System.Drawing.Size(236, 20);
            this.lkCashier.TabIndex = 4;
            // 
            // cbTT
            // 
            this.cbTT.EditValue = "Дефолт";
            this.cbTT.Location = new System.Drawing.Point(110, 132);
            this.cbTT.Name = "cbTT";
            this.cbTT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTT.Properties.Items.AddRange(new object[] {
            "Дефолт",
            "Эсвэл",
            "Пилсу"});
            this.cbTT.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.cbTT.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbTT.Size = new System.Drawing.Size(236, 20);
            this.cbTT.TabIndex = 5;
            // 
            // cbIsFullDay
            // 
            this.cbIsFullDay.Location = new System.Drawing.Point(110, 44);
            this.cbIsFullDay.Name = "cbIsFullDay";
            this.cbIsFullDay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbIsFullDay.Properties.Items.AddRange(new object[] {
            "Бүтэн өдөр",
            "Ээлж өнгөрсөн у/н"});
            this.cbIsFullDay.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbIsFullDay.Size = new System.Drawing.Size(236, 20);
            this.cbIsFullDay.TabIndex = 0;
            this.cbIsFullDay.SelectedIndexChanged += new System.EventHandler(this.cbIsFullDay_SelectedIndexChanged);
            // 
            // deDateStart
            // 
            this.deDateStart.EditValue = null;
            this.deDateStart.Location = new System.Drawing.Point(110, 66);
            this.deDateStart.Name = "DateEdit1";
            this.deDateStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateStart.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            this.deDateStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deDateStart.Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            this.deDateStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deDateStart.Properties.Mask.EditMask = "yyyy-MM-dd HH:mm:ss";
            this.deDateStart.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.deDateStart.Size = new System.Drawing.Size(110, 20);
            this.deDateStart.TabIndex = 48;
            // 
            // deDateEnd
            // 
            this.deDateEnd.EditValue = null;
            this.deDateEnd.Location = new System.Drawing.Point(236, 66);
            this.deDateEnd.Name = "DateEdit2";
            this.deDateEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            this.deDateEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deDateEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            this.deDateEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deDateEnd.Properties.Mask.EditMask = "yyyy-MM-dd HH:mm:ss";
            this.deDateEnd.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.deDateEnd.Size = new System.Drawing.Size(110, 20);
            this.deDateEnd.TabIndex = 49;
            // 
            // FPrintDayTotals
            // 
            this.AcceptButton = this.btnPrint;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(379, 218);
            this.Controls.Add(this.deDateEnd);
            this.Controls.Add(this.deDateStart);
            this.Controls.Add(this.cbIsFullDay);
            this.Controls.Add(this.cbTT);
            this.Controls.Add(this.lb4);
            this.Controls.Add(this.lkCashier);
            this.Controls.Add(this.lb3);
            this.Controls.Add(this.lkWarehouse);
            this.Controls.Add(this.lb2);
            this.Controls.Add(this.lb1);
            this.Controls.Add(this.lbHeader);
            this.Controls.Add(this.panelControl1);
            this.Name = "FPrintDayTotals";
            this.ShowIcon = false;
            this.Text = "Өдрийн тайлан хэвлэх";
            this.Load += new System.EventHandler(this.LoadMainProcess);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lkWarehouse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkCashier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsFullDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateEnd.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// These three editors are created and configured in InitializeComponent and are used by
        /// both the Load and the print handlers.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit cbIsFullDay;
        public DevExpress.XtraEditors.DateEdit deDateStart;
        public DevExpress.XtraEditors.DateEdit deDateEnd;

        #endregion
    }
    
}
