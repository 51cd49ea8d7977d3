/*
 * Edits one line of a stock document. The user picks a product by barcode, code or name. The
 * dialog shows stock in pieces, per-piece price, discount and totals, then inserts or updates the
 * line in a transaction that the parent form's Save_Tulult joins. Load and Shown choose the mode
 * from parent_form and i_ID: receipt mode when a receipt number is set, add mode when i_ID is -1,
 * edit mode otherwise. Picking a product copies the id between ProductCode and ProductName, and
 * ProductCodeOrNameChange refills unit, stock and price from ProductName. EditValueChanged
 * handlers keep quantity, price, discount, percent and totals in step, with amountSync and
 * percentSync stopping re-entry. All query results share the DataSet ds, so later handlers read
 * tables that earlier steps filled.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using PluginInterface;
using PluginForms;

namespace Pos_Move
{
    /// <summary>
    /// Another version of the line editor (ManageLine): the same dialog and jobs under other
    /// control names. Nothing opens it.
    /// </summary>
    public partial class ManageLine2 : FormPlugin
    {
        /// <summary>
        /// Every query in the dialog fills a table in this one DataSet: the stored line, stock
        /// details, the barcode list, receipt and journal rows and the blocked-product check. Later
        /// handlers read these tables by name, so a handler depends on an earlier step having
        /// filled its table.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// Sent as the date parameter only when a new line is inserted without a full_id. With a
        /// full_id, DBNull goes in its place.
        /// </summary>
        public DateTime systemdate;

        /// <summary>
        /// The owning document form. Load, Shown and most handlers read its source warehouse lookup
        /// bteFromWH, its date deDate, its receipt and journal number boxes and its grid table, so
        /// it has to be set before the dialog loads.
        /// </summary>
        public Manage parent_form;
        /// <summary>
        /// Key of the parent document; empty means the line has no document. It picks the date
        /// parameter on insert and triggers Save_Tulult inside the same transaction. It adds the
        /// line's own quantity back to stock when editing, and it is the parameter for the receipt
        /// and journal row queries.
        /// </summary>
        public string full_id = string.Empty;
        /// <summary>
        /// -1 selects add mode; any other value is the key of the line that Shown loads and OK
        /// updates. After a successful insert it is set back to -1, so the dialog stays in add
        /// mode.
        /// </summary>
        public int i_ID = -1;
        public bool is_confirmed;

        // Names of the DataSet tables that the stock procedures (getDetailsSp) and the
        // warehouse's product list (getWithQtySp, filled by fillLookUp) are read into.
        string getDetailsSp = StringDecoder.bx(529867051);
        string getWithQtySp = StringDecoder.bx(529867032);

        /// <summary>
        /// Receipt row chosen in Shown, or -1 when none was chosen. An insert sends it as is,
        /// including -1.
        /// </summary>
        int nd_line_id = -1;
        /// <summary>
        /// Purchase units available on the receipt row. btnOK_Click refuses more purchase units
        /// than this.
        /// </summary>
        int total_qty;
        /// <summary>
        /// Per-unit discount from the receipt row. calcReceiptQtyChange multiplies it by the
        /// purchase units.
        /// </summary>
        decimal receiptDiscount = 0.0M;
        /// <summary>
        /// Per-unit price from the receipt row. calcReceiptQtyChange multiplies it by the purchase
        /// units to get Amount.
        /// </summary>
        decimal receiptPrice = 0.0M;
        /// <summary>
        /// Journal item key picked in Shown. It stays empty without a journal number or when the
        /// chooser is cancelled, and an insert sends the empty string rather than DBNull.
        /// </summary>
        string joritem_id = string.Empty;
        /// <summary>
        /// Name of the control that last got focus. c_Enter reads it to notice focus leaving one of
        /// the two product lookups.
        /// </summary>
        string last_Control = string.Empty;
        /// <summary>
        /// Control the product was last taken from: ProductCode, ProductName or the barcode box. It
        /// decides which barcode an insert saves and where focus returns after saving. It is unset
        /// until one of them gets focus or a search runs.
        /// </summary>
        Control the_active_control;
        /// <summary>
        /// Key code saved by ProductCodeBeforeRule_KeyDown for the KeyPress handler that follows
        /// it.
        /// </summary>
        Keys keydata;
        /// <summary>
        /// True while no copy between the two lookups is running. It is cleared during a copy so
        /// the mirrored change event returns at once.
        /// </summary>
        bool syncingLookups = true;
        /// <summary>
        /// Cleared by calcPriceChange while it writes Amount, so calcProductPrice does not divide
        /// that total back into the price.
        /// </summary>
        bool amountSync = true;
        /// <summary>
        /// Cleared while the percent or the discount is being written by the other side, so
        /// calcDiscountChange and calcDiscountPercentChange do not call each other in a loop.
        /// </summary>
        bool percentSync = true;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl pnlButtons;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.LabelControl lblPrice;
        private DevExpress.XtraEditors.LabelControl lblQty;
        /// <summary>
        /// Read-only unit text, copied from the product row or the stored line.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit ProductUnit;
        private DevExpress.XtraEditors.MemoEdit Remark;
        /// <summary>
        /// Quantity in pieces. Its EditValueChanged runs calcQtyChange, and OK sends it together
        /// with the pack size.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit QtyToSave;
        // The line's price per piece.
        private DevExpress.XtraEditors.CalcEdit ProductPriceOld;
        // Net amount: quantity × net price.
        private DevExpress.XtraEditors.CalcEdit tbProductPriceTotal;
        private DevExpress.XtraEditors.LabelControl lblRemark;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.LabelControl lblBarcode;
        // The barcode box.
        private DevExpress.XtraEditors.ComboBoxEdit ProductCodeBeforeRule;
        // Net price: price − discount.
        private DevExpress.XtraEditors.CalcEdit tbProductPrice;
        private DevExpress.XtraEditors.LabelControl lblProductPrice;
        /// <summary>
        /// Per-piece discount amount. The net price tbProductPrice is ProductPriceOld minus this
        /// value.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit Discount;
        private DevExpress.XtraEditors.LabelControl lblDiscount;
        /// <summary>
        /// Lookup by product code. Its chosen id is copied into ProductName when the user picks
        /// from it.
        /// </summary>
        private PluginInterface._btnEdit ProductCode;
        private DevExpress.XtraEditors.LabelControl lblProductCode;
        /// <summary>
        /// Lookup by product name. Its _choosed_id is the product id the rest of the dialog reads,
        /// and _GetColumnValue on it gives the chosen row's columns: key, unit, price and pack
        /// size.
        /// </summary>
        private PluginInterface._btnEdit ProductName;
        private DevExpress.XtraEditors.LabelControl lblProductName;
        /// <summary>
        /// Discount as a percent of ProductPriceOld. It is read-only in receipt mode and is kept in
        /// step with Discount through percentSync.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit DiscountPercent;
        private DevExpress.XtraEditors.LabelControl lblWarrantyToDate;
        /// <summary>
        /// Read-only warranty date of the chosen lot. The series picker or the stored line fills
        /// it.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit WarrantyToDate;
        /// <summary>
        /// Read-only series number of the chosen lot. With WHSeriesQty, it selects the lot's stock
        /// row.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit SeriesNo;
        private DevExpress.XtraEditors.LabelControl lblSeriesNo;
        private DevExpress.XtraEditors.LabelControl lblWHSeriesQty;
        /// <summary>
        /// Series quantity of the chosen lot. It is part of the filter that finds the lot in the
        /// stock details and in the parent grid.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit WHSeriesQty;
        private DevExpress.XtraEditors.LabelControl lblInvQty;
        /// <summary>
        /// Available stock in pieces, read-only. OK compares it with QtyToSave when the warehouse
        /// flag asks for a stock check.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit InvQty;
        /// <summary>
        /// Gross amount: quantity × ProductPriceOld. Its EditValueChanged runs calcProductPrice, so
        /// a typed total sets the unit price.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit Amount;
        private DevExpress.XtraEditors.LabelControl lblTotal1;
        private DevExpress.XtraEditors.LabelControl lblTotal2;
        /// <summary>
        /// Discount total: quantity × Discount. It is read-only and follows the quantity and
        /// discount handlers.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit DiscountAmount;
        private DevExpress.XtraEditors.LabelControl lblTotal3;
        // Receipt quantity and its label, shown only in receipt mode.
        private DevExpress.XtraEditors.CalcEdit tbPurchaseUnitNew;
        private DevExpress.XtraEditors.LabelControl lbTotalQty;
        /// <summary>
        /// Opens the quantity calculator. F4 does the same from anywhere in the dialog.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnQtyCalc;
        /// <summary>
        /// Opens the series picker directly, whatever the warehouse flags are.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnGetSeries;

        /// <summary>
        /// The product code and name lookups notify each other through _dbchange so that both stay
        /// in step.
        /// </summary>
        public ManageLine2()
        {
            // Must run first. The lines below use btnOK, btnCancel and both lookups, which it
            // creates.
            InitializeComponent();

            // Button images are loaded by name from the shared resource manager _static.rm.
            btnOK.Image = (Image)_static.rm.GetObject(StringDecoder.bx(529905365));
            btnCancel.Image = (Image)_static.rm.GetObject(StringDecoder.bx(529905374));

            // These two events are wired here, not in InitializeComponent. In add mode each
            // handler re-assigns the other lookup's SQL.
            ProductCode._dbchange += new _btnEdit.dbchange(ProductCode_DBChange);
            ProductName._dbchange += new _btnEdit.dbchange(ProductName_DBChange);
        }

        /// <summary>
        /// Every top-level control reports focus to c_Enter. In receipt mode, the prices from the
        /// receipt are locked and the unit and total fields are shown.
        /// </summary>
        void ManageLine_Load(object sender, EventArgs e)
        {
            // Only direct children of the form are hooked. pnlButtons raises Enter when focus
            // moves to its buttons, and c_Enter then sees the panel's name.
            foreach (Control c in this.Controls)
            {
                c.Enter += new EventHandler(c_Enter);
            }

            // A non-empty receipt number puts the dialog in receipt mode. The same test on
            // parent_form.tbNdReceiptNumber appears in most handlers below.
            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty)
            {
                // In receipt mode the discount label changes and the discount can no longer be
                // typed, because calcReceiptQtyChange derives it.
                lblDiscount.Text = StringDecoder.bx(529867017);
                Discount.Properties.ReadOnly = true;

                lbTotalQty.Visible = true;
                tbPurchaseUnitNew.Visible = true;

                // The price is locked too. In receipt mode it follows from Amount divided by the
                // quantity.
                ProductPriceOld.Properties.ReadOnly = true;

                // Amount becomes editable, so calcProductPrice can turn a typed total into the
                // unit price.
                Amount.Properties.ReadOnly = false;
            }
        }
        /// <summary>
        /// Add mode builds the product lookups: for a full_id, narrowed by the name and code read
        /// from it, otherwise over the listed products, and restricted to the source warehouse when
        /// one is chosen. Edit mode loads the stored line and locks product selection. Both then
        /// check the receipt and journal links.
        /// </summary>
        void ManageLine_Shown(object sender, EventArgs e)
        {
            // -1 is add mode: the lookups are built, and nothing is loaded from a stored line.
            if (i_ID == -1)
            {
                // Window title for adding a line.
                this.Text = StringDecoder.bx(529867106);

                // Shared by both delegates. The first fills loadedData and the two strings, and
                // the second reads the strings to build the lookup SQL.
                DataSet loadedData = new DataSet();

                string productName = string.Empty;
                string productCode = string.Empty;

                // ShowLoading is given the loading delegate, the delegate that applies the
                // results, and a caption id.
                FormPlugin.ShowLoading(delegate
                {
                    if (full_id != string.Empty)
                    {
                        // The parameter is added before the Fill that uses it. The document key
                        // goes in as NVarChar(200).
                        FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529911270), SqlDbType.NVarChar, 200)).Value = full_id;
                        FormPlugin.DBRes.Fill(loadedData, StringDecoder.bx(529849448));

                        // Only the first column of the first row is read. An empty value leaves
                        // both strings empty, which sends the second delegate down the unnarrowed
                        // branch.
                        if (loadedData.Tables[StringDecoder.bx(529849366)].Rows[0][0].ToString() != string.Empty)
                        {
                            // The first field is the name and the second the code. If fewer fields
                            // are present, the catch leaves the missing ones empty.
                            string[] parts = loadedData.Tables[StringDecoder.bx(529849366)].Rows[0][0].ToString().Split(new char[] { StringDecoder.bx(529911073)[0] });

                            try
                            {
                                productName = parts[0];
                                productCode = parts[1];
                            }
                            catch
                            {
                            }
                        }
                    }
                }, delegate
                {
                    // A name or a code is enough to narrow both lookups. An empty string in the
                    // other one is still passed through EscapeLikeValue into its filter.
                    if (productName != string.Empty || productCode != string.Empty)
                    {
                        if (parent_form.bteFromWH._choosed_id != -1)
                        {
                            // Typed text is passed through EscapeLikeValue before it goes into the
                            // filter text.
                            ProductCode._sSQL = StringDecoder.bx(529849245) + FormPlugin.EscapeLikeValue(productCode) + StringDecoder.bx(529908561);
                            ProductName._sSQL = StringDecoder.bx(529845754) + FormPlugin.EscapeLikeValue(productName) + StringDecoder.bx(529908561);
                        }
                        else
                        {
                            // Without a source warehouse, other SQL fragments are used around the
                            // same escaped values.
                            ProductCode._sSQL = StringDecoder.bx(529921051) + FormPlugin.EscapeLikeValue(productCode) + StringDecoder.bx(529908561);
                            ProductName._sSQL = StringDecoder.bx(529920078) + FormPlugin.EscapeLikeValue(productName) + StringDecoder.bx(529908561);
                        }
                    }
                    else
                    {
                        // With neither a name nor a code, the SQL is built from the distinct
                        // productID entries joined with the separator, plus the warehouse id when
                        // one is chosen.
                        if (parent_form.bteFromWH._choosed_id != -1)
                        {
                            // The warehouse id is an int and goes into the text with ToString, so
                            // it needs no escaping.
                            ProductCode._sSQL = StringDecoder.bx(529849245) + StringDecoder.bx(529911108) + semicolonSeparated(productID.Distinct<string>().ToList<string>(), StringDecoder.bx(529911073)) + StringDecoder.bx(529849057) + parent_form.bteFromWH._choosed_id.ToString() + StringDecoder.bx(529849044);
                            ProductName._sSQL = StringDecoder.bx(529855534) + StringDecoder.bx(529911108) + semicolonSeparated(productID.Distinct<string>().ToList<string>(), StringDecoder.bx(529911073)) + StringDecoder.bx(529849057) + parent_form.bteFromWH._choosed_id.ToString() + StringDecoder.bx(529849044);
                        }
                        else
                        {
                            ProductCode._sSQL = StringDecoder.bx(529914811) + StringDecoder.bx(529911108) + semicolonSeparated(productID.Distinct<string>().ToList<string>(), StringDecoder.bx(529911073)) + StringDecoder.bx(529849044);
                            ProductName._sSQL = StringDecoder.bx(529849298) + StringDecoder.bx(529911108) + semicolonSeparated(productID.Distinct<string>().ToList<string>(), StringDecoder.bx(529911073)) + StringDecoder.bx(529849044);
                        }

                        // initialize runs only on this branch. The narrowed branch above sets
                        // _sSQL and does not call initialize.
                        ProductCode.initialize(ProductCode._sSQL);
                        ProductName.initialize(ProductName._sSQL);
                    }
                }, StringDecoder.bx(529868449));
            }
            else
            {
                // Window title for editing a stored line.
                this.Text = StringDecoder.bx(529868520);

                // Loads the stored line by i_ID. The key is an int put into the command text.
                DBRes.Fill(ds, StringDecoder.bx(529868345) + i_ID.ToString(), StringDecoder.bx(529915621));
                // This single stored row supplies every field filled below.
                DataRow dr = ds.Tables[StringDecoder.bx(529915621)].Rows[0];

                // The saved barcode is shown as it was stored.
                ProductCodeBeforeRule.Text = dr[StringDecoder.bx(529902235)].ToString();

                // The code lookup gets SQL built from the chosen warehouse id and a value from the
                // stored row, so it lists the product of this line.
                ProductCode._moduleName = StringDecoder.bx(529867619);
                ProductCode._sSQL = StringDecoder.bx(529867863) + parent_form.bteFromWH._choosed_id.ToString() + StringDecoder.bx(529849057) + dr[StringDecoder.bx(529848950)].ToString();
                ProductCode._sViewValue = StringDecoder.bx(529867605);

                ProductName._moduleName = StringDecoder.bx(529867619);
                // ProductName shares ProductCode's loaded table instead of querying again, so both
                // always list the same rows.
                ProductName.SetWithoutLoad(ProductCode.ds.Tables[0], ProductCode._sSQL);
                ProductName._sViewValue = StringDecoder.bx(529866766);

                // In receipt mode the stored purchase units and receipt figures are restored.
                // Later quantity edits and the OK check use them.
                if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty)
                {
                    tbPurchaseUnitNew.EditValue = dr[StringDecoder.bx(529920111)];

                    total_qty = Convert.ToInt32(dr[StringDecoder.bx(529848937)]);
                    receiptDiscount = Convert.ToDecimal(dr[StringDecoder.bx(529848919)]);
                    receiptPrice = Convert.ToDecimal(dr[StringDecoder.bx(529848902)]);
                }

                // Quantity and prices start at 0 and stay 0 when their stored columns are null.
                decimal qty = 0.0M;
                decimal price = 0.0M;
                decimal netPrice = 0.0M;

                // Under the is_no_hasah_strict setting, when the column checked here is null, the
                // quantity comes from the alternative column. Otherwise it comes from the usual
                // one. Either stays 0 when null.
                if (FormPlugin.DefaultSettings.is_no_hasah_strict && FormPlugin.NULL.Contains(dr[StringDecoder.bx(529849272)]))
                {
                    if (!FormPlugin.NULL.Contains(dr[StringDecoder.bx(529849258)]))
                    {
                        qty = Convert.ToDecimal(dr[StringDecoder.bx(529849258)]);
                    }
                }
                else
                {
                    if (!FormPlugin.NULL.Contains(dr[StringDecoder.bx(529909843)]))
                    {
                        qty = Convert.ToDecimal(dr[StringDecoder.bx(529909843)]);
                    }
                }

                // Stored price; null keeps 0.
                if (!FormPlugin.NULL.Contains(dr[StringDecoder.bx(529907177)]))
                {
                    price = Convert.ToDecimal(dr[StringDecoder.bx(529907177)]);
                }

                // Stored net price; null keeps 0. The discount is rebuilt from it below.
                if (!FormPlugin.NULL.Contains(dr[StringDecoder.bx(529907157)]))
                {
                    netPrice = Convert.ToDecimal(dr[StringDecoder.bx(529907157)]);
                }

                // Remark, series, series quantity and warranty date are copied as stored, nulls
                // included.
                Remark.Text = dr[StringDecoder.bx(529895138)].ToString();
                SeriesNo.EditValue = dr[StringDecoder.bx(529902123)];
                WHSeriesQty.EditValue = dr[StringDecoder.bx(529902111)];
                WarrantyToDate.EditValue = dr[StringDecoder.bx(529915050)];

                // The product row is found in the shared lookup table by the stored key, escaped
                // for '=', and its id column selects it in ProductName. The same Select runs
                // twice, first to test and then to read.
                if (ProductName.ds.Tables[0].Select(StringDecoder.bx(529849245) + FormPlugin.EscapeEqualOperator(dr[StringDecoder.bx(529909878)].ToString()) + StringDecoder.bx(529908561)).Length > 0)
                {
                    ProductName._choosed_id = Convert.ToInt32(ProductName.ds.Tables[0].Select(StringDecoder.bx(529849245) + FormPlugin.EscapeEqualOperator(dr[StringDecoder.bx(529909878)].ToString()) + StringDecoder.bx(529908561))[0][StringDecoder.bx(529915154)]);
                }

                // Unit text of the stored line.
                ProductUnit.Text = dr[StringDecoder.bx(529849231)].ToString();
                // Stored figures are per pack. Quantity is multiplied and prices divided by the
                // pack size to show them per piece. For example, 2 packs of 12 at 240 show as 24
                // pieces at 20.
                QtyToSave.EditValue = qty * showPackSize();
                ProductPriceOld.EditValue = price / showPackSize();
                tbProductPrice.EditValue = netPrice / showPackSize();
                // The discount is not stored directly. It is rebuilt as the price minus the
                // stored net price, and its total follows from the quantity.
                Discount.Value = ProductPriceOld.Value - tbProductPrice.Value;
                DiscountAmount.Value = Discount.Value * QtyToSave.Value;

                if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty)
                {
                    // Receipt mode also restores the gross amount. calcQtyChange divides it back
                    // into the unit price when the quantity changes.
                    Amount.Value = QtyToSave.Value * ProductPriceOld.Value;
                }

                // Warehouses without the series flag (null or false) take the product-level stock.
                // Flagged warehouses take the stock of the line's own series and series quantity.
                // Either is scaled by pack size.
                if (FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))) || !Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))))
                {
                    // Stock query parameters: the product key from ProductName, the document date
                    // and the source warehouse id.
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529907761), SqlDbType.NVarChar, 200)).Value = ProductName._GetColumnValue(StringDecoder.bx(529909878));
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529914607), SqlDbType.DateTime)).Value = parent_form.deDate.EditValue;
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529912888), SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;

                    // Runs the stock procedure into the getDetailsSp table. Its first row carries
                    // the stock column and, outside series mode, the rule columns that
                    // calcQtyChange reads later.
                    FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529849299), getDetailsSp, CommandType.StoredProcedure);

                    // A null stock value leaves InvQty as it was.
                    if (!FormPlugin.NULL.Contains(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529911077)]))
                    {
                        InvQty.Value = Convert.ToDecimal(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529911077)]) * showPackSize();
                    }
                }
                else
                {
                    // The series branch sends the date under a different parameter id, with the
                    // same product and warehouse.
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529907761), SqlDbType.NVarChar, 200)).Value = ProductName._GetColumnValue(StringDecoder.bx(529909878));
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529896153), SqlDbType.DateTime)).Value = parent_form.deDate.EditValue;
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529912888), SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;

                    // The series procedure returns one row per lot. The matching lot is picked out
                    // below.
                    FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529849136), getDetailsSp, CommandType.StoredProcedure);
                    // The filter joins the escaped series number and the series quantity. The
                    // quantity is written with InvariantCulture so its decimal separator is always
                    // a dot, e.g. 2.5 even under a comma culture.
                    DataRow[] drs = ds.Tables[getDetailsSp].Select(StringDecoder.bx(529849111) + FormPlugin.EscapeEqualOperator(SeriesNo.Text) + StringDecoder.bx(529849103) + WHSeriesQty.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    // No matching series row leaves InvQty at its previous value.
                    if (drs.Length > 0)
                    {
                        if (!FormPlugin.NULL.Contains(drs[0][StringDecoder.bx(529911077)]))
                        {
                            InvQty.Value = Convert.ToDecimal(drs[0][StringDecoder.bx(529911077)]) * showPackSize();
                        }
                    }
                }

                if (full_id != string.Empty)
                {
                    // When editing a line of a document that has a full_id, this line's own saved
                    // quantity is added back. The stock figure already has it deducted, and
                    // without this re-saving the same amount would fail the stock check.
                    InvQty.Value = InvQty.Value + QtyToSave.Value;
                }

                // An existing line cannot change product: both lookups and the barcode box become
                // read-only.
                ProductCode.Properties.ReadOnly = true;
                ProductName.Properties.ReadOnly = true;
                ProductCodeBeforeRule.Properties.ReadOnly = true;

                // btnSearch_Click checks Enabled, so a search started in code also does nothing
                // here.
                btnSearch.Enabled = false;
            }

            // OK follows the form's isEditable, and btnOK_Click checks it again.
            btnOK.Enabled = this.isEditable;

            // Set only after the fields are filled, so calcQtyChange applies its rule logic to
            // user edits and not to the initial values.
            isLoading = false;

            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty)
            {
                // The percent is locked in receipt mode because the discount comes from the
                // receipt row.
                DiscountPercent.Properties.ReadOnly = true;

                // A new receipt line must map to a receipt row. A single row is taken as is,
                // several open a chooser, and cancel leaves without loading prices. No rows shows
                // an error.
                if (i_ID == -1 && parent_form.tbNdReceiptNumber.Text.Trim() != string.Empty)
                {
                    // Receipt rows for this document are loaded by full_id as NVarChar(50).
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529911184), SqlDbType.NVarChar, 50)).Value = full_id;
                    FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529849192), StringDecoder.bx(529915621));

                    if (ds.Tables[StringDecoder.bx(529915621)].Rows.Count > 0)
                    {
                        if (ds.Tables[StringDecoder.bx(529915621)].Rows.Count == 1)
                        {
                            // With one row, its id column becomes nd_line_id and no chooser is
                            // shown.
                            nd_line_id = Convert.ToInt32(ds.Tables[StringDecoder.bx(529915621)].Rows[0][StringDecoder.bx(529915154)]);
                        }
                        else
                        {
                            // The chooser gets the connection and document key and hands back
                            // nd_line_id on OK.
                            FNDChooseLine fNDChooseLine = new FNDChooseLine();
                            fNDChooseLine.Conn = Conn;
                            fNDChooseLine.full_id = full_id;

                            if (fNDChooseLine.ShowDialog() == DialogResult.OK)
                            {
                                nd_line_id = fNDChooseLine.nd_line_id;
                                fNDChooseLine.Dispose();
                            }
                            else
                            {
                                fNDChooseLine.Dispose();
                                // This return also skips the journal check below.
                                return;
                            }
                        }
                    }
                    else
                    {
                        // The error text includes the product name, and returning skips both the
                        // receipt-row load and the journal check.
                        SetOrShowErrMsg(StringDecoder.bx(529848327) + ProductName.Text.Trim() + StringDecoder.bx(529848802));
                        return;
                    }

                    // Receipt-row details are loaded only once a row is chosen; -1 skips them.
                    if (nd_line_id > -1)
                    {
                        DBRes.AddParam(new SqlParameter(StringDecoder.bx(529887891), SqlDbType.Int)).Value = nd_line_id;
                        DBRes.Fill(ds, StringDecoder.bx(529850095), StringDecoder.bx(529915621));

                        if (ds.Tables[StringDecoder.bx(529915621)].Rows.Count > 0)
                        {
                            DataRow dr11 = ds.Tables[StringDecoder.bx(529915621)].Rows[0];

                            // total_qty caps the purchase units on OK. receiptDiscount and
                            // receiptPrice feed calcReceiptQtyChange.
                            this.total_qty = Convert.ToInt32(dr11[StringDecoder.bx(529850289)]);
                            this.receiptDiscount = Convert.ToDecimal(dr11[StringDecoder.bx(529920482)]);
                            this.receiptPrice = Convert.ToDecimal(dr11[StringDecoder.bx(529920445)]);

                            // Totals are derived from the receipt row: price = receiptPrice × units
                            // and discount = receiptDiscount × units. For example, 3 units at
                            // receiptPrice 50 give 150.
                            tbPurchaseUnitNew.EditValue = total_qty;
                            ProductPriceOld.EditValue = receiptPrice * total_qty;
                            Discount.EditValue = receiptDiscount * total_qty;
                            DiscountAmount.EditValue = receiptDiscount * total_qty;
                        }
                    }
                }
            }
            else
            {
                // Outside receipt mode the percent can be typed and goes through
                // calcDiscountPercentChange.
                DiscountPercent.Properties.ReadOnly = false;
            }

            // Journal link: a single row is taken directly and several open a chooser. Cancelling
            // the chooser keeps joritem_id empty but does not stop the dialog. No rows shows an
            // error.
            if (!(FormPlugin.NULL.Contains(parent_form.tbJorNumber.EditValue)) && parent_form.tbJorNumber.EditValue.ToString() != string.Empty && i_ID == -1)
            {
                // Journal rows are loaded by the document key, under the same table name the
                // receipt rows used.
                FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529911184), SqlDbType.NVarChar, 50)).Value = full_id;
                FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529850298), StringDecoder.bx(529915621));

                if (ds.Tables[StringDecoder.bx(529915621)].Rows.Count > 0)
                {
                    if (ds.Tables[StringDecoder.bx(529915621)].Rows.Count == 1)
                    {
                        // With a single row, its key column is kept as text.
                        joritem_id = ds.Tables[StringDecoder.bx(529915621)].Rows[0][StringDecoder.bx(529923629)].ToString();
                    }
                    else
                    {
                        // The chooser gets the connection and document key and returns joritem_id
                        // on OK.
                        FEJorChooseLine fEJorChooseLine = new FEJorChooseLine();
                        fEJorChooseLine.Conn = Conn;
                        fEJorChooseLine.full_id = full_id;

                        if (fEJorChooseLine.ShowDialog() == DialogResult.OK)
                        {
                            joritem_id = fEJorChooseLine.joritem_id;
                            fEJorChooseLine.Dispose();
                        }
                        else
                        {
                            // Cancel just disposes. Nothing below depends on the journal key, so
                            // the dialog carries on.
                            fEJorChooseLine.Dispose();
                        }
                    }
                }
                else
                {
                    // Like the receipt case, the error names the product and returns.
                    SetOrShowErrMsg(StringDecoder.bx(529850191) + ProductName.Text.Trim() + StringDecoder.bx(529848802));
                    return;
                }
            }
        }

        /// <summary>
        /// OK handler and Enter target. It collects every validation message first and shows them
        /// together, so one save attempt lists all problems. Nothing is written unless the list is
        /// empty.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            // A read-only form ignores OK and the Enter shortcuts that call this method.
            if (!this.isEditable)
            {
                return;
            }

            string err_msg = string.Empty;

            // -1 means no product is chosen in ProductName, the lookup every later step reads.
            if (ProductName._choosed_id == -1)
            {
                err_msg = err_msg + StringDecoder.bx(529849465);
            }

            // Each failed check appends its message, and the separators come from the message
            // strings themselves.
            if (QtyToSave.Text.Trim() == string.Empty)
            {
                err_msg = err_msg + StringDecoder.bx(529849762);
            }

            // Only quantities that parse as numbers are checked for being zero or negative. An
            // empty quantity is already reported above.
            if (FormPlugin.MiniFunc.isFloat(QtyToSave.Text.Trim()) && Convert.ToDouble(QtyToSave.Text.Trim()) <= 0)
            {
                err_msg = err_msg + StringDecoder.bx(529849831);
            }

            // An empty price box counts as missing. A price of 0 is accepted.
            if (ProductPriceOld.Text.Trim() == string.Empty)
            {
                err_msg = err_msg + StringDecoder.bx(529849616);
            }

            // The stock check runs only when the warehouse's flag column is true, and it compares
            // values rounded to 2 decimals. Small rounding differences from the pack-size
            // divisions therefore do not block a save.
            if (Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849689))) && Math.Round(InvQty.Value,2) < Math.Round(QtyToSave.Value,2))
            {
                // Reported when rounded stock is below the rounded quantity, e.g. stock 4.996 and
                // quantity 5.004 round to 5.00 and 5.00 and pass.
                err_msg = err_msg + StringDecoder.bx(529849668);
            }

            // In receipt mode the purchase units may not exceed total_qty from the receipt line.
            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty && tbPurchaseUnitNew.Value > Convert.ToDecimal(total_qty))
            {
                err_msg = err_msg + StringDecoder.bx(529846917) + total_qty.ToString() + StringDecoder.bx(529895362);
            }

            // A discount larger than the price makes the net price negative, e.g. 20 − 25 = −5,
            // and is refused.
            if (tbProductPrice.Value < 0.0M)
            {
                err_msg = err_msg + StringDecoder.bx(529846804);
            }

            if (err_msg != string.Empty)
            {
                // One message shows everything that failed, and the method stops before any
                // database work.
                FormPlugin.SetOrShowErrMsg(err_msg);
                return;
            }

            // i_ID == -1 inserts a new line; any other value updates that line.
            if (i_ID == -1)
            {
                // The transaction is started on Conn. The insert command and the parent's
                // Save_Tulult both run inside it.
                SqlTransaction Trans = Conn.BeginTransaction();

                // The insert returns the new line key as a scalar. The command text is a
                // StringDecoder id.
                SqlCommand command = new SqlCommand(StringDecoder.bx(529846877), Conn);
                command.Transaction = Trans;

                // A line tied to a full_id sends no date, and a free line sends systemdate
                // instead. Exactly one of the two is non-null.
                if (full_id != string.Empty)
                {
                    command.Parameters.Add(StringDecoder.bx(529911184), SqlDbType.NVarChar, 200).Value = full_id;
                    command.Parameters.Add(StringDecoder.bx(529917603), SqlDbType.DateTime).Value = DBNull.Value;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529911184), SqlDbType.NVarChar, 200).Value = DBNull.Value;
                    command.Parameters.Add(StringDecoder.bx(529917603), SqlDbType.DateTime).Value = systemdate;
                }

                // The barcode saved with the line is the scanned text when the product came from
                // the barcode box. Otherwise it is the first barcode of the product, or null if it
                // has none.
                if (the_active_control == ProductCodeBeforeRule)
                {
                    command.Parameters.Add(StringDecoder.bx(529898247), SqlDbType.NVarChar, 200).Value = ProductCodeBeforeRule.Text.Trim();
                }
                else
                {
                    // Finds the product in the barcode table by its int id, so the filter needs no
                    // escaping, and sends the first row's barcode.
                    DataRow[] drs = ds.Tables[getWithQtySp].Select(StringDecoder.bx(529921316) + ProductName._choosed_id.ToString());

                    if (drs.Length>0)
                    {
                        command.Parameters.Add(StringDecoder.bx(529898247), SqlDbType.NVarChar, 200).Value = drs[0][StringDecoder.bx(529902235)];
                    }
                    else
                    {
                        command.Parameters.Add(StringDecoder.bx(529898247), SqlDbType.NVarChar, 200).Value = DBNull.Value;
                    }
                }

                // Product key of the chosen row, sent as text.
                command.Parameters.Add(StringDecoder.bx(529907761), SqlDbType.NVarChar, 200).Value = ProductName._GetColumnValue(StringDecoder.bx(529909878)).ToString();
                // Quantity and pack size are sent separately, so the stored line can be converted
                // between pieces and packs.
                command.Parameters.Add(StringDecoder.bx(529907744), SqlDbType.Decimal).Value = QtyToSave.Value;
                command.Parameters.Add(StringDecoder.bx(529888940), SqlDbType.Decimal).Value = showPackSize();
                // Per-piece price as shown in ProductPriceOld.
                command.Parameters.Add(StringDecoder.bx(529902295), SqlDbType.Decimal).Value = ProductPriceOld.Value;

                // A null net price is sent as DBNull, not as 0.
                if (!(FormPlugin.NULL.Contains(tbProductPrice.EditValue)))
                {
                    command.Parameters.Add(StringDecoder.bx(529902274), SqlDbType.Decimal).Value = tbProductPrice.Value;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529902274), SqlDbType.Decimal).Value = DBNull.Value;
                }

                // Remark is trimmed. UserID comes from the base form.
                command.Parameters.Add(StringDecoder.bx(529891723), SqlDbType.NVarChar, 200).Value = Remark.Text.Trim();
                command.Parameters.Add(StringDecoder.bx(529913774), SqlDbType.Int).Value = UserID;

                // An empty series is sent as DBNull.
                if (SeriesNo.Text.Trim().Length > 0)
                {
                    command.Parameters.Add(StringDecoder.bx(529896162), SqlDbType.NVarChar, 100).Value = SeriesNo.Text.Trim();
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529896162), SqlDbType.NVarChar, 100).Value = DBNull.Value;
                }

                // A null or blank series quantity is sent as DBNull.
                if (!(FormPlugin.NULL.Contains(WHSeriesQty.EditValue)) && WHSeriesQty.EditValue.ToString().Trim().Length > 0)
                {
                    command.Parameters.Add(StringDecoder.bx(529902193), SqlDbType.Decimal).Value = WHSeriesQty.EditValue;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529902193), SqlDbType.Decimal).Value = DBNull.Value;
                }

                // A null or blank warranty date is sent as DBNull.
                if (!(FormPlugin.NULL.Contains(WarrantyToDate.EditValue)) && WarrantyToDate.EditValue.ToString().Trim().Length > 0)
                {
                    command.Parameters.Add(StringDecoder.bx(529896153), SqlDbType.DateTime).Value = WarrantyToDate.EditValue;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529896153), SqlDbType.DateTime).Value = DBNull.Value;
                }

                // nd_line_id goes in even when it is -1, and joritem_id even when it is empty.
                command.Parameters.Add(StringDecoder.bx(529887891), SqlDbType.Int).Value = nd_line_id;
                command.Parameters.Add(StringDecoder.bx(529847905), SqlDbType.NVarChar, 100).Value = joritem_id;
                // The strict setting is passed so the server can apply the same quantity-column
                // rule that edit mode applies on load.
                command.Parameters.Add(StringDecoder.bx(529902575), SqlDbType.Bit).Value = FormPlugin.DefaultSettings.is_no_hasah_strict;
                // Workstation text built from fixed pieces around the computer name and
                // local_macAddress.
                command.Parameters.Add(StringDecoder.bx(529911169), SqlDbType.NVarChar, 500).Value = StringDecoder.bx(529911286) + SystemInformation.ComputerName + StringDecoder.bx(529911276) + local_macAddress + StringDecoder.bx(529911237);

                // A failed insert rolls back. A failure of the rollback itself is swallowed so
                // that the server message still reaches the user.
                try
                {
                    // The returned value becomes i_ID. Save_Tulult and the grid refocus below use
                    // it.
                    i_ID = Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException sEx)
                {
                    try { Trans.Rollback(); }
                    catch { }

                    FormPlugin.SetOrShowErrMsg(StringDecoder.bx(529847890) + sEx.Message);
                    return;
                }

                // The command is disposed only on success. The failure path returns without it.
                command.Dispose();

                // The parent document is saved in the same transaction, so the line and the
                // document commit together. A false result has rolled the insert back, so i_ID
                // goes back to -1 and the method returns before Commit.
                if (parent_form != null && full_id != string.Empty)
                {
                    // Save_Tulult runs only with a parent document, and it gets the open
                    // transaction.
                    if (!parent_form.Save_Tulult(Trans))
                    {
                        i_ID = -1;
                        return;
                    }
                }

                // Commit makes the line and the parent save permanent together.
                Trans.Commit();

                // i_ID goes back to -1 so the dialog stays in add mode for the next line. new_id
                // keeps the saved key to focus the new grid row.
                int new_id = i_ID;
                i_ID = -1;

                // The just-saved quantity comes off the shown stock, and the fields are reset for
                // the next entry without reloading.
                InvQty.Value = InvQty.Value - QtyToSave.Value;
                // The next line starts at one pack with no discount.
                QtyToSave.Value = showPackSize();
                Discount.Value = 0.0M;

                // Focus returns to the control used to pick the product, so scanning can go on.
                // For the barcode box, its text is selected so that the next scan replaces it.
                if (the_active_control.Name == ProductCodeBeforeRule.Name)
                {
                    // Select then SelectAll leaves the scanned text highlighted.
                    ProductCodeBeforeRule.Select();
                    ProductCodeBeforeRule.SelectAll();
                }
                else
                {
                    the_active_control.Select();
                }

                // IsDBChanged on both forms tells their callers that data changed.
                IsDBChanged = true;

                if (parent_form != null)
                {
                    parent_form.IsDBChanged = true;

                    // The parent grid is reloaded before the new row is focused by its key,
                    // because the row only exists after the reload.
                    parent_form.LoadTable();
                    this.SetFocusNewRow_OnGrid(parent_form.gvGrid, parent_form.dataSet.Tables[parent_form.tMainTable], new_id, StringDecoder.bx(529915154));
                }

                // A line from a receipt closes the dialog after one insert. Free lines keep the
                // dialog open for more entries.
                if (parent_form != null && parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty)
                {
                    // Setting DialogResult closes the modal dialog.
                    this.DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // Update path: same transaction pattern, and the line key is put into the command
                // text as an int.
                SqlTransaction Trans = Conn.BeginTransaction();

                // The update sends no product, barcode, receipt-row or journal parameters, only
                // the fields listed below.
                SqlCommand command = new SqlCommand(StringDecoder.bx(529848203) + i_ID.ToString() + StringDecoder.bx(529847315), Conn);
                command.Transaction = Trans;

                if (full_id != string.Empty)
                {
                    // The document key, or DBNull for a line without one.
                    command.Parameters.Add(StringDecoder.bx(529911184), SqlDbType.NVarChar, 200).Value = full_id;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529911184), SqlDbType.NVarChar, 200).Value = DBNull.Value;
                }

                // The quantity is passed as its trimmed text, not as a decimal, and the conversion
                // is left to SqlClient.
                command.Parameters.Add(StringDecoder.bx(529907744), SqlDbType.Decimal).Value = QtyToSave.Text.Trim();
                // Pack size and price go in as in the insert.
                command.Parameters.Add(StringDecoder.bx(529888940), SqlDbType.Decimal).Value = showPackSize();
                command.Parameters.Add(StringDecoder.bx(529902295), SqlDbType.Decimal).Value = ProductPriceOld.Value;

                // A null net price is sent as DBNull.
                if (!(FormPlugin.NULL.Contains(tbProductPrice.EditValue)))
                {
                    command.Parameters.Add(StringDecoder.bx(529902274), SqlDbType.Decimal).Value = tbProductPrice.Value;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529902274), SqlDbType.Decimal).Value = DBNull.Value;
                }

                command.Parameters.Add(StringDecoder.bx(529891723), SqlDbType.NVarChar, 200).Value = Remark.Text.Trim();

                // Series, series quantity and warranty date use the same empty-to-DBNull rules as
                // the insert.
                if (SeriesNo.Text.Trim().Length > 0)
                {
                    command.Parameters.Add(StringDecoder.bx(529896162), SqlDbType.NVarChar, 100).Value = SeriesNo.Text.Trim();
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529896162), SqlDbType.NVarChar, 100).Value = DBNull.Value;
                }

                if (!(FormPlugin.NULL.Contains(WHSeriesQty.EditValue)) && WHSeriesQty.EditValue.ToString().Trim().Length > 0)
                {
                    command.Parameters.Add(StringDecoder.bx(529902193), SqlDbType.Decimal).Value = WHSeriesQty.EditValue;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529902193), SqlDbType.Decimal).Value = DBNull.Value;
                }

                if (!(FormPlugin.NULL.Contains(WarrantyToDate.EditValue)) && WarrantyToDate.EditValue.ToString().Trim().Length > 0)
                {
                    command.Parameters.Add(StringDecoder.bx(529896153), SqlDbType.DateTime).Value = WarrantyToDate.EditValue;
                }
                else
                {
                    command.Parameters.Add(StringDecoder.bx(529896153), SqlDbType.DateTime).Value = DBNull.Value;
                }

                // User, strict setting and workstation text match the insert.
                command.Parameters.Add(StringDecoder.bx(529913774), SqlDbType.Int).Value = UserID;
                command.Parameters.Add(StringDecoder.bx(529902575), SqlDbType.Bit).Value = FormPlugin.DefaultSettings.is_no_hasah_strict;
                command.Parameters.Add(StringDecoder.bx(529911169), SqlDbType.NVarChar, 500).Value = StringDecoder.bx(529911286) + SystemInformation.ComputerName + StringDecoder.bx(529911276) + local_macAddress + StringDecoder.bx(529911237);

                try
                {
                    // No key is returned: the line keeps its i_ID.
                    command.ExecuteNonQuery();
                }
                catch (SqlException sEx)
                {
                    try { Trans.Rollback(); }
                    catch { }

                    // Unlike the insert, this message uses its own prefix id.
                    FormPlugin.SetOrShowErrMsg(StringDecoder.bx(529847707) + sEx.Message);
                    return;
                }

                command.Dispose();

                // As with insert, the parent document save shares the transaction, and the dialog
                // closes with OK only after Commit.
                if (parent_form != null && full_id != string.Empty)
                {
                    if (!parent_form.Save_Tulult(Trans))
                    {
                        // Returning without Commit leaves IsDBChanged unset and the dialog open.
                        return;
                    }
                }

                Trans.Commit();

                IsDBChanged = true;

                // A successful update closes the dialog, while a successful free insert keeps it
                // open.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Refills the getWithQtySp table for the source warehouse. Barcode lookups and the saved
        /// barcode read from this table.
        /// </summary>
        void fillLookUp()
        {
            // The only parameter is the source warehouse id, so the table follows the warehouse
            // chosen on the parent form.
            FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529912888), SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;
            // Fills the getWithQtySp table that btnSearch_Click and the insert's barcode lookup
            // read.
            FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529847746), getWithQtySp);
        }

        /// <summary>
        /// Looks up a code or a name in the warehouse's product list. Returns true when it is
        /// absent, or present but with its flag column false, and shows a message for the value
        /// that was given. An empty result with only a name given returns false without a message.
        /// </summary>
        Boolean isProductBlocked(string p_code, string p_name)
        {
            // Stays false unless a check below blocks the value.
            Boolean rtrn = false;

            // The warehouse is always sent. Code and name go in as values or DBNull.
            FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529912888), SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;

            if (p_code != string.Empty)
            {
                // An empty code is sent as DBNull, so the query matches only the value that was
                // given.
                FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529907761), SqlDbType.NVarChar, 200)).Value = p_code;
            }
            else
            {
                FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529907761), SqlDbType.NVarChar, 200)).Value = DBNull.Value;
            }

            if (p_name != string.Empty)
            {
                FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529844748), SqlDbType.NVarChar, 200)).Value = p_name;
            }
            else
            {
                FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529844748), SqlDbType.NVarChar, 200)).Value = DBNull.Value;
            }

            // Loads into the same table name used for the stored line and the receipt and journal
            // rows.
            FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529844856), StringDecoder.bx(529915621));

            if (ds.Tables[StringDecoder.bx(529915621)].Rows.Count > 0)
            {
                // The rows are filtered with the fixed condition in this Select. An empty
                // selection counts as not found.
                DataRow[] drs = ds.Tables[StringDecoder.bx(529915621)].Select(StringDecoder.bx(529844386));

                // Rows exist but none passes the fixed Select, so the value is reported as missing
                // for this warehouse.
                if (drs.Length == 0)
                {
                    rtrn = true;

                    if (p_code != string.Empty)
                    {
                        FormPlugin.SetOrShowErrMsg(StringDecoder.bx(529844380) + p_code + StringDecoder.bx(529844356));
                    }

                    if (p_name != string.Empty)
                    {
                        FormPlugin.SetOrShowErrMsg(StringDecoder.bx(529844380) + p_name + StringDecoder.bx(529844343));
                    }
                }
                else
                {
                    // The first passing row's flag column decides. False blocks the value and
                    // shows a different message.
                    if (!Convert.ToBoolean(drs[0][StringDecoder.bx(529844728)]))
                    {
                        rtrn = true;

                        if (p_code != string.Empty)
                        {
                            FormPlugin.SetOrShowErrMsg(StringDecoder.bx(529844380) + p_code + StringDecoder.bx(529844712));
                        }

                        if (p_name != string.Empty)
                        {
                            FormPlugin.SetOrShowErrMsg(StringDecoder.bx(529844380) + p_name + StringDecoder.bx(529844571));
                        }
                    }
                }
            }
            else
            {
                // No rows at all: rtrn stays false, a code gets a message and a name gets none.
                if (p_code != string.Empty)
                {
                    FormPlugin.SetOrShowErrMsg(StringDecoder.bx(529844380) + p_code + StringDecoder.bx(529845980));
                }
            }

            return rtrn;
        }

        /// <summary>
        /// syncingLookups blocks the echo when setting ProductName._choosed_id raises ProductName's own
        /// change event, which would copy the id straight back. The field values are refreshed only
        /// in add mode.
        /// </summary>
        void ProductCode_PopupClick(object[] p)
        {
            // Returns while the other lookup is copying its id here, which stops the echo.
            if (!syncingLookups)
            {
                return;
            }

            syncingLookups = false;

            // Only the id is copied. Text and fields follow from the lookup and from
            // ProductCodeOrNameChange.
            ProductName._choosed_id = ProductCode._choosed_id;

            syncingLookups = true;

            // Edit mode skips the refill so the stored quantity, price and discount stay.
            if (i_ID == -1)
            {
                ProductCodeOrNameChange();
            }
        }
        /// <summary>
        /// Mirror of ProductCode_PopupClick; the same syncingLookups flag guards both directions.
        /// </summary>
        void ProductName_PopupClick(object[] p)
        {
            // Same guard as the code side: a copy already running ends here.
            if (!syncingLookups)
            {
                return;
            }

            syncingLookups = false;

            // Copies the name lookup's id into the code lookup, with the guard cleared.
            ProductCode._choosed_id = ProductName._choosed_id;

            syncingLookups = true;

            // Refills the fields in add mode only, as the code side does.
            if (i_ID == -1)
            {
                ProductCodeOrNameChange();
            }
        }
        /// <summary>
        /// Stores the last key code for ProductCodeBeforeRule_KeyPress, which runs after KeyDown.
        /// In add mode, Enter runs the barcode search, as btnSearch does.
        /// </summary>
        void ProductCodeBeforeRule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return is remembered too, so KeyPress sees it and leaves the character alone.
                keydata = Keys.Return;

                if (i_ID == -1)
                {
                    // The search reads neither argument, so null is passed for both.
                    btnSearch_Click(null, null);
                    return;
                }
            }
            else
            {
                // Any other key is kept for KeyPress, which remaps only D0 to D9.
                keydata = e.KeyCode;
            }
        }
        /// <summary>
        /// Records that the product is now being picked by code.
        /// </summary>
        void ProductCode_Enter(object sender, EventArgs e)
        {
            the_active_control = ProductCode;
        }
        /// <summary>
        /// Records that the product is now being picked by name.
        /// </summary>
        void ProductName_Enter(object sender, EventArgs e)
        {
            the_active_control = ProductName;
        }
        /// <summary>
        /// Looks the barcode up in the getWithQtySp table filled by fillLookUp. btnSearch is
        /// disabled in edit mode, so this does nothing there and the product of an existing line
        /// cannot change.
        /// </summary>
        void btnSearch_Click(object sender, EventArgs e)
        {
            // An empty or blank barcode is ignored with no message.
            if (ProductCodeBeforeRule.Text.Trim().Length == 0)
            {
                return;
            }

            if (!btnSearch.Enabled)
            {
                return;
            }

            // Marks the barcode box as the source, so an insert saves the scanned text and focus
            // returns here.
            the_active_control = ProductCodeBeforeRule;

            // The series, warranty and series quantity of the previous product are cleared before
            // a new match.
            SeriesNo.EditValue = DBNull.Value;
            WarrantyToDate.EditValue = DBNull.Value;
            WHSeriesQty.Value = 0.0M;

            // A match selects the product through ProductName._choosed_id only. A match whose flag
            // column is false is refused and the barcode text is selected again for retyping.
            DataRow[] products = ds.Tables[getWithQtySp].Select(StringDecoder.bx(529845875) + FormPlugin.EscapeEqualOperator(ProductCodeBeforeRule.EditValue.ToString().Trim()) + StringDecoder.bx(529908561));
            
            if (products.Length > 0)
            {
                // The flag column of the first match decides. False shows the barcode with a
                // message and stops.
                if (!Convert.ToBoolean(products[0][StringDecoder.bx(529844728)]))
                {
                    ProductCodeBeforeRule.Select();
                    ProductCodeBeforeRule.SelectAll();

                    FormPlugin.SetOrShowErrMsg(ProductCodeBeforeRule.Text.Trim() + StringDecoder.bx(529845860));
                    return;
                }
                else
                {
                    // Only ProductName is set here. ProductCode and the fields follow through
                    // ProductName's change handling.
                    ProductName._choosed_id = Convert.ToInt32(products[0][StringDecoder.bx(529915154)]);

                    // The series picker opens when either of the warehouse's two flag columns is
                    // true. Null counts as false.
                    if ((!FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))) && Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343)))) || (!FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849346))) && Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849346)))))
                    {
                        getSeriesNo();
                    }

                    // On a match, focus moves to the quantity with its text selected.
                    QtyToSave.Select();
                    QtyToSave.SelectAll();

                    return;
                }
            }

            // When nothing matches, the product is cleared but the trimmed barcode text is kept,
            // so the add-barcode or create-product dialog can reuse it.
            string barcode = ProductCodeBeforeRule.EditValue.ToString().Trim();

            ProductName._choosed_id = -1;

            ProductCodeBeforeRule.EditValue = barcode;

            // Asks whether to add the barcode to an existing product or to create a new product.
            ProductChoiceForm fChooseAddOrNot = new ProductChoiceForm();

            if (fChooseAddOrNot.ShowDialog() != DialogResult.OK)
            {
                fChooseAddOrNot.Dispose();
                return;
            }

            // The answer is read before Dispose.
            int ret = fChooseAddOrNot.answer_is;
            fChooseAddOrNot.Dispose();

            // Answer 1 opens FAddBarcode for an existing product and answer 2 opens
            // FCreateProduct. Any other answer does nothing.
            if (ret == 1)
            {
                // Loads a one-row check table. A non-null, non-zero value in its column, together
                // with is_only_import_price_from_0, refuses adding a barcode.
                FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529846239), StringDecoder.bx(529846054));

                if (ds.Tables[StringDecoder.bx(529846054)].Rows.Count > 0)
                {
                    if (!FormPlugin.NULL.Contains(ds.Tables[StringDecoder.bx(529846054)].Rows[0][StringDecoder.bx(529846039)]))
                    {
                        if (Convert.ToInt32(ds.Tables[StringDecoder.bx(529846054)].Rows[0][StringDecoder.bx(529846039)]) != 0)
                        {
                            // When the count read here is non-zero and is_only_import_price_from_0
                            // is set, adding a barcode is refused before the dialog opens.
                            if (FormPlugin.DefaultSettings.is_only_import_price_from_0)
                            {
                                SetOrShowErrMsg(StringDecoder.bx(529846022));
                                return;
                            }
                        }
                    }
                }

                // The add-barcode dialog gets the connection and the kept barcode text.
                FAddBarcode fAddBarcode = new FAddBarcode();
                fAddBarcode.Conn = Conn;
                fAddBarcode.tbBarcode.Text = barcode;

                // The add-barcode lookups get a copy of the product table, so their binding does
                // not disturb the rows behind ProductCode and ProductName.
                DataTable dt1 = new DataTable();
                dt1 = ProductCode.ds.Tables[0].Copy();

                fAddBarcode.lueProductCode.Properties.DataSource = dt1;
                fAddBarcode.lueProductName.Properties.DataSource = dt1;

                if (fAddBarcode.ShowDialog() == DialogResult.OK)
                {
                    // After a successful add, the barcode table is refilled and this method calls
                    // itself, so the new barcode is matched through the normal path. The recursion
                    // ends because the barcode now exists.
                    fillLookUp();

                    // Both lookups re-assign their SQL so they reload and include the new barcode.
                    ProductCode_DBChange();
                    ProductName_DBChange();

                    // The dialog is disposed before the recursive search.
                    fAddBarcode.Dispose();

                    btnSearch_Click(null, null);
                }
                else
                {
                    fAddBarcode.Dispose();
                }
            }
            // Answers 1 and 2 are tested separately. A recursive search started under answer 1 has
            // its own local answer.
            if (ret == 2)
            {
                FCreateProduct fCreateProduct = new FCreateProduct();
                fCreateProduct.Conn = Conn;
                fCreateProduct.isEditable = this.isEditable;
                fCreateProduct.warehouse_id = parent_form.bteFromWH._choosed_id;
                // The barcode field is filled and locked, so the new product gets exactly the
                // scanned code, and focus goes to the name.
                fCreateProduct.tbBarCode.Text = ProductCodeBeforeRule.Text.Trim();

                fCreateProduct.tbBarCode.Properties.ReadOnly = true;
                fCreateProduct.tbName.Select();
                fCreateProduct.tbName.SelectAll();

                // After creation, the barcode table and both lookups are refreshed and the search
                // runs again.
                if (fCreateProduct.ShowDialog() == DialogResult.OK)
                {
                    fillLookUp();

                    ProductCode_DBChange();
                    ProductName_DBChange();

                    fCreateProduct.Dispose();

                    btnSearch_Click(null, null);
                }
                else
                {
                    fCreateProduct.Dispose();
                }
            }
        }

        /// <summary>
        /// Resets the series fields, then fills quantity, unit, stock and price for the product in
        /// ProductName._choosed_id. With no product chosen (-1), everything returns to neutral:
        /// quantity 1, stock 0, and outside receipt mode a price and discount of 0.
        /// </summary>
        void ProductCodeOrNameChange()
        {
            // Series fields are cleared because they belonged to the previous product.
            SeriesNo.EditValue = DBNull.Value;
            WarrantyToDate.EditValue = DBNull.Value;
            WHSeriesQty.Value = 0.0M;

            if (ProductName._choosed_id > -1)
            {
                // The default quantity is one whole pack.
                QtyToSave.Value = showPackSize();

                // Unit text comes from the chosen row of ProductName.
                ProductUnit.Text = ProductName._GetColumnValue(StringDecoder.bx(529849231)).ToString();

                // Warehouses without the series flag get stock for the whole product now. Flagged
                // ones wait for the series picker.
                if (FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))) || !Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))))
                {
                    // Same parameters as the edit-mode stock query: product key, document date,
                    // warehouse.
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529907761), SqlDbType.NVarChar, 200)).Value = ProductName._GetColumnValue(StringDecoder.bx(529909878));
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529914607), SqlDbType.DateTime)).Value = parent_form.deDate.EditValue;
                    FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529912888), SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;
                    FormPlugin.DBRes.Fill(ds, StringDecoder.bx(529849299), getDetailsSp, CommandType.StoredProcedure);

                    // A null stock value leaves InvQty unchanged.
                    if (!FormPlugin.NULL.Contains(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529911077)]))
                    {
                        InvQty.Value = Convert.ToDecimal(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529911077)]) * showPackSize();
                    }

                    decimal usedQty = 0.0M;

                    // The grid is filtered by the chosen product's key, escaped for '=', and the
                    // first row's quantity column is taken. For example, stock 120 and a grid line
                    // of 24 leave 96.
                    if (parent_form.dataSet.Tables[parent_form.tMainTable].Select(StringDecoder.bx(529845469) + FormPlugin.EscapeEqualOperator(ProductName.ds.Tables[0].Select(StringDecoder.bx(529921316) + ProductName._choosed_id.ToString())[0][StringDecoder.bx(529909878)].ToString()) + StringDecoder.bx(529908561)).Length > 0)
                    {
                        usedQty = Convert.ToDecimal(parent_form.dataSet.Tables[parent_form.tMainTable].Select(StringDecoder.bx(529845469) + FormPlugin.EscapeEqualOperator(ProductName._GetColumnValue(StringDecoder.bx(529909878)).ToString()) + StringDecoder.bx(529908561))[0][StringDecoder.bx(529909843)]);
                    }

                    // Stock already used by lines of this document in the parent grid for the same
                    // product is subtracted, so the shown available quantity does not count it
                    // twice. Only the first matching grid row is taken.
                    InvQty.Value = InvQty.Value - usedQty;
                }

                // The catalogue price is per pack and is divided down to a piece price. Receipt
                // mode keeps the price derived from the receipt line instead.
                if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty)
                {
                    ProductPriceOld.EditValue = ProductName._GetColumnValue(StringDecoder.bx(529909853));
                    // Divided by the pack size, as in edit mode.
                    ProductPriceOld.Value = ProductPriceOld.Value / showPackSize();

                    // The product-level rule applies only in non-series warehouses. In series
                    // warehouses getSeriesNo sets the rule from the lot.
                    if (FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))) || !Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))))
                    {
                        // The rule fields are read only when the details table exists and the rule
                        // column is not empty. Otherwise the discount and remark are reset.
                        if (ds.Tables.IndexOf(getDetailsSp) >= 0 && ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845297)].ToString() != string.Empty && Convert.ToDecimal(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845308)]) <= QtyToSave.Value)
                        {
                            // The rule amount, or 0 when null.
                            decimal tulbur = 0.0M;

                            if (!FormPlugin.NULL.Contains(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845265)]))
                            {
                                tulbur = Convert.ToDecimal(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845265)]);
                            }

                            // The discount is the price minus the rule amount, so the net price
                            // equals the rule amount, e.g. price 20 and rule 17 give discount 3
                            // and net price 17.
                            Discount.EditValue = ProductPriceOld.Value - tulbur;
                            Remark.EditValue = ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845252)];
                        }
                        else
                        {
                            // No rule, or a quantity below the threshold, resets the discount and
                            // clears the remark.
                            Discount.Value = 0.0M;
                            Remark.EditValue = string.Empty;
                        }
                    }
                }

                // When the product came from a barcode scan, the scanned text stays in place.
                // Otherwise the first barcode of the product is shown, or nothing if it has none.
                if (the_active_control != ProductCodeBeforeRule)
                {
                    DataRow[] drs = ds.Tables[getWithQtySp].Select(StringDecoder.bx(529921316) + ProductName._choosed_id.ToString());

                    if (drs.Length>0)
                    {
                        ProductCodeBeforeRule.Text = drs[0][StringDecoder.bx(529902235)].ToString();
                    }
                    else
                    {
                        ProductCodeBeforeRule.Text = string.Empty;
                    }
                }
            }
            else
            {
                // No product: the quantity goes to 1, not a pack size, because there is no row to
                // read it from.
                QtyToSave.Value = 1.0M;
                ProductUnit.Text = string.Empty;

                // Receipt mode keeps the receipt-derived price and discount even after the product
                // is cleared.
                if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty)
                {
                    ProductPriceOld.Value = 0.0M;
                    Discount.Value = 0.0M;
                }

                // Stock and barcode are cleared with the product.
                InvQty.Value = 0.0M;
                ProductCodeBeforeRule.Text = string.Empty;
            }
        }

        /// <summary>
        /// On OK, takes series, series quantity and warranty date from the focused row of the
        /// picker. Cancel leaves the current values unchanged.
        /// </summary>
        void getSeriesNo()
        {
            // The picker gets the connection, the product key, the source warehouse and the
            // document date as its end date.
            FChooseSeriesNo fChooseSeriesNo = new FChooseSeriesNo();
            fChooseSeriesNo.Conn = Conn;
            fChooseSeriesNo.group_num = ProductName._GetColumnValue(StringDecoder.bx(529909878)).ToString();
            fChooseSeriesNo.warehouse_id = parent_form.bteFromWH._choosed_id;
            fChooseSeriesNo.date_end = parent_form.deDate.DateTime;

            // Cancel leaves every field as it was.
            if (fChooseSeriesNo.ShowDialog() == DialogResult.OK)
            {
                // Series number, series quantity and warranty date are copied from the focused
                // row.
                SeriesNo.EditValue = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529902123)];
                WHSeriesQty.EditValue = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529902111)];
                WarrantyToDate.EditValue = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529915050)];

                // Only the series flag recomputes stock here. A warehouse that opened the picker
                // through the other flag gets the series fields without a new stock figure.
                if (!FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))) && Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))))
                {
                    // A null lot stock leaves InvQty unchanged.
                    if (!FormPlugin.NULL.Contains(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529911077)]))
                    {
                        // The series row's quantity is in packs and is scaled to pieces with the
                        // pack size, the same way as the non-series figure.
                        InvQty.Value = Convert.ToDecimal(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529911077)]) * showPackSize();
                    }

                    // Sum of the grid quantities already drawn from this lot.
                    decimal usedQty = 0.0M;
                    // Product key found by the chosen int id in the lookup table.
                    string pro = ProductName.ds.Tables[0].Select(StringDecoder.bx(529921316) + ProductName._choosed_id.ToString())[0][StringDecoder.bx(529909878)].ToString();
                    string se = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529902123)].ToString();

                    // A null series quantity counts as 0 in the grid filter.
                    decimal wqt = 0.0M;

                    if (!FormPlugin.NULL.Contains(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529902111)]))
                    {
                        wqt = Convert.ToDecimal(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529902111)]);
                    }

                    // With series tracking, every grid row with the same product, series and
                    // series quantity is summed, because several lines can draw on one lot.
                    foreach (DataRow dr in parent_form.dataSet.Tables[parent_form.tMainTable].Select(StringDecoder.bx(529845469) + FormPlugin.EscapeEqualOperator(pro) + StringDecoder.bx(529845368) + FormPlugin.EscapeEqualOperator(se) + StringDecoder.bx(529845314) + wqt.ToString(System.Globalization.CultureInfo.InvariantCulture)))
                    {
                        usedQty = usedQty + Convert.ToDecimal(dr[StringDecoder.bx(529909843)]);
                    }

                    // For example, a lot of 50 with grid lines of 10 and 15 leaves 25.
                    InvQty.Value = InvQty.Value - usedQty;
                }

                // Outside receipt mode, the series row's own rule, when its threshold is reached,
                // replaces the product-level discount and remark.
                if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty)
                {
                    // The rule needs a non-null, non-blank rule column and a threshold at or below
                    // the quantity.
                    if (!(FormPlugin.NULL.Contains(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529845297)])) && fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529845297)].ToString().Trim() != string.Empty && (Convert.ToDecimal(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529845308)]) <= QtyToSave.Value))
                    {
                        decimal tulbur = 0.0M;

                        if (!FormPlugin.NULL.Contains(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529845265)]))
                        {
                            tulbur = Convert.ToDecimal(fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529845265)]);
                        }

                        // Same arithmetic as the product-level rule: discount = price − rule
                        // amount.
                        Discount.EditValue = ProductPriceOld.Value - tulbur;
                        Remark.EditValue = fChooseSeriesNo.gvSeries.GetFocusedDataRow()[StringDecoder.bx(529845252)];
                    }
                    else
                    {
                        // Failing the rule resets the discount and clears the remark, even if a
                        // product-level rule had set them.
                        Discount.Value = 0.0M;
                        Remark.EditValue = string.Empty;
                    }
                }

                // Disposed after the focused row is no longer needed.
                fChooseSeriesNo.Dispose();
            }
            else
            {
                fChooseSeriesNo.Dispose();
            }
        }

        /// <summary>
        /// Pack size of the chosen product. Null and zero both become 1, so every division by this
        /// value below is safe and a product without a pack size is handled one unit at a time. For
        /// example, a pack size of 12 turns a stored pack price of 240 into a unit price of 20.
        /// </summary>
        decimal showPackSize()
        {
            // Starts at 1 for a missing value.
            decimal psz = 1.0M;

            // Pack size is read from the chosen row of ProductName. With no product chosen, the
            // result depends on what _GetColumnValue returns.
            if (!FormPlugin.NULL.Contains(ProductName._GetColumnValue(StringDecoder.bx(529888929))))
            {
                psz = Convert.ToDecimal(ProductName._GetColumnValue(StringDecoder.bx(529888929)));
            }

            // A zero pack size would make the divisions in ManageLine_Shown and
            // ProductCodeOrNameChange throw, so it is treated the same as a missing one.
            if (psz == 0.0M)
            {
                psz = 1.0M;
            }

            // Always 1 or more only if the column holds no negative values. The code itself only
            // replaces null and zero.
            return psz;
        }

        /// <summary>
        /// In receipt mode the totals are fixed and a quantity change re-derives the unit figures
        /// from them. Otherwise the unit figures are fixed and the totals follow, for example 4 ×
        /// 25 giving 100. A zero quantity leaves the receipt-mode unit figures untouched so that
        /// nothing divides by zero.
        /// </summary>
        void calcQtyChange(object sender, EventArgs e)
        {
            // Receipt mode keeps the totals and divides them by the new quantity.
            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty)
            {
                if (QtyToSave.Value != 0.0M)
                {
                    // For example, Amount 150 and quantity 6 give a price of 25, and
                    // DiscountAmount 18 gives a discount of 3.
                    ProductPriceOld.Value = Amount.Value / QtyToSave.Value;
                    Discount.Value = DiscountAmount.Value / QtyToSave.Value;
                }
            }
            else
            {
                // Outside receipt mode the three totals are rebuilt from the per-piece figures.
                Amount.Value = QtyToSave.Value * ProductPriceOld.Value;
                DiscountAmount.Value = QtyToSave.Value * Discount.Value;
                tbProductPriceTotal.Value = QtyToSave.Value * tbProductPrice.Value;

                // While the form is still loading, the stored discount and remark of an edited
                // line must survive. Only the totals are recalculated here.
                if (isLoading)
                {
                    return;
                }

                // The rule runs only once a stock-details table exists, that is after a product
                // was chosen or a line loaded.
                if (ds.Tables.Contains(getDetailsSp))
                {
                    // The rule from the details result applies once the quantity reaches the
                    // threshold in its row. It then sets the discount to the price minus the
                    // rule amount and copies the rule's remark. Below the threshold, both are
                    // cleared.
                    if (ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845297)].ToString() != string.Empty && Convert.ToDecimal(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845308)]) <= QtyToSave.Value)
                    {
                        // A null rule amount counts as 0, so the discount becomes the whole price,
                        // e.g. price 20 gives discount 20 and net price 0.
                        Discount.EditValue = ProductPriceOld.Value - (FormPlugin.NULL.Contains(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845265)]) ? 0.0M : Convert.ToDecimal(ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845265)]));
                        Remark.EditValue = ds.Tables[getDetailsSp].Rows[0][StringDecoder.bx(529845252)];
                        return;
                    }

                    // Below the threshold, the discount and remark are cleared.
                    Discount.Value = 0.0M;
                    Remark.EditValue = string.Empty;
                }
            }
        }

        /// <summary>
        /// Runs when ProductPriceOld changes. The net price is the price minus the discount;
        /// for example, 20 - 3 gives 17. The percent is discount / price * 100, so 3 / 20 * 100 gives
        /// 15. A zero price gives a percent of 0 rather than a division by zero.
        /// </summary>
        void calcPriceChange(object sender, EventArgs e)
        {
            // Net price follows the new price. Its change runs calcNetPriceChange for the net
            // total.
            tbProductPrice.Value = ProductPriceOld.Value - Discount.Value;

            if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty)
            {
                // amountSync is cleared so that writing Amount does not run
                // calcProductPrice. That handler would divide the value back into ProductPriceOld
                // and raise this event again.
                amountSync = false;

                Amount.Value = QtyToSave.Value * ProductPriceOld.Value;

                amountSync = true;
            }

            // Stops calcDiscountPercentChange from writing Discount back from the percent just
            // computed.
            percentSync = false;

            if (ProductPriceOld.Value != 0.0M)
            {
                DiscountPercent.Value = Discount.Value / ProductPriceOld.Value * 100;
            }
            else
            {
                DiscountPercent.Value = 0.0M;
            }

            // Restored so the user can type a percent again.
            percentSync = true;
        }
        /// <summary>
        /// Net total = quantity × net price, e.g. 3 × 17 = 51.
        /// </summary>
        void calcNetPriceChange(object sender, EventArgs e)
        {
            tbProductPriceTotal.Value = QtyToSave.Value * tbProductPrice.Value;
        }

        /// <summary>
        /// Runs when Discount changes. It keeps the net price and, outside receipt mode, the discount
        /// total in step, then recomputes the percent. percentSync is false while
        /// calcDiscountPercentChange writes Discount, so the percent the user typed is not overwritten by
        /// a rounded value.
        /// </summary>
        void calcDiscountChange(object sender, EventArgs e)
        {
            // Net price follows the discount.
            tbProductPrice.Value = ProductPriceOld.Value - Discount.Value;

            if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty)
            {
                // For example, quantity 4 and discount 3 give a total discount of 12. Receipt mode
                // leaves the stored discount total alone.
                DiscountAmount.Value = QtyToSave.Value * Discount.Value;
            }

            if (!percentSync)
            {
                return;
            }

            // Clearing percentSync before writing DiscountPercent stops calcDiscountPercentChange from
            // writing Discount back, which would re-enter this method without end.
            percentSync = false;

            if (ProductPriceOld.Value != 0.0M)
            {
                DiscountPercent.Value = Discount.Value / ProductPriceOld.Value * 100;
            }
            else
            {
                DiscountPercent.Value = 0.0M;
            }

            percentSync = true;
        }
        /// <summary>
        /// Turns the percent back into an amount: ProductPriceOld / 100 * percent. For example, a
        /// price of 20 at 15 percent gives 3. The percentSync flag stops the Discount change from
        /// recomputing the percent while this write is in progress.
        /// </summary>
        void calcDiscountPercentChange(object sender, EventArgs e)
        {
            // Returns while calcPriceChange, calcDiscountChange or this method itself is writing.
            if (!percentSync)
            {
                return;
            }

            percentSync = false;

            // Writing Discount runs calcDiscountChange, which returns early at its percentSync
            // check.
            Discount.Value = (ProductPriceOld.Value / Convert.ToDecimal(100)) * DiscountPercent.Value;

            percentSync = true;
        }
        /// <summary>
        /// Receipt mode. The total is the number of purchase units × receiptPrice, and the per-piece
        /// discount is the number of purchase units × receiptDiscount spread over the quantity. For
        /// example, 2 units with receiptPrice 50 give 100; with receiptDiscount 6 and a quantity of
        /// 4, the discount is 3.
        /// A zero quantity falls back to the undivided amount.
        /// </summary>
        void calcReceiptQtyChange(object sender, EventArgs e)
        {
            // Writing Amount runs calcProductPrice. That divides it back into ProductPriceOld when
            // Amount is editable and the quantity is not zero.
            Amount.EditValue = (tbPurchaseUnitNew.Value * receiptPrice);

            if (QtyToSave.Value != 0.0M)
            {
                // The purchase-unit discount spread over the pieces, e.g. 2 × 6 / 4 = 3.
                Discount.EditValue = (tbPurchaseUnitNew.Value * receiptDiscount) / QtyToSave.Value;
            }
            else
            {
                Discount.EditValue = (tbPurchaseUnitNew.Value * receiptDiscount);
            }
        }
        /// <summary>
        /// Derives the unit price from a total typed into Amount, as total / quantity;
        /// for example, 100 / 4 gives 25. This is skipped while calcPriceChange itself writes the total,
        /// when the field is read-only, or when the quantity is zero.
        /// </summary>
        void calcProductPrice(object sender, EventArgs e)
        {
            // Returns while calcPriceChange writes Amount.
            if (!amountSync)
            {
                return;
            }

            // Only a typed total on an editable Amount changes the price. A zero quantity skips
            // the division.
            if (!(Amount.Properties.ReadOnly) && QtyToSave.Value != 0.0M)
            {
                ProductPriceOld.Value = Amount.Value / QtyToSave.Value;
            }
        }

        /// <summary>
        /// Enter in the quantity moves on to the price.
        /// </summary>
        void QtyToSave_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ProductPriceOld.Select();
                ProductPriceOld.SelectAll();
            }
        }

        /// <summary>
        /// Enter in the price saves through btnOK_Click, which runs every check.
        /// </summary>
        void ProductPriceOld_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(null, null);
            }
        }
        /// <summary>
        /// Enter in the percent saves, as it does in the price box.
        /// </summary>
        void DiscountPercent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(null, null);
            }
        }
        /// <summary>
        /// Enter in the discount saves, as it does in the price box.
        /// </summary>
        void Discount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(null, null);
            }
        }

        /// <summary>
        /// Enter while the drop-down is open and the text still matches a row only selects the
        /// text, so the user can keep narrowing the list. Enter with no exact match asks
        /// isProductBlocked, and on true keeps the typed text with no product chosen.
        /// </summary>
        void ProductCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // While the drop-down is open, a partial match uses a LIKE filter on the escaped
                // text.
                if (ProductCode.IsPopupOpen)
                {
                    if (ProductCode.ds.Tables[0].Select(StringDecoder.bx(529845672) + FormPlugin.EscapeLikeValue(ProductCode.Text.Trim()) + StringDecoder.bx(529845633)).Length>0)
                    {
                        ProductCode.SelectAll();
                        return;
                    }
                }

                // With no exact match for the escaped code and non-blank text, the warehouse's
                // product list is asked.
                if (ProductCode.ds.Tables[0].Select(StringDecoder.bx(529849245) + FormPlugin.EscapeEqualOperator(ProductCode.Text.Trim()) + StringDecoder.bx(529908561)).Length == 0 && ProductCode.Text.Trim().Length > 0)
                {
                    // A false result falls through to the quantity even though the lookup has no
                    // exact row for the code.
                    if (isProductBlocked(ProductCode.Text.Trim(), string.Empty))
                    {
                        // The text is saved before the id is cleared and written back after it, so
                        // the typed code stays visible.
                        string try_s = ProductCode.Text.Trim();

                        ProductCode._choosed_id = -1;
                        ProductCode.Text = try_s;

                        return;
                    }
                }

                // A valid choice moves to the quantity, preset to one pack.
                QtyToSave.Value = showPackSize();
                QtyToSave.Select();
                QtyToSave.SelectAll();
            }
        }
        /// <summary>
        /// Like ProductCode_KeyDown, but an unknown name can lead directly to creating the product.
        /// After creation, the new row is found by its exact name. If it is not there, the method
        /// returns without moving to the quantity.
        /// </summary>
        void ProductName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The name lookup uses the same partial-match rule as the code lookup.
                if (ProductName.IsPopupOpen)
                {
                    if (ProductName.ds.Tables[0].Select(StringDecoder.bx(529845640) + FormPlugin.EscapeLikeValue(ProductName.Text.Trim()) + StringDecoder.bx(529845633)).Length>0)
                    {
                        ProductName.SelectAll();
                        return;
                    }
                }

                if (ProductName.ds.Tables[0].Select(StringDecoder.bx(529845754) + FormPlugin.EscapeEqualOperator(ProductName.Text.Trim()) + StringDecoder.bx(529908561)).Length == 0 && ProductName.Text.Trim().Length > 0)
                {
                    // MessageBoxDefaultButton.Button2 makes No the default, so a stray Enter does
                    // not create a product.
                    if (isProductBlocked(string.Empty, ProductName.Text.Trim()) && MessageBox.Show(ProductName.Text.Trim() + StringDecoder.bx(529845737), StringDecoder.bx(529917699), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // The new-product dialog gets the name locked with no tab stop, and focus
                        // goes to its barcode field.
                        FCreateProduct fCreateProduct = new FCreateProduct();
                        fCreateProduct.Conn = Conn;
                        fCreateProduct.isEditable = this.isEditable;
                        fCreateProduct.warehouse_id = parent_form.bteFromWH._choosed_id;
                        fCreateProduct.tbName.Text = ProductName.Text.Trim();
                        fCreateProduct.tbName.Properties.ReadOnly = true;
                        fCreateProduct.tbName.TabStop = false;
                        fCreateProduct.tbBarCode.Select();
                        fCreateProduct.tbBarCode.SelectAll();

                        if (fCreateProduct.ShowDialog() == DialogResult.OK)
                        {
                            // After creation, the barcode table and both lookups are refreshed
                            // before the new name is searched.
                            fillLookUp();
                            ProductCode_DBChange();
                            ProductName_DBChange();

                            // Exact, escaped match on the created name. Its id column selects the
                            // new product.
                            if(ProductName.ds.Tables[0].Select(StringDecoder.bx(529845754) + FormPlugin.EscapeEqualOperator(fCreateProduct.tbName.Text.Trim()) + StringDecoder.bx(529908561)).Length>0)
                            {
                                ProductName._choosed_id = Convert.ToInt32(ProductName.ds.Tables[0].Select(StringDecoder.bx(529845754) + FormPlugin.EscapeEqualOperator(fCreateProduct.tbName.Text.Trim()) + StringDecoder.bx(529908561))[0][StringDecoder.bx(529915154)]);
                            }
                            else
                            {
                                fCreateProduct.Dispose();
                                return;
                            }
                        }
                        else
                        {
                            // Cancelling creation clears the product and keeps the text, and the
                            // method still moves on to the quantity.
                            string try_s = ProductName.Text.Trim();

                            ProductName._choosed_id = -1;
                            ProductName.Text = try_s;
                        }

                        fCreateProduct.Dispose();
                    }
                    else
                    {
                        // A false from isProductBlocked, or a No answer, keeps the typed text with
                        // no product and stays in the name box.
                        string try_s = ProductName.Text.Trim();

                        ProductName._choosed_id = -1;
                        ProductName.Text = try_s;

                        return;
                    }
                }

                // After any accepted path, the quantity is preset to one pack and focused.
                QtyToSave.Value = showPackSize();
                QtyToSave.Select();
                QtyToSave.SelectAll();
            }
        }

        /// <summary>
        /// Assigns ProductName._sSQL to itself in add mode. Any reload this causes happens in the
        /// _btnEdit setter.
        /// </summary>
        void ProductCode_DBChange()
        {
            // Edit mode leaves the lookups untouched because product selection is locked.
            if (i_ID == -1)
            {
                ProductName._sSQL = ProductName._sSQL;
            }
        }

        /// <summary>
        /// Same as ProductCode_DBChange, but it refreshes the code lookup.
        /// </summary>
        void ProductName_DBChange()
        {
            if (i_ID == -1)
            {
                ProductCode._sSQL = ProductCode._sSQL;
            }
        }

        /// <summary>
        /// In add mode, moving from the product code or name to any control other than cancel, the
        /// button panel or the barcode box opens the series picker. This happens only for
        /// warehouses with either flag set. last_Control remembers where focus came from.
        /// </summary>
        void c_Enter(object sender, EventArgs e)
        {
            // Edit mode returns before last_Control is updated.
            if (i_ID > -1)
            {
                return;
            }

            // Compared by Name, so the test works for any top-level control hooked in Load.
            string actv_name = ((Control)sender).Name;

            if ((last_Control == ProductCode.Name || last_Control == ProductName.Name) && (actv_name != ProductCode.Name && actv_name != ProductName.Name && actv_name != StringDecoder.bx(529914897) && actv_name != StringDecoder.bx(529923612) && actv_name != StringDecoder.bx(529849362)))
            {
                // Either warehouse flag, with null counting as false, opens the picker.
                if ((!FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343))) && Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849343)))) || (!FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849346))) && Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringDecoder.bx(529849346)))))
                {
                    getSeriesNo();
                }
            }

            // Recorded after the check, so the next Enter compares against this control.
            last_Control = actv_name;
        }

        /// <summary>
        /// Rewrites the typed character from the key code captured in
        /// ProductCodeBeforeRule_KeyDown. The top-row digit keys D0 to D9 have codes 48 to 57, so a
        /// scanner or keyboard whose layout yields other characters on those keys still puts plain
        /// digits into the barcode.
        /// </summary>
        void ProductCodeBeforeRule_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the top-row digit keys are remapped. Every other key, including the numeric
            // keypad, passes through unchanged.
            if (keydata >= Keys.D0 && keydata <= Keys.D9)
            {
                // e.KeyChar replaces whatever character the layout produced, e.g. the D5 key
                // always gives '5'.
                switch (keydata)
                {
                    case Keys.D0:
                        e.KeyChar = '0';
                        break;
                    case Keys.D1:
                        e.KeyChar = '1';
                        break;
                    case Keys.D2:
                        e.KeyChar = '2';
                        break;
                    case Keys.D3:
                        e.KeyChar = '3';
                        break;
                    case Keys.D4:
                        e.KeyChar = '4';
                        break;
                    case Keys.D5:
                        e.KeyChar = '5';
                        break;
                    case Keys.D6:
                        e.KeyChar = '6';
                        break;
                    case Keys.D7:
                        e.KeyChar = '7';
                        break;
                    case Keys.D8:
                        e.KeyChar = '8';
                        break;
                    case Keys.D9:
                        e.KeyChar = '9';
                        break;
                }
            }
        }

        /// <summary>
        /// F4 opens the quantity calculator from anywhere in the dialog, and the key is still
        /// passed on to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Opens the calculator and does not mark the key as handled.
            if (keyData == Keys.F4)
            {
                btnQtyCalc_Click(null, null);
            }

            // The base class still gets F4 after the calculator closes.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Only OK copies the calculated weight into the quantity. That change goes through
        /// calcQtyChange like a typed value.
        /// </summary>
        private void btnQtyCalc_Click(object sender, EventArgs e)
        {
            // A new calculator is made for each use and disposed below.
            PluginForms.FQtyCalc fQtyCalc = new PluginForms.FQtyCalc();

            if (fQtyCalc.ShowDialog() == DialogResult.OK)
            {
                // The weight value is written to QtyToSave, and calcQtyChange follows.
                QtyToSave.Value = fQtyCalc.tbWeightPure.Value;
            }

            fQtyCalc.Dispose();
        }

        /// <summary>
        /// Opens the picker in any mode and for any warehouse.
        /// </summary>
        private void btnGetSeries_Click(object sender, EventArgs e)
        {
            getSeriesNo();
        }

        /// <summary>
        /// Disposes the designer container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. It wires EditValueChanged to the calc handlers and
        /// KeyDown to the Enter handlers, and hooks Load and Shown. Control names come from
        /// StringDecoder ids, and c_Enter compares three of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButtons = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.lblPrice = new DevExpress.XtraEditors.LabelControl();
            this.lblQty = new DevExpress.XtraEditors.LabelControl();
            this.ProductUnit = new DevExpress.XtraEditors.TextEdit();
            this.Remark = new DevExpress.XtraEditors.MemoEdit();
            this.QtyToSave = new DevExpress.XtraEditors.CalcEdit();
            this.ProductPriceOld = new DevExpress.XtraEditors.CalcEdit();
            this.tbProductPriceTotal = new DevExpress.XtraEditors.CalcEdit();
            this.lblRemark = new DevExpress.XtraEditors.LabelControl();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.lblBarcode = new DevExpress.XtraEditors.LabelControl();
            this.ProductCodeBeforeRule = new DevExpress.XtraEditors.ComboBoxEdit();
            this.tbProductPrice = new DevExpress.XtraEditors.CalcEdit();
            this.lblProductPrice = new DevExpress.XtraEditors.LabelControl();
            this.Discount = new DevExpress.XtraEditors.CalcEdit();
            this.lblDiscount = new DevExpress.XtraEditors.LabelControl();
            this.ProductCode = new PluginInterface._btnEdit();
            this.lblProductCode = new DevExpress.XtraEditors.LabelControl();
            this.ProductName = new PluginInterface._btnEdit();
            this.lblProductName = new DevExpress.XtraEditors.LabelControl();
            this.DiscountPercent = new DevExpress.XtraEditors.CalcEdit();
            this.lblWarrantyToDate = new DevExpress.XtraEditors.LabelControl();
            this.WarrantyToDate = new DevExpress.XtraEditors.DateEdit();
            this.SeriesNo = new DevExpress.XtraEditors.TextEdit();
            this.lblSeriesNo = new DevExpress.XtraEditors.LabelControl();
            this.lblWHSeriesQty = new DevExpress.XtraEditors.LabelControl();
            this.WHSeriesQty = new DevExpress.XtraEditors.CalcEdit();
            this.lblInvQty = new DevExpress.XtraEditors.LabelControl();
            this.InvQty = new DevExpress.XtraEditors.CalcEdit();
            this.Amount = new DevExpress.XtraEditors.CalcEdit();
            this.lblTotal1 = new DevExpress.XtraEditors.LabelControl();
            this.lblTotal2 = new DevExpress.XtraEditors.LabelControl();
            this.DiscountAmount = new DevExpress.XtraEditors.CalcEdit();
            this.lblTotal3 = new DevExpress.XtraEditors.LabelControl();
            this.tbPurchaseUnitNew = new DevExpress.XtraEditors.CalcEdit();
            this.lbTotalQty = new DevExpress.XtraEditors.LabelControl();
            this.btnQtyCalc = new DevExpress.XtraEditors.SimpleButton();
            this.btnGetSeries = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProductUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Remark.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyToSave.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductPriceOld.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProductPriceTotal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductCodeBeforeRule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProductPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Discount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiscountPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarrantyToDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarrantyToDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SeriesNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WHSeriesQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Amount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiscountAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPurchaseUnitNew.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 318);
            this.pnlButtons.Name = StringDecoder.bx(529923612);
            this.pnlButtons.Size = new System.Drawing.Size(440, 46);
            this.pnlButtons.TabIndex = 9;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(360, 11);
            this.btnCancel.Name = StringDecoder.bx(529914897);
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = StringDecoder.bx(529861580);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnOK.Location = new System.Drawing.Point(263, 11);
            this.btnOK.Name = StringDecoder.bx(529914895);
            this.btnOK.Size = new System.Drawing.Size(91, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = StringDecoder.bx(529891613);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblPrice
            // 
            this.lblPrice.Location = new System.Drawing.Point(66, 125);
            this.lblPrice.Name = StringDecoder.bx(529918874);
            this.lblPrice.Size = new System.Drawing.Size(51, 13);
            this.lblPrice.TabIndex = 6;
            this.lblPrice.Text = StringDecoder.bx(529845630);
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(66, 103);
            this.lblQty.Name = StringDecoder.bx(529918949);
            this.lblQty.Size = new System.Drawing.Size(67, 13);
            this.lblQty.TabIndex = 8;
            this.lblQty.Text = StringDecoder.bx(529845595);
            // 
            // ProductUnit
            // 
            this.ProductUnit.Location = new System.Drawing.Point(233, 78);
            this.ProductUnit.Name = StringDecoder.bx(529842874);
            this.ProductUnit.Properties.Appearance.Options.UseTextOptions = true;
            this.ProductUnit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ProductUnit.Properties.ReadOnly = true;
            this.ProductUnit.Size = new System.Drawing.Size(144, 20);
            this.ProductUnit.TabIndex = 10;
            this.ProductUnit.TabStop = false;
            // 
            // Remark
            // 
            this.Remark.Location = new System.Drawing.Point(105, 258);
            this.Remark.Name = StringDecoder.bx(529871769);
            this.Remark.Size = new System.Drawing.Size(272, 51);
            this.Remark.TabIndex = 8;
            // 
            // QtyToSave
            // 
            this.QtyToSave.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.QtyToSave.Location = new System.Drawing.Point(150, 100);
            this.QtyToSave.Name = StringDecoder.bx(529842857);
            this.QtyToSave.Properties.DisplayFormat.FormatString = StringDecoder.bx(529923959);
            this.QtyToSave.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.QtyToSave.Properties.EditFormat.FormatString = StringDecoder.bx(529842837);
            this.QtyToSave.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.QtyToSave.Properties.Mask.EditMask = StringDecoder.bx(529842934);
            this.QtyToSave.Properties.NullText = StringDecoder.bx(529842903);
            this.QtyToSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.QtyToSave.Size = new System.Drawing.Size(56, 20);
            this.QtyToSave.TabIndex = 3;
            this.QtyToSave.EditValueChanged += new System.EventHandler(this.calcQtyChange);
            this.QtyToSave.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QtyToSave_KeyDown);
            // 
            // ProductPriceOld
            // 
            this.ProductPriceOld.Location = new System.Drawing.Point(150, 122);
            this.ProductPriceOld.Name = StringDecoder.bx(529842911);
            this.ProductPriceOld.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.ProductPriceOld.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ProductPriceOld.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.ProductPriceOld.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ProductPriceOld.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.ProductPriceOld.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.ProductPriceOld.Properties.NullText = StringDecoder.bx(529919727);
            this.ProductPriceOld.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ProductPriceOld.Size = new System.Drawing.Size(81, 20);
            this.ProductPriceOld.TabIndex = 4;
            this.ProductPriceOld.EditValueChanged += new System.EventHandler(this.calcPriceChange);
            this.ProductPriceOld.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProductPriceOld_KeyDown);
            // 
            // tbProductPriceTotal
            // 
            this.tbProductPriceTotal.Location = new System.Drawing.Point(279, 166);
            this.tbProductPriceTotal.Name = StringDecoder.bx(529842737);
            this.tbProductPriceTotal.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.tbProductPriceTotal.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbProductPriceTotal.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.tbProductPriceTotal.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbProductPriceTotal.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.tbProductPriceTotal.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbProductPriceTotal.Properties.NullText = StringDecoder.bx(529919727);
            this.tbProductPriceTotal.Properties.ReadOnly = true;
            this.tbProductPriceTotal.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbProductPriceTotal.Size = new System.Drawing.Size(98, 20);
            this.tbProductPriceTotal.TabIndex = 7;
            this.tbProductPriceTotal.TabStop = false;
            // 
            // lblRemark
            // 
            this.lblRemark.Location = new System.Drawing.Point(41, 260);
            this.lblRemark.Name = StringDecoder.bx(529918747);
            this.lblRemark.Size = new System.Drawing.Size(58, 13);
            this.lblRemark.TabIndex = 10;
            this.lblRemark.Text = StringDecoder.bx(529891681);
            // 
            // btnSearch
            // 
            this.btnSearch.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnSearch.Location = new System.Drawing.Point(303, 11);
            this.btnSearch.Name = StringDecoder.bx(529842727);
            this.btnSearch.Size = new System.Drawing.Size(74, 21);
            this.btnSearch.TabIndex = 18;
            this.btnSearch.TabStop = false;
            this.btnSearch.Text = StringDecoder.bx(529915002);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblBarcode
            // 
            this.lblBarcode.Location = new System.Drawing.Point(52, 15);
            this.lblBarcode.Name = StringDecoder.bx(529919497);
            this.lblBarcode.Size = new System.Drawing.Size(48, 13);
            this.lblBarcode.TabIndex = 17;
            this.lblBarcode.Text = StringDecoder.bx(529842707);
            // 
            // ProductCodeBeforeRule
            // 
            this.ProductCodeBeforeRule.Location = new System.Drawing.Point(106, 12);
            this.ProductCodeBeforeRule.Name = StringDecoder.bx(529849362);
            this.ProductCodeBeforeRule.Size = new System.Drawing.Size(195, 20);
            this.ProductCodeBeforeRule.TabIndex = 0;
            this.ProductCodeBeforeRule.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProductCodeBeforeRule_KeyDown);
            this.ProductCodeBeforeRule.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProductCodeBeforeRule_KeyPress);
            // 
            // tbProductPrice
            // 
            this.tbProductPrice.Location = new System.Drawing.Point(150, 166);
            this.tbProductPrice.Name = StringDecoder.bx(529842698);
            this.tbProductPrice.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.tbProductPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbProductPrice.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.tbProductPrice.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbProductPrice.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.tbProductPrice.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbProductPrice.Properties.NullText = StringDecoder.bx(529919727);
            this.tbProductPrice.Properties.ReadOnly = true;
            this.tbProductPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbProductPrice.Size = new System.Drawing.Size(81, 20);
            this.tbProductPrice.TabIndex = 6;
            this.tbProductPrice.TabStop = false;
            this.tbProductPrice.EditValueChanged += new System.EventHandler(this.calcNetPriceChange);
            // 
            // lblProductPrice
            // 
            this.lblProductPrice.Location = new System.Drawing.Point(66, 169);
            this.lblProductPrice.Name = StringDecoder.bx(529919558);
            this.lblProductPrice.Size = new System.Drawing.Size(61, 13);
            this.lblProductPrice.TabIndex = 22;
            this.lblProductPrice.Text = StringDecoder.bx(529842813);
            // 
            // Discount
            // 
            this.Discount.Location = new System.Drawing.Point(150, 144);
            this.Discount.Name = StringDecoder.bx(529858647);
            this.Discount.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.Discount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Discount.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.Discount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Discount.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.Discount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.Discount.Properties.NullText = StringDecoder.bx(529919727);
            this.Discount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Discount.Size = new System.Drawing.Size(81, 20);
            this.Discount.TabIndex = 5;
            this.Discount.EditValueChanged += new System.EventHandler(this.calcDiscountChange);
            this.Discount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Discount_KeyDown);
            // 
            // lblDiscount
            // 
            this.lblDiscount.Location = new System.Drawing.Point(66, 147);
            this.lblDiscount.Name = StringDecoder.bx(529842778);
            this.lblDiscount.Size = new System.Drawing.Size(78, 13);
            this.lblDiscount.TabIndex = 24;
            this.lblDiscount.Text = StringDecoder.bx(529842765);
            // 
            // ProductCode
            // 
            this.ProductCode._choosed_id = -1;
            this.ProductCode._moduleName = string.Empty;
            this.ProductCode._sSQL = string.Empty;
            this.ProductCode._sViewValue = string.Empty;
            this.ProductCode._user_id = -1;
            this.ProductCode.IsForBarcode = false;
            this.ProductCode.Location = new System.Drawing.Point(106, 34);
            this.ProductCode.Name = StringDecoder.bx(529849544);
            this.ProductCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.ProductCode.Properties.NullText = string.Empty;
            this.ProductCode.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.ProductCode.Properties.ShowHeader = false;
            this.ProductCode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.ProductCode.Size = new System.Drawing.Size(271, 20);
            this.ProductCode.TabIndex = 1;
            this.ProductCode._valuechanged += new PluginInterface._btnEdit.valuechanged(this.ProductCode_PopupClick);
            this.ProductCode.Enter += new System.EventHandler(this.ProductCode_Enter);
            this.ProductCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProductCode_KeyDown);
            // 
            // lblProductCode
            // 
            this.lblProductCode.Location = new System.Drawing.Point(32, 37);
            this.lblProductCode.Name = StringDecoder.bx(529871271);
            this.lblProductCode.Size = new System.Drawing.Size(68, 13);
            this.lblProductCode.TabIndex = 43;
            this.lblProductCode.Text = StringDecoder.bx(529843118);
            // 
            // ProductName
            // 
            this.ProductName._choosed_id = -1;
            this.ProductName._moduleName = string.Empty;
            this.ProductName._sSQL = string.Empty;
            this.ProductName._sViewValue = string.Empty;
            this.ProductName._user_id = -1;
            this.ProductName.IsForBarcode = false;
            this.ProductName.Location = new System.Drawing.Point(106, 56);
            this.ProductName.Name = StringDecoder.bx(529849407);
            this.ProductName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.ProductName.Properties.NullText = string.Empty;
            this.ProductName.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.ProductName.Properties.ShowHeader = false;
            this.ProductName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.ProductName.Size = new System.Drawing.Size(271, 20);
            this.ProductName.TabIndex = 2;
            this.ProductName._valuechanged += new PluginInterface._btnEdit.valuechanged(this.ProductName_PopupClick);
            this.ProductName.Enter += new System.EventHandler(this.ProductName_Enter);
            this.ProductName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProductName_KeyDown);
            // 
            // lblProductName
            // 
            this.lblProductName.Location = new System.Drawing.Point(29, 59);
            this.lblProductName.Name = StringDecoder.bx(529919800);
            this.lblProductName.Size = new System.Drawing.Size(71, 13);
            this.lblProductName.TabIndex = 42;
            this.lblProductName.Text = StringDecoder.bx(529843087);
            // 
            // DiscountPercent
            // 
            this.DiscountPercent.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.DiscountPercent.Location = new System.Drawing.Point(379, 144);
            this.DiscountPercent.Name = StringDecoder.bx(529843182);
            this.DiscountPercent.Properties.DisplayFormat.FormatString = StringDecoder.bx(529843166);
            this.DiscountPercent.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.DiscountPercent.Properties.EditFormat.FormatString = StringDecoder.bx(529843166);
            this.DiscountPercent.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.DiscountPercent.Properties.Mask.EditMask = StringDecoder.bx(529843148);
            this.DiscountPercent.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.DiscountPercent.Properties.NullText = StringDecoder.bx(529842999);
            this.DiscountPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DiscountPercent.Size = new System.Drawing.Size(48, 20);
            this.DiscountPercent.TabIndex = 44;
            this.DiscountPercent.TabStop = false;
            this.DiscountPercent.EditValueChanged += new System.EventHandler(this.calcDiscountPercentChange);
            this.DiscountPercent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DiscountPercent_KeyDown);
            // 
            // lblWarrantyToDate
            // 
            this.lblWarrantyToDate.Location = new System.Drawing.Point(67, 217);
            this.lblWarrantyToDate.Name = StringDecoder.bx(529919469);
            this.lblWarrantyToDate.Size = new System.Drawing.Size(76, 13);
            this.lblWarrantyToDate.TabIndex = 92;
            this.lblWarrantyToDate.Text = StringDecoder.bx(529842976);
            // 
            // WarrantyToDate
            // 
            this.WarrantyToDate.EditValue = null;
            this.WarrantyToDate.Location = new System.Drawing.Point(150, 214);
            this.WarrantyToDate.Name = StringDecoder.bx(529918278);
            this.WarrantyToDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.WarrantyToDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.WarrantyToDate.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910354);
            this.WarrantyToDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.WarrantyToDate.Properties.EditFormat.FormatString = StringDecoder.bx(529910354);
            this.WarrantyToDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.WarrantyToDate.Properties.Mask.EditMask = StringDecoder.bx(529921349);
            this.WarrantyToDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.WarrantyToDate.Properties.ReadOnly = true;
            this.WarrantyToDate.Size = new System.Drawing.Size(103, 20);
            this.WarrantyToDate.TabIndex = 91;
            this.WarrantyToDate.TabStop = false;
            // 
            // SeriesNo
            // 
            this.SeriesNo.Location = new System.Drawing.Point(150, 192);
            this.SeriesNo.Name = StringDecoder.bx(529842949);
            this.SeriesNo.Properties.ReadOnly = true;
            this.SeriesNo.Size = new System.Drawing.Size(205, 20);
            this.SeriesNo.TabIndex = 89;
            this.SeriesNo.TabStop = false;
            // 
            // lblSeriesNo
            // 
            this.lblSeriesNo.Location = new System.Drawing.Point(67, 195);
            this.lblSeriesNo.Name = StringDecoder.bx(529914972);
            this.lblSeriesNo.Size = new System.Drawing.Size(60, 13);
            this.lblSeriesNo.TabIndex = 90;
            this.lblSeriesNo.Text = StringDecoder.bx(529843064);
            // 
            // lblWHSeriesQty
            // 
            this.lblWHSeriesQty.Location = new System.Drawing.Point(67, 239);
            this.lblWHSeriesQty.Name = StringDecoder.bx(529919993);
            this.lblWHSeriesQty.Size = new System.Drawing.Size(77, 13);
            this.lblWHSeriesQty.TabIndex = 94;
            this.lblWHSeriesQty.Text = StringDecoder.bx(529843031);
            // 
            // WHSeriesQty
            // 
            this.WHSeriesQty.Location = new System.Drawing.Point(150, 236);
            this.WHSeriesQty.Name = StringDecoder.bx(529842362);
            this.WHSeriesQty.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.WHSeriesQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.WHSeriesQty.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.WHSeriesQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.WHSeriesQty.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.WHSeriesQty.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.WHSeriesQty.Properties.NullText = StringDecoder.bx(529919727);
            this.WHSeriesQty.Properties.ReadOnly = true;
            this.WHSeriesQty.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.WHSeriesQty.Size = new System.Drawing.Size(103, 20);
            this.WHSeriesQty.TabIndex = 93;
            this.WHSeriesQty.TabStop = false;
            // 
            // lblInvQty
            // 
            this.lblInvQty.Location = new System.Drawing.Point(68, 81);
            this.lblInvQty.Name = StringDecoder.bx(529919846);
            this.lblInvQty.Size = new System.Drawing.Size(54, 13);
            this.lblInvQty.TabIndex = 96;
            this.lblInvQty.Text = StringDecoder.bx(529842350);
            // 
            // InvQty
            // 
            this.InvQty.Location = new System.Drawing.Point(150, 78);
            this.InvQty.Name = StringDecoder.bx(529842315);
            this.InvQty.Properties.DisplayFormat.FormatString = StringDecoder.bx(529923959);
            this.InvQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.InvQty.Properties.EditFormat.FormatString = StringDecoder.bx(529842837);
            this.InvQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.InvQty.Properties.Mask.EditMask = StringDecoder.bx(529842934);
            this.InvQty.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.InvQty.Properties.NullText = StringDecoder.bx(529842903);
            this.InvQty.Properties.ReadOnly = true;
            this.InvQty.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.InvQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.InvQty.Size = new System.Drawing.Size(81, 20);
            this.InvQty.TabIndex = 95;
            this.InvQty.ToolTip = StringDecoder.bx(529842426);
            // 
            // Amount
            // 
            this.Amount.Location = new System.Drawing.Point(279, 122);
            this.Amount.Name = StringDecoder.bx(529858977);
            this.Amount.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.Amount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Amount.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.Amount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Amount.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.Amount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.Amount.Properties.NullText = StringDecoder.bx(529919727);
            this.Amount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Amount.Size = new System.Drawing.Size(98, 20);
            this.Amount.TabIndex = 97;
            this.Amount.TabStop = false;
            this.Amount.EditValueChanged += new System.EventHandler(this.calcProductPrice);
            // 
            // lblTotal1
            // 
            this.lblTotal1.Location = new System.Drawing.Point(233, 125);
            this.lblTotal1.Name = StringDecoder.bx(529919104);
            this.lblTotal1.Size = new System.Drawing.Size(43, 13);
            this.lblTotal1.TabIndex = 98;
            this.lblTotal1.Text = StringDecoder.bx(529842209);
            // 
            // lblTotal2
            // 
            this.lblTotal2.Location = new System.Drawing.Point(233, 147);
            this.lblTotal2.Name = StringDecoder.bx(529919185);
            this.lblTotal2.Size = new System.Drawing.Size(43, 13);
            this.lblTotal2.TabIndex = 100;
            this.lblTotal2.Text = StringDecoder.bx(529842209);
            // 
            // DiscountAmount
            // 
            this.DiscountAmount.Location = new System.Drawing.Point(279, 144);
            this.DiscountAmount.Name = StringDecoder.bx(529842198);
            this.DiscountAmount.Properties.DisplayFormat.FormatString = StringDecoder.bx(529910532);
            this.DiscountAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.DiscountAmount.Properties.EditFormat.FormatString = StringDecoder.bx(529910532);
            this.DiscountAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.DiscountAmount.Properties.Mask.EditMask = StringDecoder.bx(529910532);
            this.DiscountAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.DiscountAmount.Properties.NullText = StringDecoder.bx(529919727);
            this.DiscountAmount.Properties.ReadOnly = true;
            this.DiscountAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DiscountAmount.Size = new System.Drawing.Size(98, 20);
            this.DiscountAmount.TabIndex = 99;
            this.DiscountAmount.TabStop = false;
            // 
            // lblTotal3
            // 
            this.lblTotal3.Location = new System.Drawing.Point(233, 169);
            this.lblTotal3.Name = StringDecoder.bx(529861917);
            this.lblTotal3.Size = new System.Drawing.Size(43, 13);
            this.lblTotal3.TabIndex = 101;
            this.lblTotal3.Text = StringDecoder.bx(529842209);
            // 
            // tbPurchaseUnitNew
            // 
            this.tbPurchaseUnitNew.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.tbPurchaseUnitNew.Location = new System.Drawing.Point(324, 100);
            this.tbPurchaseUnitNew.Name = StringDecoder.bx(529842188);
            this.tbPurchaseUnitNew.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.tbPurchaseUnitNew.Properties.Appearance.Options.UseBackColor = true;
            this.tbPurchaseUnitNew.Properties.DisplayFormat.FormatString = StringDecoder.bx(529923959);
            this.tbPurchaseUnitNew.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbPurchaseUnitNew.Properties.EditFormat.FormatString = StringDecoder.bx(529842837);
            this.tbPurchaseUnitNew.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbPurchaseUnitNew.Properties.Mask.EditMask = StringDecoder.bx(529842934);
            this.tbPurchaseUnitNew.Properties.NullText = StringDecoder.bx(529842903);
            this.tbPurchaseUnitNew.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbPurchaseUnitNew.Size = new System.Drawing.Size(53, 20);
            this.tbPurchaseUnitNew.TabIndex = 102;
            this.tbPurchaseUnitNew.ToolTip = StringDecoder.bx(529842298);
            this.tbPurchaseUnitNew.Visible = false;
            this.tbPurchaseUnitNew.EditValueChanged += new System.EventHandler(this.calcReceiptQtyChange);
            // 
            // lbTotalQty
            // 
            this.lbTotalQty.Location = new System.Drawing.Point(233, 103);
            this.lbTotalQty.Name = StringDecoder.bx(529842611);
            this.lbTotalQty.Size = new System.Drawing.Size(88, 13);
            this.lbTotalQty.TabIndex = 103;
            this.lbTotalQty.Text = StringDecoder.bx(529842593);
            this.lbTotalQty.Visible = false;
            // 
            // btnQtyCalc
            // 
            this.btnQtyCalc.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnQtyCalc.Location = new System.Drawing.Point(208, 99);
            this.btnQtyCalc.Name = StringDecoder.bx(529842566);
            this.btnQtyCalc.Size = new System.Drawing.Size(23, 21);
            this.btnQtyCalc.TabIndex = 104;
            this.btnQtyCalc.Text = StringDecoder.bx(529842682);
            this.btnQtyCalc.ToolTip = StringDecoder.bx(529842661);
            this.btnQtyCalc.Click += new System.EventHandler(this.btnQtyCalc_Click);
            // 
            // btnGetSeries
            // 
            this.btnGetSeries.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnGetSeries.Appearance.Options.UseBackColor = true;
            this.btnGetSeries.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnGetSeries.Location = new System.Drawing.Point(357, 192);
            this.btnGetSeries.Name = StringDecoder.bx(529843876);
            this.btnGetSeries.Size = new System.Drawing.Size(20, 20);
            this.btnGetSeries.TabIndex = 106;
            this.btnGetSeries.Text = StringDecoder.bx(529923071);
            this.btnGetSeries.ToolTip = StringDecoder.bx(529843869);
            this.btnGetSeries.Click += new System.EventHandler(this.btnGetSeries_Click);
            // 
            // ManageLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 364);
            this.Controls.Add(this.btnGetSeries);
            this.Controls.Add(this.btnQtyCalc);
            this.Controls.Add(this.tbPurchaseUnitNew);
            this.Controls.Add(this.lbTotalQty);
            this.Controls.Add(this.lblTotal3);
            this.Controls.Add(this.lblTotal2);
            this.Controls.Add(this.DiscountAmount);
            this.Controls.Add(this.lblTotal1);
            this.Controls.Add(this.Amount);
            this.Controls.Add(this.lblInvQty);
            this.Controls.Add(this.InvQty);
            this.Controls.Add(this.lblWHSeriesQty);
            this.Controls.Add(this.WHSeriesQty);
            this.Controls.Add(this.lblWarrantyToDate);
            this.Controls.Add(this.WarrantyToDate);
            this.Controls.Add(this.SeriesNo);
            this.Controls.Add(this.lblSeriesNo);
            this.Controls.Add(this.DiscountPercent);
            this.Controls.Add(this.ProductCode);
            this.Controls.Add(this.lblProductCode);
            this.Controls.Add(this.ProductName);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblDiscount);
            this.Controls.Add(this.Discount);
            this.Controls.Add(this.tbProductPrice);
            this.Controls.Add(this.lblProductPrice);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblBarcode);
            this.Controls.Add(this.ProductCodeBeforeRule);
            this.Controls.Add(this.tbProductPriceTotal);
            this.Controls.Add(this.ProductPriceOld);
            this.Controls.Add(this.QtyToSave);
            this.Controls.Add(this.Remark);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.ProductUnit);
            this.Controls.Add(this.lblQty);
            this.Controls.Add(this.lblPrice);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = StringDecoder.bx(529843914);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringDecoder.bx(529843914);
            this.Load += new System.EventHandler(this.ManageLine_Load);
            this.Shown += new System.EventHandler(this.ManageLine_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProductUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Remark.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyToSave.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductPriceOld.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProductPriceTotal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductCodeBeforeRule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProductPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Discount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiscountPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarrantyToDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarrantyToDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SeriesNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WHSeriesQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Amount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiscountAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPurchaseUnitNew.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
