/*
 * Drives a point-of-sale document form whose state lives in a few fields: the document key in
 * currentId, the confirmed and hasSettled flags, and the allowEdit permission combined with
 * base.isEditable. Setting full_id stores the key and also copies it into the first slot of
 * resultList, so code holding that array sees the current key. Setting is_confirmed is the one
 * place where captions, images and the enabled state of buttons, bar items, menu entries and the
 * receipt-rows grid switch between the confirmed and unconfirmed layouts. It reads full_id,
 * hasSettled and allowEdit, so those must be set first. Grid key and style handlers let users copy
 * selected cells to the clipboard as delimited text.
 */
namespace Pos_Move
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTab;
    using PluginInterface;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class Manage : FormPlugin
    {
        private bool clearIdOnError;
        private DateTime StartTime;
        /// <summary>
        /// When true, the is_confirmed setter turns off most editing controls in both its confirmed
        /// and unconfirmed layouts.
        /// </summary>
        private bool hasSettled;
        /// <summary>
        /// Backing value for is_confirmed. Set it through the property, whose setter puts it back
        /// to false when no document key is set.
        /// </summary>
        private bool confirmed;
        private bool IsDirty;
        private bool KeepOpen;
        private bool IsPartnerLookupEnabled;
        private bool IsContactLookupVisible;
        private bool isLoading;
        private bool hasAmountErrors;
        private DataView lookupView;
        private IContainer components;
        private PanelControl panelHeader;
        private SimpleButton BtnPrintBill;
        private SimpleButton BtnReceiptDetails;
        private LabelControl lblStatus;
        private LabelControl lblTitle;
        private MemoEdit RemarkMemo;
        private LabelControl lblRemarks;
        private BarDockControl dockTop;
        private BarDockControl dockBottom;
        private BarDockControl dockLeft;
        private BarManager barManager;
        private Bar toolBar;
        private BarButtonItem BarItemImportBag;
        private SimpleButton BtnConfirm;
        private BarDockControl dockRight;
        private LabelControl lblHeader;
        private XtraTabPage pageMain;
        private XtraTabControl mainTabControl;
        private XtraTabPage pageDetailLines;
        private BarDockControl dockTopDetails;
        private BarDockControl dockBottomDetails;
        private BarDockControl dockLeftDetails;
        private BarDockControl dockRightDetails;
        private BarManager barManagerDetails;
        private Bar barDetails;
        private BarButtonItem BarItemAddLine;
        private XtraTabPage pagePayments;
        private BarButtonItem BarItemFillFromReceipt;
        private BarButtonItem BarItemEditLine;
        private LabelControl lblAmount;
        private CalcEdit TotalAmount;
        private CalcEdit DiscountAmount;
        private LabelControl lblTotal;
        private LabelControl lblTax;
        private CalcEdit TaxAmount;
        private CalcEdit AmountDue;
        private LabelControl lblDiscount;
        private LabelControl lblSubtotal;
        private CalcEdit ChangeAmount;
        private LabelControl lblShipping;
        private CalcEdit PaymentTotal;
        private LabelControl lblFee;
        private LabelControl lblBalance;
        private LabelControl lblPaid;
        private CalcEdit CreditAmount;
        private CalcEdit BankAmount;
        private CalcEdit CardAmount;
        private LabelControl lblChange;
        private CalcEdit CashAmount;
        private LabelControl lblRounding;
        private CalcEdit DeductionAmount;
        private GridControl MainGrid;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem menuEditLine;
        private ToolStripMenuItem menuDeleteLine;
        private GridControl DetailGrid;
        private LookUpEdit PartnerLookup;
        private LabelControl lblSupplier;
        public _btnEdit bteFromWH;
        private BandedGridColumn colCode;
        private BandedGridColumn colName;
        private BandedGridColumn colQuantity;
        private BandedGridColumn colUnit;
        private BandedGridColumn colPrice;
        private BandedGridColumn colAmount;
        private BandedGridColumn colRealPrice;
        private BandedGridColumn colDiscount;
        private BandedGridColumn colNote;
        private BandedGridColumn colStatus;
        private BandedGridColumn colDate;
        private BandedGridColumn colSeriesNo;
        private BandedGridColumn colExpireDate;
        private BandedGridColumn colArchiveNo1;
        private BandedGridColumn colArchiveNo2;
        private BandedGridColumn colArchiveNo3;
        private BandedGridColumn colArchiveNo4;
        private BandedGridColumn colArchiveNo5;
        public BandedGridView gvGrid;
        private TextEdit RegNoEdit;
        private LabelControl lblSearch;
        private LabelControl lblFilter;
        private LabelControl lblCategory;
        private ComboBoxEdit CompanyNameEdit;
        private TextEdit bankAccountEdit;
        private LabelControl lblCode;
        private LabelControl lblDescription;
        public LookUpEdit lueCart;
        private XtraTabPage pageCardRequests;
        private GridControl LinesGrid;
        private GridView LinesGridView;
        private GridColumn colRequestDate;
        private GridColumn colRequestVoidNote;
        private GridColumn colRequestProgress;
        private GridColumn colRequestClient;
        private GridColumn colRequestStatus;
        private GridColumn colRequestPaid;
        private GridColumn colRequestAmount;
        private BarDockControl dockRequestsTop;
        private BarDockControl dockRequestsBottom;
        private BarDockControl dockRequestsRight;
        private BarManager barManagerRequests;
        private Bar barRequests;
        private BarButtonItem BarItemVoidReceipt;
        private BarButtonItem BarItemPrintSlip;
        private ContextMenuStrip contextMenuRequests;
        private ToolStripMenuItem MenuPrintSlip;
        private LabelControl lblDateFrom;
        public DateEdit deDate;
        private LabelControl lblDateTo;
        private MemoEdit memoComment;
        private XtraTabPage pageReceiptRows;
        private GridControl NdJorGrid;
        public BandedGridView GridReceiptRows;
        private BandedGridColumn colMovementDatetime;
        private BandedGridColumn colRowUserId;
        private BandedGridColumn colRowSummary;
        private BandedGridColumn colRowReceiptId;
        private BandedGridColumn colCotyId;
        private BandedGridColumn colPosMoveDetailId;
        private BandedGridColumn colIsDiscountItem;
        private Panel panelLog;
        private LabelControl lblLogFrom;
        private TextEdit referenceEdit;
        private LabelControl lblLogTo;
        private TextEdit receiptTypeEdit;
        private LabelControl lblLogUser;
        private TextEdit txtLogUser;
        private LabelControl lblLogLevel;
        private BandedGridColumn colOrderQuantityId;
        private BandedGridColumn colRowAmount;
        private BandedGridColumn colRowAmountMain;
        private BandedGridColumn colRowFullId;
        private BandedGridColumn colNpmdId;
        private BandedGridColumn colRowNote;
        private LabelControl lblLogFilter;
        private TextEdit receiptCodeEdit;
        private BarDockControl dockReceiptRowsTop;
        private DropDownButton BtnInvoice;
        private PopupMenu popupInvoice;
        private BarButtonItem BarItemInvoiceA5;
        private BarButtonItem BarItemInvoiceSmall;
        private RepositoryItemLookUpEdit LookUpSource;
        public TextEdit tbNdReceiptNumber;
        private BandedGridColumn colRowId;
        private BandedGridColumn colPosOrderId;
        private BandedGridColumn colItemQuantity;
        private BandedGridColumn colItemUnit;
        private BandedGridColumn colItemPrice;
        private BandedGridColumn colItemTotal;
        private BandedGridColumn colItemTax;
        private BandedGridColumn colItemDiscount;
        private BandedGridColumn colPosAjiltanKod;
        private BandedGridColumn colItemStatus;
        private GridBand bandGeneral;
        private BandedGridColumn colOrderQuantity;
        private GridBand bandDetails;
        private LabelControl lblReceipt;
        public DateEdit deNDReceiptDate;
        private BarButtonItem BarItemBarimt;
        private SimpleButton btnSplitPayment;
        private LabelControl labelShareSummary;
        private LabelControl bankLookupLabel;
        private _btnEdit BankLookup;
        private SimpleButton buttonLookupCompany;
        private LabelControl creditLookupLabel;
        private _btnEdit CreditLookup;
        private LabelControl endDateLabel;
        public DateEdit deDateEndAU;
        private BarButtonItem BarItemImportExcel;
        private LabelControl cashLookupLabel;
        private _btnEdit CashLookup;
        private SimpleButton BtnSaveAndClose;
        private DateEdit confirmDateEdit;
        private LabelControl lblEndDateFrom;
        private LabelControl lblEndDateTo;
        private TextEdit notesEdit;
        private LabelControl lblEndRef;
        private TextEdit titleEdit;
        private SimpleButton buttonDiscountHint;
        private BarButtonItem BarItemPaperSize;
        private BarButtonItem BarItemDeleteLine;
        private CalcEdit TaxRatePercent;
        private SimpleButton buttonRecalc;
        private TextEdit lookupKeyEdit;
        private LabelControl lblEndNote;
        private TextEdit lookupNameEdit;
        private LabelControl lblEndStatus;
        private SimpleButton buttonPayInfo;
        private LabelControl lblEndTime;
        private TextEdit contactEdit;
        private LabelControl lblEndUser;
        private TextEdit addressEdit;
        private LabelControl lblEndDept;
        private TextEdit phoneEdit;
        private XtraTabPage pageHeaderInfo;
        private LabelControl lblNotesTitle;
        private TextEdit txtNotesTitle;
        private LabelControl lblNotesBody;
        private TextEdit TextCode;
        private MemoEdit MemoAddress;
        private TextEdit TextRef;
        private LabelControl lblNotesCode;
        private TextEdit TextStatus;
        private LabelControl lblNotesDate;
        private LabelControl lblNotesUser;
        private TextEdit TextAddrFrom;
        private LabelControl lblNotesRef;
        private TextEdit TextAddrTo;
        private LabelControl lblNotesAmount;
        private TextEdit TextNote;
        private LabelControl lblNotesExtra;
        private LabelControl lblNotesFooter;
        private GridControl SideGrid;
        private BandedGridView viewNotes;
        private BandedGridColumn colNotesCode;
        private BandedGridColumn colNotesTitle;
        private BandedGridColumn colNotesDate;
        private RepositoryItemMemoEdit repositoryMemo;
        private BandedGridColumn colNotesUser;
        private BandedGridColumn colNotesRef;
        private BandedGridColumn colNotesAmount;
        private BandedGridColumn colNotesStatus;
        private BandedGridColumn colNotesNote;
        private Panel panelNotes;
        private GridBand bandNotesA;
        private GridBand bandNotesB;
        public TextEdit tbJorNumber;
        private BandedGridView ReceiptBandedView;
        private GridBand bandJournal;
        private BandedGridColumn colJournalDate;
        private BandedGridColumn colJournalNo;
        private BandedGridColumn colJournalRef;
        private GridBand bandJournalExtra;
        private BandedGridColumn colJournalDebit;
        private BandedGridColumn colJournalCredit;
        private BandedGridColumn colJournalAccount;
        private BandedGridColumn colJournalName;
        private BandedGridColumn colJournalNote;
        private GridBand bandJournalTotals;
        private BandedGridColumn colJournalTotal;
        private BandedGridColumn colJournalTax;
        private BandedGridColumn colJournalFee;
        private BandedGridColumn colJournalRound;
        private GridBand bandJournalSummary;
        private BandedGridColumn colJournalSum;
        private BandedGridColumn colJournalBalance;
        private BandedGridColumn colJournalExtra;
        private TextEdit MerchantTinEdit;
        private LookUpEdit ContactLookup;
        private LabelControl labelPayType;
        private LabelControl lblNoSendReason;
        private TextEdit noSendReasonEdit;
        private TextEdit receiptKindEdit;
        private XtraTabPage pageDigipay;
        private Panel panelFooter;
        private SimpleButton BtnPrintDigipay;
        private SimpleButton BtnVoidDigipay;
        private GridControl VoidLinesGrid;
        private GridView DigipayGridView;
        private GridColumn colDigipayDate;
        private GridColumn colDigipayObjectId;
        private GridColumn colDigipayMessage;
        private GridColumn colDigipayAmount;
        private GridColumn colDigipayBankFee;
        private GridColumn colDigipayVat;
        private GridColumn colDigipayClient;
        private GridBand bandGoods;
        private GridBand bandSums;
        private GridBand bandCost;
        private GridBand bandSeries;
        private GridBand bandArchive;
        private GridBand bandRecord;
        private BandedGridColumn colCost;
        private SimpleButton BtnReprintBarimt;
        public DataSet Data = new DataSet();
        /// <summary>
        /// Backing key for full_id. The is_confirmed setter treats an empty string as meaning no
        /// document is loaded.
        /// </summary>
        private string currentId = string.Empty;
        public string tMainTable = StringLookup.bz(-69710669);
        private string PartnerTableName = StringLookup.bz(-69719029);
        private string ContactTableName = StringLookup.bz(-69719036);
        private string DetailTable = StringLookup.bz(-69718994);
        private string cartTableName = StringLookup.bz(-69718989);
        /// <summary>
        /// Combined with base.isEditable and !hasSettled to decide edit access when the document is
        /// unconfirmed, and to decide whether delete stays available when it is confirmed.
        /// </summary>
        private bool allowEdit = true;
        private bool allowDelete = true;
        private int cartId = -1;
        private string lookupKey = string.Empty;
        private string NdJorTable = StringLookup.bz(-69702557);
        private string LookUpTable = StringLookup.bz(-69718961);
        private string SummaryTableName = StringLookup.bz(-69718952);
        private int activeRowIndex = -1;
        private bool IsDiscountApplied = true;
        private string SideTable = StringLookup.bz(-69704902);
        private Panel LoadingPanel = new Panel();
        private bool IsCalcEnabled = true;
        private string LastRegNo = string.Empty;
        private string LinesTableName = StringLookup.bz(-69718944);
        private string DigipayTableName = StringLookup.bz(-69718916);

        /// <summary>
        /// The constructor only builds the controls and leaves currentId empty, so is_confirmed
        /// changes no controls until full_id is given a value.
        /// </summary>
        public Manage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The setter copies the new key into resultList[0] only when that array is non-null and
        /// has at least one slot, so a null or empty array is skipped. The getter never reads
        /// resultList.
        /// </summary>
        public string full_id
        {
            get { return this.currentId; }
            set
            {
                this.currentId = value;
                if ((resultList != null) && (resultList.Length != 0))
                {
                    resultList[0] = this.currentId;
                }
            }
        }

        /// <summary>
        /// Assigning true with no key set puts confirmed back to false and changes no controls.
        /// Assigning false with no key set stores false and also changes no controls. Set full_id
        /// first, or the layout switch is skipped.
        /// </summary>
        public bool is_confirmed
        {
            get { return this.confirmed; }
            set
            {
                this.confirmed = value;
                if (this.confirmed)
                {
                    // A document must have a key before it can be confirmed. Without one the flag
                    // is rolled back and the setter returns before touching any control.
                    if (this.full_id == string.Empty)
                    {
                        this.confirmed = false;
                        return;
                    }
                    // The save caption, save image and status label switch to their confirmed
                    // resources. The image is loaded from _static.rm and cast to Image.
                    this.BtnConfirm.Text = StringLookup.bz(-69718131);
                    this.BtnConfirm.Image = (Image) _static.rm.GetObject(StringLookup.bz(-69718126));
                    this.lblStatus.Text = StringLookup.bz(-69718111);
                    // In the confirmed layout editing a line from the menu stays available, while
                    // the receipt-details button and the line, bag and receipt-fill actions are
                    // turned off whatever the permissions are.
                    this.menuEditLine.Enabled = true;
                    this.BarItemFillFromReceipt.Enabled = false;
                    this.BtnReceiptDetails.Enabled = false;
                    this.menuDeleteLine.Enabled = false;
                    this.BarItemImportBag.Enabled = false;
                    this.BarItemAddLine.Enabled = false;
                    this.BarItemDeleteLine.Enabled = false;
                    // Confirmed rows are locked for editing whatever the permissions are.
                    this.GridReceiptRows.OptionsBehavior.Editable = false;
                    // Save is the only action that still follows permissions once confirmed.
                    // With isEditable true, allowEdit true and hasSettled false it is enabled; if
                    // any one of the three flips, it is disabled.
                    this.BtnSaveAndClose.Enabled = base.isEditable & this.allowEdit & !this.hasSettled;
                }
                else
                {
                    // Unconfirming with no key keeps the stored false but leaves every caption and
                    // control as it was.
                    if (this.full_id == string.Empty)
                    {
                        return;
                    }
                    // The save caption, save image and status label switch to their unconfirmed
                    // resources before the enabled states are chosen.
                    this.BtnConfirm.Text = StringLookup.bz(-69718074);
                    this.BtnConfirm.Image = (Image) _static.rm.GetObject(StringLookup.bz(-69718037));
                    this.lblStatus.Text = StringLookup.bz(-69718043);
                    // The contents of tbNdReceiptNumber choose between two unconfirmed layouts. A
                    // value that NULL.Contains matches, or one that is empty after trimming, takes
                    // the permission-based branch; any other value takes the branch driven only by
                    // hasSettled. The short-circuit || means ToString is reached only when
                    // NULL.Contains did not match.
                    if (NULL.Contains(this.tbNdReceiptNumber.EditValue) || (this.tbNdReceiptNumber.EditValue.ToString().Trim().Length == 0))
                    {
                        // flag is read from a column of the bteFromWH selection. It stays false
                        // when NULL.Contains matches that column value, and Convert.ToBoolean
                        // throws on a value it cannot turn into a bool.
                        bool flag = false;
                        if (!NULL.Contains(this.bteFromWH._GetColumnValue(StringLookup.bz(-69718270))))
                        {
                            flag = Convert.ToBoolean(this.bteFromWH._GetColumnValue(StringLookup.bz(-69718270)));
                        }
                        // When flag is true, the receipt-details button needs base.isEditable and
                        // allowEdit and ignores hasSettled. When flag is false, it is always enabled
                        // in this branch, even after settlement.
                        if (flag)
                        {
                            this.BtnReceiptDetails.Enabled = base.isEditable & this.allowEdit;
                        }
                        else
                        {
                            this.BtnReceiptDetails.Enabled = true;
                        }
                        // Each of these uses the non-short-circuit & over three flags. isEditable
                        // true, allowEdit true and hasSettled false gives true; changing any one
                        // of them gives false.
                        this.BarItemFillFromReceipt.Enabled = base.isEditable & this.allowEdit & !this.hasSettled;
                        this.BarItemImportBag.Enabled = base.isEditable & this.allowEdit & !this.hasSettled;
                        this.BarItemAddLine.Enabled = base.isEditable & this.allowEdit & !this.hasSettled;
                        this.BarItemDeleteLine.Enabled = base.isEditable & this.allowEdit & !this.hasSettled;
                        this.menuEditLine.Enabled = true;
                        this.menuDeleteLine.Enabled = base.isEditable & this.allowEdit & !this.hasSettled;
                        // The receipt-rows grid becomes editable under the same three-flag rule,
                        // so settled or read-only documents keep their rows locked.
                        this.GridReceiptRows.OptionsBehavior.Editable = base.isEditable & this.allowEdit & !this.hasSettled;
                        this.BtnSaveAndClose.Enabled = base.isEditable & this.allowEdit & !this.hasSettled;
                    }
                    else
                    {
                        // With a receipt number present, permissions are not consulted: every
                        // action follows only !hasSettled, so hasSettled false enables them all
                        // even for a read-only user. Editing a line from the menu stays on.
                        this.BtnReceiptDetails.Enabled = !this.hasSettled;
                        // Within this setter BtnConfirm.Enabled is assigned only here. The confirmed
                        // layout and the other unconfirmed branch leave it as it was.
                        this.BtnConfirm.Enabled = !this.hasSettled;
                        this.BarItemFillFromReceipt.Enabled = !this.hasSettled;
                        this.BarItemImportBag.Enabled = !this.hasSettled;
                        this.BarItemAddLine.Enabled = !this.hasSettled;
                        this.BarItemDeleteLine.Enabled = !this.hasSettled;
                        this.menuEditLine.Enabled = true;
                        this.menuDeleteLine.Enabled = !this.hasSettled;
                        this.GridReceiptRows.OptionsBehavior.Editable = !this.hasSettled;
                        this.BtnSaveAndClose.Enabled = !this.hasSettled;
                    }
                }
            }
        }

        /// <summary>
        /// Only clears the form's TopMost flag and touches no other state.
        /// </summary>
        private void ClearTopMost()
        {
            this.TopMost = false;
        }

        /// <summary>
        /// Builds clipboard text from the selection. Cells within a row are joined with
        /// cellSeparator and rows with rowSeparator. Cells A and B on one row and C on the next
        /// give A, cellSeparator, B, rowSeparator, C. Display text is used, so values are copied as
        /// they are formatted on screen. With no selected rows the result is an empty string.
        /// </summary>
        private string GetSelectedCellsText(GridView gview)
        {
            string cellSeparator = StringLookup.bz(-69708032);
            string rowSeparator = StringLookup.bz(-69708008);
            string result = string.Empty;
            for (int num = 0; num < gview.SelectedRowsCount; num++)
            {
                // num is a position in the array returned by GetSelectedRows, and the value read
                // from it is a row handle that the calls below pass back to the view. The array is
                // fetched again on every pass of the loop.
                int index = gview.GetSelectedRows()[num];
                string rowText = string.Empty;
                string separator = string.Empty;
                foreach (GridColumn column in gview.GetSelectedCells(index))
                {
                    // A separator goes in front of every cell after the row's first, even when the
                    // cells before it display empty text, so the columns keep their places.
                    rowText = rowText + separator + gview.GetRowCellDisplayText(index, column);
                    separator = cellSeparator;
                }
                // Rows are joined in the same way: rowSeparator goes in front of every row after
                // the first.
                result = result + ((num > 0) ? rowSeparator : string.Empty) + rowText;
            }
            return result;
        }

        /// <summary>
        /// Handles RowCellStyle by painting selected cells white on blue, which marks the same
        /// cells that GetSelectedCellsText copies. sender is cast with as and then dereferenced, so
        /// this handler is only meant to be attached to a GridView.
        /// </summary>
        private void HighlightSelectedCells(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;
            if (view.IsCellSelected(e.RowHandle, e.Column))
            {
                e.Appearance.BackColor = Color.Blue;
                e.Appearance.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Ctrl+C or Ctrl+Insert puts the text of the selected cells on the clipboard and marks the
        /// key as handled. Other keys, and these keys when the Control modifier is absent, are
        /// ignored.
        /// </summary>
        private void HandleCopyKey(object sender, KeyEventArgs e)
        {
            GridView gview = sender as GridView;
            if (e.Control && ((e.KeyCode == Keys.C) || (e.KeyCode == Keys.Insert)))
            {
                // While a cell editor is open the key is left alone, so the editor still handles
                // its own copy of the text being edited.
                if (!gview.IsEditing)
                {
                    // Clipboard.SetDataObject needs an STA thread, which the Windows Forms UI
                    // thread that raises this key event is.
                    Clipboard.SetDataObject(this.GetSelectedCellsText(gview));
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Calls EditLine with null sender and arguments only when _static._MouseCheck accepts the
        /// mouse event for gvGrid. Otherwise the press is ignored.
        /// </summary>
        private void HandleGridMouseDown(object sender, MouseEventArgs e)
        {
            if (!_static._MouseCheck(e, this.gvGrid))
            {
                return;
            }
            this.EditLine(null, null);
        }

        /// <summary>
        /// Public entry point that only delegates to RefreshDetails and adds no logic of its own.
        /// </summary>
        public void LoadTable()
        {
            this.RefreshDetails();
        }
    }
}
