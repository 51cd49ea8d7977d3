/*
 * Runs a dialog for one goods-movement line that belongs to a Manage form; that form's warehouse,
 * date, receipt number, tbJorNumber value and grid data steer nearly every branch.
 * ManageLine_Shown either prepares a new line (i_ID -1) or reads the stored line, scales its
 * quantity and prices by GetUnitRate, and works out the remaining stock. The barcode search, the
 * two product lookups and ChooseSeries then fill the product, batch, stock and automatic-discount
 * fields. A chain of EditValueChanged handlers keeps quantity, price, discount, percent and
 * amounts in step, and the syncingLookups, percentSync and amountSync flags stop handlers from
 * feeding back into each other. btSave_Click validates the input, then inserts or updates inside
 * one SqlTransaction on the shared Conn, hands that transaction to the parent's Save_Tulult before
 * commit, and in add mode resets the form for the next line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraTab;
using System.Data.SqlClient;
using PluginInterface;
using PluginForms;
using EMD_Staffs;
using EBarimt_Staffs;
using Newtonsoft.Json;
using EPos_Kanb_Staffs;
using Digipay_Staffs;

namespace Pos_Move {
	public partial class ManageLine : PluginInterface.FormPlugin {

        /// <summary>
        /// Sent as the insert's DateTime parameter only when full_id is empty; when there is a
        /// full_id that parameter goes as DBNull instead.
        /// </summary>
        public DateTime systemdate;
        /// <summary>
        /// The owning Manage form. Its bteFromWH, deDate, tbNdReceiptNumber, tbJorNumber and grid
        /// data are read throughout, and ManageLine_Load dereferences it without a check, so it
        /// must be set before the form loads.
        /// </summary>
        public Manage parent_form;
        public bool is_confirmed = false;
        /// <summary>
        /// Upper bound for calcReceiptQty, checked in btSave_Click. Edit mode fills it from the
        /// stored line and add mode from the chosen receipt line; otherwise it stays 0.
        /// </summary>
        private int receiptMaxQty;
        /// <summary>
        /// Per-unit receipt discount and price; calcReceiptQty_EditValueChanged multiplies both by
        /// the receipt quantity.
        /// </summary>
        private decimal receiptDiscount = decimal.Zero;
        private decimal receiptPrice = decimal.Zero;
        /// <summary>
        /// Stored quantity before unit scaling, set in edit mode. ChooseSeries puts it into the
        /// chooser's dtTemp_Used_Series row together with the current batch.
        /// </summary>
        private decimal originalQty = decimal.Zero;
        /// <summary>
        /// Whichever of cbBarcode, beProductCode or beProductName was used last. It decides where
        /// the saved barcode comes from, whether FillProductInfo rewrites the barcode text, and
        /// which control gets focus after an insert.
        /// </summary>
        private System.Windows.Forms.Control lastFocusedInput = null;
        /// <summary>
        /// Key code stored by cbBarcode_KeyDown and read by cbBarcode_KeyPress for the KeyPress
        /// that follows it.
        /// </summary>
        private Keys lastKey;

        /// <summary>
        /// One DataSet shared by every Fill in this form. Tables are addressed by name, so
        /// lineTable, productTable and the shared work table are reused by later fills under the
        /// same names.
        /// </summary>
        private System.Data.DataSet dataSet = new System.Data.DataSet();
        /// <summary>
        /// Parent document identifier, empty when there is none. It switches the insert's id and
        /// date parameters, the Save_Tulult call after each save, and the stock add-back in
        /// ManageLine_Shown.
        /// </summary>
        public string full_id = string.Empty;
        /// <summary>
        /// -1 while adding; otherwise the id of the line being edited. After a successful insert it
        /// holds the new id only long enough to focus the grid row, then returns to -1 so the form
        /// keeps adding.
        /// </summary>
        public int i_ID = -1;
        /// <summary>
        /// Name of the table filled by the remaining-stock procedures. Its first row also carries
        /// the threshold quantity, eventPrice and note that the automatic discount uses.
        /// </summary>
        private string lineTable = StringLookup.bz(-69682332);
        /// <summary>
        /// Name of the table filled by LoadProducts; it is searched by barcode in btSearch_Click
        /// and by id when a barcode is needed.
        /// </summary>
        private string productTable = StringLookup.bz(-69682315);
        /// <summary>
        /// Receipt line picked in ManageLine_Shown. It stays -1 without a receipt number, in edit
        /// mode, or when the chooser is cancelled, and is sent to the insert unchanged.
        /// </summary>
        private int ndLineId = -1;
        /// <summary>
        /// Item picked from the tbJorNumber lines in ManageLine_Shown. It stays empty unless that
        /// step ran, and is sent to the insert unchanged.
        /// </summary>
        private string jorItemId = string.Empty;
        /// <summary>
        /// Name of the control that last received focus; Control_Enter compares it with the new
        /// control to detect that focus left a product lookup.
        /// </summary>
        private string lastControlName = string.Empty;
        /// <summary>
        /// Re-entry guard for the code/name mirroring. It is false only while one lookup's id is
        /// being copied to the other.
        /// </summary>
        private bool syncingLookups = true;
        /// <summary>
        /// Guard between calcDiscount and calcDiscountPercent. Each handler writes the other field
        /// with this flag false, so the second handler returns early instead of recomputing back
        /// and forth.
        /// </summary>
        private bool percentSync = true;
        /// <summary>
        /// Cleared while calcPrice_EditValueChanged writes calcAmount, so
        /// calcAmount_EditValueChanged does not turn that amount back into a price.
        /// </summary>
        private bool amountSync = true;

        /// <summary>
        /// Sets the save and cancel button pictures. Each lookup's _dbchange is wired to the
        /// partner lookup's refresh, so a data change in the code lookup reaches the name lookup
        /// and the reverse.
        /// </summary>
        public ManageLine() {
            InitializeComponent();
            btSave.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject(StringLookup.bz(-69719306));
            btCancel.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject(StringLookup.bz(-69719549));
            beProductCode._dbchange += new PluginInterface._btnEdit.dbchange(RefreshNameLookup);
            beProductName._dbchange += new PluginInterface._btnEdit.dbchange(RefreshCodeLookup);
        }

        /// <summary>
        /// When the parent has a receipt number, switches to receipt mode. Discount and price
        /// become read-only, the receipt quantity is shown and the amount becomes editable, because
        /// in that mode the handlers derive price from amount.
        /// </summary>
        private void ManageLine_Load(object sender, EventArgs e) {
            // Only direct children are hooked. Focus moving into btSave or btCancel raises
            // panelControl1's Enter, which is why Control_Enter lists that panel's name.
            foreach (System.Windows.Forms.Control control in Controls) {
                control.Enter += new System.EventHandler(Control_Enter);
            }
            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty) {
                labelControl6.Text = StringLookup.bz(-69682554);
                calcDiscount.Properties.ReadOnly = true;
                labelReceiptQty.Visible = true;
                calcReceiptQty.Visible = true;
                calcPrice.Properties.ReadOnly = true;
                calcAmount.Properties.ReadOnly = false;
            }
        }

        /// <summary>
        /// Add mode starts the loading dialog; edit mode reads the stored line and fills every
        /// field. Both modes then clear isLoading, and for new lines only the method picks the
        /// receipt line or tbJorNumber item that this line belongs to.
        /// </summary>
        private void ManageLine_Shown(object sender, EventArgs e) {
            LoadState state = new LoadState();
            state.owner = this;
            // For a new line, a fresh LoadState with empty search values and an empty DataSet is
            // passed to ShowLoading, with state.LoadLookupData as its TheProcess delegate and
            // state.ApplyLookupSql as TheActionIfSucceed.
            if (i_ID == -1) {
                this.Text = StringLookup.bz(-69682525);
                state.resultSet = new System.Data.DataSet();
                state.productCode = string.Empty;
                state.productName = string.Empty;
                PluginInterface.FormPlugin.ShowLoading(new PluginInterface.FLoadingForm.TheProcess(state.LoadLookupData), new PluginInterface.FLoadingForm.TheActionIfSucceed(state.ApplyLookupSql), StringLookup.bz(-69682450));
            } else {
                this.Text = StringLookup.bz(-69682651);
                // Edit mode joins the query text with i_ID and reads the result into a table.
                // Rows[0] is read directly, so the stored line must exist.
                PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69682602) + i_ID.ToString(), StringLookup.bz(-69646416));
                DataRow row = dataSet.Tables[StringLookup.bz(-69646416)].Rows[0];
                cbBarcode.Text = row[StringLookup.bz(-69717582)].ToString();
                beProductCode._moduleName = StringLookup.bz(-69683028);
                // The code lookup's SQL combines the source warehouse id with a value from the
                // stored row. The name lookup then gets the code lookup's first table and SQL
                // through SetWithoutLoad.
                beProductCode._sSQL = StringLookup.bz(-69646394) + parent_form.bteFromWH._choosed_id.ToString() + StringLookup.bz(-69646788) + row[StringLookup.bz(-69647963)].ToString();
                beProductCode._sViewValue = StringLookup.bz(-69683022);
                beProductName._moduleName = StringLookup.bz(-69683028);
                beProductName.SetWithoutLoad(beProductCode.ds.Tables[0], beProductCode._sSQL);
                beProductName._sViewValue = StringLookup.bz(-69682273);
                // Receipt mode keeps the stored receipt quantity, cap, discount and price. Each
                // value is taken only when it is not in FormPlugin.NULL, so a missing value leaves
                // receiptMaxQty at 0 and the amounts at zero.
                if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty) {
                    if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69702733)]))
                        calcReceiptQty.EditValue = row[StringLookup.bz(-69702733)];
                    if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69647948)]))
                        receiptMaxQty = System.Convert.ToInt32(row[StringLookup.bz(-69647948)]);
                    if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69647930)]))
                        receiptDiscount = System.Convert.ToDecimal(row[StringLookup.bz(-69647930)]);
                    if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69647915)]))
                        receiptPrice = System.Convert.ToDecimal(row[StringLookup.bz(-69647915)]);
                }
                decimal qty = decimal.Zero;
                decimal price = decimal.Zero;
                decimal netPrice = decimal.Zero;
                // With is_no_hasah_strict on and one column null, the quantity comes from a second
                // column; otherwise it comes from a third column. If the chosen column is null,
                // qty stays 0.
                if (PluginInterface.FormPlugin.DefaultSettings.is_no_hasah_strict && PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69647877)])) {
                    if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69648119)]))
                        qty = System.Convert.ToDecimal(row[StringLookup.bz(-69648119)]);
                } else if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69707927)])) {
                    qty = System.Convert.ToDecimal(row[StringLookup.bz(-69707927)]);
                }
                if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69718189)]))
                    price = System.Convert.ToDecimal(row[StringLookup.bz(-69718189)]);
                if (!PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69718161)]))
                    netPrice = System.Convert.ToDecimal(row[StringLookup.bz(-69718161)]);
                memoChangeLog.Text = row[StringLookup.bz(-69725617)].ToString();
                // Selects the product in the name lookup by matching the stored row's code. This
                // must come before the scaling below, because GetUnitRate reads the selected
                // lookup row. When nothing matches, _choosed_id keeps its current value.
                if (beProductName.ds.Tables[0].Select(StringLookup.bz(-69648104) + PluginInterface.FormPlugin.EscapeEqualOperator(row[StringLookup.bz(-69707956)].ToString()) + StringLookup.bz(-69705841)).Length != 0)
                    beProductName._choosed_id = System.Convert.ToInt32(beProductName.ds.Tables[0].Select(StringLookup.bz(-69648104) + PluginInterface.FormPlugin.EscapeEqualOperator(row[StringLookup.bz(-69707956)].ToString()) + StringLookup.bz(-69705841))[0][StringLookup.bz(-69713368)]);
                tbPrice.Text = row[StringLookup.bz(-69648082)].ToString();
                // Stored values are scaled for display: quantity is multiplied by the rate and
                // prices are divided by it. Example: stored qty 2, price 120 and rate 12 give
                // calcQty 24 and calcPrice 10, so the amount stays 240.
                calcQty.EditValue = qty * GetUnitRate();
                originalQty = qty;
                calcPrice.EditValue = price / GetUnitRate();
                calcNetPrice.EditValue = netPrice / GetUnitRate();
                // The per-unit discount is price minus net price, e.g. 10 − 8 = 2.
                // calcDiscountAmount is that times the displayed quantity, 2 × 24 = 48.
                calcDiscount.Value = calcPrice.Value - calcNetPrice.Value;
                calcDiscountAmount.Value = calcDiscount.Value * calcQty.Value;
                // In receipt mode the amount is recomputed from the scaled quantity and price,
                // e.g. 24 × 10 = 240.
                if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty)
                    calcAmount.Value = calcQty.Value * calcPrice.Value;
                tbSeriesNo.EditValue = row[StringLookup.bz(-69717726)];
                deExpireDate.EditValue = row[StringLookup.bz(-69713008)];
                // seriesQty stays unscaled for the batch filter below, while calcSeriesQty shows
                // it divided by the rate.
                decimal seriesQty = !PluginInterface.FormPlugin.NULL.Contains(row[StringLookup.bz(-69717706)]) ? System.Convert.ToDecimal(row[StringLookup.bz(-69717706)]) : decimal.Zero;
                calcSeriesQty.EditValue = seriesQty / GetUnitRate();
                // When the warehouse's first column flag is null or false, the remainder is taken
                // from one stored procedure's first row. Otherwise a second procedure returns rows
                // per batch, which are filtered by series number and batch quantity.
                if (PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))) || !System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066)))) {
                    // These parameters go to DBRes right before the Fill that uses them; keep each
                    // group together with its Fill when changing either.
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69707450), System.Data.SqlDbType.NVarChar, 200)).Value = beProductName._GetColumnValue(StringLookup.bz(-69707956));
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69712427), System.Data.SqlDbType.DateTime)).Value = parent_form.deDate.EditValue;
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69711102), System.Data.SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;
                    // The first row is read without a row-count check, so the procedure must
                    // return at least one row.
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69648062), lineTable, System.Data.CommandType.StoredProcedure);
                    if (!PluginInterface.FormPlugin.NULL.Contains(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69709261)]))
                        calcRemainQty.Value = System.Convert.ToDecimal(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69709261)]) * GetUnitRate();
                } else {
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69707450), System.Data.SqlDbType.NVarChar, 200)).Value = beProductName._GetColumnValue(StringLookup.bz(-69707956));
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69726638), System.Data.SqlDbType.DateTime)).Value = parent_form.deDate.EditValue;
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69711102), System.Data.SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69648029), lineTable, System.Data.CommandType.StoredProcedure);
                    // Matches the stored batch by series number and unscaled batch quantity, then
                    // multiplies its remainder by the rate. When no row matches, calcRemainQty
                    // keeps its previous value.
                    DataRow[] seriesRows = dataSet.Tables[lineTable].Select(StringLookup.bz(-69648250) + PluginInterface.FormPlugin.EscapeEqualOperator(tbSeriesNo.Text) + StringLookup.bz(-69648210) + seriesQty.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    if (seriesRows.Length != 0 && !PluginInterface.FormPlugin.NULL.Contains(seriesRows[0][StringLookup.bz(-69709261)]))
                        calcRemainQty.Value = System.Convert.ToDecimal(seriesRows[0][StringLookup.bz(-69709261)]) * GetUnitRate();
                }
                // When there is a parent document, the line's own quantity is added back before
                // btSave_Click compares remainder and quantity. Example: remainder 5 and line
                // quantity 3 show 8, so saving quantity 8 passes.
                if (full_id != string.Empty)
                    calcRemainQty.Value += calcQty.Value;
                // A stored line keeps its product and barcode; only quantities, prices and the
                // batch (through btChooseSeries) can change.
                beProductCode.Properties.ReadOnly = true;
                beProductName.Properties.ReadOnly = true;
                cbBarcode.Properties.ReadOnly = true;
                btSearch.Enabled = false;
            }
            // Once isLoading is false, calcQty_EditValueChanged applies quantity-based discounts.
            // While the fields above were being loaded it skipped them, so the stored discount was
            // kept.
            btSave.Enabled = this.isEditable;
            isLoading = false;
            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty) {
                calcDiscountPercent.Properties.ReadOnly = true;
                // For new lines only, finds the receipt line this goods line belongs to. One
                // candidate is taken directly and several open FNDChooseLine. A cancel returns
                // from the whole method and skips the tbJorNumber step; no candidate shows an
                // error and also returns.
                if (i_ID == -1 && parent_form.tbNdReceiptNumber.Text.Trim() != string.Empty) {
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69709106), System.Data.SqlDbType.NVarChar, 50)).Value = full_id;
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69648181), StringLookup.bz(-69713441));
                    if (dataSet.Tables[StringLookup.bz(-69713441)].Rows.Count > 0) {
                        if (dataSet.Tables[StringLookup.bz(-69713441)].Rows.Count == 1) {
                            ndLineId = System.Convert.ToInt32(dataSet.Tables[StringLookup.bz(-69713441)].Rows[0][StringLookup.bz(-69713368)]);
                        } else {
                            FNDChooseLine lineChooser = new FNDChooseLine();
                            lineChooser.Conn = this.Conn;
                            lineChooser.full_id = full_id;
                            if (lineChooser.ShowDialog() == DialogResult.OK) {
                                ndLineId = lineChooser.nd_line_id;
                                lineChooser.Dispose();
                            } else {
                                lineChooser.Dispose();
                                return;
                            }
                        }
                    } else {
                        PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69647466) + beProductName.Text.Trim() + StringLookup.bz(-69647567));
                        return;
                    }
                    // Seeds the receipt fields from the chosen line. Price, discount and discount
                    // amount are each set to the per-unit value times the receipt quantity, e.g.
                    // price 50 and quantity 3 give 150.
                    if (ndLineId > -1) {
                        PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69670890), System.Data.SqlDbType.Int)).Value = ndLineId;
                        PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69647794), StringLookup.bz(-69713441));
                        if (dataSet.Tables[StringLookup.bz(-69713441)].Rows.Count > 0) {
                            DataRow lineRow = dataSet.Tables[StringLookup.bz(-69713441)].Rows[0];
                            receiptMaxQty = System.Convert.ToInt32(lineRow[StringLookup.bz(-69644820)]);
                            receiptDiscount = System.Convert.ToDecimal(lineRow[StringLookup.bz(-69702874)]);
                            receiptPrice = System.Convert.ToDecimal(lineRow[StringLookup.bz(-69702675)]);
                            calcReceiptQty.EditValue = receiptMaxQty;
                            calcPrice.EditValue = receiptPrice * receiptMaxQty;
                            calcDiscount.EditValue = receiptDiscount * receiptMaxQty;
                            calcDiscountAmount.EditValue = receiptDiscount * receiptMaxQty;
                        }
                    }
                }
            } else {
                calcDiscountPercent.Properties.ReadOnly = false;
            }
            // For new lines with a tbJorNumber value, picks the item in the same way. One row is
            // taken, several open FEJorChooseLine (a cancel leaves jorItemId empty), and no row
            // shows an error. Every branch returns here, ending the method.
            if (!PluginInterface.FormPlugin.NULL.Contains(parent_form.tbJorNumber.EditValue) && parent_form.tbJorNumber.EditValue.ToString() != string.Empty && i_ID == -1) {
                PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69709106), System.Data.SqlDbType.NVarChar, 50)).Value = full_id;
                PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69644807), StringLookup.bz(-69713441));
                if (dataSet.Tables[StringLookup.bz(-69713441)].Rows.Count > 0) {
                    if (dataSet.Tables[StringLookup.bz(-69713441)].Rows.Count == 1) {
                        jorItemId = dataSet.Tables[StringLookup.bz(-69713441)].Rows[0][StringLookup.bz(-69702260)].ToString();
                        return;
                    }
                    FEJorChooseLine jorChooser = new FEJorChooseLine();
                    jorChooser.Conn = this.Conn;
                    jorChooser.full_id = full_id;
                    if (jorChooser.ShowDialog() == DialogResult.OK) {
                        jorItemId = jorChooser.joritem_id;
                        jorChooser.Dispose();
                        return;
                    }
                    jorChooser.Dispose();
                    return;
                }
                PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69645074) + beProductName.Text.Trim() + StringLookup.bz(-69647567));
                return;
            }
        }

        /// <summary>
        /// Only in add mode: opens ChooseSeries when focus leaves beProductCode or beProductName
        /// for any control other than the two lookups, btCancel, panelControl1 or cbBarcode, and
        /// the source warehouse has either of two column flags set to true. These names match the
        /// ones set in InitializeComponent.
        /// </summary>
        private void Control_Enter(object sender, EventArgs e) {
            if (i_ID > -1)
                return;
            string controlName = ((System.Windows.Forms.Control)sender).Name;
            if (lastControlName == StringLookup.bz(-69645205) || lastControlName == StringLookup.bz(-69645186)) {
                if (controlName != StringLookup.bz(-69645205) && controlName != StringLookup.bz(-69645186) && controlName != StringLookup.bz(-69713109) && controlName != StringLookup.bz(-69702253) && controlName != StringLookup.bz(-69644415)) {
                    if ((!PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))) && System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))))
                        || (!PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69644399))) && System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69644399)))))
                        ChooseSeries();
                }
            }
            // Updated on every Enter, so each check compares against the control that was focused
            // just before.
            lastControlName = controlName;
        }

        /// <summary>
        /// Collects every validation message into one string so all problems are shown together;
        /// any message stops the save before a transaction is opened.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e) {
            if (!this.isEditable)
                return;
            string errors = string.Empty;
            if (beProductName._choosed_id == -1)
                errors += StringLookup.bz(-69644380);
            if (calcQty.Text.Trim() == string.Empty)
                errors += StringLookup.bz(-69644303);
            // Quantity must be greater than zero. The check only runs when MiniFunc.isFloat
            // accepts the text; the empty case is caught above.
            if (PluginInterface.FormPlugin.MiniFunc.isFloat(calcQty.Text.Trim()) && System.Convert.ToDouble(calcQty.Text.Trim()) <= 0d)
                errors += StringLookup.bz(-69644490);
            if (calcPrice.Text.Trim() == string.Empty)
                errors += StringLookup.bz(-69644669);
            // Stock check for warehouses with this flag. Both values are rounded to two places
            // first, so remainder 4.999 and quantity 5 compare as 5.00 and 5.00 and pass.
            if (System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69644604))) && System.Math.Round(calcRemainQty.Value, 2) < System.Math.Round(calcQty.Value, 2))
                errors += StringLookup.bz(-69644585);
            // Receipt cap: calcReceiptQty 4 with receiptMaxQty 3 adds the cap message, which
            // includes the 3.
            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty && calcReceiptQty.Value > System.Convert.ToDecimal(receiptMaxQty))
                errors = errors + StringLookup.bz(-69644784) + receiptMaxQty.ToString() + StringLookup.bz(-69722769);
            // A negative net price, meaning the discount is above the price, is refused.
            if (calcNetPrice.Value < decimal.Zero)
                errors += StringLookup.bz(-69645945);
            if (errors != string.Empty) {
                PluginInterface.FormPlugin.SetOrShowErrMsg(errors);
                return;
            }
            // Add mode: the insert command is bound to a new transaction on the shared Conn.
            // Exactly one of full_id and systemdate is sent; the other goes as DBNull.
            if (i_ID == -1) {
                System.Data.SqlClient.SqlTransaction transaction = this.Conn.BeginTransaction();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(StringLookup.bz(-69645864), this.Conn);
                command.Transaction = transaction;
                if (full_id != string.Empty) {
                    command.Parameters.Add(StringLookup.bz(-69709106), System.Data.SqlDbType.NVarChar, 200).Value = full_id;
                    command.Parameters.Add(StringLookup.bz(-69699064), System.Data.SqlDbType.DateTime).Value = System.DBNull.Value;
                } else {
                    command.Parameters.Add(StringLookup.bz(-69709106), System.Data.SqlDbType.NVarChar, 200).Value = System.DBNull.Value;
                    command.Parameters.Add(StringLookup.bz(-69699064), System.Data.SqlDbType.DateTime).Value = systemdate;
                }
                // If the search started from the barcode box, the typed barcode is saved.
                // Otherwise the barcode comes from the product's productTable row, or DBNull when
                // that row is missing.
                if (lastFocusedInput == cbBarcode) {
                    command.Parameters.Add(StringLookup.bz(-69730132), System.Data.SqlDbType.NVarChar, 200).Value = cbBarcode.Text.Trim();
                } else {
                    DataRow[] productRows = dataSet.Tables[productTable].Select(StringLookup.bz(-69699740) + beProductName._choosed_id.ToString());
                    if (productRows.Length != 0)
                        command.Parameters.Add(StringLookup.bz(-69730132), System.Data.SqlDbType.NVarChar, 200).Value = productRows[0][StringLookup.bz(-69717582)];
                    else
                        command.Parameters.Add(StringLookup.bz(-69730132), System.Data.SqlDbType.NVarChar, 200).Value = System.DBNull.Value;
                }
                // Quantity and prices are sent as displayed, together with GetUnitRate; the load
                // path applies the scaling in the other direction.
                command.Parameters.Add(StringLookup.bz(-69707450), System.Data.SqlDbType.NVarChar, 200).Value = beProductName._GetColumnValue(StringLookup.bz(-69707956)).ToString();
                command.Parameters.Add(StringLookup.bz(-69707435), System.Data.SqlDbType.Decimal).Value = calcQty.Value;
                command.Parameters.Add(StringLookup.bz(-69667840), System.Data.SqlDbType.Decimal).Value = GetUnitRate();
                command.Parameters.Add(StringLookup.bz(-69717506), System.Data.SqlDbType.Decimal).Value = calcPrice.Value;
                if (!PluginInterface.FormPlugin.NULL.Contains(calcNetPrice.EditValue))
                    command.Parameters.Add(StringLookup.bz(-69717751), System.Data.SqlDbType.Decimal).Value = calcNetPrice.Value;
                else
                    command.Parameters.Add(StringLookup.bz(-69717751), System.Data.SqlDbType.Decimal).Value = System.DBNull.Value;
                command.Parameters.Add(StringLookup.bz(-69723360), System.Data.SqlDbType.NVarChar, 200).Value = memoChangeLog.Text.Trim();
                command.Parameters.Add(StringLookup.bz(-69711724), System.Data.SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
                // Optional batch fields (series number, batch quantity, expiry) are sent as DBNull
                // when empty or in FormPlugin.NULL.
                if (tbSeriesNo.Text.Trim().Length > 0)
                    command.Parameters.Add(StringLookup.bz(-69726641), System.Data.SqlDbType.NVarChar, 100).Value = tbSeriesNo.Text.Trim();
                else
                    command.Parameters.Add(StringLookup.bz(-69726641), System.Data.SqlDbType.NVarChar, 100).Value = System.DBNull.Value;
                if (!PluginInterface.FormPlugin.NULL.Contains(calcSeriesQty.EditValue) && calcSeriesQty.EditValue.ToString().Trim().Length > 0)
                    command.Parameters.Add(StringLookup.bz(-69717692), System.Data.SqlDbType.Decimal).Value = calcSeriesQty.EditValue;
                else
                    command.Parameters.Add(StringLookup.bz(-69717692), System.Data.SqlDbType.Decimal).Value = System.DBNull.Value;
                if (!PluginInterface.FormPlugin.NULL.Contains(deExpireDate.EditValue) && deExpireDate.EditValue.ToString().Trim().Length > 0)
                    command.Parameters.Add(StringLookup.bz(-69726638), System.Data.SqlDbType.DateTime).Value = deExpireDate.EditValue;
                else
                    command.Parameters.Add(StringLookup.bz(-69726638), System.Data.SqlDbType.DateTime).Value = System.DBNull.Value;
                // ndLineId and jorItemId go as they are, -1 and empty when no receipt line or item
                // was chosen.
                command.Parameters.Add(StringLookup.bz(-69670890), System.Data.SqlDbType.Int).Value = ndLineId;
                command.Parameters.Add(StringLookup.bz(-69642820), System.Data.SqlDbType.NVarChar, 100).Value = jorItemId;
                command.Parameters.Add(StringLookup.bz(-69717786), System.Data.SqlDbType.Bit).Value = PluginInterface.FormPlugin.DefaultSettings.is_no_hasah_strict;
                // The last parameter is text built from the computer name and local_macAddress,
                // placed between looked-up fragments.
                command.Parameters.Add(StringLookup.bz(-69709089), System.Data.SqlDbType.NVarChar, 500).Value = StringLookup.bz(-69709088) + System.Windows.Forms.SystemInformation.ComputerName + StringLookup.bz(-69709302) + PluginInterface.FormPlugin.local_macAddress + StringLookup.bz(-69709293);
                // ExecuteScalar returns the new line id. On an SqlException the transaction is
                // rolled back (a failing rollback is ignored), the server message is shown and the
                // form stays open with i_ID still -1.
                try {
                    i_ID = System.Convert.ToInt32(command.ExecuteScalar());
                } catch (System.Data.SqlClient.SqlException ex) {
                    try {
                        transaction.Rollback();
                    } catch {
                    }
                    PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69642815) + ex.Message);
                    return;
                }
                command.Dispose();
                // With a parent document, Save_Tulult runs on the same transaction before Commit.
                // When it returns false it has rolled the insert back, so i_ID goes back to -1 and
                // the next save inserts again.
                if (parent_form != null && full_id != string.Empty && !parent_form.Save_Tulult(transaction)) {
                    i_ID = -1;
                    return;
                }
                transaction.Commit();
                // The new id is kept for focusing the grid row, and i_ID goes back to -1 so the
                // next save inserts again. The remainder drops by the saved quantity and quantity
                // resets to one unit rate; e.g. remainder 10, saved 4 and rate 1 leave 6 and
                // quantity 1.
                int newId = i_ID;
                i_ID = -1;
                calcRemainQty.Value -= calcQty.Value;
                calcQty.Value = GetUnitRate();
                calcDiscount.Value = decimal.Zero;
                // After a barcode entry the barcode text is selected so the next scan replaces it;
                // otherwise focus returns to the lookup that was used.
                if (lastFocusedInput.Name == cbBarcode.Name) {
                    cbBarcode.Select();
                    cbBarcode.SelectAll();
                } else {
                    lastFocusedInput.Select();
                }
                // The parent reloads its table and moves its grid to the new row, matching the id
                // column against newId.
                IsDBChanged = true;
                if (parent_form != null) {
                    parent_form.IsDBChanged = true;
                    parent_form.LoadTable();
                    this.SetFocusNewRow_OnGrid(parent_form.gvGrid, parent_form.Data.Tables[parent_form.tMainTable], newId, StringLookup.bz(-69713368));
                }
                // In receipt mode one line ends the dialog with OK; otherwise the form stays open
                // for the next line.
                if (parent_form != null && parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty) {
                    this.DialogResult = DialogResult.OK;
                    return;
                }
            } else {
                // Edit mode updates the row whose id is joined into the command text, inside a new
                // transaction. Product, barcode, ndLineId and jorItemId are not sent again.
                System.Data.SqlClient.SqlTransaction transaction = this.Conn.BeginTransaction();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(StringLookup.bz(-69642966) + i_ID.ToString() + StringLookup.bz(-69642366), this.Conn);
                command.Transaction = transaction;
                if (full_id != string.Empty)
                    command.Parameters.Add(StringLookup.bz(-69709106), System.Data.SqlDbType.NVarChar, 200).Value = full_id;
                else
                    command.Parameters.Add(StringLookup.bz(-69709106), System.Data.SqlDbType.NVarChar, 200).Value = System.DBNull.Value;
                command.Parameters.Add(StringLookup.bz(-69707435), System.Data.SqlDbType.Decimal).Value = calcQty.Text.Trim();
                command.Parameters.Add(StringLookup.bz(-69667840), System.Data.SqlDbType.Decimal).Value = GetUnitRate();
                command.Parameters.Add(StringLookup.bz(-69717506), System.Data.SqlDbType.Decimal).Value = calcPrice.Value;
                if (!PluginInterface.FormPlugin.NULL.Contains(calcNetPrice.EditValue))
                    command.Parameters.Add(StringLookup.bz(-69717751), System.Data.SqlDbType.Decimal).Value = calcNetPrice.Value;
                else
                    command.Parameters.Add(StringLookup.bz(-69717751), System.Data.SqlDbType.Decimal).Value = System.DBNull.Value;
                command.Parameters.Add(StringLookup.bz(-69723360), System.Data.SqlDbType.NVarChar, 200).Value = memoChangeLog.Text.Trim();
                if (tbSeriesNo.Text.Trim().Length > 0)
                    command.Parameters.Add(StringLookup.bz(-69726641), System.Data.SqlDbType.NVarChar, 100).Value = tbSeriesNo.Text.Trim();
                else
                    command.Parameters.Add(StringLookup.bz(-69726641), System.Data.SqlDbType.NVarChar, 100).Value = System.DBNull.Value;
                if (!PluginInterface.FormPlugin.NULL.Contains(calcSeriesQty.EditValue) && calcSeriesQty.EditValue.ToString().Trim().Length > 0)
                    command.Parameters.Add(StringLookup.bz(-69717692), System.Data.SqlDbType.Decimal).Value = calcSeriesQty.EditValue;
                else
                    command.Parameters.Add(StringLookup.bz(-69717692), System.Data.SqlDbType.Decimal).Value = System.DBNull.Value;
                if (!PluginInterface.FormPlugin.NULL.Contains(deExpireDate.EditValue) && deExpireDate.EditValue.ToString().Trim().Length > 0)
                    command.Parameters.Add(StringLookup.bz(-69726638), System.Data.SqlDbType.DateTime).Value = deExpireDate.EditValue;
                else
                    command.Parameters.Add(StringLookup.bz(-69726638), System.Data.SqlDbType.DateTime).Value = System.DBNull.Value;
                command.Parameters.Add(StringLookup.bz(-69711724), System.Data.SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
                command.Parameters.Add(StringLookup.bz(-69717786), System.Data.SqlDbType.Bit).Value = PluginInterface.FormPlugin.DefaultSettings.is_no_hasah_strict;
                command.Parameters.Add(StringLookup.bz(-69709089), System.Data.SqlDbType.NVarChar, 500).Value = StringLookup.bz(-69709088) + System.Windows.Forms.SystemInformation.ComputerName + StringLookup.bz(-69709302) + PluginInterface.FormPlugin.local_macAddress + StringLookup.bz(-69709293);
                try {
                    // No affected-row count is checked; only an SqlException stops the commit,
                    // after a rollback and an error message.
                    command.ExecuteNonQuery();
                } catch (System.Data.SqlClient.SqlException ex) {
                    try {
                        transaction.Rollback();
                    } catch {
                    }
                    PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69642470) + ex.Message);
                    return;
                }
                command.Dispose();
                // As in add mode, Save_Tulult gets the transaction first and a false result
                // returns before Commit.
                if (parent_form != null && full_id != string.Empty && !parent_form.Save_Tulult(transaction))
                    return;
                transaction.Commit();
                IsDBChanged = true;
                // Closes with OK after the commit; btCancel is the form's CancelButton for the
                // other way out.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Reloads productTable for the parent's current source warehouse; it is called after a
        /// barcode or product has been created, so that searches can find it.
        /// </summary>
        private void LoadProducts() {
            PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69711102), System.Data.SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69642415), productTable);
        }

        /// <summary>
        /// Asks the database about a product, by code or by name (the other argument goes as
        /// DBNull), for the source warehouse. The product is blocked when rows come back but none
        /// pass the filter, or when the first passing row's flag column is false; one message is
        /// shown for each non-empty argument. When no rows come back it returns false and shows a
        /// message only for a code.
        /// </summary>
        private bool IsProductBlocked(string code, string name) {
            bool blocked = false;
            PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69711102), System.Data.SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;
            if (code != string.Empty)
                PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69707450), System.Data.SqlDbType.NVarChar, 200)).Value = code;
            else
                PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69707450), System.Data.SqlDbType.NVarChar, 200)).Value = System.DBNull.Value;
            if (name != string.Empty)
                PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69643857), System.Data.SqlDbType.NVarChar, 200)).Value = name;
            else
                PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69643857), System.Data.SqlDbType.NVarChar, 200)).Value = System.DBNull.Value;
            PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69643845), StringLookup.bz(-69713441));
            if (dataSet.Tables[StringLookup.bz(-69713441)].Rows.Count > 0) {
                // Filters the returned rows with a fixed select expression; the outcome depends on
                // which rows pass.
                DataRow[] rows = dataSet.Tables[StringLookup.bz(-69713441)].Select(StringLookup.bz(-69644047));
                if (rows.Length == 0) {
                    blocked = true;
                    if (code != string.Empty)
                        PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69644257) + code + StringLookup.bz(-69644265));
                    if (name != string.Empty)
                        PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69644257) + name + StringLookup.bz(-69643354));
                } else if (!System.Convert.ToBoolean(rows[0][StringLookup.bz(-69643461)])) {
                    blocked = true;
                    if (code != string.Empty)
                        PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69644257) + code + StringLookup.bz(-69643445));
                    if (name != string.Empty)
                        PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69644257) + name + StringLookup.bz(-69643558));
                }
            } else if (code != string.Empty) {
                PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69644257) + code + StringLookup.bz(-69643681));
            }
            return blocked;
        }

        /// <summary>
        /// Copies the chosen id to the name lookup with syncingLookups cleared, so if that raises
        /// beProductName_ValueChanged it returns at once. Then, for new lines only, FillProductInfo
        /// reloads price, stock, discount and barcode.
        /// </summary>
        private void beProductCode_ValueChanged(object[] answers){
            if (!syncingLookups) return;
            syncingLookups = false;
            beProductName._choosed_id = beProductCode._choosed_id;
            syncingLookups = true;
            if (i_ID == -1)
                FillProductInfo();
        }

        /// <summary>
        /// Mirror of beProductCode_ValueChanged: copies the id to the code lookup under the same
        /// guard, then refreshes the product fields for new lines.
        /// </summary>
        private void beProductName_ValueChanged(object[] answers){
            if (!syncingLookups) return;
            syncingLookups = false;
            beProductCode._choosed_id = beProductName._choosed_id;
            syncingLookups = true;
            if (i_ID == -1)
                FillProductInfo();
        }

        /// <summary>
        /// Return starts the barcode search for new lines; every key code is stored in lastKey for
        /// cbBarcode_KeyPress.
        /// </summary>
        private void cbBarcode_KeyDown(object sender, KeyEventArgs e){
            if (e.KeyCode == Keys.Return) {
                lastKey = Keys.Return;
                if (i_ID == -1)
                    btSearch_Click(null, null);
            } else {
                lastKey = e.KeyCode;
            }
        }

        /// <summary>
        /// Records that the code lookup was used last, which btSave_Click, FillProductInfo and the
        /// post-save focus consult.
        /// </summary>
        private void beProductCode_Enter(object sender, EventArgs e){
            lastFocusedInput = this.beProductCode;
        }

        /// <summary>
        /// Records that the name lookup was used last.
        /// </summary>
        private void beProductName_Enter(object sender, EventArgs e){
            lastFocusedInput = this.beProductName;
        }

        /// <summary>
        /// Finds the typed barcode in productTable. A hit whose flag column is false is refused;
        /// any other hit selects the product, may open ChooseSeries for flagged warehouses, and
        /// moves to quantity. A miss offers to attach the barcode to an existing product (answer 1)
        /// or create a new product (answer 2). After either dialog succeeds, the products are
        /// reloaded and the search runs again.
        /// </summary>
        private void btSearch_Click(object sender, EventArgs e){
            if (cbBarcode.Text.Trim().Length == 0)
                return;
            // btSearch is disabled for stored lines, so this also stops Return in the barcode box
            // from searching in edit mode.
            if (!this.btSearch.Enabled)
                return;
            // Set before the product is chosen so FillProductInfo keeps the typed barcode text
            // instead of replacing it from productTable.
            lastFocusedInput = this.cbBarcode;
            // A new product starts with no batch; ChooseSeries fills these fields again when the
            // warehouse needs one.
            tbSeriesNo.EditValue = System.DBNull.Value;
            deExpireDate.EditValue = System.DBNull.Value;
            calcSeriesQty.Value = decimal.Zero;
            DataRow[] products = dataSet.Tables[productTable].Select(StringLookup.bz(-69640798) + PluginInterface.FormPlugin.EscapeEqualOperator(cbBarcode.EditValue.ToString().Trim()) + StringLookup.bz(-69705841));
            if (products.Length > 0) {
                if (!System.Convert.ToBoolean(products[0][StringLookup.bz(-69643461)])) {
                    cbBarcode.Select();
                    cbBarcode.SelectAll();
                    PluginInterface.FormPlugin.SetOrShowErrMsg(cbBarcode.Text.Trim() + StringLookup.bz(-69640777));
                    return;
                }
                beProductName._choosed_id = System.Convert.ToInt32(products[0][StringLookup.bz(-69713368)]);
                if ((!PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))) && System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))))
                    || (!PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69644399))) && System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69644399)))))
                    ChooseSeries();
                calcQty.Select();
                calcQty.SelectAll();
                return;
            }
            string barcode = cbBarcode.EditValue.ToString().Trim();
            // Clearing the product can run the mirroring and FillProductInfo path, which empties
            // cbBarcode when the id is -1, so the trimmed barcode is written back straight after.
            this.beProductName._choosed_id = -1;
            cbBarcode.EditValue = barcode;
            PluginForms.ProductChoiceForm choiceForm = new PluginForms.ProductChoiceForm();
            if (choiceForm.ShowDialog() != DialogResult.OK) {
                choiceForm.Dispose();
                return;
            }
            int answer = choiceForm.answer_is;
            choiceForm.Dispose();
            if (answer == 1) {
                // Before the attach-barcode dialog opens, a query result with a non-zero value in
                // its first row is refused while is_only_import_price_from_0 is set.
                PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69640866), StringLookup.bz(-69640843));
                if (dataSet.Tables[StringLookup.bz(-69640843)].Rows.Count > 0 && (!PluginInterface.FormPlugin.NULL.Contains(dataSet.Tables[StringLookup.bz(-69640843)].Rows[0][StringLookup.bz(-69641082)])) && System.Convert.ToInt32(dataSet.Tables[StringLookup.bz(-69640843)].Rows[0][StringLookup.bz(-69641082)]) != 0
                && PluginInterface.FormPlugin.DefaultSettings.is_only_import_price_from_0) {
                    PluginInterface.FormPlugin.SetOrShowErrMsg(StringLookup.bz(-69641067)); return;
                }
                PluginForms.FAddBarcode xf = new FAddBarcode();
                xf.Conn = this.Conn;
                xf.tbBarcode.Text = barcode;
                // Both lookups of the barcode dialog share a DataTable.Copy of the code lookup's
                // first table, so edits there leave this form's lookup data untouched.
                DataTable tempDataTable = new DataTable();
                tempDataTable = beProductCode.ds.Tables[0].Copy();
                xf.lueProductCode.Properties.DataSource = tempDataTable;
                xf.lueProductName.Properties.DataSource = tempDataTable;
                // On OK, the product list and both lookups are refreshed before the recursive
                // search, so the new barcode can be found; a cancel just disposes the dialog.
                if (xf.ShowDialog() == DialogResult.OK) {
                    LoadProducts();
                    RefreshNameLookup();
                    RefreshCodeLookup();
                    xf.Dispose();
                    this.btSearch_Click(null, null);
                } else xf.Dispose();
            } else if (answer == 2) {
                // Creating a product starts with the scanned barcode fixed and focus on the name
                // field.
                PluginForms.FCreateProduct xf = new PluginForms.FCreateProduct();
                xf.Conn = this.Conn;
                xf.isEditable = this.isEditable;
                xf.warehouse_id = parent_form.bteFromWH._choosed_id;
                xf.tbBarCode.Text = cbBarcode.Text.Trim();
                xf.tbBarCode.Properties.ReadOnly = true;
                xf.tbName.Select();
                xf.tbName.SelectAll();
                if (xf.ShowDialog() == DialogResult.OK) {
                    LoadProducts();
                    RefreshNameLookup();
                    RefreshCodeLookup();
                    xf.Dispose();
                    this.btSearch_Click(null, null);
                } else xf.Dispose();
            }
        }

        /// <summary>
        /// Refreshes every product-dependent field after the selection changes in add mode: batch
        /// fields are cleared, and quantity, tbPrice, remaining stock, price, automatic discount
        /// and barcode text are filled. With no product selected, these fields are reset instead.
        /// </summary>
        private void FillProductInfo(){
            tbSeriesNo.EditValue = System.DBNull.Value;
            deExpireDate.EditValue = System.DBNull.Value;
            calcSeriesQty.Value = decimal.Zero;
            if (beProductName._choosed_id > -1) {
                // Quantity starts at one full unit rate, e.g. rate 12 gives 12.
                calcQty.Value = GetUnitRate();
                this.tbPrice.Text = beProductName._GetColumnValue(StringLookup.bz(-69648082)).ToString();
                // For warehouses without the first flag, the remainder is the procedure's first
                // row times the rate, less the quantity of the first parent grid line with the
                // same product code. Example: 10 × 1 − 3 = 7.
                if (PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))) || !System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066)))) {
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69707450), System.Data.SqlDbType.NVarChar, 200)).Value = beProductName._GetColumnValue(StringLookup.bz(-69707956));
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69712427), System.Data.SqlDbType.DateTime)).Value = parent_form.deDate.EditValue;
                    PluginInterface.FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter(StringLookup.bz(-69711102), System.Data.SqlDbType.Int)).Value = parent_form.bteFromWH._choosed_id;
                    PluginInterface.FormPlugin.DBRes.Fill(dataSet, StringLookup.bz(-69648062), lineTable, System.Data.CommandType.StoredProcedure);
                    if (!PluginInterface.FormPlugin.NULL.Contains(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69709261)]))
                        calcRemainQty.Value = System.Convert.ToDecimal(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69709261)]) * GetUnitRate();
                    decimal usedQty = decimal.Zero;
                    // The lookup by id takes element [0] directly, so the selected id must exist
                    // in the name lookup's table.
                    if (parent_form.Data.Tables[parent_form.tMainTable].Select(StringLookup.bz(-69641128) + PluginInterface.FormPlugin.EscapeEqualOperator(beProductName.ds.Tables[0].Select(StringLookup.bz(-69699740) + beProductName._choosed_id.ToString())[0][StringLookup.bz(-69707956)].ToString()) + StringLookup.bz(-69705841)).Length != 0)
                        usedQty = System.Convert.ToDecimal(parent_form.Data.Tables[parent_form.tMainTable].Select(StringLookup.bz(-69641128) + PluginInterface.FormPlugin.EscapeEqualOperator(beProductName._GetColumnValue(StringLookup.bz(-69707956)).ToString()) + StringLookup.bz(-69705841))[0][StringLookup.bz(-69707927)]);
                    calcRemainQty.Value -= usedQty;
                }
                // Outside receipt mode, the price comes from the product row divided by the rate,
                // e.g. 120 / 12 = 10.
                if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty) {
                    this.calcPrice.EditValue = beProductName._GetColumnValue(StringLookup.bz(-69707929));
                    this.calcPrice.Value = this.calcPrice.Value / GetUnitRate();
                    if (PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))) || !System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066)))) {
                        // The automatic discount applies when lineTable exists, a column of its
                        // first row is non-empty, and its threshold quantity is at most calcQty;
                        // the discount is then price − eventPrice. Example: threshold 3, quantity
                        // 12, price 10 and eventPrice 8 give discount 2 and the row's note in
                        // memoChangeLog. Otherwise the discount is 0 and the memo is cleared.
                        if (dataSet.Tables.IndexOf(lineTable) >= 0 && dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69641108)].ToString() != string.Empty && System.Convert.ToDecimal(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69641089)]) <= calcQty.Value) {
                            decimal eventPrice = decimal.Zero;
                            if (!PluginInterface.FormPlugin.NULL.Contains(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69640308)]))
                                eventPrice = System.Convert.ToDecimal(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69640308)]);
                            this.calcDiscount.EditValue = this.calcPrice.Value - eventPrice;
                            this.memoChangeLog.EditValue = dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69640297)];
                        } else {
                            this.calcDiscount.Value = decimal.Zero;
                            this.memoChangeLog.EditValue = string.Empty;
                        }
                    }
                }
                // When the product came from a lookup, the barcode box shows the product's barcode
                // from productTable, or is cleared when there is none.
                if (lastFocusedInput != this.cbBarcode) {
                    DataRow[] rows = dataSet.Tables[productTable].Select(StringLookup.bz(-69699740) + beProductName._choosed_id.ToString());
                    if (rows.Length > 0)
                        this.cbBarcode.Text = rows[0][StringLookup.bz(-69717582)].ToString();
                    else this.cbBarcode.Text = string.Empty;
                }
            } else {
                // With no product, quantity falls back to 1 rather than a unit rate. Price and
                // discount are cleared only outside receipt mode, where they are not
                // receipt-driven.
                calcQty.Value = decimal.One;
                this.tbPrice.Text = string.Empty;
                if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty) {
                    this.calcPrice.Value = decimal.Zero;
                    this.calcDiscount.Value = decimal.Zero;
                }
                this.calcRemainQty.Value = decimal.Zero;
                this.cbBarcode.Text = string.Empty;
            }
        }

        /// <summary>
        /// Opens FChooseSeriesNo for the selected product, warehouse and parent date with the
        /// current quantity. On OK it copies back the first checked batch row (series number, batch
        /// quantity, expiry) and the quantity returned by the chooser. It then recomputes the
        /// remainder for flagged warehouses and, outside receipt mode, reapplies that batch's
        /// automatic discount.
        /// </summary>
        private void ChooseSeries(){
            DataRow selrow;
            PluginForms.FChooseSeriesNo fcse = new PluginForms.FChooseSeriesNo();
            fcse.Conn = this.Conn;
            fcse.group_num = beProductName._GetColumnValue(StringLookup.bz(-69707956)).ToString();
            fcse.warehouse_id = parent_form.bteFromWH._choosed_id;
            fcse.date_end = parent_form.deDate.DateTime;
            fcse.is_use_InQty = true;
            // When editing, the line's current batch and originalQty are added to the chooser's
            // dtTemp_Used_Series before it opens.
            if (i_ID > -1) {
                DataRow temprow = fcse.dtTemp_Used_Series.NewRow();
                temprow[StringLookup.bz(-69717726)] = tbSeriesNo.Text.Trim();
                temprow[StringLookup.bz(-69717706)] = calcSeriesQty.Value;
                temprow[StringLookup.bz(-69713008)] = deExpireDate.EditValue;
                temprow[StringLookup.bz(-69640261)] = originalQty;
                temprow[StringLookup.bz(-69640247)] = StringLookup.bz(-69690634);
                fcse.dtTemp_Used_Series.Rows.Add(temprow);
            }
            // tbQtyZarlaga carries the quantity in and, after OK, back out into calcQty.
            fcse.tbQtyZarlaga.EditValue = calcQty.EditValue;
            if (fcse.ShowDialog() == DialogResult.OK) {
                selrow = null;
                // Takes the first row whose check column is true.
                foreach (DataRow trow in fcse.ds.Tables[fcse.tSeries].Rows) {
                    if (!PluginInterface.FormPlugin.NULL.Contains(trow[StringLookup.bz(-69713369)]) && System.Convert.ToBoolean(trow[StringLookup.bz(-69713369)])) {
                        selrow = trow;
                        break;
                    }
                }
                tbSeriesNo.EditValue = selrow[StringLookup.bz(-69717726)];
                calcSeriesQty.EditValue = selrow[StringLookup.bz(-69717706)];
                deExpireDate.EditValue = selrow[StringLookup.bz(-69713008)];
                calcQty.Value = fcse.tbQtyZarlaga.Value;
                // Remainder = batch remainder × rate minus the quantities of all parent lines with
                // the same product, series number and batch quantity. Example: 20 × 1 − (3 + 2) =
                // 15.
                if (!PluginInterface.FormPlugin.NULL.Contains(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066))) && System.Convert.ToBoolean(parent_form.bteFromWH._GetColumnValue(StringLookup.bz(-69648066)))) {
                    if (!PluginInterface.FormPlugin.NULL.Contains(selrow[StringLookup.bz(-69709261)]))
                        calcRemainQty.Value = System.Convert.ToDecimal(selrow[StringLookup.bz(-69709261)]) * GetUnitRate();
                    Decimal usedQty = decimal.Zero;
                    // Element [0] is taken directly, so the selected product id must exist in the
                    // name lookup's table.
                    string productCode = beProductName.ds.Tables[0].Select(StringLookup.bz(-69699740) + beProductName._choosed_id.ToString())[0][StringLookup.bz(-69707956)].ToString();
                    string seriesNo = selrow[StringLookup.bz(-69717726)].ToString();
                    decimal seriesQty = decimal.Zero;
                    if (!PluginInterface.FormPlugin.NULL.Contains(selrow[StringLookup.bz(-69717706)]))
                        seriesQty = System.Convert.ToDecimal(selrow[StringLookup.bz(-69717706)]);
                    foreach (DataRow usedLine in parent_form.Data.Tables[parent_form.tMainTable].Select(StringLookup.bz(-69641128) + PluginInterface.FormPlugin.EscapeEqualOperator(productCode) + StringLookup.bz(-69640240) + PluginInterface.FormPlugin.EscapeEqualOperator(seriesNo) + StringLookup.bz(-69640434) + seriesQty.ToString(System.Globalization.CultureInfo.InvariantCulture))) {
                        usedQty += System.Convert.ToDecimal(usedLine[StringLookup.bz(-69707927)]);
                    }
                    calcRemainQty.Value -= usedQty;
                }
                // Same discount rule as FillProductInfo, but read from the chosen batch row and
                // compared with the quantity returned by the chooser.
                if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty) {
                    if (!PluginInterface.FormPlugin.NULL.Contains(selrow[StringLookup.bz(-69641108)])
                        && selrow[StringLookup.bz(-69641108)].ToString().Trim() != string.Empty && System.Convert.ToDecimal(selrow[StringLookup.bz(-69641089)]) <= calcQty.Value) {
                        decimal eventPrice = decimal.Zero;
                        if (!PluginInterface.FormPlugin.NULL.Contains(selrow[StringLookup.bz(-69640308)]))
                            eventPrice = System.Convert.ToDecimal(selrow[StringLookup.bz(-69640308)]);
                        this.calcDiscount.EditValue = this.calcPrice.Value - eventPrice;
                        this.memoChangeLog.EditValue = selrow[StringLookup.bz(-69640297)];
                    } else {
                        this.calcDiscount.Value = decimal.Zero;
                        this.memoChangeLog.EditValue = string.Empty;
                    }
                }
            } else { fcse.Dispose(); return; }
            fcse.Dispose();
        }

        /// <summary>
        /// Reads the rate column of the product selected in beProductName. Null gives 1, and
        /// anything below 1 is raised to 1, so divisions by it never see zero. Example: 0.5 becomes
        /// 1, while 12 stays 12.
        /// </summary>
        private decimal GetUnitRate()
        {
            decimal i_rate1 = decimal.One;
            if (!PluginInterface.FormPlugin.NULL.Contains(beProductName._GetColumnValue(StringLookup.bz(-69667595))))
                i_rate1 = System.Convert.ToDecimal(beProductName._GetColumnValue(StringLookup.bz(-69667595)));
            if (i_rate1 < decimal.One) i_rate1 = decimal.One;
            return i_rate1;
        }

        /// <summary>
        /// In receipt mode, per-unit values follow the fixed amounts. Otherwise the amounts follow
        /// quantity and the automatic discount is checked again.
        /// </summary>
        private void calcQty_EditValueChanged(object sender, EventArgs e){
            if (parent_form.tbNdReceiptNumber.EditValue != null && parent_form.tbNdReceiptNumber.EditValue.ToString() != string.Empty) {
                // Example: amount 300 and discount amount 20 at quantity 4 give price 75 and
                // discount 5. A quantity of 0 leaves both values unchanged.
                if (this.calcQty.Value != decimal.Zero) {
                    this.calcPrice.Value = this.calcAmount.Value / this.calcQty.Value;
                    this.calcDiscount.Value = this.calcDiscountAmount.Value / this.calcQty.Value;
                }
            } else {
                // Amount, discount amount and net amount are recomputed from the new quantity,
                // e.g. 5 × 10 = 50.
                this.calcAmount.Value = this.calcQty.Value * this.calcPrice.Value;
                this.calcDiscountAmount.Value = this.calcQty.Value * this.calcDiscount.Value;
                this.calcNetAmount.Value = this.calcQty.Value * this.calcNetPrice.Value;
                // Skipped while loading, so a stored line's discount is not replaced when calcQty
                // is first set.
                if (isLoading)
                    return;
                // Runs only after a stock query has created lineTable. Raising quantity from 2 to
                // 3 against threshold 3 turns the discount on; going back below 3 sets it to 0 and
                // clears the memo.
                if (dataSet.Tables.Contains(lineTable)) {
                    if (dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69641108)].ToString() != string.Empty && System.Convert.ToDecimal(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69641089)]) <= this.calcQty.Value) {
                        this.calcDiscount.EditValue = this.calcPrice.Value - (PluginInterface.FormPlugin.NULL.Contains(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69640308)]) ? decimal.Zero : System.Convert.ToDecimal(dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69640308)]));
                        this.memoChangeLog.EditValue = dataSet.Tables[lineTable].Rows[0][StringLookup.bz(-69640297)];
                    } else {
                        this.calcDiscount.Value = decimal.Zero;
                        this.memoChangeLog.EditValue = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Net price = price − discount. Outside receipt mode, amount = quantity × price, written
        /// with amountSync cleared. Percent = discount / price × 100 with percentSync cleared, e.g.
        /// 30 / 200 × 100 = 15, or 0 when the price is 0.
        /// </summary>
        private void calcPrice_EditValueChanged(object sender, EventArgs e){
            this.calcNetPrice.Value = this.calcPrice.Value - this.calcDiscount.Value;
            if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty) {
                amountSync = false;
                this.calcAmount.Value = this.calcQty.Value * this.calcPrice.Value;
                amountSync = true;
            }
            percentSync = false;
            if (this.calcPrice.Value != decimal.Zero)
                this.calcDiscountPercent.Value = (this.calcDiscount.Value / this.calcPrice.Value) * System.Convert.ToDecimal(100);
            else this.calcDiscountPercent.Value = decimal.Zero;
            percentSync = true;
        }

        /// <summary>
        /// Net amount follows net price, e.g. quantity 4 × net price 8 = 32.
        /// </summary>
        private void calcNetPrice_EditValueChanged(object sender, EventArgs e){
            this.calcNetAmount.Value = this.calcQty.Value * this.calcNetPrice.Value;
        }

        /// <summary>
        /// Updates net price and, outside receipt mode, the discount amount. The percent is
        /// recomputed only when this change did not come from calcDiscountPercent_EditValueChanged,
        /// where percentSync is false.
        /// </summary>
        private void calcDiscount_EditValueChanged(object sender, EventArgs e){
            this.calcNetPrice.Value = this.calcPrice.Value - this.calcDiscount.Value;
            if (parent_form.tbNdReceiptNumber.EditValue == null || parent_form.tbNdReceiptNumber.EditValue.ToString() == string.Empty)
                this.calcDiscountAmount.Value = this.calcQty.Value * this.calcDiscount.Value;
            if (!percentSync)
                return;
            percentSync = false;
            if (this.calcPrice.Value != decimal.Zero)
                this.calcDiscountPercent.Value = (this.calcDiscount.Value / this.calcPrice.Value) * System.Convert.ToDecimal(100);
            else this.calcDiscountPercent.Value = decimal.Zero;
            percentSync = true;
        }

        /// <summary>
        /// Percent → discount: price 250 at 10 percent gives 25. The calcDiscount handler that
        /// follows sees percentSync false and does not write the percent back.
        /// </summary>
        private void calcDiscountPercent_EditValueChanged(object sender, EventArgs e){
            if (!percentSync)
                return;
            percentSync = false;
            this.calcDiscount.Value = (this.calcPrice.Value / System.Convert.ToDecimal(100)) * this.calcDiscountPercent.Value;
            percentSync = true;
        }

        /// <summary>
        /// Example: receipt quantity 2 × receiptPrice 50 gives amount 100. With receiptDiscount 5
        /// and quantity 4 the per-unit discount is 2 × 5 / 4 = 2.5; at quantity 0 it is simply 10.
        /// </summary>
        private void calcReceiptQty_EditValueChanged(object sender, EventArgs e){
            this.calcAmount.EditValue = this.calcReceiptQty.Value * this.receiptPrice;
            if (this.calcQty.Value != decimal.Zero) {
                this.calcDiscount.EditValue = (this.calcReceiptQty.Value * this.receiptDiscount) / this.calcQty.Value;
            } else
                this.calcDiscount.EditValue = this.calcReceiptQty.Value * this.receiptDiscount;
        }

        /// <summary>
        /// Only when the amount is editable (receipt mode) and quantity is non-zero: price = amount
        /// / quantity, e.g. 300 / 4 = 75.
        /// </summary>
        private void calcAmount_EditValueChanged(object sender, EventArgs e) {
            if (!amountSync)
                return;
            if (!this.calcAmount.Properties.ReadOnly && this.calcQty.Value != decimal.Zero)
                this.calcPrice.Value = this.calcAmount.Value / this.calcQty.Value;
        }

        /// <summary>
        /// Return moves from quantity to price, so a line can be keyed in as quantity, price and
        /// then save.
        /// </summary>
        private void calcQty_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                this.calcPrice.Select();
                this.calcPrice.SelectAll();
            }
        }

        /// <summary>
        /// Return in the price, discount or percent field saves the line directly.
        /// </summary>
        private void calcPrice_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return)
                btSave_Click(null, null);
        }

        private void calcDiscount_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return)
                btSave_Click(null, null);
        }

        private void calcDiscountPercent_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return)
                btSave_Click(null, null);
        }

        /// <summary>
        /// Return with the popup open and a partial match only selects the text, leaving the choice
        /// in the popup.
        /// </summary>
        private void beProductCode_KeyDown(object sender, KeyEventArgs e){
            if (e.KeyCode == Keys.Return) {
                if (beProductCode.IsPopupOpen && beProductCode.ds.Tables[0].Select(StringLookup.bz(-69640416) + PluginInterface.FormPlugin.EscapeLikeValue(beProductCode.Text.Trim()) + StringLookup.bz(-69640375)).Length > 0) {
                    beProductCode.SelectAll();
                    return;
                }
                // A code with no exact match that the database reports blocked clears the
                // selection but keeps the typed text for correction. IsProductBlocked runs only
                // when there is no exact match.
                if (beProductCode.ds.Tables[0].Select(StringLookup.bz(-69648104) + PluginInterface.FormPlugin.EscapeEqualOperator(beProductCode.Text.Trim()) + StringLookup.bz(-69705841)).Length == 0
                    && beProductCode.Text.Trim().Length > 0 && this.IsProductBlocked(beProductCode.Text.Trim(), string.Empty)) {
                    string sact = beProductCode.Text.Trim();
                    this.beProductCode._choosed_id = -1;
                    this.beProductCode.Text = sact;
                    return;
                }
                // Otherwise quantity resets to one unit rate and focus moves to it.
                this.calcQty.Value = this.GetUnitRate();
                this.calcQty.Select();
                this.calcQty.SelectAll();
            }
        }

        /// <summary>
        /// Same popup rule as the code lookup, using the name column.
        /// </summary>
        private void beProductName_KeyDown(object sender, KeyEventArgs e){
            if (e.KeyCode == Keys.Return) {
                if (beProductName.IsPopupOpen && beProductName.ds.Tables[0].Select(StringLookup.bz(-69640384) + PluginInterface.FormPlugin.EscapeLikeValue(beProductName.Text.Trim()) + StringLookup.bz(-69640375)).Length > 0) {
                    beProductName.SelectAll();
                    return;
                }
                if (beProductName.ds.Tables[0].Select(StringLookup.bz(-69640362) + PluginInterface.FormPlugin.EscapeEqualOperator(beProductName.Text.Trim()) + StringLookup.bz(-69705841)).Length == 0
                    && beProductName.Text.Trim().Length > 0) {
                    // A name with no match that the database reports blocked asks whether to
                    // create it; Yes opens FCreateProduct with the name fixed and focus on its
                    // barcode. If the name is not blocked, or the answer is No, the selection is
                    // cleared, the typed text is put back and the method returns.
                    if (this.IsProductBlocked(string.Empty, beProductName.Text.Trim()) && MessageBox.Show(beProductName.Text.Trim() + StringLookup.bz(-69640351)
                        , StringLookup.bz(-69729112), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                        PluginForms.FCreateProduct xf = new PluginForms.FCreateProduct();
                        xf.Conn = this.Conn;
                        xf.isEditable = this.isEditable;
                        xf.warehouse_id = parent_form.bteFromWH._choosed_id;
                        xf.tbName.Text = beProductName.Text.Trim();
                        xf.tbName.Properties.ReadOnly = true;
                        xf.tbName.TabStop = false;
                        xf.tbBarCode.Select();
                        xf.tbBarCode.SelectAll();
                        if (xf.ShowDialog() == DialogResult.OK) {
                            LoadProducts();
                            RefreshNameLookup();
                            RefreshCodeLookup();
                            // After a product is created, the lists are reloaded and the product
                            // is selected by its name; if it cannot be found, the method returns
                            // without moving to quantity.
                            if (beProductName.ds.Tables[0].Select(StringLookup.bz(-69640362) + PluginInterface.FormPlugin.EscapeEqualOperator(xf.tbName.Text.Trim()) + StringLookup.bz(-69705841)).Length > 0)
                                beProductName._choosed_id = System.Convert.ToInt32(beProductName.ds.Tables[0].Select(StringLookup.bz(-69640362) + PluginInterface.FormPlugin.EscapeEqualOperator(xf.tbName.Text.Trim()) + StringLookup.bz(-69705841))[0][StringLookup.bz(-69713368)]);
                            else { xf.Dispose(); return; }
                        } else {
                            // A cancelled creation restores the typed text, then still moves on to
                            // quantity.
                            string sact = beProductName.Text.Trim();
                            this.beProductName._choosed_id = -1;
                            beProductName.Text = sact;
                        }
                        xf.Dispose();
                    } else {
                        string sact = beProductName.Text.Trim();
                        this.beProductName._choosed_id = -1;
                        beProductName.Text = sact;
                        return;
                    }
                }
                this.calcQty.Value = this.GetUnitRate();
                this.calcQty.Select();
                this.calcQty.SelectAll();
            }
        }

        /// <summary>
        /// Only acts while adding, writing the name lookup's current _sSQL back to itself; stored
        /// lines leave the lookup alone.
        /// </summary>
        private void RefreshNameLookup() {
            if (i_ID == -1) {
                beProductName._sSQL = this.beProductName._sSQL;
            }
        }

        /// <summary>
        /// Same as RefreshNameLookup, for the code lookup.
        /// </summary>
        private void RefreshCodeLookup() {
            if (i_ID == -1) {
                beProductCode._sSQL = this.beProductCode._sSQL;
            }
        }

        /// <summary>
        /// When lastKey is a top-row digit key (codes 48–57, Keys.D0 to Keys.D9), the typed
        /// character is replaced by that digit. For example, Keys.D7 gives '7' whatever character
        /// the keyboard layout produced. Other keys pass through unchanged.
        /// </summary>
        private void cbBarcode_KeyPress(object sender, KeyPressEventArgs e){
            if (lastKey >= Keys.D0 && lastKey <= Keys.D9) {
                switch (lastKey) {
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
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// F4 opens the quantity calculator anywhere in the form; the key is still passed on to the
        /// base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == (Keys.F4))
                this.wtCalc_Quantity(null, null);
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// On OK, the calculator's tbWeightPure value becomes the quantity, which sets off the
        /// usual quantity recalculation. The dialog is disposed in both cases.
        /// </summary>
        private void wtCalc_Quantity(object sender, EventArgs e) {
            PluginForms.FQtyCalc re = new PluginForms.FQtyCalc();
            if (re.ShowDialog() == DialogResult.OK) {
                calcQty.Value = re.tbWeightPure.Value;
            }
            re.Dispose();
        }

        /// <summary>
        /// Manual batch choice; unlike Control_Enter it also works for stored lines.
        /// </summary>
        private void btChooseSeries_Click(object sender, EventArgs e){
            this.ChooseSeries();
        }

        /// <summary>
        /// Releases the designer components before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btCancel;
        private DevExpress.XtraEditors.SimpleButton btSave;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit tbPrice;
        private DevExpress.XtraEditors.MemoEdit memoChangeLog;
        private DevExpress.XtraEditors.CalcEdit calcQty;
        private DevExpress.XtraEditors.CalcEdit calcPrice;
        private DevExpress.XtraEditors.CalcEdit calcNetAmount;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton btSearch;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit cbBarcode;
        private DevExpress.XtraEditors.CalcEdit calcNetPrice;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CalcEdit calcDiscount;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private PluginInterface._btnEdit beProductCode;
        private DevExpress.XtraEditors.LabelControl labelControl1212;
        private PluginInterface._btnEdit beProductName;
        private DevExpress.XtraEditors.LabelControl labelControl122;
        private DevExpress.XtraEditors.CalcEdit calcDiscountPercent;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.DateEdit deExpireDate;
        private DevExpress.XtraEditors.TextEdit tbSeriesNo;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.CalcEdit calcSeriesQty;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.CalcEdit calcRemainQty;
        private DevExpress.XtraEditors.CalcEdit calcAmount;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.CalcEdit calcDiscountAmount;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.CalcEdit calcReceiptQty;
        private DevExpress.XtraEditors.LabelControl labelReceiptQty;
        private DevExpress.XtraEditors.SimpleButton btQtyCalc;
        private DevExpress.XtraEditors.SimpleButton btChooseSeries;

        /// <summary>
        /// Designer layout. It creates the editors, sets their Name values from the same lookups
        /// that Control_Enter compares, and hooks the change and key handlers. Defaults include
        /// calcQty 1, calcDiscountPercent 0 and a hidden calcReceiptQty 1. Net price, net amount,
        /// discount amount, remainder and batch fields start read-only, and btCancel is the
        /// CancelButton.
        /// </summary>
        private void InitializeComponent() {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btSave = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.tbPrice = new DevExpress.XtraEditors.TextEdit();
            this.memoChangeLog = new DevExpress.XtraEditors.MemoEdit();
            this.calcQty = new DevExpress.XtraEditors.CalcEdit();
            this.calcPrice = new DevExpress.XtraEditors.CalcEdit();
            this.calcNetAmount = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.btSearch = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cbBarcode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.calcNetPrice = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.calcDiscount = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.beProductCode = new PluginInterface._btnEdit();
            this.labelControl1212 = new DevExpress.XtraEditors.LabelControl();
            this.beProductName = new PluginInterface._btnEdit();
            this.labelControl122 = new DevExpress.XtraEditors.LabelControl();
            this.calcDiscountPercent = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.deExpireDate = new DevExpress.XtraEditors.DateEdit();
            this.tbSeriesNo = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.calcSeriesQty = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.calcRemainQty = new DevExpress.XtraEditors.CalcEdit();
            this.calcAmount = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.calcDiscountAmount = new DevExpress.XtraEditors.CalcEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.calcReceiptQty = new DevExpress.XtraEditors.CalcEdit();
            this.labelReceiptQty = new DevExpress.XtraEditors.LabelControl();
            this.btQtyCalc = new DevExpress.XtraEditors.SimpleButton();
            this.btChooseSeries = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoChangeLog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcNetAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcNetPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beProductCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beProductName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcDiscountPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deExpireDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deExpireDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSeriesNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSeriesQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcRemainQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcDiscountAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcReceiptQty.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btCancel);
            this.panelControl1.Controls.Add(this.btSave);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 318);
            this.panelControl1.Name = StringLookup.bz(-69702253);
            this.panelControl1.Size = new System.Drawing.Size(440, 46);
            this.panelControl1.TabIndex = 9;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(360, 11);
            this.btCancel.Name = StringLookup.bz(-69713109);
            this.btCancel.Size = new System.Drawing.Size(70, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = StringLookup.bz(-69691413);
            // 
            // btSave
            // 
            this.btSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btSave.Location = new System.Drawing.Point(263, 11);
            this.btSave.Name = StringLookup.bz(-69713099);
            this.btSave.Size = new System.Drawing.Size(91, 23);
            this.btSave.TabIndex = 0;
            this.btSave.Text = StringLookup.bz(-69723498);
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(66, 125);
            this.labelControl1.Name = StringLookup.bz(-69701353);
            this.labelControl1.Size = new System.Drawing.Size(51, 13);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = StringLookup.bz(-69640470);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(66, 103);
            this.labelControl2.Name = StringLookup.bz(-69701298);
            this.labelControl2.Size = new System.Drawing.Size(67, 13);
            this.labelControl2.TabIndex = 8;
            this.labelControl2.Text = StringLookup.bz(-69640457);
            // 
            // tbPrice
            // 
            this.tbPrice.Location = new System.Drawing.Point(233, 78);
            this.tbPrice.Name = StringLookup.bz(-69640682);
            this.tbPrice.Properties.Appearance.Options.UseTextOptions = true;
            this.tbPrice.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.tbPrice.Properties.ReadOnly = true;
            this.tbPrice.Size = new System.Drawing.Size(144, 20);
            this.tbPrice.TabIndex = 10;
            this.tbPrice.TabStop = false;
            // 
            // memoChangeLog
            // 
            this.memoChangeLog.Location = new System.Drawing.Point(105, 258);
            this.memoChangeLog.Name = StringLookup.bz(-69685438);
            this.memoChangeLog.Size = new System.Drawing.Size(272, 51);
            this.memoChangeLog.TabIndex = 8;
            // 
            // calcQty
            // 
            this.calcQty.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcQty.Location = new System.Drawing.Point(150, 100);
            this.calcQty.Name = StringLookup.bz(-69640671);
            this.calcQty.Properties.DisplayFormat.FormatString = StringLookup.bz(-69702485);
            this.calcQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcQty.Properties.EditFormat.FormatString = StringLookup.bz(-69640643);
            this.calcQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcQty.Properties.Mask.EditMask = StringLookup.bz(-69640622);
            this.calcQty.Properties.NullText = StringLookup.bz(-69640589);
            this.calcQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcQty.Size = new System.Drawing.Size(56, 20);
            this.calcQty.TabIndex = 3;
            this.calcQty.EditValueChanged += new System.EventHandler(this.calcQty_EditValueChanged);
            this.calcQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calcQty_KeyDown);
            // 
            // calcPrice
            // 
            this.calcPrice.Location = new System.Drawing.Point(150, 122);
            this.calcPrice.Name = StringLookup.bz(-69641845);
            this.calcPrice.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708738);
            this.calcPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcPrice.Properties.EditFormat.FormatString = StringLookup.bz(-69708738);
            this.calcPrice.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcPrice.Properties.Mask.EditMask = StringLookup.bz(-69708738);
            this.calcPrice.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcPrice.Properties.NullText = StringLookup.bz(-69701052);
            this.calcPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcPrice.Size = new System.Drawing.Size(81, 20);
            this.calcPrice.TabIndex = 4;
            this.calcPrice.EditValueChanged += new System.EventHandler(this.calcPrice_EditValueChanged);
            this.calcPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calcPrice_KeyDown);
            // 
            // calcNetAmount
            // 
            this.calcNetAmount.Location = new System.Drawing.Point(279, 166);
            this.calcNetAmount.Name = StringLookup.bz(-69641831);
            this.calcNetAmount.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708738);
            this.calcNetAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcNetAmount.Properties.EditFormat.FormatString = StringLookup.bz(-69708738);
            this.calcNetAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcNetAmount.Properties.Mask.EditMask = StringLookup.bz(-69708738);
            this.calcNetAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcNetAmount.Properties.NullText = StringLookup.bz(-69701052);
            this.calcNetAmount.Properties.ReadOnly = true;
            this.calcNetAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcNetAmount.Size = new System.Drawing.Size(98, 20);
            this.calcNetAmount.TabIndex = 7;
            this.calcNetAmount.TabStop = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(41, 260);
            this.labelControl4.Name = StringLookup.bz(-69701488);
            this.labelControl4.Size = new System.Drawing.Size(58, 13);
            this.labelControl4.TabIndex = 10;
            this.labelControl4.Text = StringLookup.bz(-69723446);
            // 
            // btSearch
            // 
            this.btSearch.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btSearch.Location = new System.Drawing.Point(303, 11);
            this.btSearch.Name = StringLookup.bz(-69641821);
            this.btSearch.Size = new System.Drawing.Size(74, 21);
            this.btSearch.TabIndex = 18;
            this.btSearch.TabStop = false;
            this.btSearch.Text = StringLookup.bz(-69713088);
            this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(52, 15);
            this.labelControl3.Name = StringLookup.bz(-69698142);
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 17;
            this.labelControl3.Text = StringLookup.bz(-69641793);
            // 
            // cbBarcode
            // 
            this.cbBarcode.Location = new System.Drawing.Point(106, 12);
            this.cbBarcode.Name = StringLookup.bz(-69644415);
            this.cbBarcode.Size = new System.Drawing.Size(195, 20);
            this.cbBarcode.TabIndex = 0;
            this.cbBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbBarcode_KeyDown);
            this.cbBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbBarcode_KeyPress);
            // 
            // calcNetPrice
            // 
            this.calcNetPrice.Location = new System.Drawing.Point(150, 166);
            this.calcNetPrice.Name = StringLookup.bz(-69641786);
            this.calcNetPrice.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708738);
            this.calcNetPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcNetPrice.Properties.EditFormat.FormatString = StringLookup.bz(-69708738);
            this.calcNetPrice.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcNetPrice.Properties.Mask.EditMask = StringLookup.bz(-69708738);
            this.calcNetPrice.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcNetPrice.Properties.NullText = StringLookup.bz(-69701052);
            this.calcNetPrice.Properties.ReadOnly = true;
            this.calcNetPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcNetPrice.Size = new System.Drawing.Size(81, 20);
            this.calcNetPrice.TabIndex = 6;
            this.calcNetPrice.TabStop = false;
            this.calcNetPrice.EditValueChanged += new System.EventHandler(this.calcNetPrice_EditValueChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(66, 169);
            this.labelControl5.Name = StringLookup.bz(-69698077);
            this.labelControl5.Size = new System.Drawing.Size(61, 13);
            this.labelControl5.TabIndex = 22;
            this.labelControl5.Text = StringLookup.bz(-69641771);
            // 
            // calcDiscount
            // 
            this.calcDiscount.Location = new System.Drawing.Point(150, 144);
            this.calcDiscount.Name = StringLookup.bz(-69689790);
            this.calcDiscount.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708738);
            this.calcDiscount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcDiscount.Properties.EditFormat.FormatString = StringLookup.bz(-69708738);
            this.calcDiscount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcDiscount.Properties.Mask.EditMask = StringLookup.bz(-69708738);
            this.calcDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcDiscount.Properties.NullText = StringLookup.bz(-69701052);
            this.calcDiscount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcDiscount.Size = new System.Drawing.Size(81, 20);
            this.calcDiscount.TabIndex = 5;
            this.calcDiscount.EditValueChanged += new System.EventHandler(this.calcDiscount_EditValueChanged);
            this.calcDiscount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calcDiscount_KeyDown);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(66, 147);
            this.labelControl6.Name = StringLookup.bz(-69641738);
            this.labelControl6.Size = new System.Drawing.Size(78, 13);
            this.labelControl6.TabIndex = 24;
            this.labelControl6.Text = StringLookup.bz(-69641979);
            // 
            // beProductCode
            // 
            this.beProductCode._choosed_id = -1;
            this.beProductCode._moduleName = string.Empty;
            this.beProductCode._sSQL = string.Empty;
            this.beProductCode._sViewValue = string.Empty;
            this.beProductCode._user_id = -1;
            this.beProductCode.IsForBarcode = false;
            this.beProductCode.Location = new System.Drawing.Point(106, 34);
            this.beProductCode.Name = StringLookup.bz(-69645205);
            this.beProductCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right)});
            this.beProductCode.Properties.NullText = string.Empty;
            this.beProductCode.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.beProductCode.Properties.ShowHeader = false;
            this.beProductCode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.beProductCode.Size = new System.Drawing.Size(271, 20);
            this.beProductCode.TabIndex = 1;
            this.beProductCode._valuechanged += new PluginInterface._btnEdit.valuechanged(this.beProductCode_ValueChanged);
            this.beProductCode.Enter += new System.EventHandler(this.beProductCode_Enter);
            this.beProductCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.beProductCode_KeyDown);
            // 
            // labelControl1212
            // 
            this.labelControl1212.Location = new System.Drawing.Point(32, 37);
            this.labelControl1212.Name = StringLookup.bz(-69686980);
            this.labelControl1212.Size = new System.Drawing.Size(68, 13);
            this.labelControl1212.TabIndex = 43;
            this.labelControl1212.Text = StringLookup.bz(-69641926);
            // 
            // beProductName
            // 
            this.beProductName._choosed_id = -1;
            this.beProductName._moduleName = string.Empty;
            this.beProductName._sSQL = string.Empty;
            this.beProductName._sViewValue = string.Empty;
            this.beProductName._user_id = -1;
            this.beProductName.IsForBarcode = false;
            this.beProductName.Location = new System.Drawing.Point(106, 56);
            this.beProductName.Name = StringLookup.bz(-69645186);
            this.beProductName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right)});
            this.beProductName.Properties.NullText = string.Empty;
            this.beProductName.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.beProductName.Properties.ShowHeader = false;
            this.beProductName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.beProductName.Size = new System.Drawing.Size(271, 20);
            this.beProductName.TabIndex = 2;
            this.beProductName._valuechanged += new PluginInterface._btnEdit.valuechanged(this.beProductName_ValueChanged);
            this.beProductName.Enter += new System.EventHandler(this.beProductName_Enter);
            this.beProductName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.beProductName_KeyDown);
            // 
            // labelControl122
            // 
            this.labelControl122.Location = new System.Drawing.Point(29, 59);
            this.labelControl122.Name = StringLookup.bz(-69698191);
            this.labelControl122.Size = new System.Drawing.Size(71, 13);
            this.labelControl122.TabIndex = 42;
            this.labelControl122.Text = StringLookup.bz(-69641893);
            // 
            // calcDiscountPercent
            // 
            this.calcDiscountPercent.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.calcDiscountPercent.Location = new System.Drawing.Point(379, 144);
            this.calcDiscountPercent.Name = StringLookup.bz(-69641862);
            this.calcDiscountPercent.Properties.DisplayFormat.FormatString = StringLookup.bz(-69642102);
            this.calcDiscountPercent.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.calcDiscountPercent.Properties.EditFormat.FormatString = StringLookup.bz(-69642102);
            this.calcDiscountPercent.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.calcDiscountPercent.Properties.Mask.EditMask = StringLookup.bz(-69642108);
            this.calcDiscountPercent.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcDiscountPercent.Properties.NullText = StringLookup.bz(-69642093);
            this.calcDiscountPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcDiscountPercent.Size = new System.Drawing.Size(48, 20);
            this.calcDiscountPercent.TabIndex = 44;
            this.calcDiscountPercent.TabStop = false;
            this.calcDiscountPercent.EditValueChanged += new System.EventHandler(this.calcDiscountPercent_EditValueChanged);
            this.calcDiscountPercent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calcDiscountPercent_KeyDown);
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(67, 217);
            this.labelControl7.Name = StringLookup.bz(-69697722);
            this.labelControl7.Size = new System.Drawing.Size(76, 13);
            this.labelControl7.TabIndex = 92;
            this.labelControl7.Text = StringLookup.bz(-69642072);
            // 
            // deExpireDate
            // 
            this.deExpireDate.EditValue = null;
            this.deExpireDate.Location = new System.Drawing.Point(150, 214);
            this.deExpireDate.Name = StringLookup.bz(-69700893);
            this.deExpireDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deExpireDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deExpireDate.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708440);
            this.deExpireDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deExpireDate.Properties.EditFormat.FormatString = StringLookup.bz(-69708440);
            this.deExpireDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deExpireDate.Properties.Mask.EditMask = StringLookup.bz(-69699899);
            this.deExpireDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.deExpireDate.Properties.ReadOnly = true;
            this.deExpireDate.Size = new System.Drawing.Size(103, 20);
            this.deExpireDate.TabIndex = 91;
            this.deExpireDate.TabStop = false;
            // 
            // tbSeriesNo
            // 
            this.tbSeriesNo.Location = new System.Drawing.Point(150, 192);
            this.tbSeriesNo.Name = StringLookup.bz(-69642035);
            this.tbSeriesNo.Properties.ReadOnly = true;
            this.tbSeriesNo.Size = new System.Drawing.Size(205, 20);
            this.tbSeriesNo.TabIndex = 89;
            this.tbSeriesNo.TabStop = false;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(67, 195);
            this.labelControl8.Name = StringLookup.bz(-69713050);
            this.labelControl8.Size = new System.Drawing.Size(60, 13);
            this.labelControl8.TabIndex = 90;
            this.labelControl8.Text = StringLookup.bz(-69642032);
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(67, 239);
            this.labelControl9.Name = StringLookup.bz(-69698254);
            this.labelControl9.Size = new System.Drawing.Size(77, 13);
            this.labelControl9.TabIndex = 94;
            this.labelControl9.Text = StringLookup.bz(-69641997);
            // 
            // calcSeriesQty
            // 
            this.calcSeriesQty.Location = new System.Drawing.Point(150, 236);
            this.calcSeriesQty.Name = StringLookup.bz(-69642218);
            this.calcSeriesQty.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708738);
            this.calcSeriesQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcSeriesQty.Properties.EditFormat.FormatString = StringLookup.bz(-69708738);
            this.calcSeriesQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcSeriesQty.Properties.Mask.EditMask = StringLookup.bz(-69708738);
            this.calcSeriesQty.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcSeriesQty.Properties.NullText = StringLookup.bz(-69701052);
            this.calcSeriesQty.Properties.ReadOnly = true;
            this.calcSeriesQty.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.calcSeriesQty.Size = new System.Drawing.Size(103, 20);
            this.calcSeriesQty.TabIndex = 93;
            this.calcSeriesQty.TabStop = false;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(68, 81);
            this.labelControl10.Name = StringLookup.bz(-69698365);
            this.labelControl10.Size = new System.Drawing.Size(54, 13);
            this.labelControl10.TabIndex = 96;
            this.labelControl10.Text = StringLookup.bz(-69642182);
            // 
            // calcRemainQty
            // 
            this.calcRemainQty.Location = new System.Drawing.Point(150, 78);
            this.calcRemainQty.Name = StringLookup.bz(-69642169);
            this.calcRemainQty.Properties.DisplayFormat.FormatString = StringLookup.bz(-69702485);
            this.calcRemainQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcRemainQty.Properties.EditFormat.FormatString = StringLookup.bz(-69640643);
            this.calcRemainQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcRemainQty.Properties.Mask.EditMask = StringLookup.bz(-69640622);
            this.calcRemainQty.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcRemainQty.Properties.NullText = StringLookup.bz(-69640589);
            this.calcRemainQty.Properties.ReadOnly = true;
            this.calcRemainQty.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.calcRemainQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcRemainQty.Size = new System.Drawing.Size(81, 20);
            this.calcRemainQty.TabIndex = 95;
            this.calcRemainQty.ToolTip = StringLookup.bz(-69642154);
            // 
            // calcAmount
            // 
            this.calcAmount.Location = new System.Drawing.Point(279, 122);
            this.calcAmount.Name = StringLookup.bz(-69689736);
            this.calcAmount.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708738);
            this.calcAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcAmount.Properties.EditFormat.FormatString = StringLookup.bz(-69708738);
            this.calcAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcAmount.Properties.Mask.EditMask = StringLookup.bz(-69708738);
            this.calcAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcAmount.Properties.NullText = StringLookup.bz(-69701052);
            this.calcAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcAmount.Size = new System.Drawing.Size(98, 20);
            this.calcAmount.TabIndex = 97;
            this.calcAmount.TabStop = false;
            this.calcAmount.EditValueChanged += new System.EventHandler(this.calcAmount_EditValueChanged);
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(233, 125);
            this.labelControl11.Name = StringLookup.bz(-69698519);
            this.labelControl11.Size = new System.Drawing.Size(43, 13);
            this.labelControl11.TabIndex = 98;
            this.labelControl11.Text = StringLookup.bz(-69641303);
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(233, 147);
            this.labelControl12.Name = StringLookup.bz(-69698470);
            this.labelControl12.Size = new System.Drawing.Size(43, 13);
            this.labelControl12.TabIndex = 100;
            this.labelControl12.Text = StringLookup.bz(-69641303);
            // 
            // calcDiscountAmount
            // 
            this.calcDiscountAmount.Location = new System.Drawing.Point(279, 144);
            this.calcDiscountAmount.Name = StringLookup.bz(-69641294);
            this.calcDiscountAmount.Properties.DisplayFormat.FormatString = StringLookup.bz(-69708738);
            this.calcDiscountAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcDiscountAmount.Properties.EditFormat.FormatString = StringLookup.bz(-69708738);
            this.calcDiscountAmount.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcDiscountAmount.Properties.Mask.EditMask = StringLookup.bz(-69708738);
            this.calcDiscountAmount.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcDiscountAmount.Properties.NullText = StringLookup.bz(-69701052);
            this.calcDiscountAmount.Properties.ReadOnly = true;
            this.calcDiscountAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcDiscountAmount.Size = new System.Drawing.Size(98, 20);
            this.calcDiscountAmount.TabIndex = 99;
            this.calcDiscountAmount.TabStop = false;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(233, 169);
            this.labelControl13.Name = StringLookup.bz(-69690108);
            this.labelControl13.Size = new System.Drawing.Size(43, 13);
            this.labelControl13.TabIndex = 101;
            this.labelControl13.Text = StringLookup.bz(-69641303);
            // 
            // calcReceiptQty
            // 
            this.calcReceiptQty.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcReceiptQty.Location = new System.Drawing.Point(324, 100);
            this.calcReceiptQty.Name = StringLookup.bz(-69641276);
            this.calcReceiptQty.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.calcReceiptQty.Properties.Appearance.Options.UseBackColor = true;
            this.calcReceiptQty.Properties.DisplayFormat.FormatString = StringLookup.bz(-69702485);
            this.calcReceiptQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcReceiptQty.Properties.EditFormat.FormatString = StringLookup.bz(-69640643);
            this.calcReceiptQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcReceiptQty.Properties.Mask.EditMask = StringLookup.bz(-69640622);
            this.calcReceiptQty.Properties.NullText = StringLookup.bz(-69640589);
            this.calcReceiptQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcReceiptQty.Size = new System.Drawing.Size(53, 20);
            this.calcReceiptQty.TabIndex = 102;
            this.calcReceiptQty.ToolTip = StringLookup.bz(-69641258);
            this.calcReceiptQty.Visible = false;
            this.calcReceiptQty.EditValueChanged += new System.EventHandler(this.calcReceiptQty_EditValueChanged);
            // 
            // labelReceiptQty
            // 
            this.labelReceiptQty.Location = new System.Drawing.Point(233, 103);
            this.labelReceiptQty.Name = StringLookup.bz(-69641441);
            this.labelReceiptQty.Size = new System.Drawing.Size(88, 13);
            this.labelReceiptQty.TabIndex = 103;
            this.labelReceiptQty.Text = StringLookup.bz(-69641431);
            this.labelReceiptQty.Visible = false;
            // 
            // btQtyCalc
            // 
            this.btQtyCalc.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btQtyCalc.Location = new System.Drawing.Point(208, 99);
            this.btQtyCalc.Name = StringLookup.bz(-69641406);
            this.btQtyCalc.Size = new System.Drawing.Size(23, 21);
            this.btQtyCalc.TabIndex = 104;
            this.btQtyCalc.Text = StringLookup.bz(-69641386);
            this.btQtyCalc.ToolTip = StringLookup.bz(-69641363);
            this.btQtyCalc.Click += new System.EventHandler(this.wtCalc_Quantity);
            // 
            // btChooseSeries
            // 
            this.btChooseSeries.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btChooseSeries.Appearance.Options.UseBackColor = true;
            this.btChooseSeries.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btChooseSeries.Location = new System.Drawing.Point(357, 192);
            this.btChooseSeries.Name = StringLookup.bz(-69641684);
            this.btChooseSeries.Size = new System.Drawing.Size(20, 20);
            this.btChooseSeries.TabIndex = 106;
            this.btChooseSeries.Text = StringLookup.bz(-69704167);
            this.btChooseSeries.ToolTip = StringLookup.bz(-69641675);
            this.btChooseSeries.Click += new System.EventHandler(this.btChooseSeries_Click);
            // 
            // ManageLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(440, 364);
            this.Controls.Add(this.btChooseSeries);
            this.Controls.Add(this.btQtyCalc);
            this.Controls.Add(this.calcReceiptQty);
            this.Controls.Add(this.labelReceiptQty);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.labelControl12);
            this.Controls.Add(this.calcDiscountAmount);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.calcAmount);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.calcRemainQty);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.calcSeriesQty);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.deExpireDate);
            this.Controls.Add(this.tbSeriesNo);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.calcDiscountPercent);
            this.Controls.Add(this.beProductCode);
            this.Controls.Add(this.labelControl1212);
            this.Controls.Add(this.beProductName);
            this.Controls.Add(this.labelControl122);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.calcDiscount);
            this.Controls.Add(this.calcNetPrice);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.btSearch);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.cbBarcode);
            this.Controls.Add(this.calcNetAmount);
            this.Controls.Add(this.calcPrice);
            this.Controls.Add(this.calcQty);
            this.Controls.Add(this.memoChangeLog);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.tbPrice);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = StringLookup.bz(-69638778);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringLookup.bz(-69638778);
            this.Load += new System.EventHandler(this.ManageLine_Load);
            this.Shown += new System.EventHandler(this.ManageLine_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoChangeLog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcNetAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcNetPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beProductCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beProductName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcDiscountPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deExpireDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deExpireDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSeriesNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSeriesQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcRemainQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcDiscountAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcReceiptQty.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private sealed partial class LoadState {
            /// <summary>
            /// Back-reference to the form, set in ManageLine_Shown before LoadLookupData and
            /// ApplyLookupSql are handed to ShowLoading.
            /// </summary>
            public ManageLine owner;
            /// <summary>
            /// The product name and code that narrow the two lookups.
            /// Both search values start empty for a new line.
            /// </summary>
            public string productName;
            public string productCode;
            /// <summary>
            /// Starts as an empty DataSet for each new line.
            /// </summary>
            public System.Data.DataSet resultSet;
        }

    }
}
