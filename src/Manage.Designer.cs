using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using PluginInterface;

namespace Pos_Move
{
    public partial class Manage
    {
        /// <summary>
        /// Builds the editor: the header panel (warehouse, date, partner/contact, reg-no, memo,
        /// cart, action buttons), the line and print bar, and the tabs (lines, payments, detail
        /// lines, receipt rows, card-terminal requests, header info, Digipay, B's items). Each
        /// control is created once; set B's names are pointed at the same objects at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            SuspendLayout();
            // tabs
            mainTabControl = new XtraTabControl { Dock = DockStyle.Fill };
            pageMain = Page("Lines"); detailTabPage = Page("Payment"); pageDetails = Page("Detail lines");
            pageLog = Page("Receipt rows"); pageHistory = Page("Card requests"); PageExtra = Page("Header info");
            pageExtra = Page("Digipay"); tabPageItems = Page("Terminal");
            Controls.Add(mainTabControl);

            // header
            panelHeader = new PanelControl { Dock = DockStyle.Top, Height = 200 };
            Controls.Add(panelHeader);
            Control h = panelHeader;
            lblTitle = Put(h, new LabelControl(), 8, 8, 200, "Movement");
            lblStatus = Put(h, new LabelControl(), 220, 8, 420, "");
            lblDateFrom = Put(h, new LabelControl { Visible = false }, 660, 8, 360, "");
            bteFromWH = Field(h, lblDescription = new LabelControl(), new _btnEdit(), 8, 32, "Warehouse", 200);
            deDate = Field(h, lblDateTo = new LabelControl(), new DateEdit(), 310, 32, "Date", 150);
            titleEdit = Field(h, lblEndRef = new LabelControl(), new TextEdit(), 562, 32, "Title", 160);
            lueCart = Field(h, lblCode = new LabelControl(), new LookUpEdit(), 824, 32, "Cart", 150);
            PartnerLookup = Field(h, lblSupplier = new LabelControl(), new LookUpEdit(), 8, 58, "Partner", 200);
            ContactLookup = Field(h, labelPayType = new LabelControl(), new LookUpEdit(), 310, 58, "Contact", 150);
            RegNoEdit = Field(h, lblSearch = new LabelControl(), new TextEdit(), 562, 58, "Reg. no", 132);
            buttonPick = Put(h, new SimpleButton(), 788, 57, 26, "...");
            CompanyNameEdit = Field(h, lblFilter = new LabelControl(), new ComboBoxEdit(), 824, 58, "Company", 150);
            MerchantTinEdit = Field(h, lblLogLevel = new LabelControl(), new TextEdit(), 8, 84, "Merchant TIN", 200);
            companyNameEdit = Field(h, lblCategory = new LabelControl(), new TextEdit(), 310, 84, "Name", 150);
            tbNdReceiptNumber = Field(h, lblHeader = new LabelControl(), new TextEdit(), 562, 84, "Receipt no", 160);
            deNDReceiptDate = Field(h, lblReceipt = new LabelControl(), new DateEdit(), 824, 84, "Receipt date", 150);
            tbJorNumber = Field(h, lblRemarks = new LabelControl(), new TextEdit(), 8, 110, "Journal no", 200);
            receiptKindEdit = Field(h, lblLogFilter = new LabelControl(), new TextEdit(), 310, 110, "Receipt state", 150);
            receiptNoEdit = Field(h, lblFooterB = new LabelControl(), new TextEdit(), 562, 110, "Not sent, why", 412);
            lblFooterB.Visible = receiptNoEdit.Visible = false;
            RemarkMemo = Put(h, new MemoEdit(), 100, 136, 360, null, 56);
            memoHistoryNotes = Put(h, new MemoEdit(), 562, 136, 412, null, 56);
            Put(h, lblNotesFooter = new LabelControl(), 8, 139, 90, "Remark");
            Put(h, lblLogTo = new LabelControl(), 470, 139, 90, "Comment");
            BtnDelete = Put(h, new SimpleButton(), 1078, 8, 120, "Save");
            BtnSave = Put(h, new SimpleButton(), 1078, 38, 120, "Confirm");
            BtnEdit = Put(h, new SimpleButton(), 1078, 68, 120, "Print bill");
            BtnAdd = Put(h, new SimpleButton(), 1078, 98, 120, "Receipt details");
            BtnClose = Put(h, new SimpleButton(), 1078, 128, 120, "Reprint e-receipt");
            BtnDropDown = Put(h, new DropDownButton(), 1078, 158, 120, "Invoice");

            // payments
            Control p = detailTabPage;
            TotalAmount = Field(p, lblAmount = new LabelControl(), new CalcEdit(), 8, 8, "Total");
            DiscountAmount = Field(p, lblTotal = new LabelControl(), new CalcEdit(), 8, 34, "Discount");
            TaxRatePercent = Field(p, lblLogUser = new LabelControl(), new CalcEdit(), 8, 60, "Tax %");
            TaxAmount = Field(p, lblTax = new LabelControl(), new CalcEdit(), 8, 86, "Tax");
            DeductionAmount = Field(p, lblRounding = new LabelControl(), new CalcEdit(), 8, 112, "Deduction");
            AmountDue = Field(p, lblDiscount = new LabelControl(), new CalcEdit(), 8, 138, "Amount due");
            CashAmount = Field(p, lblChange = new LabelControl(), new CalcEdit(), 290, 8, "Cash");
            CardAmount = Field(p, lblPaid = new LabelControl(), new CalcEdit(), 290, 34, "Card");
            BankAmount = Field(p, lblBalance = new LabelControl(), new CalcEdit(), 290, 60, "Bank");
            CreditAmount = Field(p, lblFee = new LabelControl(), new CalcEdit(), 290, 86, "Credit");
            PaymentTotal = Field(p, lblShipping = new LabelControl(), new CalcEdit(), 290, 112, "Paid");
            ChangeAmount = Field(p, lblSubtotal = new LabelControl(), new CalcEdit(), 290, 138, "Change");
            CashLookup = Field(p, auLabel = new LabelControl(), new _btnEdit(), 560, 8, "Cash account");
            btnSplitPayment = Put(p, new SimpleButton { Visible = false }, 560, 33, 90, "Split");
            labelShareSummary = Put(p, new LabelControl { Visible = false }, 656, 37, 300, "");
            BankLookup = Field(p, auStatusLabel = new LabelControl(), new _btnEdit(), 560, 60, "Bank account");
            CreditLookup = Field(p, lblPick = new LabelControl(), new _btnEdit(), 560, 86, "Credit account");
            deDateEndAU = Field(p, endDateLabel = new LabelControl(), new DateEdit(), 560, 112, "Due date");
            confirmDateEdit = Field(p, lblEndDateFrom = new LabelControl(), new DateEdit(), 830, 8, "Role");
            notesEdit = Field(p, lblEndDateTo = new LabelControl(), new TextEdit(), 830, 34, "Form no");
            lookupKeyEdit = Field(p, lblEndNote = new LabelControl(), new TextEdit(), 830, 60, "Invoice no");
            lookupNameEdit = Field(p, lblEndStatus = new LabelControl(), new TextEdit(), 830, 86, "Promo");
            contactEdit = Field(p, lblEndTime = new LabelControl(), new TextEdit(), 830, 112, "Margin");
            addressEdit = Field(p, lblEndUser = new LabelControl(), new TextEdit(), 830, 138, "Subsidy");
            phoneEdit = Field(p, lblEndDept = new LabelControl(), new TextEdit(), 830, 164, "Shipping");
            buttonEndApply = Put(p, new SimpleButton(), 8, 172, 120, "Recalculate");
            buttonEndClear = Put(p, new SimpleButton(), 134, 172, 120, "Discount hint");
            buttonEndRefresh = Put(p, new SimpleButton(), 290, 172, 120, "Payment info");
            foreach (CalcEdit c in new[] { AmountDue, PaymentTotal, ChangeAmount }) c.Properties.ReadOnly = true;

            // grids
            contextMenu = new ContextMenuStrip(components);
            menuCopy = AddMenu(contextMenu, "Edit line"); menuCustom = AddMenu(contextMenu, "Delete line");
            contextMenuHistory = new ContextMenuStrip(components);
            MenuExport = AddMenu(contextMenuHistory, "Print slip");
            itemsContextMenu = new ContextMenuStrip(components);
            itemsMenuItem = AddMenu(itemsContextMenu, "Print slip");

            // lines (gvGrid): the columns the code reads carry its names; ArchiveNo1..5 get their
            // captions from ConfigureColumns.
            MainGrid = Grid(pageMain, gvGrid = new BandedGridView(), contextMenu);
            bandFooterA = Band(gvGrid, "Item"); bandFooterB = Band(gvGrid, "Amounts"); bandFooterC = Band(gvGrid, "Cost");
            bandFooterD = Band(gvGrid, "Batch"); BandExtra = Band(gvGrid, "Extra"); bandFooterF = Band(gvGrid, "Record");
            colCode = Col(gvGrid, bandFooterA, new BandedGridColumn(), "product_id", "Code");
            colName = Col(gvGrid, bandFooterA, new BandedGridColumn(), "product_name", "Name");
            colUnit = Col(gvGrid, bandFooterA, new BandedGridColumn(), "unit", "Unit", false);
            colQuantity = Col(gvGrid, bandFooterB, new BandedGridColumn(), StringLookup.bz(-69707927), "Quantity");
            colPrice = Col(gvGrid, bandFooterB, new BandedGridColumn(), StringLookup.bz(-69718189), "Price");
            colDiscount = Col(gvGrid, bandFooterB, new BandedGridColumn(), StringLookup.bz(-69718161), "Discount");
            colAmount = Col(gvGrid, bandFooterB, new BandedGridColumn(), "amount", "Amount");
            colTax = Col(gvGrid, bandFooterB, new BandedGridColumn(), "real_price", "Net price");
            colFooterH = Col(gvGrid, bandFooterC, new BandedGridColumn(), "cost", "Cost", false);
            colBatch = Col(gvGrid, bandFooterD, new BandedGridColumn(), "series_no", "Series", false);
            colLocation = Col(gvGrid, bandFooterD, new BandedGridColumn(), "expire_date", "Expiry", false);
            colWeight = Col(gvGrid, BandExtra, new BandedGridColumn(), StringLookup.bz(-69719223) + "1", "1", false);
            colVolume = Col(gvGrid, BandExtra, new BandedGridColumn(), StringLookup.bz(-69719223) + "2", "2", false);
            colReference = Col(gvGrid, BandExtra, new BandedGridColumn(), StringLookup.bz(-69719223) + "3", "3", false);
            colCreated = Col(gvGrid, BandExtra, new BandedGridColumn(), StringLookup.bz(-69719223) + "4", "4", false);
            colModified = Col(gvGrid, BandExtra, new BandedGridColumn(), StringLookup.bz(-69719223) + "5", "5", false);
            colNote = Col(gvGrid, bandFooterF, new BandedGridColumn(), "description", "Note", false);
            colStatus = Col(gvGrid, bandFooterF, new BandedGridColumn(), "status_name", "Status", false);
            colDate = Col(gvGrid, bandFooterF, new BandedGridColumn(), "move_date", "Date", false);

            // detail lines (ReceiptBandedView): SaveReceipt reads "id"
            DetailGrid = Grid(pageDetails, ReceiptBandedView = new BandedGridView(), null);
            bandJournal = Band(ReceiptBandedView, "Line"); bandJournalExtra = Band(ReceiptBandedView, "Amounts");
            bandJournalTotals = Band(ReceiptBandedView, "Cost"); bandJournalSummary = Band(ReceiptBandedView, "Total");
            colJournalNo = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "ID", "Id");
            colJournalRef = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "product_id", "Code");
            colJournalName = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "product_name", "Name");
            colJournalDate = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "move_date", "Date", false);
            colJournalDebit = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), StringLookup.bz(-69707927), "Quantity");
            colJournalCredit = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), StringLookup.bz(-69718189), "Price");
            colJournalAccount = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), "real_price", "Net price");
            colJournalNote = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), StringLookup.bz(-69718161), "Discount");
            colJournalTotal = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "cost", "Cost", false);
            colJournalTax = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "vat_amount", "Tax", false);
            colJournalFee = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "fee", "Fee", false);
            colJournalRound = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "rounding", "Rounding", false);
            colJournalSum = Col(ReceiptBandedView, bandJournalSummary, new BandedGridColumn(), "amount", "Amount");
            colJournalBalance = Col(ReceiptBandedView, bandJournalSummary, new BandedGridColumn(), "balance", "Balance", false);
            colJournalExtra = Col(ReceiptBandedView, bandJournalSummary, new BandedGridColumn(), "extra", "Extra", false);

            // receipt rows (GridReceiptRows): pos_order_id is edited through LookUpSource
            panelLog = new Panel { Dock = DockStyle.Top, Height = 34 };
            NdJorGrid = Grid(pageLog, GridReceiptRows = new BandedGridView(), null);
            pageLog.Controls.Add(panelLog);
            referenceEdit = Field(panelLog, lblLogFrom = new LabelControl(), new TextEdit(), 4, 6, "Note", 150);
            receiptTypeEdit = Field(panelLog, lblNotesExtra = new LabelControl(), new TextEdit(), 254, 6, "Drug sum", 150);
            txtLogUser = Field(panelLog, lblNotesAmount = new LabelControl(), new TextEdit(), 504, 6, "Tran note", 150);
            receiptCodeEdit = Field(panelLog, lblNotesRef = new LabelControl(), new TextEdit(), 754, 6, "Receipt code", 150);
            LookUpSource = new RepositoryItemLookUpEdit { ValueMember = "pos_order_id", DisplayMember = "pos_order_id", NullText = "" };
            NdJorGrid.RepositoryItems.Add(LookUpSource);
            bandGeneral = Band(GridReceiptRows, "Order"); bandDetails = Band(GridReceiptRows, "Amounts");
            colItemCode = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), "id", "Id");
            colItemName = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), "pos_order_id", "Order");
            colItemName.ColumnEdit = LookUpSource;
            colItemNote = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), "pos_ajiltan_kod", "Staff code");
            colItemStatus = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), StringLookup.bz(-69695508), "Type");
            colItemQuantity = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "quantity", "Quantity");
            colItemUnit = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69696329), "Unit price");
            colItemPrice = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69696293), "Unit price (main)");
            colItemTotal = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69702675), "Amount");
            colItemTax = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69702874), "Amount (main)");
            colItemDiscount = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "discount_amount", "Discount");
            colItemBatch = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "order_quantity", "Order qty", false);
            // further receipt-row fields, hidden
            colLogTime = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "movement_datetime", "Time", false);
            colLogUser = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "user_id", "User", false);
            colLogEvent = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "summary", "Summary", false);
            colLogSource = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "receipt_id", "Receipt", false);
            colLogLevel = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "coty_id", "Coty", false);
            colLogMessage = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "pos_move_detail_id", "Detail", false);
            colLogDetail = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "is_discount_item", "Discount item", false);
            colLogCode = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "order_quantity_id", "Order qty id", false);
            colLogSeverity = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "amount", "Amount", false);
            colLogSession = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "amount_main", "Amount main", false);
            colLogHost = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "full_id", "Document", false);
            colLogModule = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "npmd_id", "Npmd", false);
            colLogOrigin = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "note", "Note", false);
            foreach (GridColumn c in GridReceiptRows.Columns) c.OptionsColumn.AllowEdit = c == colItemName;
            GridReceiptRows.OptionsView.ShowFooter = true;

            // card-terminal requests (A)
            LinesGrid = Grid(pageHistory, LinesGridView = new GridView(), contextMenuHistory);
            colHistoryDate = Col(LinesGridView, null, new GridColumn(), "doc_date", "Date");
            colHistoryStatus = Col(LinesGridView, null, new GridColumn(), "status_name", "Status");
            colHistoryAction = Col(LinesGridView, null, new GridColumn(), "is_m_cb", "State");
            colHistoryAmount = Col(LinesGridView, null, new GridColumn(), "amount", "Amount");
            colHistoryRef = Col(LinesGridView, null, new GridColumn(), "payed_amount", "Paid");
            colHistoryNote = Col(LinesGridView, null, new GridColumn(), "client_desc", "Client");
            colHistoryUser = Col(LinesGridView, null, new GridColumn(), "void_desc", "Void");

            // header info (A, hidden at load)
            panelNotes = new Panel { Dock = DockStyle.Top, Height = 110 };
            SideGrid = Grid(PageExtra, viewNotes = new BandedGridView(), null);
            PageExtra.Controls.Add(panelNotes);
            TextCode = Field(panelNotes, lblNotesCode = new LabelControl(), new TextEdit(), 4, 6, "Code", 200);
            TextStatus = Field(panelNotes, lblNotesDate = new LabelControl(), new TextEdit(), 304, 6, "Status", 200);
            TextRef = Field(panelNotes, lblNotesUser = new LabelControl(), new TextEdit(), 604, 6, "Reference", 200);
            TextAddrFrom = Field(panelNotes, lblNotesTitle = new LabelControl(), new TextEdit(), 4, 32, "Sent by", 200);
            TextAddrTo = Field(panelNotes, lblNotesBody = new LabelControl(), new TextEdit(), 304, 32, "Responsible", 200);
            TextNote = Field(panelNotes, new LabelControl(), new TextEdit(), 604, 32, "Note", 200);
            MemoAddress = Put(panelNotes, new MemoEdit(), 96, 58, 408, null, 44);
            txtNotesTitle = Put(panelNotes, new TextEdit(), 604 + 92, 58, 200);
            repositoryMemo = new RepositoryItemMemoEdit();
            SideGrid.RepositoryItems.Add(repositoryMemo);
            bandNotesA = Band(viewNotes, "Line"); bandNotesB = Band(viewNotes, "Amounts");
            colNotesCode = Col(viewNotes, bandNotesA, new BandedGridColumn(), "id", "Id");
            colNotesTitle = Col(viewNotes, bandNotesA, new BandedGridColumn(), "name", "Name");
            colNotesDate = Col(viewNotes, bandNotesA, new BandedGridColumn(), "doc_date", "Date");
            colNotesUser = Col(viewNotes, bandNotesA, new BandedGridColumn(), "user_name", "User");
            colNotesRef = Col(viewNotes, bandNotesA, new BandedGridColumn(), "receipt_id", "Receipt");
            colNotesNote = Col(viewNotes, bandNotesA, new BandedGridColumn(), "description", "Note");
            colNotesNote.ColumnEdit = repositoryMemo;
            colNotesAmount = Col(viewNotes, bandNotesB, new BandedGridColumn(), "amount", "Amount");
            colNotesStatus = Col(viewNotes, bandNotesB, new BandedGridColumn(), "status_name", "Status");

            // Digipay (A)
            panelFooter = new Panel { Dock = DockStyle.Top, Height = 32 };
            VoidLinesGrid = Grid(pageExtra, DigipayGridView = new GridView(), null);
            pageExtra.Controls.Add(panelFooter);
            BtnPrevious = Put(panelFooter, new SimpleButton(), 4, 4, 120, "Void");
            BtnNext = Put(panelFooter, new SimpleButton(), 130, 4, 120, "Print slip");
            colFooterA = Col(DigipayGridView, null, new GridColumn(), "doc_date", "Date");
            colFooterB = Col(DigipayGridView, null, new GridColumn(), "ObjectId", "Object");
            colFooterC = Col(DigipayGridView, null, new GridColumn(), "message", "Message");
            colFooterD = Col(DigipayGridView, null, new GridColumn(), "total_amount", "Amount");
            colFooterE = Col(DigipayGridView, null, new GridColumn(), "total_bank_fee", "Bank fee");
            colFooterF = Col(DigipayGridView, null, new GridColumn(), "total_vat", "Tax");
            colFooterG = Col(DigipayGridView, null, new GridColumn(), "client_desc", "Client");

            // terminal items (B)
            itemsGrid = Grid(tabPageItems, itemsGridView = new GridView(), itemsContextMenu);
            colSequence = Col(itemsGridView, null, new GridColumn(), "ID", "Id");
            colProduct = Col(itemsGridView, null, new GridColumn(), "Document_pos_type", "Type");
            colQty = Col(itemsGridView, null, new GridColumn(), "forder_id", "Order");
            colSubtotal = Col(itemsGridView, null, new GridColumn(), "ftrans_code", "Transaction");
            colComment = Col(itemsGridView, null, new GridColumn(), "description", "Note", false);
            loadWorker = new BackgroundWorker();

            // bars
            barManager = new BarManager(components); toolBar = new Bar();
            dockTop = DockAt(DockStyle.Top); dockBottom = DockAt(DockStyle.Bottom); dockLeft = DockAt(DockStyle.Left); dockRight = DockAt(DockStyle.Right);
            dockLogTop = DockAt(DockStyle.Top);
            BarItemExport = Item("Add line"); BarItemLast = Item("Edit line"); BarItemUnlink = Item("Delete line");
            BarItemRefresh = Item("Import bag"); BarItemFilter = Item("Import Excel"); BarItemSync = Item("E-receipt");
            BarItemApprove = Item("E-receipt, paper size"); BarItemMarkA = Item("Invoice A5"); BarItemMarkB = Item("Invoice small");
            AddBar(barManager, toolBar, this, new[] { dockTop, dockBottom, dockLeft, dockRight },
                BarItemExport, BarItemLast, BarItemUnlink, BarItemRefresh, BarItemFilter, BarItemSync, BarItemApprove);
            popupExport = new PopupMenu(barManager);
            popupExport.AddItems(new BarItem[] { BarItemMarkA, BarItemMarkB });
            barManagerDetails = new BarManager(components); barDetails = new Bar();
            dockTopDetails = DockAt(DockStyle.Top); dockBottomDetails = DockAt(DockStyle.Bottom); dockLeftDetails = DockAt(DockStyle.Left); dockRightDetails = DockAt(DockStyle.Right);
            BarItemFirst = Item("Fill from receipt line");
            AddBar(barManagerDetails, barDetails, pageDetails, new[] { dockTopDetails, dockBottomDetails, dockLeftDetails, dockRightDetails }, BarItemFirst);
            barManagerHistory = new BarManager(components); barHistory = new Bar();
            dockHistoryTop = DockAt(DockStyle.Top); dockHistoryBottom = DockAt(DockStyle.Bottom); dockHistoryRight = DockAt(DockStyle.Right);
            BarItemPosAdd = Item("Void e-receipt"); BarItemPosRemove = Item("Print slip");
            AddBar(barManagerHistory, barHistory, pageHistory, new[] { dockHistoryTop, dockHistoryBottom, dockHistoryRight }, BarItemPosAdd, BarItemPosRemove);
            itemsBarManager = new BarManager(components); itemsBar = new Bar();
            itemsDockTop = DockAt(DockStyle.Top); itemsDockBottom = DockAt(DockStyle.Bottom); itemsDockLeft = DockAt(DockStyle.Left);
            itemsAddItem = Item("Void on terminal"); itemsRemoveItem = Item("Print slip");
            AddBar(itemsBarManager, itemsBar, tabPageItems, new[] { itemsDockTop, itemsDockBottom, itemsDockLeft }, itemsAddItem, itemsRemoveItem);

            // handlers (set A where both sets have the job)
            Load += LoadForm; Shown += InitializeForm; FormClosed += ValidateOnClose;
            BtnDelete.Click += SaveAndClose; BtnSave.Click += ConfirmDocument; BtnEdit.Click += ConfirmAndRunFirst;
            BtnAdd.Click += ImportReceiptDetails; BtnClose.Click += ConfirmAndRunSecond; BtnDropDown.DropDownControl = popupExport;
            buttonPick.Click += LookupCompany; btnSplitPayment.Click += SplitPayment; buttonEndApply.Click += OnAmountChanged;
            buttonEndClear.Click += ShowDiscountHint; buttonEndRefresh.Click += OpenPayInfo;
            BtnPrevious.Click += VoidDigipay; BtnNext.Click += PrintDigipay;
            BarItemExport.ItemClick += AddLine; BarItemLast.ItemClick += EditLine; BarItemUnlink.ItemClick += DeleteLine;
            BarItemRefresh.ItemClick += ImportBagItems; BarItemFilter.ItemClick += ImportFromExcel; BarItemFirst.ItemClick += SaveReceipt;
            BarItemSync.ItemClick += OnBarimtClick; BarItemApprove.ItemClick += PrintWithPaperSize;
            BarItemMarkA.ItemClick += PrintA5; BarItemMarkB.ItemClick += PrintSmall;
            BarItemPosAdd.ItemClick += VoidReceipt; BarItemPosRemove.ItemClick += PrintReceipt; MenuExport.Click += OnPrintClick;
            itemsAddItem.ItemClick += ReloadInBackground; itemsRemoveItem.ItemClick += PrintReceipt_B;
            itemsMenuItem.Click += (s, e) => PrintReceipt_B(s, null);
            loadWorker.DoWork += VoidAndReprintReceipt; loadWorker.RunWorkerCompleted += OnVoidCompleted;
            menuCopy.Click += EditLineClick; menuCustom.Click += DeleteLineClick;
            MainGrid.MouseDoubleClick += HandleGridMouseDown;
            bteFromWH.EditValueChanged += ApplyEditState;
            TotalAmount.EditValueChanged += OnTotalsEdited; DiscountAmount.EditValueChanged += OnTotalsEdited;
            TaxAmount.EditValueChanged += OnGrossAmountChanged; TaxRatePercent.EditValueChanged += OnTaxRateChanged;
            DeductionAmount.EditValueChanged += OnDeductionChanged; CashAmount.EditValueChanged += OnCashPaidChanged;
            CardAmount.EditValueChanged += OnCardPaidChanged; BankAmount.EditValueChanged += OnBankPaidChanged;
            CreditAmount.EditValueChanged += OnCreditPaidChanged;
            Lookup(PartnerLookup, ButtonPredefines.Close, ButtonPredefines.Right);
            Lookup(ContactLookup, ButtonPredefines.Close, ButtonPredefines.Right);
            Lookup(lueCart, ButtonPredefines.Right);
            PartnerLookup.EditValueChanged += OnPartnerSelected; PartnerLookup.ButtonPressed += OnPartnerButtonPressed;
            ContactLookup.ButtonPressed += OnContactButtonPressed;
            lueCart.EditValueChanged += OnCartChanged; lueCart.ButtonPressed += OnCartButtonPressed;
            RegNoEdit.KeyDown += OnRegNoKeyDown; RegNoEdit.TextChanged += OnRegNoTextChanged;
            GridReceiptRows.CellValueChanged += OnCellValueChanged;
            GridReceiptRows.ShownEditor += OnShowingEditor; GridReceiptRows.HiddenEditor += ResetLookupView;

            // form
            ClientSize = new Size(1210, 740);
            Name = "Manage";
            StartPosition = FormStartPosition.CenterParent;
            // set B's names: the same objects as their set-A twins
            dataSet = Data;
			topPanel = panelHeader; closeButton = BtnEdit; createReceiptButton = BtnAdd; statusLabel = lblStatus;
			titleLabel = lblTitle; memoNote = RemarkMemo; noteLabel = lblRemarks; dockControlTop = dockTop;
			dockControlBottom = dockBottom; dockControlLeft = dockLeft; addItem = BarItemRefresh; batchButton = BtnSave;
			dockControlRight = dockRight; hintLabel = lblHeader; tabPageMain = pageMain; tabPageDetails = pageDetails;
			dockControlNorth = dockTopDetails; dockControlSouth = dockBottomDetails; dockControlWest = dockLeftDetails;
			dockControlEast = dockRightDetails; barManagerSecondary = barManagerDetails; toolBarSecondary = barDetails;
			btnDeleteItems = BarItemExport; mainTabPage = detailTabPage; btnAddItems = BarItemFirst; refreshItem = BarItemLast;
			totalAmountLabel = lblAmount; grossAmount = TotalAmount; baseAmount = DiscountAmount; amountLabel = lblTotal;
			quantityLabel = lblTax; amountEdit = TaxAmount; maxQuantity = AmountDue; priceLabel = lblDiscount;
			discountLabel = lblSubtotal; discountEdit = ChangeAmount; taxLabel = lblShipping; quantity = PaymentTotal;
			subtotalLabel = lblFee; grandTotalLabel = lblBalance; paidLabel = lblPaid; loanPayment = CreditAmount;
			changeEdit = BankAmount; amountEdit2 = CardAmount; balanceLabel = lblChange; balanceAmount = CashAmount;
			roundingLabel = lblRounding; bonusAmount = DeductionAmount; mainGrid = MainGrid; gridContextMenu = contextMenu;
			contextMenuView = menuCopy; contextMenuEdit = menuCustom; detailGrid = DetailGrid; lookUpSupplier = PartnerLookup;
			supplierLabel = lblSupplier; colLineNumber = colCode; colUnitPrice = colPrice; colTotal = colDiscount;
			colBarcode = colStatus; colCategory = colDate; colExpiry = colVolume; colWarehouse = colReference;
			colCreatedBy = colModified; barimtNumberEdit = RegNoEdit; supplierCodeLabel = lblSearch; dateLabel = lblFilter;
			remarkLabel = lblCategory; categoryCombo = CompanyNameEdit; codeText = companyNameEdit; referenceLabel = lblCode;
			contactLabel = lblDescription; receiptDateLabel = lblDateFrom; memoLabel = lblDateTo;
			commentMemo = memoHistoryNotes; tabPageNdJor = pageLog; ndJorGrid = NdJorGrid; gvNDJor = GridReceiptRows;
			colDocNumber = colLogTime; colDocDate = colLogUser; colDocType = colLogEvent; colDocAmount = colLogSource;
			colDocStatus = colLogLevel; colDocOwner = colLogMessage; colDocNote = colLogDetail; ndJorPanel = panelLog;
			ndJorNumberLabel = lblLogFrom; ndJorNumberEdit = referenceEdit; ndJorDateLabel = lblLogTo;
			ndJorRemarkEdit = receiptTypeEdit; ndJorRemarkLabel = lblLogUser; ndJorTotalEdit = txtLogUser;
			ndJorTotalLabel = lblLogLevel; colNdJorSeq = colLogCode; colNdJorCode = colLogSeverity;
			colNdJorName = colLogSession; colNdJorQty = colLogHost; colNdJorPrice = colLogModule;
			colNdJorAmount = colLogOrigin; ndJorStatusLabel = lblLogFilter; ndJorStatusEdit = receiptCodeEdit;
			dockControlNdJor = dockLogTop; actionDropDown = BtnDropDown; actionPopupMenu = popupExport;
			printItem = BarItemMarkA; exportItem = BarItemMarkB; repoLookUpItem = LookUpSource; bandAmounts = bandFooterB;
			bandTax = bandFooterC; bandTotals = bandFooterD; bandNotes = BandExtra; colReceiptNo = colItemCode;
			colReceiptDate = colItemName; colReceiptSupplier = colItemQuantity; colReceiptAmount = colItemUnit;
			colReceiptTax = colItemPrice; colReceiptNet = colItemTotal; colReceiptStatus = colItemTax;
			colReceiptRemark = colItemDiscount; colReceiptUser = colItemNote; colReceiptBranch = colItemStatus;
			bandSummary = bandGeneral; colReceiptFlag = colItemBatch; bandExtras = bandDetails;
			ndReceiptDateLabel = lblReceipt; reprintItem = BarItemSync; clearButton = btnSplitPayment;
			itemsLabel = labelShareSummary; jorLabel = auStatusLabel; customerLookUp = BankLookup; browseButton = buttonPick;
			browseLabel = lblPick; debtorLookUp = CreditLookup; exportExcelItem = BarItemFilter; periodLabel = auLabel;
			depositLookUp = CashLookup; applyButton = BtnDelete; startDateEdit = confirmDateEdit;
			startDateLabel = lblEndDateFrom; codeLabel = lblEndDateTo; codeEdit = notesEdit; nameLabel = lblEndRef;
			nameEdit = titleEdit; clearButton2 = buttonEndClear; printPreviewItem = BarItemApprove;
			deleteAllItem = BarItemUnlink; countEdit = TaxRatePercent; resetButton = buttonEndApply;
			barcodeEdit = lookupKeyEdit; barcodeLabel = lblEndNote; locationEdit = lookupNameEdit;
			locationLabel = lblEndStatus; scanButton = buttonEndRefresh; scanLabel = lblEndTime; vendorEdit = contactEdit;
			vendorLabel = lblEndUser; batchEdit = addressEdit; batchLabel = lblEndDept; lotEdit = phoneEdit;
			tabPageNotes = PageExtra; notesLabel = lblNotesTitle; notesTitleEdit = txtNotesTitle;
			notesTitleLabel = lblNotesBody; notesMemo = MemoAddress; emailEdit = TextRef; emailLabel = lblNotesCode;
			phoneLabel = lblNotesDate; faxLabel = lblNotesUser; faxEdit = TextAddrFrom; addressLabel = lblNotesRef;
			cityLabel = lblNotesAmount; cityEdit = TextNote; countryLabel = lblNotesExtra; postalLabel = lblNotesFooter;
			auditGrid = SideGrid; auditGridView = viewNotes; colAuditUser = colNotesCode; colAuditAction = colNotesTitle;
			colAuditTime = colNotesDate; repoMemoEdit = repositoryMemo; colAuditOld = colNotesUser; colAuditNew = colNotesRef;
			colAuditField = colNotesAmount; colAuditRecord = colNotesStatus; colAuditIp = colNotesNote;
			auditPanel = panelNotes; bandAuditMain = bandNotesA; bandAuditExtra = bandNotesB; jorGridView = ReceiptBandedView;
			bandJorHeader = bandJournal; colJorNo = colJournalDate; colJorDate = colJournalNo; colJorQty = colJournalRef;
			bandJorAmounts = bandJournalExtra; colJorAmount = colJournalDebit; colJorTax = colJournalCredit;
			colJorNet = colJournalAccount; colJorDiscount = colJournalName; colJorRemark = colJournalNote;
			bandJorExtras = bandJournalTotals; colJorSeq = colJournalTotal; colJorCode = colJournalTax;
			colJorName = colJournalFee; colJorUnit = colJournalRound; bandJorLines = bandJournalSummary;
			colJorLineNo = colJournalSum; colJorLineQty = colJournalBalance; colJorLinePrice = colJournalExtra;
			fiscalCodeText = MerchantTinEdit; jorSupplierLookUp = ContactLookup; jorSearchLabel = labelPayType;
			jorSupplierLabel = lblFooterB; jorRemarkEdit = receiptNoEdit; jorCodeEdit = receiptKindEdit;
            ResumeLayout(false);
        }

        private XtraTabPage Page(string text)
        {
            XtraTabPage page = new XtraTabPage { Text = text };
            mainTabControl.TabPages.Add(page);
            return page;
        }

        private static T Put<T>(Control parent, T c, int x, int y, int w, string text = null, int h = 0) where T : Control
        {
            c.Location = new Point(x, y);
            c.Width = w;
            if (h > 0) c.Height = h;
            if (text != null) c.Text = text;
            parent.Controls.Add(c);
            return c;
        }

        /// <summary>A caption label and its editor on one row.</summary>
        private static T Field<T>(Control parent, LabelControl label, T c, int x, int y, string caption, int w = 160) where T : Control
        {
            Put(parent, label, x, y + 3, 90, caption);
            return Put(parent, c, x + 92, y, w);
        }

        private static ToolStripMenuItem AddMenu(ContextMenuStrip menu, string text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            menu.Items.Add(item);
            return item;
        }

        private static GridControl Grid(Control parent, GridView view, ContextMenuStrip menu)
        {
            GridControl grid = new GridControl { Dock = DockStyle.Fill, ContextMenuStrip = menu };
            grid.MainView = view;
            grid.ViewCollection.Add(view);
            view.GridControl = grid;
            view.OptionsBehavior.Editable = false;
            view.OptionsSelection.MultiSelect = true;
            view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            view.OptionsView.ShowGroupPanel = false;
            parent.Controls.Add(grid);
            return grid;
        }

        private static GridBand Band(BandedGridView view, string caption)
        {
            GridBand band = new GridBand { Caption = caption };
            view.Bands.Add(band);
            return band;
        }

        private static T Col<T>(GridView view, GridBand band, T c, string field, string caption, bool visible = true) where T : GridColumn
        {
            c.FieldName = field;
            c.Caption = caption;
            view.Columns.Add(c);
            if (band != null) band.Columns.Add((BandedGridColumn)(GridColumn)c);
            c.Visible = visible;
            return c;
        }

        private static BarDockControl DockAt(DockStyle side)
        {
            return new BarDockControl { Dock = side };
        }

        private static BarButtonItem Item(string caption)
        {
            return new BarButtonItem { Caption = caption };
        }

        private static void AddBar(BarManager manager, Bar bar, Control form, BarDockControl[] docks, params BarItem[] items)
        {
            manager.Form = form;
            foreach (BarDockControl dock in docks) manager.DockControls.Add(dock);
            manager.Bars.Add(bar);
            bar.DockStyle = BarDockStyle.Top;
            foreach (BarItem item in items)
            {
                manager.Items.Add(item);
                bar.AddItem(item);
            }
        }

        private static void Lookup(LookUpEdit edit, params ButtonPredefines[] kinds)
        {
            edit.Properties.ValueMember = "id";
            edit.Properties.DisplayMember = "name";
            edit.Properties.NullText = "";
            foreach (ButtonPredefines kind in kinds) edit.Properties.Buttons.Add(new EditorButton(kind));
        }
    }
}
