/*
 * Builds a printed day-totals report whose figures come from the database only when printing
 * starts. InitializeComponent lays out the header, the two totals tables and the signature footer,
 * and subscribes repDayTotalsA5_BeforePrint to BeforePrint. That handler reads the merchant and
 * warehouse details through PluginInterface.FormPlugin.DBRes and fills the header labels. It then
 * calls the repDayTotals stored procedure and copies the first result row into the value cells.
 * Callers must set the public filter fields before the report is printed, because they are read
 * only inside that handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace Pos_Move
{
    public class repDayTotalsA5 : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Warehouse key, used both in the warehouse-name lookup and as the procedure's
        /// warehouse_id parameter.
        /// </summary>
        public int warehouse_id;
        /// <summary>
        /// With date_end, sent to the procedure as a full DateTime, but shown in the header only as
        /// yyyy-MM-dd.
        /// </summary>
        public DateTime date_start;
        public DateTime date_end;
        /// <summary>
        /// Passed unchanged as the procedure's TT parameter.
        /// </summary>
        public int TransactionType;
        /// <summary>
        /// -1 means no user filter: the handler then sends DBNull as cr_id instead of this value.
        /// </summary>
        public int JorUserID = -1;
        /// <summary>
        /// Printed only in the footer line of the header and never sent to the database.
        /// </summary>
        public string JorUserName = string.Empty;
        /// <summary>
        /// Sent as the SQL bit parameter IsFullDay.
        /// </summary>
        public bool IsFullDay = true;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Scratch dataset shared by every query in the handler, with tables named mdwBaseInfo and
        /// mdwMain.
        /// </summary>
        private DataSet dsMain = new DataSet();

        /// <summary>
        /// Designer-built controls; only the lbl value cells and the header labels are written at
        /// run time.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRTable tblSignatures;
        private DevExpress.XtraReports.UI.XRTableRow rowSignature1;
        private DevExpress.XtraReports.UI.XRTableCell cellSignatureCaption1;
        private DevExpress.XtraReports.UI.XRTableCell cellSignatureLine1;
        private DevExpress.XtraReports.UI.XRTableRow rowSignature2;
        private DevExpress.XtraReports.UI.XRTableCell cellSignatureCaption2;
        private DevExpress.XtraReports.UI.XRTableCell cellSignatureLine2;
        private DevExpress.XtraReports.UI.XRTableRow rowSignature3;
        private DevExpress.XtraReports.UI.XRTableCell cellSignatureCaption3;
        private DevExpress.XtraReports.UI.XRTableCell cellSignatureLine3;
        private DevExpress.XtraReports.UI.XRPageInfo pageInfoPrinted;
        private DevExpress.XtraReports.UI.XRLine lineFooter;
        /// <summary>
        /// Left-hand table; its five value cells take the columns whose names end in _Med.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tblMedTotals;
        private DevExpress.XtraReports.UI.XRTableRow rowSubTotal_Med;
        private DevExpress.XtraReports.UI.XRTableCell capSubTotal_Med;
        private DevExpress.XtraReports.UI.XRTableCell lblSubTotal_Med;
        private DevExpress.XtraReports.UI.XRTableRow rowTax_Med;
        private DevExpress.XtraReports.UI.XRTableCell capTax_Med;
        private DevExpress.XtraReports.UI.XRTableCell lblTax_Med;
        private DevExpress.XtraReports.UI.XRTableRow rowDiscount_Med;
        private DevExpress.XtraReports.UI.XRTableCell capDiscount_Med;
        private DevExpress.XtraReports.UI.XRTableCell lblDiscount_Med;
        private DevExpress.XtraReports.UI.XRTableRow rowTotal_Med;
        private DevExpress.XtraReports.UI.XRTableCell capTotal_Med;
        private DevExpress.XtraReports.UI.XRTableCell lblTotal_Med;
        private DevExpress.XtraReports.UI.XRTableRow rowMed_Med;
        private DevExpress.XtraReports.UI.XRTableCell capMed_Med;
        private DevExpress.XtraReports.UI.XRTableCell lblMed_Med;
        private DevExpress.XtraReports.UI.XRLabel lblWarehouseInfo;
        private DevExpress.XtraReports.UI.XRLabel lblDates;
        private DevExpress.XtraReports.UI.XRLabel lblMerchantInfo;
        private DevExpress.XtraReports.UI.XRLabel lblTitle;
        private DevExpress.XtraReports.UI.XRLabel lblPrintUserName;
        /// <summary>
        /// Right-hand table of six rows, filled from result columns named by StringDecoder.Decode.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable tblTotals;
        private DevExpress.XtraReports.UI.XRTableRow rowTotals1;
        private DevExpress.XtraReports.UI.XRTableCell capTotals1;
        private DevExpress.XtraReports.UI.XRTableCell lblTotals1;
        private DevExpress.XtraReports.UI.XRTableRow rowTotals2;
        private DevExpress.XtraReports.UI.XRTableCell lblTotals2;
        private DevExpress.XtraReports.UI.XRTableRow rowTotals3;
        private DevExpress.XtraReports.UI.XRTableCell capTotals3;
        private DevExpress.XtraReports.UI.XRTableCell lblTotals3;
        private DevExpress.XtraReports.UI.XRTableRow rowTotals4;
        private DevExpress.XtraReports.UI.XRTableCell capTotals4;
        private DevExpress.XtraReports.UI.XRTableCell lblTotals4;
        private DevExpress.XtraReports.UI.XRTableRow rowTotals6;
        private DevExpress.XtraReports.UI.XRTableCell capTotals6;
        private DevExpress.XtraReports.UI.XRTableCell lblTotals6;
        private DevExpress.XtraReports.UI.XRTableCell capTotals2;
        private DevExpress.XtraReports.UI.XRTableRow rowTotals5;
        private DevExpress.XtraReports.UI.XRTableCell capTotals5;
        private DevExpress.XtraReports.UI.XRTableCell lblTotals5;

        public repDayTotalsA5()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on BeforePrint, so every query and label update happens before the layout is
        /// rendered.
        /// </summary>
        private void repDayTotalsA5_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Reads Rows[0], so net_base_info must return at least one row or the indexer throws.
            PluginInterface.FormPlugin.DBRes.Fill(dsMain, "SELECT rName, rAdress, pass FROM net_base_info", "mdwBaseInfo");
            // Joins name and address with three spaces and a slash.
            lblMerchantInfo.Text = dsMain.Tables["mdwBaseInfo"].Rows[0]["rName"].ToString() + "   /" + dsMain.Tables["mdwBaseInfo"].Rows[0]["rAdress"].ToString();
            //Агуулахын нэр
            PluginInterface.FormPlugin.DBRes.Fill(dsMain, "SELECT warehouse FROM pos_warehouse WITH(NOLOCK) WHERE rID = " + warehouse_id.ToString(), "mdwBaseInfo");
            lblWarehouseInfo.Text = "Агуулах: " + dsMain.Tables["mdwBaseInfo"].Rows[0]["warehouse"].ToString();
            lblDates.Text = "ХУГАЦАА: " + string.Format("{0:yyyy-MM-dd}", date_start) + " - " + string.Format("{0:yyyy-MM-dd}", date_end);
            lblPrintUserName.Text = "Хэвлэсэн ажилтан: " + JorUserName;
            // Drops the lookup tables so that mdwMain is the only result table when the procedure
            // runs.
            dsMain.Tables.Clear();
            // All six parameters are added before the stored-procedure Fill that follows them;
            // that Fill is the only call here made after the parameters are added.
            PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("date_start", System.Data.SqlDbType.DateTime)).Value = date_start;
            PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("date_end", System.Data.SqlDbType.DateTime)).Value = date_end;
            PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("warehouse_id", System.Data.SqlDbType.Int)).Value = warehouse_id;
            // Checks for the -1 sentinel so an unset user widens the filter rather than matching
            // user id -1.
            if (JorUserID == -1)
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("cr_id", System.Data.SqlDbType.Int)).Value = DBNull.Value;
            }
            else
            {
                PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("cr_id", System.Data.SqlDbType.Int)).Value = JorUserID;
            }

            PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("TT", System.Data.SqlDbType.Int)).Value = TransactionType;
            PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("IsFullDay", System.Data.SqlDbType.Bit)).Value = IsFullDay;
            // Runs repDayTotals as a stored procedure, not as SQL text, and stores its result as
            // mdwMain.
            PluginInterface.FormPlugin.DBRes.Fill(dsMain, "repDayTotals", "mdwMain", CommandType.StoredProcedure);

            // With no rows, every value cell keeps its designer text and no exception is raised.
            if (dsMain.Tables["mdwMain"].Rows.Count > 0)
            {
                // Only the first row is read; any further rows are ignored.
                System.Data.DataRow rsData = dsMain.Tables["mdwMain"].Rows[0];
                // The #,##0.00 format groups thousands and keeps two decimals, so 1234567.5 prints
                // as 1,234,567.50 with the current culture's separators.
                this.lblSubTotal_Med.Text = String.Format("{0:#,##0.00}", rsData["Subtotal_Med"]);
                this.lblTax_Med.Text = String.Format("{0:#,##0.00}", rsData["Tax_Med"]);
                this.lblDiscount_Med.Text = String.Format("{0:#,##0.00}", rsData["Discount_Med"]);
                this.lblTotal_Med.Text = String.Format("{0:#,##0.00}", rsData["Total_Med"]);
                this.lblMed_Med.Text = String.Format("{0:#,##0.00}", rsData["Med_Med"]);
                // Column names are decoded at run time; the cell keeps the same number format as
                // the _Med cells.
                this.lblTotals1.Text = String.Format("{0:#,##0.00}", rsData[StringDecoder.Decode(529837259)]);
                this.lblTotals2.Text = String.Format("{0:#,##0.00}", rsData[StringDecoder.Decode(529899618)]);
                this.lblTotals3.Text = String.Format("{0:#,##0.00}", rsData[StringDecoder.Decode(529899600)]);
                this.lblTotals4.Text = String.Format("{0:#,##0.00}", rsData[StringDecoder.Decode(529899614)]);
                this.lblTotals5.Text = String.Format("{0:#,##0.00}", rsData[StringDecoder.Decode(529899596)]);
                this.lblTotals6.Text = String.Format("{0:#,##0.00}", rsData[StringDecoder.Decode(529837111)]);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; report controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Creates the controls, then sets measurements in tenths of a millimetre at 254 dpi on an
        /// A4 page of 2100 by 2970. It wraps the setup in BeginInit/EndInit and attaches the
        /// BeforePrint handler last.
        /// </summary>
        private void InitializeComponent()
        {
            string fontName = StringDecoder.Decode(529837157);
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.tblTotals = new DevExpress.XtraReports.UI.XRTable();
            this.rowTotals1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTotals1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTotals1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowTotals2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTotals2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTotals2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowTotals3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTotals3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTotals3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowTotals4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTotals4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTotals4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowTotals6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTotals6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTotals6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.tblMedTotals = new DevExpress.XtraReports.UI.XRTable();
            this.rowSubTotal_Med = new DevExpress.XtraReports.UI.XRTableRow();
            this.capSubTotal_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblSubTotal_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowTax_Med = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTax_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTax_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowDiscount_Med = new DevExpress.XtraReports.UI.XRTableRow();
            this.capDiscount_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblDiscount_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowTotal_Med = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTotal_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTotal_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowMed_Med = new DevExpress.XtraReports.UI.XRTableRow();
            this.capMed_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblMed_Med = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblWarehouseInfo = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDates = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMerchantInfo = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.lblPrintUserName = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.lineFooter = new DevExpress.XtraReports.UI.XRLine();
            this.pageInfoPrinted = new DevExpress.XtraReports.UI.XRPageInfo();
            this.tblSignatures = new DevExpress.XtraReports.UI.XRTable();
            this.rowSignature1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellSignatureCaption1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSignatureLine1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowSignature2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellSignatureCaption2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSignatureLine2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowSignature3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cellSignatureCaption3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cellSignatureLine3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.rowTotals5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.capTotals5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.lblTotals5 = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.tblTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblMedTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSignatures)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 0F;
            this.Detail.Name = StringDecoder.Decode(529837088);
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UsePadding = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 91F;
            this.TopMargin.Name = StringDecoder.Decode(529837103);
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 107F;
            this.BottomMargin.Name = StringDecoder.Decode(529837087);
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tblTotals,
            this.tblMedTotals,
            this.lblWarehouseInfo,
            this.lblDates,
            this.lblMerchantInfo,
            this.lblTitle,
            this.lblPrintUserName});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 430.6876F;
            this.ReportHeader.Name = StringDecoder.Decode(529837168);
            // 
            // tblTotals
            // 
            this.tblTotals.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.tblTotals.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.tblTotals.Dpi = 254F;
            this.tblTotals.Font = new System.Drawing.Font(fontName, 9.75F);
            this.tblTotals.LocationFloat = new DevExpress.Utils.PointFloat(625.4792F, 106.7188F);
            this.tblTotals.Name = StringDecoder.Decode(529834300);
            this.tblTotals.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowTotals1,
            this.rowTotals2,
            this.rowTotals3,
            this.rowTotals4,
            this.rowTotals5,
            this.rowTotals6});
            this.tblTotals.SizeF = new System.Drawing.SizeF(616F, 270F);
            this.tblTotals.StylePriority.UseBorderDashStyle = false;
            this.tblTotals.StylePriority.UseBorders = false;
            this.tblTotals.StylePriority.UseFont = false;
            this.tblTotals.StylePriority.UseTextAlignment = false;
            this.tblTotals.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // rowTotals1
            // 
            this.rowTotals1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTotals1,
            this.lblTotals1});
            this.rowTotals1.Dpi = 254F;
            this.rowTotals1.Name = StringDecoder.Decode(529835832);
            this.rowTotals1.Weight = 0.6299212598425197D;
            // 
            // capTotals1
            // 
            this.capTotals1.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capTotals1.Dpi = 254F;
            this.capTotals1.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTotals1.Name = StringDecoder.Decode(529835821);
            this.capTotals1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTotals1.StylePriority.UseBorders = false;
            this.capTotals1.StylePriority.UseFont = false;
            this.capTotals1.StylePriority.UsePadding = false;
            this.capTotals1.StylePriority.UseTextAlignment = false;
            this.capTotals1.Text = StringDecoder.Decode(529834778);
            this.capTotals1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTotals1.Weight = 0.11214501668837644D;
            // 
            // lblTotals1
            // 
            this.lblTotals1.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblTotals1.Dpi = 254F;
            this.lblTotals1.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotals1.Name = StringDecoder.Decode(529834851);
            this.lblTotals1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotals1.StylePriority.UseBorders = false;
            this.lblTotals1.StylePriority.UseFont = false;
            this.lblTotals1.StylePriority.UsePadding = false;
            this.lblTotals1.StylePriority.UseTextAlignment = false;
            this.lblTotals1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTotals1.Weight = 0.10373414180646653D;
            // 
            // rowTotals2
            // 
            this.rowTotals2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTotals2,
            this.lblTotals2});
            this.rowTotals2.Dpi = 254F;
            this.rowTotals2.Name = StringDecoder.Decode(529835777);
            this.rowTotals2.Weight = 0.6299212598425197D;
            // 
            // capTotals2
            // 
            this.capTotals2.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capTotals2.Dpi = 254F;
            this.capTotals2.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTotals2.Name = StringDecoder.Decode(529835890);
            this.capTotals2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTotals2.StylePriority.UseBorders = false;
            this.capTotals2.StylePriority.UseFont = false;
            this.capTotals2.StylePriority.UsePadding = false;
            this.capTotals2.StylePriority.UseTextAlignment = false;
            this.capTotals2.Text = StringDecoder.Decode(529834167);
            this.capTotals2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTotals2.Weight = 0.11214501668837644D;
            // 
            // lblTotals2
            // 
            this.lblTotals2.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblTotals2.Dpi = 254F;
            this.lblTotals2.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotals2.Name = StringDecoder.Decode(529858723);
            this.lblTotals2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotals2.StylePriority.UseBorders = false;
            this.lblTotals2.StylePriority.UseFont = false;
            this.lblTotals2.StylePriority.UsePadding = false;
            this.lblTotals2.StylePriority.UseTextAlignment = false;
            this.lblTotals2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTotals2.Weight = 0.10373414180646653D;
            // 
            // rowTotals3
            // 
            this.rowTotals3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTotals3,
            this.lblTotals3});
            this.rowTotals3.Dpi = 254F;
            this.rowTotals3.Name = StringDecoder.Decode(529835878);
            this.rowTotals3.Weight = 0.6299212598425197D;
            // 
            // capTotals3
            // 
            this.capTotals3.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capTotals3.Dpi = 254F;
            this.capTotals3.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTotals3.Name = StringDecoder.Decode(529835867);
            this.capTotals3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTotals3.StylePriority.UseBorders = false;
            this.capTotals3.StylePriority.UseFont = false;
            this.capTotals3.StylePriority.UsePadding = false;
            this.capTotals3.StylePriority.UseTextAlignment = false;
            this.capTotals3.Text = StringDecoder.Decode(529834217);
            this.capTotals3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTotals3.Weight = 0.11214501668837644D;
            // 
            // lblTotals3
            // 
            this.lblTotals3.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblTotals3.Dpi = 254F;
            this.lblTotals3.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotals3.Name = StringDecoder.Decode(529859418);
            this.lblTotals3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotals3.StylePriority.UseBorders = false;
            this.lblTotals3.StylePriority.UseFont = false;
            this.lblTotals3.StylePriority.UsePadding = false;
            this.lblTotals3.StylePriority.UseTextAlignment = false;
            this.lblTotals3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTotals3.Weight = 0.10373414180646653D;
            // 
            // rowTotals4
            // 
            this.rowTotals4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTotals4,
            this.lblTotals4});
            this.rowTotals4.Dpi = 254F;
            this.rowTotals4.Name = StringDecoder.Decode(529835855);
            this.rowTotals4.Weight = 0.6299212598425197D;
            // 
            // capTotals4
            // 
            this.capTotals4.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capTotals4.Dpi = 254F;
            this.capTotals4.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTotals4.Name = StringDecoder.Decode(529835168);
            this.capTotals4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTotals4.StylePriority.UseBorders = false;
            this.capTotals4.StylePriority.UseFont = false;
            this.capTotals4.StylePriority.UsePadding = false;
            this.capTotals4.StylePriority.UseTextAlignment = false;
            this.capTotals4.Text = StringDecoder.Decode(529834011);
            this.capTotals4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTotals4.Weight = 0.11214501668837644D;
            // 
            // lblTotals4
            // 
            this.lblTotals4.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblTotals4.Dpi = 254F;
            this.lblTotals4.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotals4.Name = StringDecoder.Decode(529859434);
            this.lblTotals4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotals4.StylePriority.UseBorders = false;
            this.lblTotals4.StylePriority.UseFont = false;
            this.lblTotals4.StylePriority.UsePadding = false;
            this.lblTotals4.StylePriority.UseTextAlignment = false;
            this.lblTotals4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTotals4.Weight = 0.10373414180646653D;
            // 
            // rowTotals6
            // 
            this.rowTotals6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTotals6,
            this.lblTotals6});
            this.rowTotals6.Dpi = 254F;
            this.rowTotals6.Name = StringDecoder.Decode(529835156);
            this.rowTotals6.Weight = 0.6299212598425197D;
            // 
            // capTotals6
            // 
            this.capTotals6.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.capTotals6.Dpi = 254F;
            this.capTotals6.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTotals6.Name = StringDecoder.Decode(529835145);
            this.capTotals6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTotals6.StylePriority.UseBorders = false;
            this.capTotals6.StylePriority.UseFont = false;
            this.capTotals6.StylePriority.UsePadding = false;
            this.capTotals6.StylePriority.UseTextAlignment = false;
            this.capTotals6.Text = StringDecoder.Decode(529835601);
            this.capTotals6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTotals6.Weight = 0.11214501668837644D;
            // 
            // lblTotals6
            // 
            this.lblTotals6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.lblTotals6.Dpi = 254F;
            this.lblTotals6.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotals6.Name = StringDecoder.Decode(529835591);
            this.lblTotals6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotals6.StylePriority.UseBorders = false;
            this.lblTotals6.StylePriority.UseFont = false;
            this.lblTotals6.StylePriority.UsePadding = false;
            this.lblTotals6.StylePriority.UseTextAlignment = false;
            this.lblTotals6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTotals6.Weight = 0.10373414180646653D;
            // 
            // tblMedTotals
            // 
            this.tblMedTotals.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.tblMedTotals.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.tblMedTotals.Dpi = 254F;
            this.tblMedTotals.Font = new System.Drawing.Font(fontName, 9.75F);
            this.tblMedTotals.LocationFloat = new DevExpress.Utils.PointFloat(0F, 106.7188F);
            this.tblMedTotals.Name = StringDecoder.Decode(529835261);
            this.tblMedTotals.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowSubTotal_Med,
            this.rowTax_Med,
            this.rowDiscount_Med,
            this.rowTotal_Med,
            this.rowMed_Med});
            this.tblMedTotals.SizeF = new System.Drawing.SizeF(616F, 225F);
            this.tblMedTotals.StylePriority.UseBorderDashStyle = false;
            this.tblMedTotals.StylePriority.UseBorders = false;
            this.tblMedTotals.StylePriority.UseFont = false;
            this.tblMedTotals.StylePriority.UseTextAlignment = false;
            this.tblMedTotals.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // rowSubTotal_Med
            // 
            this.rowSubTotal_Med.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Double;
            this.rowSubTotal_Med.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capSubTotal_Med,
            this.lblSubTotal_Med});
            this.rowSubTotal_Med.Dpi = 254F;
            this.rowSubTotal_Med.Name = StringDecoder.Decode(529834316);
            this.rowSubTotal_Med.StylePriority.UseBorderDashStyle = false;
            this.rowSubTotal_Med.Weight = 0.6299212598425197D;
            // 
            // capSubTotal_Med
            // 
            this.capSubTotal_Med.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.capSubTotal_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capSubTotal_Med.Dpi = 254F;
            this.capSubTotal_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capSubTotal_Med.Name = StringDecoder.Decode(529835644);
            this.capSubTotal_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capSubTotal_Med.StylePriority.UseBorderDashStyle = false;
            this.capSubTotal_Med.StylePriority.UseBorders = false;
            this.capSubTotal_Med.StylePriority.UseFont = false;
            this.capSubTotal_Med.StylePriority.UsePadding = false;
            this.capSubTotal_Med.StylePriority.UseTextAlignment = false;
            this.capSubTotal_Med.Text = StringDecoder.Decode(529837436);
            this.capSubTotal_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capSubTotal_Med.Weight = 0.11214501668837591D;
            // 
            // lblSubTotal_Med
            // 
            this.lblSubTotal_Med.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.lblSubTotal_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblSubTotal_Med.Dpi = 254F;
            this.lblSubTotal_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubTotal_Med.Name = StringDecoder.Decode(529837391);
            this.lblSubTotal_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSubTotal_Med.StylePriority.UseBorderDashStyle = false;
            this.lblSubTotal_Med.StylePriority.UseBorders = false;
            this.lblSubTotal_Med.StylePriority.UseFont = false;
            this.lblSubTotal_Med.StylePriority.UsePadding = false;
            this.lblSubTotal_Med.StylePriority.UseTextAlignment = false;
            this.lblSubTotal_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.lblSubTotal_Med.Weight = 0.10373414180646708D;
            // 
            // rowTax_Med
            // 
            this.rowTax_Med.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTax_Med,
            this.lblTax_Med});
            this.rowTax_Med.Dpi = 254F;
            this.rowTax_Med.Name = StringDecoder.Decode(529834687);
            this.rowTax_Med.Weight = 0.6299212598425197D;
            // 
            // capTax_Med
            // 
            this.capTax_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capTax_Med.Dpi = 254F;
            this.capTax_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTax_Med.Name = StringDecoder.Decode(529834641);
            this.capTax_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTax_Med.StylePriority.UseBorders = false;
            this.capTax_Med.StylePriority.UseFont = false;
            this.capTax_Med.StylePriority.UsePadding = false;
            this.capTax_Med.StylePriority.UseTextAlignment = false;
            this.capTax_Med.Text = StringDecoder.Decode(529834626);
            this.capTax_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTax_Med.Weight = 0.11214501668837644D;
            // 
            // lblTax_Med
            // 
            this.lblTax_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblTax_Med.Dpi = 254F;
            this.lblTax_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTax_Med.Name = StringDecoder.Decode(529834729);
            this.lblTax_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTax_Med.StylePriority.UseBorders = false;
            this.lblTax_Med.StylePriority.UseFont = false;
            this.lblTax_Med.StylePriority.UsePadding = false;
            this.lblTax_Med.StylePriority.UseTextAlignment = false;
            this.lblTax_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTax_Med.Weight = 0.10373414180646653D;
            // 
            // rowDiscount_Med
            // 
            this.rowDiscount_Med.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capDiscount_Med,
            this.lblDiscount_Med});
            this.rowDiscount_Med.Dpi = 254F;
            this.rowDiscount_Med.Name = StringDecoder.Decode(529834708);
            this.rowDiscount_Med.Weight = 0.6299212598425197D;
            // 
            // capDiscount_Med
            // 
            this.capDiscount_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capDiscount_Med.Dpi = 254F;
            this.capDiscount_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capDiscount_Med.Name = StringDecoder.Decode(529834694);
            this.capDiscount_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capDiscount_Med.StylePriority.UseBorders = false;
            this.capDiscount_Med.StylePriority.UseFont = false;
            this.capDiscount_Med.StylePriority.UsePadding = false;
            this.capDiscount_Med.StylePriority.UseTextAlignment = false;
            this.capDiscount_Med.Text = StringDecoder.Decode(529834555);
            this.capDiscount_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capDiscount_Med.Weight = 0.11214501668837644D;
            // 
            // lblDiscount_Med
            // 
            this.lblDiscount_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblDiscount_Med.Dpi = 254F;
            this.lblDiscount_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDiscount_Med.Name = StringDecoder.Decode(529834500);
            this.lblDiscount_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDiscount_Med.StylePriority.UseBorders = false;
            this.lblDiscount_Med.StylePriority.UseFont = false;
            this.lblDiscount_Med.StylePriority.UsePadding = false;
            this.lblDiscount_Med.StylePriority.UseTextAlignment = false;
            this.lblDiscount_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblDiscount_Med.Weight = 0.10373414180646653D;
            // 
            // rowTotal_Med
            // 
            this.rowTotal_Med.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTotal_Med,
            this.lblTotal_Med});
            this.rowTotal_Med.Dpi = 254F;
            this.rowTotal_Med.Name = StringDecoder.Decode(529834615);
            this.rowTotal_Med.Weight = 0.6299212598425197D;
            // 
            // capTotal_Med
            // 
            this.capTotal_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capTotal_Med.Dpi = 254F;
            this.capTotal_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTotal_Med.Name = StringDecoder.Decode(529834601);
            this.capTotal_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTotal_Med.StylePriority.UseBorders = false;
            this.capTotal_Med.StylePriority.UseFont = false;
            this.capTotal_Med.StylePriority.UsePadding = false;
            this.capTotal_Med.StylePriority.UseTextAlignment = false;
            this.capTotal_Med.Text = StringDecoder.Decode(529834589);
            this.capTotal_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTotal_Med.Weight = 0.11214501668837644D;
            // 
            // lblTotal_Med
            // 
            this.lblTotal_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblTotal_Med.Dpi = 254F;
            this.lblTotal_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal_Med.Name = StringDecoder.Decode(529858572);
            this.lblTotal_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotal_Med.StylePriority.UseBorders = false;
            this.lblTotal_Med.StylePriority.UseFont = false;
            this.lblTotal_Med.StylePriority.UsePadding = false;
            this.lblTotal_Med.StylePriority.UseTextAlignment = false;
            this.lblTotal_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTotal_Med.Weight = 0.10373414180646653D;
            // 
            // rowMed_Med
            // 
            this.rowMed_Med.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capMed_Med,
            this.lblMed_Med});
            this.rowMed_Med.Dpi = 254F;
            this.rowMed_Med.Name = StringDecoder.Decode(529834285);
            this.rowMed_Med.Weight = 0.6299212598425197D;
            // 
            // capMed_Med
            // 
            this.capMed_Med.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.capMed_Med.Dpi = 254F;
            this.capMed_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capMed_Med.Name = StringDecoder.Decode(529834908);
            this.capMed_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capMed_Med.StylePriority.UseBorders = false;
            this.capMed_Med.StylePriority.UseFont = false;
            this.capMed_Med.StylePriority.UsePadding = false;
            this.capMed_Med.StylePriority.UseTextAlignment = false;
            this.capMed_Med.Text = StringDecoder.Decode(529834993);
            this.capMed_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capMed_Med.Weight = 0.11214501668837644D;
            // 
            // lblMed_Med
            // 
            this.lblMed_Med.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.lblMed_Med.Dpi = 254F;
            this.lblMed_Med.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMed_Med.Name = StringDecoder.Decode(529834944);
            this.lblMed_Med.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMed_Med.StylePriority.UseBorders = false;
            this.lblMed_Med.StylePriority.UseFont = false;
            this.lblMed_Med.StylePriority.UsePadding = false;
            this.lblMed_Med.StylePriority.UseTextAlignment = false;
            this.lblMed_Med.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblMed_Med.Weight = 0.10373414180646653D;
            // 
            // lblWarehouseInfo
            // 
            this.lblWarehouseInfo.Dpi = 254F;
            this.lblWarehouseInfo.Font = new System.Drawing.Font(fontName, 8F, System.Drawing.FontStyle.Bold);
            this.lblWarehouseInfo.LocationFloat = new DevExpress.Utils.PointFloat(625.4791F, 55F);
            this.lblWarehouseInfo.Name = StringDecoder.Decode(529837368);
            this.lblWarehouseInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblWarehouseInfo.SizeF = new System.Drawing.SizeF(611.7748F, 40F);
            this.lblWarehouseInfo.StylePriority.UseFont = false;
            this.lblWarehouseInfo.StylePriority.UseTextAlignment = false;
            this.lblWarehouseInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblDates
            // 
            this.lblDates.Dpi = 254F;
            this.lblDates.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold);
            this.lblDates.LocationFloat = new DevExpress.Utils.PointFloat(1265.167F, 0F);
            this.lblDates.Name = StringDecoder.Decode(529837514);
            this.lblDates.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDates.SizeF = new System.Drawing.SizeF(613.8333F, 40F);
            this.lblDates.StylePriority.UseFont = false;
            this.lblDates.StylePriority.UseTextAlignment = false;
            this.lblDates.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblMerchantInfo
            // 
            this.lblMerchantInfo.Dpi = 254F;
            this.lblMerchantInfo.Font = new System.Drawing.Font(fontName, 9F);
            this.lblMerchantInfo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblMerchantInfo.Name = StringDecoder.Decode(529837487);
            this.lblMerchantInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(3, 3, 0, 0, 254F);
            this.lblMerchantInfo.SizeF = new System.Drawing.SizeF(611.7748F, 40F);
            this.lblMerchantInfo.StylePriority.UseFont = false;
            this.lblMerchantInfo.StylePriority.UsePadding = false;
            this.lblMerchantInfo.StylePriority.UseTextAlignment = false;
            this.lblMerchantInfo.Text = StringDecoder.Decode(529837443);
            this.lblMerchantInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Dpi = 254F;
            this.lblTitle.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold);
            this.lblTitle.LocationFloat = new DevExpress.Utils.PointFloat(625.4792F, 0F);
            this.lblTitle.Name = StringDecoder.Decode(529837148);
            this.lblTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTitle.SizeF = new System.Drawing.SizeF(611.7748F, 40F);
            this.lblTitle.StylePriority.UseFont = false;
            this.lblTitle.StylePriority.UseTextAlignment = false;
            this.lblTitle.Text = StringDecoder.Decode(529835242);
            this.lblTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblPrintUserName
            // 
            this.lblPrintUserName.Dpi = 254F;
            this.lblPrintUserName.Font = new System.Drawing.Font(fontName, 8F);
            this.lblPrintUserName.LocationFloat = new DevExpress.Utils.PointFloat(625.4789F, 390.6876F);
            this.lblPrintUserName.Name = StringDecoder.Decode(529837137);
            this.lblPrintUserName.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblPrintUserName.SizeF = new System.Drawing.SizeF(1253.521F, 40F);
            this.lblPrintUserName.StylePriority.UseFont = false;
            this.lblPrintUserName.StylePriority.UseTextAlignment = false;
            this.lblPrintUserName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lineFooter,
            this.pageInfoPrinted,
            this.tblSignatures});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 179.8021F;
            this.ReportFooter.Name = StringDecoder.Decode(529834388);
            // 
            // lineFooter
            // 
            this.lineFooter.BorderColor = System.Drawing.Color.Transparent;
            this.lineFooter.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.lineFooter.Dpi = 254F;
            this.lineFooter.ForeColor = System.Drawing.Color.Silver;
            this.lineFooter.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.lineFooter.LineWidth = 3;
            this.lineFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 150.4862F);
            this.lineFooter.Name = StringDecoder.Decode(529835049);
            this.lineFooter.SizeF = new System.Drawing.SizeF(1904F, 29.31586F);
            this.lineFooter.StylePriority.UseBorderColor = false;
            this.lineFooter.StylePriority.UseBorderDashStyle = false;
            this.lineFooter.StylePriority.UseForeColor = false;
            // 
            // pageInfoPrinted
            // 
            this.pageInfoPrinted.BorderColor = System.Drawing.Color.Black;
            this.pageInfoPrinted.Dpi = 254F;
            this.pageInfoPrinted.Font = new System.Drawing.Font(fontName, 7F);
            this.pageInfoPrinted.ForeColor = System.Drawing.Color.Black;
            this.pageInfoPrinted.Format = StringDecoder.Decode(529835031);
            this.pageInfoPrinted.LocationFloat = new DevExpress.Utils.PointFloat(0F, 113.9478F);
            this.pageInfoPrinted.Name = StringDecoder.Decode(529835076);
            this.pageInfoPrinted.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.pageInfoPrinted.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.pageInfoPrinted.SizeF = new System.Drawing.SizeF(415.3959F, 29.99994F);
            this.pageInfoPrinted.StylePriority.UseBorderColor = false;
            this.pageInfoPrinted.StylePriority.UseFont = false;
            this.pageInfoPrinted.StylePriority.UseForeColor = false;
            this.pageInfoPrinted.StylePriority.UseTextAlignment = false;
            this.pageInfoPrinted.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // tblSignatures
            // 
            this.tblSignatures.Dpi = 254F;
            this.tblSignatures.LocationFloat = new DevExpress.Utils.PointFloat(625.4792F, 0F);
            this.tblSignatures.Name = StringDecoder.Decode(529835446);
            this.tblSignatures.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.rowSignature1,
            this.rowSignature2,
            this.rowSignature3});
            this.tblSignatures.SizeF = new System.Drawing.SizeF(713.771F, 130F);
            // 
            // rowSignature1
            // 
            this.rowSignature1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellSignatureCaption1,
            this.cellSignatureLine1});
            this.rowSignature1.Dpi = 254F;
            this.rowSignature1.Name = StringDecoder.Decode(529834922);
            this.rowSignature1.Weight = 0.41994750656167984D;
            // 
            // cellSignatureCaption1
            // 
            this.cellSignatureCaption1.Dpi = 254F;
            this.cellSignatureCaption1.Font = new System.Drawing.Font(fontName, 8F);
            this.cellSignatureCaption1.Name = StringDecoder.Decode(529834331);
            this.cellSignatureCaption1.StylePriority.UseFont = false;
            this.cellSignatureCaption1.StylePriority.UseTextAlignment = false;
            this.cellSignatureCaption1.Text = StringDecoder.Decode(529835431);
            this.cellSignatureCaption1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellSignatureCaption1.Weight = 1.199410267029691D;
            // 
            // cellSignatureLine1
            // 
            this.cellSignatureLine1.BorderColor = System.Drawing.Color.Silver;
            this.cellSignatureLine1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.cellSignatureLine1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.cellSignatureLine1.Dpi = 254F;
            this.cellSignatureLine1.Font = new System.Drawing.Font(fontName, 8F);
            this.cellSignatureLine1.Name = StringDecoder.Decode(529835398);
            this.cellSignatureLine1.StylePriority.UseBorderColor = false;
            this.cellSignatureLine1.StylePriority.UseBorderDashStyle = false;
            this.cellSignatureLine1.StylePriority.UseBorders = false;
            this.cellSignatureLine1.StylePriority.UseFont = false;
            this.cellSignatureLine1.StylePriority.UseTextAlignment = false;
            this.cellSignatureLine1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellSignatureLine1.Weight = 2.1627944573797584D;
            // 
            // rowSignature2
            // 
            this.rowSignature2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellSignatureCaption2,
            this.cellSignatureLine2});
            this.rowSignature2.Dpi = 254F;
            this.rowSignature2.Name = StringDecoder.Decode(529835531);
            this.rowSignature2.Weight = 0.47244094488189003D;
            // 
            // cellSignatureCaption2
            // 
            this.cellSignatureCaption2.Dpi = 254F;
            this.cellSignatureCaption2.Font = new System.Drawing.Font(fontName, 8F);
            this.cellSignatureCaption2.Name = StringDecoder.Decode(529835543);
            this.cellSignatureCaption2.StylePriority.UseFont = false;
            this.cellSignatureCaption2.StylePriority.UseTextAlignment = false;
            this.cellSignatureCaption2.Text = StringDecoder.Decode(529835514);
            this.cellSignatureCaption2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellSignatureCaption2.Weight = 1.199410267029691D;
            // 
            // cellSignatureLine2
            // 
            this.cellSignatureLine2.BorderColor = System.Drawing.Color.Silver;
            this.cellSignatureLine2.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.cellSignatureLine2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.cellSignatureLine2.Dpi = 254F;
            this.cellSignatureLine2.Font = new System.Drawing.Font(fontName, 8F);
            this.cellSignatureLine2.Name = StringDecoder.Decode(529835764);
            this.cellSignatureLine2.StylePriority.UseBorderColor = false;
            this.cellSignatureLine2.StylePriority.UseBorderDashStyle = false;
            this.cellSignatureLine2.StylePriority.UseBorders = false;
            this.cellSignatureLine2.StylePriority.UseFont = false;
            this.cellSignatureLine2.StylePriority.UseTextAlignment = false;
            this.cellSignatureLine2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellSignatureLine2.Weight = 2.1627944573797584D;
            // 
            // rowSignature3
            // 
            this.rowSignature3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.cellSignatureCaption3,
            this.cellSignatureLine3});
            this.rowSignature3.Dpi = 254F;
            this.rowSignature3.Name = StringDecoder.Decode(529835459);
            this.rowSignature3.Weight = 0.4724409448818896D;
            // 
            // cellSignatureCaption3
            // 
            this.cellSignatureCaption3.Dpi = 254F;
            this.cellSignatureCaption3.Font = new System.Drawing.Font(fontName, 8F);
            this.cellSignatureCaption3.Name = StringDecoder.Decode(529835316);
            this.cellSignatureCaption3.StylePriority.UseFont = false;
            this.cellSignatureCaption3.StylePriority.UseTextAlignment = false;
            this.cellSignatureCaption3.Text = StringDecoder.Decode(529835304);
            this.cellSignatureCaption3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellSignatureCaption3.Weight = 1.199410267029691D;
            // 
            // cellSignatureLine3
            // 
            this.cellSignatureLine3.BorderColor = System.Drawing.Color.Silver;
            this.cellSignatureLine3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.cellSignatureLine3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.cellSignatureLine3.Dpi = 254F;
            this.cellSignatureLine3.Font = new System.Drawing.Font(fontName, 8F);
            this.cellSignatureLine3.Name = StringDecoder.Decode(529835277);
            this.cellSignatureLine3.StylePriority.UseBorderColor = false;
            this.cellSignatureLine3.StylePriority.UseBorderDashStyle = false;
            this.cellSignatureLine3.StylePriority.UseBorders = false;
            this.cellSignatureLine3.StylePriority.UseFont = false;
            this.cellSignatureLine3.StylePriority.UseTextAlignment = false;
            this.cellSignatureLine3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cellSignatureLine3.Weight = 2.1627944573797584D;
            // 
            // rowTotals5
            // 
            this.rowTotals5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.capTotals5,
            this.lblTotals5});
            this.rowTotals5.Dpi = 254F;
            this.rowTotals5.Name = StringDecoder.Decode(529837337);
            this.rowTotals5.Weight = 0.6299212598425197D;
            // 
            // capTotals5
            // 
            this.capTotals5.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            this.capTotals5.Dpi = 254F;
            this.capTotals5.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.capTotals5.Name = StringDecoder.Decode(529835710);
            this.capTotals5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.capTotals5.StylePriority.UseBorders = false;
            this.capTotals5.StylePriority.UseFont = false;
            this.capTotals5.StylePriority.UsePadding = false;
            this.capTotals5.StylePriority.UseTextAlignment = false;
            this.capTotals5.Text = StringDecoder.Decode(529834059);
            this.capTotals5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.capTotals5.Weight = 0.11214501668837644D;
            // 
            // lblTotals5
            // 
            this.lblTotals5.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblTotals5.Dpi = 254F;
            this.lblTotals5.Font = new System.Drawing.Font(fontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotals5.Name = StringDecoder.Decode(529859353);
            this.lblTotals5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotals5.StylePriority.UseBorders = false;
            this.lblTotals5.StylePriority.UseFont = false;
            this.lblTotals5.StylePriority.UsePadding = false;
            this.lblTotals5.StylePriority.UseTextAlignment = false;
            this.lblTotals5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTotals5.Weight = 0.10373414180646653D;
            // 
            // repDayTotalsA5
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.ReportFooter});
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(114, 82, 91, 107);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.PaperName = StringDecoder.Decode(529835954);
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.RequestParameters = false;
            this.ShowPreviewMarginLines = false;
            this.ShowPrintMarginsWarning = false;
            this.ShowPrintStatusDialog = false;
            this.SnapGridSize = 31.75F;
            this.SnapToGrid = false;
            this.Version = StringDecoder.Decode(529835921);
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.repDayTotalsA5_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.tblTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblMedTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSignatures)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
