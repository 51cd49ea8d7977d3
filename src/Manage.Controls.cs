/*
 * Holds the shared state and control fields of the Manage form, and the logic that switches its
 * editing controls on or off by confirmation state. When is_confirmed_B is set, the value of
 * full_id, the receipt number in tbNdReceiptNumber and the flags isEditable, canEditItems and
 * isEditLocked together decide which buttons, menu items and grid editing stay available.
 * FillGridData runs two stored-procedure fills into the shared dataSet and binds mainGrid and
 * detailGrid to the resulting tables. It then restores the focused row and writes the gross and
 * base totals of the main table into grossAmount and baseAmount. The grids also get Ctrl+C copying
 * of selected cells as tab-separated text, and selected cells are drawn in blue.
 */
using System.Data;
using System.Data.SqlClient;
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using System.Data.OleDb;
using System.ComponentModel;
using DevExpress.XtraTabbedMdi;
using DevExpress.XtraTab;
namespace Pos_Move
{
public partial class Manage : PluginInterface.FormPlugin
{
	/// <summary>
	/// Shared by both fills in FillGridData, which read their tables back from it by name, so a
	/// refill replaces what the grids and the totals loop see.
	/// </summary>
	public DataSet dataSet = new DataSet();
	private string supplierTableName = StringDecoder.bx(529906878);
	private string contactPersonTableName = StringDecoder.bx(529906863);
	/// <summary>
	/// The same string is passed to the second DBRes.Fill call and is also the key used to read
	/// that result from dataSet, so changing it changes both.
	/// </summary>
	private string detailProcName = "t_Pos_Move_Detail_";
	private string cartListTableName = StringDecoder.bx(529906934);
	private string itemsTableName = StringDecoder.bx(529906914);
	/// <summary>
	/// One of the three conditions, with isEditable and !isEditLocked, that the unconfirmed branch
	/// of is_confirmed_B requires before it enables line editing.
	/// </summary>
	private bool canEditItems = true;
	private bool canConfirm = true;
	/// <summary>
	/// Starts at -1, which is not a valid id for a loaded cart.
	/// </summary>
	private int loadedCartId = -1;
	private string pendingText = string.Empty;
	private string ndJorTableName = StringDecoder.bx(529923135);
	private string detailTableName = StringDecoder.bx(529906926);
	private string auditTableName = StringDecoder.bx(529922551);
	private string lineTableName = StringDecoder.bx(529906911);
	private int lastDetailIndex = -1;
	private bool isDiscountApplied = true;
	private Panel loadingPanel = new Panel();
	/// <summary>
	/// Starts true.
	/// </summary>
	private bool isRecalcEnabled = true;
	private string lastSearchedRegNo = string.Empty;
	private bool clearFullIdOnError;
	private DateTime baseDateTime;
	/// <summary>
	/// When true, the line-editing controls are disabled in both branches of is_confirmed_B, and so
	/// is applyButton, even before confirmation.
	/// </summary>
	private bool isEditLocked;
	private bool hasPendingChanges;
	private bool fillsRegNoFromPartner;
	private bool isContactPersonVisible;
	private bool hasValidationErrors;
	private bool isVoidSaved;
	private DataView dataView;
	private void Manage_CtorB()
	{
		InitializeComponent();
	}

	private string fullId = string.Empty;
	/// <summary>
	/// The setter also writes the id into resultList[0], but only when resultList exists and has at
	/// least one slot; otherwise just the field changes.
	/// </summary>
	public string full_id_B {
		get { return fullId; } 
		set { 
			fullId = value;
			if (resultList != null && resultList.Length > 0)
				resultList[0] = fullId;
		}
	}
	private bool confirmedFlag;
	/// <summary>
	/// Setting true needs a non-empty full_id: with none, the flag falls back to false and no
	/// control changes. Setting false with an empty full_id stores false and returns without
	/// touching the controls.
	/// </summary>
	public bool is_confirmed_B {
		get { return confirmedFlag; }
		set { 
			confirmedFlag = value;
			if (confirmedFlag)
			{
				if (full_id == string.Empty)
				{
					confirmedFlag = false;
					return;
				}
				// Confirmed: viewing stays allowed, but receipt creation and linking, import, add,
				// delete and grid editing are turned off.
				confirmButton.Text = "OrderConfirmed";
				confirmButton.Image = (Image)PluginInterface._static.rm.GetObject("DocumentCC");
				statusLabel.Text = "Cannot modify because it is confirmed.";
				contextMenuView.Enabled = true;
				linkReceiptLineItem.Enabled = false;
				createReceiptButton.Enabled = false;
				contextMenuEdit.Enabled = false;
				importBatchItem.Enabled = false;
				addLineItem.Enabled = false;
				deleteLineItem.Enabled = false;
				gvNDJor.OptionsBehavior.Editable = false;
				// Unlike the other line controls, applyButton is not simply disabled after
				// confirmation; it keeps the same three-way rule as the unconfirmed case.
				applyButton.Enabled = isEditable && canEditItems && !isEditLocked;
			}
			else 
			{
				if (full_id == string.Empty)
					return;
				confirmButton.Text = "ConfirmOrder";
				confirmButton.Image = (Image)PluginInterface._static.rm.GetObject("DocumentTickC");
				statusLabel.Text = "Cannot modify other information because it is confirmed.";
				// The ToString call runs only when EditValue has passed the NULL test, thanks to
				// short-circuit evaluation. A blank or missing receipt number selects the
				// permission-based branch; any receipt number selects the branch that depends only
				// on isEditLocked.
				if (NULL.Contains(tbNdReceiptNumber.EditValue) || tbNdReceiptNumber.EditValue.ToString().Trim().Length == 0)
				{
					bool is_pos = false;
					// A missing is_pos_location value counts as false. Only POS locations make
					// createReceiptButton depend on isEditable and canEditItems; for any other
					// location it is always enabled. Neither case looks at isEditLocked.
					if (!NULL.Contains(bteFromWH._GetColumnValue("is_pos_location")))
						is_pos = Convert.ToBoolean(bteFromWH._GetColumnValue("is_pos_location"));
					if (is_pos)
					{
						createReceiptButton.Enabled = isEditable && canEditItems;
					}
					else
					{
						createReceiptButton.Enabled = true;
					}
					// Example: isEditable true, canEditItems true, isEditLocked true gives
					// disabled link, import, add, delete and grid editing, while
					// createReceiptButton can still be enabled by the rule above.
					linkReceiptLineItem.Enabled = isEditable && canEditItems && !isEditLocked;
					importBatchItem.Enabled = isEditable && canEditItems && !isEditLocked;
					addLineItem.Enabled = isEditable && canEditItems && !isEditLocked;
					deleteLineItem.Enabled = isEditable && canEditItems && !isEditLocked;
					contextMenuView.Enabled = true;
					contextMenuEdit.Enabled = isEditable && canEditItems && !isEditLocked;
					gvNDJor.OptionsBehavior.Editable = isEditable && canEditItems && !isEditLocked;
					applyButton.Enabled = isEditable && canEditItems && !isEditLocked;
				}
				else 
				{
					// Only this branch sets confirmButton.Enabled. The other paths leave it as it
					// was.
					createReceiptButton.Enabled = !isEditLocked;
					confirmButton.Enabled = !isEditLocked;
					linkReceiptLineItem.Enabled = !isEditLocked;
					importBatchItem.Enabled = !isEditLocked;
					addLineItem.Enabled = !isEditLocked;
					deleteLineItem.Enabled = !isEditLocked;
					contextMenuView.Enabled = true;
					contextMenuEdit.Enabled = !isEditLocked;
					gvNDJor.OptionsBehavior.Editable = !isEditLocked;
					applyButton.Enabled = !isEditLocked;
				}
			}
		}
	}
	private void ClearTopMost_B()
	{
		TopMost = false;
	}

	#region
	// Copy cell when holding Ctrl + C
	private string GetSelectedCellsText_B(GridView view)
	{
		// Builds text that pastes into spreadsheet cells: tabs between columns and CRLF between
		// rows. Example: rows with cells A,B and C,D give "A\tB\r\nC\tD".
		string outp = string.Empty;
		string separatorColumn = "\t";
		string separatorRow = "\r\n";
		for (int i = 0; i < view.SelectedRowsCount; i++)
		{
			// Row order follows the order GetSelectedRows returns, not the order in which the user
			// clicked.
			int rowHandler = view.GetSelectedRows()[i];
			string rowData = string.Empty;
			string separator = string.Empty;
			foreach (GridColumn column in view.GetSelectedCells(rowHandler))
			{
				// A separator goes in front of each value after the first, even when the values
				// before it display empty text, so the columns keep their places.
				rowData += separator + view.GetRowCellDisplayText(rowHandler, column);
				separator = separatorColumn;
			}
			outp += (i > 0 ? separatorRow : string.Empty) + rowData;
		}
		return outp;
	}

	/// <summary>
	/// Handles a RowCellStyle event raised by a GridView; cells that are not selected keep their
	/// appearance.
	/// </summary>
	private void HighlightSelectedCell(object sender, RowCellStyleEventArgs e)
	{
		if ((sender as GridView).IsCellSelected(e.RowHandle, e.Column))
		{
			e.Appearance.BackColor = System.Drawing.Color.Blue;
			e.Appearance.ForeColor = System.Drawing.Color.White;
		}
	}

	/// <summary>
	/// Ctrl+C and Ctrl+Insert both copy the selected cells.
	/// </summary>
	private void HandleCopyShortcut(object sender, KeyEventArgs e)
	{
		GridView view = sender as GridView;
		if (e.Control)
		{
			if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
			{
				// While a cell editor is open, the key is left to the editor so that its own text
				// copy still works.
				if (!view.IsEditing)
				{
					Clipboard.SetDataObject(GetSelectedCellsText(view));
					// Marking the key as handled stops the grid from also processing the shortcut.
					e.Handled = true;
				}
			}
		}
	}
	#endregion

	private void HandleGridMouseDown_B(object sender, MouseEventArgs e)
	{
		// _MouseCheck decides whether the click on gvGrid should open a line; only then is
		// EditLine called, with null sender and args.
		if (!PluginInterface._static._MouseCheck(e, gvGrid))
			return;
		EditLine(null, null);
	}
	public void LoadTable_B()
	{
		FillGridData();
	}

	private void FillGridData()
	{
		// The focused handle is saved before the grid is rebound, so it can be restored after the
		// reload.
		int focusedRow = gvGrid.FocusedRowHandle;
		// With no full_id, the query describes a new document: a null id plus the base time, the
		// user, the chosen location and the order date. With a full_id, only the id is sent.
		if (full_id == string.Empty)
		{
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar)).Value = DBNull.Value;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@current_time", SqlDbType.DateTime)).Value = baseDateTime;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = UserID;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@pos_id", SqlDbType.Int)).Value = bteFromWH._choosed_id;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@order_date", SqlDbType.DateTime)).Value = deDate.EditValue;
		}
		else
		{
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar)).Value = full_id;
		}
		// Result lands in dataSet under tMainTable, and mainGrid is rebound to it at once.
		PluginInterface.FormPlugin.DBRes.Fill(dataSet, "_DFDF", tMainTable, CommandType.StoredProcedure);
		mainGrid.DataSource = dataSet.Tables[tMainTable];
		if (full_id == string.Empty)
		{
			// The parameters are added again for the second fill, using the same empty-id test.
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar)).Value = DBNull.Value;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@current_time", SqlDbType.DateTime)).Value = baseDateTime;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = UserID;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@pos_id", SqlDbType.Int)).Value = bteFromWH._choosed_id;
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@order_date", SqlDbType.DateTime)).Value = deDate.EditValue;
		}
		else
		{
			PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@full_id", SqlDbType.NVarChar)).Value = full_id;
		}
		// Only the detail fill receives @pos_real_data, always true.
		PluginInterface.FormPlugin.DBRes.AddParam(new SqlParameter("@pos_real_data", SqlDbType.Bit)).Value = true;
		PluginInterface.FormPlugin.DBRes.Fill(dataSet, "_DFDF", detailProcName, CommandType.StoredProcedure);
		detailGrid.DataSource = dataSet.Tables[detailProcName];

		// Nothing is restored when no row was focused (-1). If the reload returned fewer rows,
		// focus goes to the last row. Example: focus 7 with 5 rows moves to handle 4.
		if (focusedRow > -1)
		{
			if (gvGrid.RowCount > focusedRow)
			{
				gvGrid.FocusedRowHandle = focusedRow;
			}
			else
			{
				gvGrid.FocusedRowHandle = gvGrid.RowCount - 1;
			}
		}
		decimal whole_coin = 0;
        decimal real_whole_coin = 0;
        // Each row adds price * quantity to the gross total and real_price * quantity to the base
        // total. Example: price 10, quantity 3, real_price 8 gives 30 gross and 24 base.
        foreach (DataRow row in dataSet.Tables[tMainTable].Rows)
		{
			decimal quantity = 0, price = 0;
			decimal real_price = 0;
			// A null quantity, price or real_price is taken as 0, so that row adds nothing to the
			// totals that use the null value.
			if (!NULL.Contains(row["quantity"]))
				quantity = Convert.ToDecimal(row["quantity"]);
			if (!NULL.Contains(row["price"]))
				price = Convert.ToDecimal(row["price"]);
			if (!NULL.Contains(row["real_price"]))
                real_price = Convert.ToDecimal(row["real_price"]);
			whole_coin += price * quantity;
			real_whole_coin += real_price * quantity;
		}
		// Only the main table feeds the totals; rows from the detail fill are not counted.
		grossAmount.Value = whole_coin;
		baseAmount.Value = real_whole_coin;
	}

	/// <summary>
	/// Delegates to BindItemSource.
	/// </summary>
	public void LoadEPos()
	{
		BindItemSource();
	}

	private PanelControl topPanel;
	private SimpleButton printBillButton;
	/// <summary>
	/// Its enabled state is set by is_confirmed_B, depending on the receipt number and the
	/// location's is_pos_location flag.
	/// </summary>
	private SimpleButton createReceiptButton;
	private LabelControl statusLabel;
	private LabelControl titleLabel;
	private MemoEdit memoNote;
	private LabelControl noteLabel;
	private BarDockControl dockControlTop;
	private BarDockControl dockControlBottom;
	private BarDockControl dockControlLeft;
	private BarButtonItem importBatchItem;
	/// <summary>
	/// is_confirmed_B swaps this button's text and image between the confirmed and unconfirmed
	/// states. It sets Enabled only when a receipt number exists.
	/// </summary>
	private SimpleButton confirmButton;
	private BarDockControl dockControlRight;
	private LabelControl hintLabel;
	private XtraTabPage tabPageMain;
	private XtraTabPage tabPageDetails;
	private BarDockControl dockControlNorth;
	private BarDockControl dockControlSouth;
	private BarDockControl dockControlWest;
	private BarDockControl dockControlEast;
	private BarManager barManagerSecondary;
	private Bar toolBarSecondary;
	private BarButtonItem addLineItem;
	private XtraTabPage mainTabPage;
	private BarButtonItem linkReceiptLineItem;
	private BarButtonItem editLineItem;
	private LabelControl totalAmountLabel;
	/// <summary>
	/// Receives the price times quantity total of the main table after each FillGridData call.
	/// </summary>
	private CalcEdit grossAmount;
	/// <summary>
	/// Receives the real_price times quantity total of the main table after each FillGridData call.
	/// </summary>
	private CalcEdit baseAmount;
	private LabelControl amountLabel;
	private LabelControl quantityLabel;
	private CalcEdit amountEdit;
	private CalcEdit dueAmount;
	private LabelControl priceLabel;
	private LabelControl discountLabel;
	private CalcEdit changeDue;
	private LabelControl taxLabel;
	private CalcEdit paidTotal;
	private LabelControl subtotalLabel;
	private LabelControl grandTotalLabel;
	private LabelControl paidLabel;
	private CalcEdit loanPayment;
	private CalcEdit bankPayment;
	private CalcEdit cardPayment;
	private LabelControl balanceLabel;
	private CalcEdit cashPayment;
	private LabelControl roundingLabel;
	private CalcEdit bonusAmount;
	/// <summary>
	/// Rebound to dataSet's tMainTable on every FillGridData call.
	/// </summary>
	private GridControl mainGrid;
	private ContextMenuStrip gridContextMenu;
	private ToolStripMenuItem contextMenuView;
	private ToolStripMenuItem contextMenuEdit;
	/// <summary>
	/// Rebound to the detail table of dataSet on every FillGridData call.
	/// </summary>
	private GridControl detailGrid;
	private LookUpEdit lookUpSupplier;
	private LabelControl supplierLabel;
	private BandedGridColumn colLineNumber;
	private BandedGridColumn colUnitPrice;
	private BandedGridColumn colTotal;
	private BandedGridColumn colBarcode;
	private BandedGridColumn colCategory;
	private BandedGridColumn colExpiry;
	private BandedGridColumn colWarehouse;
	private BandedGridColumn colCreatedBy;
	private TextEdit regNumberEdit;
	private LabelControl supplierCodeLabel;
	private LabelControl dateLabel;
	private LabelControl remarkLabel;
	private ComboBoxEdit companyNameCombo;
	private TextEdit codeText;
	private LabelControl referenceLabel;
	private LabelControl contactLabel;
	private XtraTabPage tabPageItems;
	private GridControl itemsGrid;
	private GridView itemsGridView;
	private GridColumn colSequence;
	private GridColumn colProduct;
	private GridColumn colQty;
	private GridColumn colSubtotal;
	private GridColumn colComment;
	private BarDockControl itemsDockTop;
	private BarDockControl itemsDockBottom;
	private BarDockControl itemsDockLeft;
	private BarManager itemsBarManager;
	private Bar itemsBar;
	private BarButtonItem terminalVoidItem;
	private BarButtonItem slipPrintItem;
	private ContextMenuStrip itemsContextMenu;
	private ToolStripMenuItem slipPrintMenuItem;
	private BackgroundWorker voidWorker;
	private LabelControl receiptDateLabel;
	private LabelControl memoLabel;
	private MemoEdit commentMemo;
	private XtraTabPage tabPageNdJor;
	private GridControl ndJorGrid;
	/// <summary>
	/// Public so that code outside this class can reach it; is_confirmed_B also switches its
	/// Editable option.
	/// </summary>
	public BandedGridView gvNDJor;
	private BandedGridColumn colDocNumber;
	private BandedGridColumn colDocDate;
	private BandedGridColumn colDocType;
	private BandedGridColumn colDocAmount;
	private BandedGridColumn colDocStatus;
	private BandedGridColumn colDocOwner;
	private BandedGridColumn colDocNote;
	private Panel ndJorPanel;
	private LabelControl ndJorNumberLabel;
	private TextEdit ndJorNumberEdit;
	private LabelControl ndJorDateLabel;
	private TextEdit ndJorRemarkEdit;
	private LabelControl ndJorRemarkLabel;
	private TextEdit ndJorTotalEdit;
	private LabelControl ndJorTotalLabel;
	private BandedGridColumn colNdJorSeq;
	private BandedGridColumn colNdJorCode;
	private BandedGridColumn colNdJorName;
	private BandedGridColumn colNdJorQty;
	private BandedGridColumn colNdJorPrice;
	private BandedGridColumn colNdJorAmount;
	private LabelControl ndJorStatusLabel;
	private TextEdit ndJorStatusEdit;
	private BarDockControl dockControlNdJor;
	private DropDownButton actionDropDown;
	private PopupMenu actionPopupMenu;
	private BarButtonItem invoiceA5Item;
	private BarButtonItem invoiceSmallItem;
	private RepositoryItemLookUpEdit repoLookUpItem;
	private GridBand bandAmounts;
	private GridBand bandTax;
	private GridBand bandTotals;
	private GridBand bandNotes;
	private BandedGridColumn colReceiptNo;
	private BandedGridColumn colReceiptDate;
	private BandedGridColumn colReceiptSupplier;
	private BandedGridColumn colReceiptAmount;
	private BandedGridColumn colReceiptTax;
	private BandedGridColumn colReceiptNet;
	private BandedGridColumn colReceiptStatus;
	private BandedGridColumn colReceiptRemark;
	private BandedGridColumn colReceiptUser;
	private BandedGridColumn colReceiptBranch;
	private GridBand bandSummary;
	private BandedGridColumn colReceiptFlag;
	private GridBand bandExtras;
	private LabelControl ndReceiptDateLabel;
	private BarButtonItem barimtItem;
	private SimpleButton splitPaymentButton;
	private LabelControl shareSummaryLabel;
	private LabelControl jorLabel;
	private SimpleButton browseButton;
	private LabelControl browseLabel;
	private BarButtonItem importExcelItem;
	private LabelControl periodLabel;
	/// <summary>
	/// The one editing control that is_confirmed_B governs by isEditable, canEditItems and
	/// isEditLocked in both the confirmed and the unconfirmed blank-receipt cases.
	/// </summary>
	private SimpleButton applyButton;
	private DateEdit startDateEdit;
	private LabelControl startDateLabel;
	private LabelControl codeLabel;
	private TextEdit codeEdit;
	private LabelControl nameLabel;
	private TextEdit nameEdit;
	private SimpleButton clearButton2;
	private BarButtonItem paperSizeItem;
	/// <summary>
	/// Enabled together with addLineItem, always under the same condition in each branch of
	/// is_confirmed_B.
	/// </summary>
	private BarButtonItem deleteLineItem;
	private CalcEdit countEdit;
	private SimpleButton resetButton;
	private TextEdit barcodeEdit;
	private LabelControl barcodeLabel;
	private TextEdit locationEdit;
	private LabelControl locationLabel;
	private SimpleButton scanButton;
	private LabelControl scanLabel;
	private TextEdit vendorEdit;
	private LabelControl vendorLabel;
	private TextEdit batchEdit;
	private LabelControl batchLabel;
	private TextEdit lotEdit;
	private XtraTabPage tabPageNotes;
	private LabelControl notesLabel;
	private TextEdit notesTitleEdit;
	private LabelControl notesTitleLabel;
	private MemoEdit notesMemo;
	private TextEdit emailEdit;
	private LabelControl emailLabel;
	private LabelControl phoneLabel;
	private LabelControl faxLabel;
	private TextEdit faxEdit;
	private LabelControl addressLabel;
	private LabelControl cityLabel;
	private TextEdit cityEdit;
	private LabelControl countryLabel;
	private LabelControl postalLabel;
	private GridControl auditGrid;
	private BandedGridView auditGridView;
	private BandedGridColumn colAuditUser;
	private BandedGridColumn colAuditAction;
	private BandedGridColumn colAuditTime;
	private RepositoryItemMemoEdit repoMemoEdit;
	private BandedGridColumn colAuditOld;
	private BandedGridColumn colAuditNew;
	private BandedGridColumn colAuditField;
	private BandedGridColumn colAuditRecord;
	private BandedGridColumn colAuditIp;
	private Panel auditPanel;
	private GridBand bandAuditMain;
	private GridBand bandAuditExtra;
	private BandedGridView jorGridView;
	private GridBand bandJorHeader;
	private BandedGridColumn colJorNo;
	private BandedGridColumn colJorDate;
	private BandedGridColumn colJorQty;
	private GridBand bandJorAmounts;
	private BandedGridColumn colJorAmount;
	private BandedGridColumn colJorTax;
	private BandedGridColumn colJorNet;
	private BandedGridColumn colJorDiscount;
	private BandedGridColumn colJorRemark;
	private GridBand bandJorExtras;
	private BandedGridColumn colJorSeq;
	private BandedGridColumn colJorCode;
	private BandedGridColumn colJorName;
	private BandedGridColumn colJorUnit;
	private GridBand bandJorLines;
	private BandedGridColumn colJorLineNo;
	private BandedGridColumn colJorLineQty;
	private BandedGridColumn colJorLinePrice;
	private TextEdit fiscalCodeText;
	private LookUpEdit contactPersonLookUp;
	private LabelControl contactPersonLabel;
	private LabelControl jorSupplierLabel;
	private TextEdit jorRemarkEdit;
	private TextEdit jorCodeEdit;
}


}
