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
            pageMain = Page("Мөрүүд"); pagePayments = Page("Төлбөр"); pageDetailLines = Page("Дэлгэрэнгүй мөрүүд");
            pageReceiptRows = Page("Баримтын мөрүүд"); pageCardRequests = Page("Картын хүсэлтүүд"); pageHeaderInfo = Page("Толгойн мэдээлэл");
            pageDigipay = Page("Digipay"); tabPageItems = Page("Терминал");
            Controls.Add(mainTabControl);

            // header
            panelHeader = new PanelControl { Dock = DockStyle.Top, Height = 200 };
            Controls.Add(panelHeader);
            Control h = panelHeader;
            lblTitle = Put(h, new LabelControl(), 8, 8, 200, "Хөдөлгөөн");
            lblStatus = Put(h, new LabelControl(), 220, 8, 420, "");
            lblDateFrom = Put(h, new LabelControl { Visible = false }, 660, 8, 360, "");
            bteFromWH = Field(h, lblDescription = new LabelControl(), new _btnEdit(), 8, 32, "Агуулах", 200);
            deDate = Field(h, lblDateTo = new LabelControl(), new DateEdit(), 310, 32, "Огноо", 150);
            titleEdit = Field(h, lblEndRef = new LabelControl(), new TextEdit(), 562, 32, "Гарчиг", 160);
            lueCart = Field(h, lblCode = new LabelControl(), new LookUpEdit(), 824, 32, "Карт", 150);
            PartnerLookup = Field(h, lblSupplier = new LabelControl(), new LookUpEdit(), 8, 58, "Харилцагч", 200);
            ContactLookup = Field(h, labelPayType = new LabelControl(), new LookUpEdit(), 310, 58, "Холбогдох этгээд", 150);
            RegNoEdit = Field(h, lblSearch = new LabelControl(), new TextEdit(), 562, 58, "Регистр", 132);
            buttonLookupCompany = Put(h, new SimpleButton(), 788, 57, 26, "...");
            CompanyNameEdit = Field(h, lblFilter = new LabelControl(), new ComboBoxEdit(), 824, 58, "Компани", 150);
            MerchantTinEdit = Field(h, lblLogLevel = new LabelControl(), new TextEdit(), 8, 84, "Борлуулагчийн ТТД", 200);
            bankAccountEdit = Field(h, lblCategory = new LabelControl(), new TextEdit(), 310, 84, "Нэр", 150);
            tbNdReceiptNumber = Field(h, lblHeader = new LabelControl(), new TextEdit(), 562, 84, "Баримтын дугаар", 160);
            deNDReceiptDate = Field(h, lblReceipt = new LabelControl(), new DateEdit(), 824, 84, "Баримтын огноо", 150);
            tbJorNumber = Field(h, lblRemarks = new LabelControl(), new TextEdit(), 8, 110, "Журналын дугаар", 200);
            receiptKindEdit = Field(h, lblLogFilter = new LabelControl(), new TextEdit(), 310, 110, "Баримтын төлөв", 150);
            noSendReasonEdit = Field(h, lblNoSendReason = new LabelControl(), new TextEdit(), 562, 110, "Илгээгдээгүй шалтгаан", 412);
            lblNoSendReason.Visible = noSendReasonEdit.Visible = false;
            RemarkMemo = Put(h, new MemoEdit(), 100, 136, 360, null, 56);
            memoComment = Put(h, new MemoEdit(), 562, 136, 412, null, 56);
            Put(h, lblNotesFooter = new LabelControl(), 8, 139, 90, "Тайлбар");
            Put(h, lblLogTo = new LabelControl(), 470, 139, 90, "Сэтгэгдэл");
            BtnSaveAndClose = Put(h, new SimpleButton(), 1078, 8, 120, "Хадгалах");
            BtnConfirm = Put(h, new SimpleButton(), 1078, 38, 120, "Баталгаажуулах");
            BtnPrintBill = Put(h, new SimpleButton(), 1078, 68, 120, "Баримт хэвлэх");
            BtnReceiptDetails = Put(h, new SimpleButton(), 1078, 98, 120, "Баримтын дэлгэрэнгүй");
            BtnReprintBarimt = Put(h, new SimpleButton(), 1078, 128, 120, "И-Баримт дахин хэвлэх");
            BtnInvoice = Put(h, new DropDownButton(), 1078, 158, 120, "Нэхэмжлэх");

            // payments
            Control p = pagePayments;
            TotalAmount = Field(p, lblAmount = new LabelControl(), new CalcEdit(), 8, 8, "Нийт");
            DiscountAmount = Field(p, lblTotal = new LabelControl(), new CalcEdit(), 8, 34, "Хөнгөлөлт");
            TaxRatePercent = Field(p, lblLogUser = new LabelControl(), new CalcEdit(), 8, 60, "Татвар %");
            TaxAmount = Field(p, lblTax = new LabelControl(), new CalcEdit(), 8, 86, "Татвар");
            DeductionAmount = Field(p, lblRounding = new LabelControl(), new CalcEdit(), 8, 112, "Хасалт");
            AmountDue = Field(p, lblDiscount = new LabelControl(), new CalcEdit(), 8, 138, "Төлөх дүн");
            CashAmount = Field(p, lblChange = new LabelControl(), new CalcEdit(), 290, 8, "Бэлэн");
            CardAmount = Field(p, lblPaid = new LabelControl(), new CalcEdit(), 290, 34, "Карт");
            BankAmount = Field(p, lblBalance = new LabelControl(), new CalcEdit(), 290, 60, "Банк");
            CreditAmount = Field(p, lblFee = new LabelControl(), new CalcEdit(), 290, 86, "Зээл");
            PaymentTotal = Field(p, lblShipping = new LabelControl(), new CalcEdit(), 290, 112, "Төлсөн");
            ChangeAmount = Field(p, lblSubtotal = new LabelControl(), new CalcEdit(), 290, 138, "Хариулт");
            CashLookup = Field(p, cashLookupLabel = new LabelControl(), new _btnEdit(), 560, 8, "Бэлэн мөнгөний данс");
            btnSplitPayment = Put(p, new SimpleButton { Visible = false }, 560, 33, 90, "Хуваах");
            labelShareSummary = Put(p, new LabelControl { Visible = false }, 656, 37, 300, "");
            BankLookup = Field(p, bankLookupLabel = new LabelControl(), new _btnEdit(), 560, 60, "Банкны данс");
            CreditLookup = Field(p, creditLookupLabel = new LabelControl(), new _btnEdit(), 560, 86, "Зээлийн данс");
            deDateEndAU = Field(p, endDateLabel = new LabelControl(), new DateEdit(), 560, 112, "Төлөх огноо");
            confirmDateEdit = Field(p, lblEndDateFrom = new LabelControl(), new DateEdit(), 830, 8, "Үүрэг");
            notesEdit = Field(p, lblEndDateTo = new LabelControl(), new TextEdit(), 830, 34, "Маягтын дугаар");
            lookupKeyEdit = Field(p, lblEndNote = new LabelControl(), new TextEdit(), 830, 60, "Нэхэмжлэхийн дугаар");
            lookupNameEdit = Field(p, lblEndStatus = new LabelControl(), new TextEdit(), 830, 86, "Урамшуулал");
            contactEdit = Field(p, lblEndTime = new LabelControl(), new TextEdit(), 830, 112, "Нэмэгдэл");
            addressEdit = Field(p, lblEndUser = new LabelControl(), new TextEdit(), 830, 138, "Татаас");
            phoneEdit = Field(p, lblEndDept = new LabelControl(), new TextEdit(), 830, 164, "Хүргэлт");
            buttonRecalc = Put(p, new SimpleButton(), 8, 172, 120, "Дахин тооцох");
            buttonDiscountHint = Put(p, new SimpleButton(), 134, 172, 120, "Хөнгөлөлтийн зөвлөмж");
            buttonPayInfo = Put(p, new SimpleButton(), 290, 172, 120, "Төлбөрийн мэдээлэл");
            foreach (CalcEdit c in new[] { AmountDue, PaymentTotal, ChangeAmount }) c.Properties.ReadOnly = true;

            // grids
            contextMenu = new ContextMenuStrip(components);
            menuEditLine = AddMenu(contextMenu, "Мөр засах"); menuDeleteLine = AddMenu(contextMenu, "Мөр устгах");
            contextMenuRequests = new ContextMenuStrip(components);
            MenuPrintSlip = AddMenu(contextMenuRequests, "Слип хэвлэх");
            itemsContextMenu = new ContextMenuStrip(components);
            slipPrintMenuItem = AddMenu(itemsContextMenu, "Слип хэвлэх");

            // lines (gvGrid): the columns the code reads carry its names; ArchiveNo1..5 get their
            // captions from ConfigureColumns.
            MainGrid = Grid(pageMain, gvGrid = new BandedGridView(), contextMenu);
            bandGoods = Band(gvGrid, "Бараа"); bandSums = Band(gvGrid, "Дүнгүүд"); bandCost = Band(gvGrid, "Өртөг");
            bandSeries = Band(gvGrid, "Цуврал"); bandArchive = Band(gvGrid, "Нэмэлт"); bandRecord = Band(gvGrid, "Бүртгэл");
            colCode = Col(gvGrid, bandGoods, new BandedGridColumn(), "product_id", "Код");
            colName = Col(gvGrid, bandGoods, new BandedGridColumn(), "product_name", "Нэр");
            colUnit = Col(gvGrid, bandGoods, new BandedGridColumn(), "unit", "Хэмжих нэгж", false);
            colQuantity = Col(gvGrid, bandSums, new BandedGridColumn(), StringLookup.bz(-69707927), null);
            colPrice = Col(gvGrid, bandSums, new BandedGridColumn(), StringLookup.bz(-69718189), null);
            colDiscount = Col(gvGrid, bandSums, new BandedGridColumn(), StringLookup.bz(-69718161), null);
            colAmount = Col(gvGrid, bandSums, new BandedGridColumn(), "amount", "Дүн");
            colRealPrice = Col(gvGrid, bandSums, new BandedGridColumn(), "real_price", "Цэвэр үнэ");
            colCost = Col(gvGrid, bandCost, new BandedGridColumn(), "cost", "Өртөг", false);
            colSeriesNo = Col(gvGrid, bandSeries, new BandedGridColumn(), "series_no", "Цувралын дугаар", false);
            colExpireDate = Col(gvGrid, bandSeries, new BandedGridColumn(), "expire_date", "Дуусах хугацаа", false);
            colArchiveNo1 = Col(gvGrid, bandArchive, new BandedGridColumn(), StringLookup.bz(-69719223) + "1", null, false);
            colArchiveNo2 = Col(gvGrid, bandArchive, new BandedGridColumn(), StringLookup.bz(-69719223) + "2", null, false);
            colArchiveNo3 = Col(gvGrid, bandArchive, new BandedGridColumn(), StringLookup.bz(-69719223) + "3", null, false);
            colArchiveNo4 = Col(gvGrid, bandArchive, new BandedGridColumn(), StringLookup.bz(-69719223) + "4", null, false);
            colArchiveNo5 = Col(gvGrid, bandArchive, new BandedGridColumn(), StringLookup.bz(-69719223) + "5", null, false);
            colNote = Col(gvGrid, bandRecord, new BandedGridColumn(), "description", "Тэмдэглэл", false);
            colStatus = Col(gvGrid, bandRecord, new BandedGridColumn(), "status_name", "Төлөв", false);
            colDate = Col(gvGrid, bandRecord, new BandedGridColumn(), "move_date", "Огноо", false);

            // detail lines (ReceiptBandedView): FillFromReceiptLine reads "id"
            DetailGrid = Grid(pageDetailLines, ReceiptBandedView = new BandedGridView(), null);
            bandJournal = Band(ReceiptBandedView, "Мөр"); bandJournalExtra = Band(ReceiptBandedView, "Дүнгүүд");
            bandJournalTotals = Band(ReceiptBandedView, "Өртөг"); bandJournalSummary = Band(ReceiptBandedView, "Нийт");
            colJournalNo = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "ID", "ID");
            colJournalRef = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "product_id", "Код");
            colJournalName = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "product_name", "Нэр");
            colJournalDate = Col(ReceiptBandedView, bandJournal, new BandedGridColumn(), "move_date", "Огноо", false);
            colJournalDebit = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), StringLookup.bz(-69707927), null);
            colJournalCredit = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), StringLookup.bz(-69718189), null);
            colJournalAccount = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), "real_price", "Цэвэр үнэ");
            colJournalNote = Col(ReceiptBandedView, bandJournalExtra, new BandedGridColumn(), StringLookup.bz(-69718161), null);
            colJournalTotal = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "cost", "Өртөг", false);
            colJournalTax = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "vat_amount", "Татвар", false);
            colJournalFee = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "fee", "Шимтгэл", false);
            colJournalRound = Col(ReceiptBandedView, bandJournalTotals, new BandedGridColumn(), "rounding", "Бөөрөнхийлөлт", false);
            colJournalSum = Col(ReceiptBandedView, bandJournalSummary, new BandedGridColumn(), "amount", "Дүн");
            colJournalBalance = Col(ReceiptBandedView, bandJournalSummary, new BandedGridColumn(), "balance", "Үлдэгдэл", false);
            colJournalExtra = Col(ReceiptBandedView, bandJournalSummary, new BandedGridColumn(), "extra", "Нэмэлт", false);

            // receipt rows (GridReceiptRows): pos_order_id is edited through LookUpSource
            panelLog = new Panel { Dock = DockStyle.Top, Height = 34 };
            NdJorGrid = Grid(pageReceiptRows, GridReceiptRows = new BandedGridView(), null);
            pageReceiptRows.Controls.Add(panelLog);
            referenceEdit = Field(panelLog, lblLogFrom = new LabelControl(), new TextEdit(), 4, 6, "Тэмдэглэл", 150);
            receiptTypeEdit = Field(panelLog, lblNotesExtra = new LabelControl(), new TextEdit(), 254, 6, "Эмийн дүн", 150);
            txtLogUser = Field(panelLog, lblNotesAmount = new LabelControl(), new TextEdit(), 504, 6, "Гүйлгээний утга", 150);
            receiptCodeEdit = Field(panelLog, lblNotesRef = new LabelControl(), new TextEdit(), 754, 6, "Баримтын код", 150);
            LookUpSource = new RepositoryItemLookUpEdit { ValueMember = "pos_order_id", DisplayMember = "pos_order_id", NullText = "" };
            NdJorGrid.RepositoryItems.Add(LookUpSource);
            bandGeneral = Band(GridReceiptRows, "Захиалга"); bandDetails = Band(GridReceiptRows, "Дүнгүүд");
            colRowId = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), "id", "ID");
            colPosOrderId = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), "pos_order_id", "Захиалга");
            colPosOrderId.ColumnEdit = LookUpSource;
            colPosAjiltanKod = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), "pos_ajiltan_kod", "Ажилтны код");
            colItemStatus = Col(GridReceiptRows, bandGeneral, new BandedGridColumn(), StringLookup.bz(-69695508), null);
            colItemQuantity = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "quantity", "Тоо ширхэг");
            colItemUnit = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69696329), null);
            colItemPrice = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69696293), null);
            colItemTotal = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69702675), null);
            colItemTax = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), StringLookup.bz(-69702874), null);
            colItemDiscount = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "discount_amount", "Хөнгөлөлт");
            colOrderQuantity = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "order_quantity", "Захиалгын тоо", false);
            // further receipt-row fields, hidden
            colMovementDatetime = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "movement_datetime", "Цаг", false);
            colRowUserId = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "user_id", "Хэрэглэгч", false);
            colRowSummary = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "summary", "Хураангуй", false);
            colRowReceiptId = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "receipt_id", "Баримт", false);
            colCotyId = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "coty_id", null, false);
            colPosMoveDetailId = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "pos_move_detail_id", "Дэлгэрэнгүй", false);
            colIsDiscountItem = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "is_discount_item", "Хөнгөлөлтийн бараа", false);
            colOrderQuantityId = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "order_quantity_id", "Захиалгын тооны ID", false);
            colRowAmount = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "amount", "Дүн", false);
            colRowAmountMain = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "amount_main", "Үндсэн дүн", false);
            colRowFullId = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "full_id", "Баримт", false);
            colNpmdId = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "npmd_id", null, false);
            colRowNote = Col(GridReceiptRows, bandDetails, new BandedGridColumn(), "note", "Тэмдэглэл", false);
            foreach (GridColumn c in GridReceiptRows.Columns) c.OptionsColumn.AllowEdit = c == colPosOrderId;
            GridReceiptRows.OptionsView.ShowFooter = true;

            // card-terminal requests (A)
            LinesGrid = Grid(pageCardRequests, LinesGridView = new GridView(), contextMenuRequests);
            colRequestDate = Col(LinesGridView, null, new GridColumn(), "doc_date", "Огноо");
            colRequestStatus = Col(LinesGridView, null, new GridColumn(), "status_name", "Төлөв");
            colRequestProgress = Col(LinesGridView, null, new GridColumn(), "is_m_cb", "Явц");
            colRequestAmount = Col(LinesGridView, null, new GridColumn(), "amount", "Дүн");
            colRequestPaid = Col(LinesGridView, null, new GridColumn(), "payed_amount", "Төлсөн");
            colRequestClient = Col(LinesGridView, null, new GridColumn(), "client_desc", "Харилцагч");
            colRequestVoidNote = Col(LinesGridView, null, new GridColumn(), "void_desc", "Цуцлалтын тайлбар");

            // header info (A, hidden at load)
            panelNotes = new Panel { Dock = DockStyle.Top, Height = 110 };
            SideGrid = Grid(pageHeaderInfo, viewNotes = new BandedGridView(), null);
            pageHeaderInfo.Controls.Add(panelNotes);
            TextCode = Field(panelNotes, lblNotesCode = new LabelControl(), new TextEdit(), 4, 6, "Код", 200);
            TextStatus = Field(panelNotes, lblNotesDate = new LabelControl(), new TextEdit(), 304, 6, "Төлөв", 200);
            TextRef = Field(panelNotes, lblNotesUser = new LabelControl(), new TextEdit(), 604, 6, "Лавлагаа", 200);
            TextAddrFrom = Field(panelNotes, lblNotesTitle = new LabelControl(), new TextEdit(), 4, 32, "Илгээсэн", 200);
            TextAddrTo = Field(panelNotes, lblNotesBody = new LabelControl(), new TextEdit(), 304, 32, "Хариуцагч", 200);
            TextNote = Field(panelNotes, new LabelControl(), new TextEdit(), 604, 32, "Тэмдэглэл", 200);
            MemoAddress = Put(panelNotes, new MemoEdit(), 96, 58, 408, null, 44);
            txtNotesTitle = Put(panelNotes, new TextEdit(), 604 + 92, 58, 200);
            repositoryMemo = new RepositoryItemMemoEdit();
            SideGrid.RepositoryItems.Add(repositoryMemo);
            bandNotesA = Band(viewNotes, "Мөр"); bandNotesB = Band(viewNotes, "Дүнгүүд");
            colNotesCode = Col(viewNotes, bandNotesA, new BandedGridColumn(), "id", "ID");
            colNotesTitle = Col(viewNotes, bandNotesA, new BandedGridColumn(), "name", "Нэр");
            colNotesDate = Col(viewNotes, bandNotesA, new BandedGridColumn(), "doc_date", "Огноо");
            colNotesUser = Col(viewNotes, bandNotesA, new BandedGridColumn(), "user_name", "Хэрэглэгч");
            colNotesRef = Col(viewNotes, bandNotesA, new BandedGridColumn(), "receipt_id", "Баримт");
            colNotesNote = Col(viewNotes, bandNotesA, new BandedGridColumn(), "description", "Тэмдэглэл");
            colNotesNote.ColumnEdit = repositoryMemo;
            colNotesAmount = Col(viewNotes, bandNotesB, new BandedGridColumn(), "amount", "Дүн");
            colNotesStatus = Col(viewNotes, bandNotesB, new BandedGridColumn(), "status_name", "Төлөв");

            // Digipay (A)
            panelFooter = new Panel { Dock = DockStyle.Top, Height = 32 };
            VoidLinesGrid = Grid(pageDigipay, DigipayGridView = new GridView(), null);
            pageDigipay.Controls.Add(panelFooter);
            BtnVoidDigipay = Put(panelFooter, new SimpleButton(), 4, 4, 120, "Цуцлах");
            BtnPrintDigipay = Put(panelFooter, new SimpleButton(), 130, 4, 120, "Слип хэвлэх");
            colDigipayDate = Col(DigipayGridView, null, new GridColumn(), "doc_date", "Огноо");
            colDigipayObjectId = Col(DigipayGridView, null, new GridColumn(), "ObjectId", "Объект");
            colDigipayMessage = Col(DigipayGridView, null, new GridColumn(), "message", "Мессеж");
            colDigipayAmount = Col(DigipayGridView, null, new GridColumn(), "total_amount", "Дүн");
            colDigipayBankFee = Col(DigipayGridView, null, new GridColumn(), "total_bank_fee", "Банкны шимтгэл");
            colDigipayVat = Col(DigipayGridView, null, new GridColumn(), "total_vat", "Татвар");
            colDigipayClient = Col(DigipayGridView, null, new GridColumn(), "client_desc", "Харилцагч");

            // terminal items (B)
            itemsGrid = Grid(tabPageItems, itemsGridView = new GridView(), itemsContextMenu);
            colSequence = Col(itemsGridView, null, new GridColumn(), "ID", "ID");
            colProduct = Col(itemsGridView, null, new GridColumn(), "Document_pos_type", "Төрөл");
            colQty = Col(itemsGridView, null, new GridColumn(), "forder_id", "Захиалга");
            colSubtotal = Col(itemsGridView, null, new GridColumn(), "ftrans_code", "Гүйлгээ");
            colComment = Col(itemsGridView, null, new GridColumn(), "description", "Тэмдэглэл", false);
            voidWorker = new BackgroundWorker();

            // bars
            barManager = new BarManager(components); toolBar = new Bar();
            dockTop = DockAt(DockStyle.Top); dockBottom = DockAt(DockStyle.Bottom); dockLeft = DockAt(DockStyle.Left); dockRight = DockAt(DockStyle.Right);
            dockReceiptRowsTop = DockAt(DockStyle.Top);
            BarItemAddLine = Item("Мөр нэмэх"); BarItemEditLine = Item("Мөр засах"); BarItemDeleteLine = Item("Мөр устгах");
            BarItemImportBag = Item("Багц татах"); BarItemImportExcel = Item("Excel-ээс татах"); BarItemBarimt = Item("И-Баримт");
            BarItemPaperSize = Item("И-Баримт, цаасны хэмжээ"); BarItemInvoiceA5 = Item("Нэхэмжлэх A5"); BarItemInvoiceSmall = Item("Нэхэмжлэх жижиг");
            AddBar(barManager, toolBar, this, new[] { dockTop, dockBottom, dockLeft, dockRight },
                BarItemAddLine, BarItemEditLine, BarItemDeleteLine, BarItemImportBag, BarItemImportExcel, BarItemBarimt, BarItemPaperSize);
            popupInvoice = new PopupMenu(barManager);
            popupInvoice.AddItems(new BarItem[] { BarItemInvoiceA5, BarItemInvoiceSmall });
            barManagerDetails = new BarManager(components); barDetails = new Bar();
            dockTopDetails = DockAt(DockStyle.Top); dockBottomDetails = DockAt(DockStyle.Bottom); dockLeftDetails = DockAt(DockStyle.Left); dockRightDetails = DockAt(DockStyle.Right);
            BarItemFillFromReceipt = Item("Баримтын мөрөөс бөглөх");
            AddBar(barManagerDetails, barDetails, pageDetailLines, new[] { dockTopDetails, dockBottomDetails, dockLeftDetails, dockRightDetails }, BarItemFillFromReceipt);
            barManagerRequests = new BarManager(components); barRequests = new Bar();
            dockRequestsTop = DockAt(DockStyle.Top); dockRequestsBottom = DockAt(DockStyle.Bottom); dockRequestsRight = DockAt(DockStyle.Right);
            BarItemVoidReceipt = Item("И-Баримт цуцлах"); BarItemPrintSlip = Item("Слип хэвлэх");
            AddBar(barManagerRequests, barRequests, pageCardRequests, new[] { dockRequestsTop, dockRequestsBottom, dockRequestsRight }, BarItemVoidReceipt, BarItemPrintSlip);
            itemsBarManager = new BarManager(components); itemsBar = new Bar();
            itemsDockTop = DockAt(DockStyle.Top); itemsDockBottom = DockAt(DockStyle.Bottom); itemsDockLeft = DockAt(DockStyle.Left);
            terminalVoidItem = Item("Терминал дээр цуцлах"); slipPrintItem = Item("Слип хэвлэх");
            AddBar(itemsBarManager, itemsBar, tabPageItems, new[] { itemsDockTop, itemsDockBottom, itemsDockLeft }, terminalVoidItem, slipPrintItem);

            // handlers (set A where both sets have the job)
            Load += LoadForm; Shown += InitializeForm;
            // The close box gives a modal editor Cancel, as WinForms does on .NET; ValidateOnClose runs while the close
            // can still be stopped, and a DialogResult it sets back to None keeps the editor open (Mono would close it).
            FormClosing += (s, e) =>
            {
                if (Modal && DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
                ValidateOnClose(s, null);
                if (Modal && DialogResult == DialogResult.None) e.Cancel = true;
            };
            BtnSaveAndClose.Click += SaveAndClose; BtnConfirm.Click += ConfirmDocument; BtnPrintBill.Click += PrintBill;
            BtnReceiptDetails.Click += ImportReceiptDetails; BtnReprintBarimt.Click += ReprintBarimt; BtnInvoice.DropDownControl = popupInvoice;
            buttonLookupCompany.Click += LookupCompany; btnSplitPayment.Click += SplitPayment; buttonRecalc.Click += OnRecalcButtonClick;
            buttonDiscountHint.Click += ShowDiscountHint; buttonPayInfo.Click += OpenPayInfo;
            BtnVoidDigipay.Click += VoidDigipay; BtnPrintDigipay.Click += PrintDigipay;
            BarItemAddLine.ItemClick += AddLine; BarItemEditLine.ItemClick += EditLine; BarItemDeleteLine.ItemClick += DeleteLine;
            BarItemImportBag.ItemClick += ImportBagItems; BarItemImportExcel.ItemClick += ImportFromExcel; BarItemFillFromReceipt.ItemClick += FillFromReceiptLine;
            BarItemBarimt.ItemClick += OnBarimtClick; BarItemPaperSize.ItemClick += PrintWithPaperSize;
            BarItemInvoiceA5.ItemClick += PrintA5; BarItemInvoiceSmall.ItemClick += PrintSmall;
            BarItemVoidReceipt.ItemClick += VoidReceipt; BarItemPrintSlip.ItemClick += PrintReceipt; MenuPrintSlip.Click += OnPrintClick;
            terminalVoidItem.ItemClick += StartTerminalVoid; slipPrintItem.ItemClick += PrintReceipt_B;
            slipPrintMenuItem.Click += (s, e) => PrintReceipt_B(s, null);
            voidWorker.DoWork += VoidAndReprintReceipt; voidWorker.RunWorkerCompleted += OnVoidCompleted;
            menuEditLine.Click += EditLineClick; menuDeleteLine.Click += DeleteLineClick;
            MainGrid.MouseDoubleClick += HandleGridMouseDown;
            bteFromWH.EditValueChanged += ApplyEditState;
            TotalAmount.EditValueChanged += OnTotalsEdited; DiscountAmount.EditValueChanged += OnTotalsEdited;
            TaxAmount.EditValueChanged += OnTaxAmountChanged; TaxRatePercent.EditValueChanged += OnTaxRateChanged;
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
			topPanel = panelHeader; printBillButton = BtnPrintBill; createReceiptButton = BtnReceiptDetails; statusLabel = lblStatus;
			titleLabel = lblTitle; memoNote = RemarkMemo; noteLabel = lblRemarks; dockControlTop = dockTop;
			dockControlBottom = dockBottom; dockControlLeft = dockLeft; importBatchItem = BarItemImportBag; confirmButton = BtnConfirm;
			dockControlRight = dockRight; hintLabel = lblHeader; tabPageMain = pageMain; tabPageDetails = pageDetailLines;
			dockControlNorth = dockTopDetails; dockControlSouth = dockBottomDetails; dockControlWest = dockLeftDetails;
			dockControlEast = dockRightDetails; barManagerSecondary = barManagerDetails; toolBarSecondary = barDetails;
			addLineItem = BarItemAddLine; mainTabPage = pagePayments; linkReceiptLineItem = BarItemFillFromReceipt; editLineItem = BarItemEditLine;
			totalAmountLabel = lblAmount; grossAmount = TotalAmount; baseAmount = DiscountAmount; amountLabel = lblTotal;
			quantityLabel = lblTax; amountEdit = TaxAmount; dueAmount = AmountDue; priceLabel = lblDiscount;
			discountLabel = lblSubtotal; changeDue = ChangeAmount; taxLabel = lblShipping; paidTotal = PaymentTotal;
			subtotalLabel = lblFee; grandTotalLabel = lblBalance; paidLabel = lblPaid; loanPayment = CreditAmount;
			bankPayment = BankAmount; cardPayment = CardAmount; balanceLabel = lblChange; cashPayment = CashAmount;
			roundingLabel = lblRounding; bonusAmount = DeductionAmount; mainGrid = MainGrid; gridContextMenu = contextMenu;
			contextMenuView = menuEditLine; contextMenuEdit = menuDeleteLine; detailGrid = DetailGrid; lookUpSupplier = PartnerLookup;
			supplierLabel = lblSupplier; colLineNumber = colCode; colUnitPrice = colPrice; colTotal = colDiscount;
			colBarcode = colStatus; colCategory = colDate; colExpiry = colArchiveNo2; colWarehouse = colArchiveNo3;
			colCreatedBy = colArchiveNo5; regNumberEdit = RegNoEdit; supplierCodeLabel = lblSearch; dateLabel = lblFilter;
			remarkLabel = lblCategory; companyNameCombo = CompanyNameEdit; codeText = bankAccountEdit; referenceLabel = lblCode;
			contactLabel = lblDescription; receiptDateLabel = lblDateFrom; memoLabel = lblDateTo;
			commentMemo = memoComment; tabPageNdJor = pageReceiptRows; ndJorGrid = NdJorGrid; gvNDJor = GridReceiptRows;
			colDocNumber = colMovementDatetime; colDocDate = colRowUserId; colDocType = colRowSummary; colDocAmount = colRowReceiptId;
			colDocStatus = colCotyId; colDocOwner = colPosMoveDetailId; colDocNote = colIsDiscountItem; ndJorPanel = panelLog;
			ndJorNumberLabel = lblLogFrom; ndJorNumberEdit = referenceEdit; ndJorDateLabel = lblLogTo;
			ndJorRemarkEdit = receiptTypeEdit; ndJorRemarkLabel = lblLogUser; ndJorTotalEdit = txtLogUser;
			ndJorTotalLabel = lblLogLevel; colNdJorSeq = colOrderQuantityId; colNdJorCode = colRowAmount;
			colNdJorName = colRowAmountMain; colNdJorQty = colRowFullId; colNdJorPrice = colNpmdId;
			colNdJorAmount = colRowNote; ndJorStatusLabel = lblLogFilter; ndJorStatusEdit = receiptCodeEdit;
			dockControlNdJor = dockReceiptRowsTop; actionDropDown = BtnInvoice; actionPopupMenu = popupInvoice;
			invoiceA5Item = BarItemInvoiceA5; invoiceSmallItem = BarItemInvoiceSmall; repoLookUpItem = LookUpSource; bandAmounts = bandSums;
			bandTax = bandCost; bandTotals = bandSeries; bandNotes = bandArchive; colReceiptNo = colRowId;
			colReceiptDate = colPosOrderId; colReceiptSupplier = colItemQuantity; colReceiptAmount = colItemUnit;
			colReceiptTax = colItemPrice; colReceiptNet = colItemTotal; colReceiptStatus = colItemTax;
			colReceiptRemark = colItemDiscount; colReceiptUser = colPosAjiltanKod; colReceiptBranch = colItemStatus;
			bandSummary = bandGeneral; colReceiptFlag = colOrderQuantity; bandExtras = bandDetails;
			ndReceiptDateLabel = lblReceipt; barimtItem = BarItemBarimt; splitPaymentButton = btnSplitPayment;
			shareSummaryLabel = labelShareSummary; jorLabel = bankLookupLabel; browseButton = buttonLookupCompany;
			browseLabel = creditLookupLabel; importExcelItem = BarItemImportExcel; periodLabel = cashLookupLabel;
			applyButton = BtnSaveAndClose; startDateEdit = confirmDateEdit;
			startDateLabel = lblEndDateFrom; codeLabel = lblEndDateTo; codeEdit = notesEdit; nameLabel = lblEndRef;
			nameEdit = titleEdit; clearButton2 = buttonDiscountHint; paperSizeItem = BarItemPaperSize;
			deleteLineItem = BarItemDeleteLine; countEdit = TaxRatePercent; resetButton = buttonRecalc;
			barcodeEdit = lookupKeyEdit; barcodeLabel = lblEndNote; locationEdit = lookupNameEdit;
			locationLabel = lblEndStatus; scanButton = buttonPayInfo; scanLabel = lblEndTime; vendorEdit = contactEdit;
			vendorLabel = lblEndUser; batchEdit = addressEdit; batchLabel = lblEndDept; lotEdit = phoneEdit;
			tabPageNotes = pageHeaderInfo; notesLabel = lblNotesTitle; notesTitleEdit = txtNotesTitle;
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
			fiscalCodeText = MerchantTinEdit; contactPersonLookUp = ContactLookup; contactPersonLabel = labelPayType;
			jorSupplierLabel = lblNoSendReason; jorRemarkEdit = noSendReasonEdit; jorCodeEdit = receiptKindEdit;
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
            c.Caption = caption ?? field;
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
