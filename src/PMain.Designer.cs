// Designer part of PMain: creates the controls PMain.Controls.cs declares,
// lays them out, names grid columns after the result columns the code reads, wires the handlers (the fuller twin
// of each job, and the jobs only one set has), and points set B's control names at the same objects.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using PluginInterface;

namespace Pos_Move
{
    public partial class PMain
    {
        // Members the code uses that no field file declares.
        private ToolStripMenuItem zarlagaA5EbarimtMenuItem;
        private double ratioDebitTotal, ratioCreditTotal;
        private System.ComponentModel.IContainer Components => components;

        // Set B's names (PMain.SetB.*.cs, PMain.PrintExportHandlers.cs) for the same controls, matched by what each code path does.
        private GridControl MainGridControl => mainGrid;
        private GridControl SecondGridControl => GridOne;
        private GridControl ThirdGridControl => detailGrid;
        private GridControl FifthGridControl => GridTwo;
        private GridControl EleventhGridControl => GridThree;
        private GridControl EighthGridControl => GridFour;
        private GridControl NinthGridControl => GridFive;
        private GridControl TwelfthGridControl => GridSix;
        private BandedGridView TenthBandedView => mainView;
        private BandedGridView act => bandedGridView1;
        private BandedGridView FourthBandedView => bandedGridView2;
        private BandedGridView NinthBandedView => bandedGridView3;
        private BandedGridView EleventhBandedView => bandedGridView5;
        private BandedGridView TwelfthBandedView => bandedGridView6;
        private BandedGridView FifthGridView => bandedGridView7;
        private GridView SeventhGridView => gridView1;
        private GridView age => gridView1;
        private BarCheckItem SecondCheckItem => IncludeClosedItem;
        private BarCheckItem NinthCheckItem => FifthFlagItem;
        private ContextMenuStrip GridContextMenu => contextMenu;
        private RepositoryItemDateEdit DateFromEdit => dateFormatRepositoryA;
        private RepositoryItemDateEdit DateToEdit => dateFormatRepositoryB;
        private RepositoryItemDateEdit SecondDateFromEdit => dateFormatRepositoryC;
        private RepositoryItemDateEdit SecondDateToEdit => dateFormatRepositoryD;
        private BarEditItem DateFromEditItem => ReportStartItem;
        private BarEditItem DateToEditItem => ReportEndItem;
        private BarEditItem SecondDateFromEditItem => SecondStartItem;
        private BarEditItem SecondDateToEditItem => SecondEndItem;
        private BarEditItem SixthDateEditItem => ThirdStartItem;
        private BarEditItem SixthDateToEditItem => ThirdEndItem;
        private BarEditItem SeventhDateFromEditItem => FourthStartItem;
        private BarEditItem SeventhDateToEditItem => FourthEndItem;
        private BarEditItem NinthDateFromEditItem => FifthStartItem;
        private BarEditItem NinthDateToEditItem => FifthEndItem;
        private BarEditItem NinthLookUpEditItem => CategoryItem;
        private BarEditItem TenthLookUpEditItem => SecondCategoryItem;
        private BarEditItem FilterLookUpEditItem => SixthLimitItem;
        private BarEditItem FilterLookUpEditItem2 => DepartmentItem;
        private BarEditItem FilterLookUpEditItem3 => StatusNameItem;
        private BarEditItem SixthLookUpEditItem => ThirdLimitItem;
        private BarEditItem SixthComboBoxItem => ThirdChoiceItem;
        private BarEditItem EighthLookUpEditItem => FourthChoiceItem;
        private RepositoryItemLookUpEdit NinthLookUpEdit => repositoryLookUpEdit2;
        private RepositoryItemLookUpEdit TenthLookUpEdit => repositoryLookUpEdit3;
        private RepositoryItemLookUpEdit FilterLookUpEdit => repositoryLookUpEdit4;
        private RepositoryItemLookUpEdit FilterLookUpEdit2 => repositoryLookUpEdit5;
        private RepositoryItemLookUpEdit FilterLookUpEdit3 => repositoryLookUpEdit6;
        private RepositoryItemLookUpEdit SixthLookUpEdit => repositoryLookUpEdit1;
        private LookUpEdit FilterLookUp => LookupOne;
        private LookUpEdit SecondFilterLookUp => LookupTwo;
        private GridBand FilterGridBand02 => gridBand25;
        private GridBand FilterGridBand04 => gridBand27;
        private GridBand FilterGridBand10 => gridBand18;
        private GridBand FilterGridBand11 => gridBand19;
        private GridBand FilterGridBand14 => gridBand22;
        private GridBand FilterGridBand19 => gridBand9;
        private GridBand FilterGridBand22 => bandRight;
        private GridBand TenthGridBand03 => gridBand36;
        private GridBand TenthGridBand05 => bandLeft;
        private GridBand TwelfthGridBand05 => gridBand33;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tabControl1 = new XtraTabControl();
            tabPage1 = new XtraTabPage();
            tabPage2 = new XtraTabPage();
            tabPage3 = new XtraTabPage();
            tabPage4 = new XtraTabPage();
            tabPage5 = new XtraTabPage();
            tabPage6 = new XtraTabPage();
            tabPage7 = new XtraTabPage();
            tabPage8 = new XtraTabPage();
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.TabPages.AddRange(new XtraTabPage[] { tabPage1, tabPage2, tabPage3, tabPage4, tabPage5, tabPage6, tabPage7, tabPage8 });
            tabPage1.Text = "Баримтууд";
            tabPage2.Text = "Цэгийн мөрүүд";
            tabPage3.Text = "Мэдээлэл";
            tabPage4.Text = "Тооллого";
            tabPage5.Text = "Шилжүүлгийн хүсэлт";
            tabPage6.Text = "Тайлан";
            tabPage7.Text = "Агуулахаас";
            tabPage8.Text = "Харилцагчийн үлдэгдэл";

            // Editors of the toolbars.
            dateFormatRepositoryA = new RepositoryItemDateEdit();
            dateFormatRepositoryB = new RepositoryItemDateEdit();
            dateFormatRepositoryC = new RepositoryItemDateEdit();
            dateFormatRepositoryD = new RepositoryItemDateEdit();
            repositoryDateEdit5 = new RepositoryItemDateEdit();
            repositoryDateEdit6 = new RepositoryItemDateEdit();
            repositoryDateEdit7 = new RepositoryItemDateEdit();
            repositoryDateEdit8 = new RepositoryItemDateEdit();
            repositoryDateEdit9 = new RepositoryItemDateEdit();
            repositoryDateEdit10 = new RepositoryItemDateEdit();
            repositoryCheckEdit1 = new RepositoryItemCheckEdit();
            repositoryComboBox1 = new RepositoryItemComboBox();
            repositoryComboBox2 = new RepositoryItemComboBox();
            repositoryComboBox3 = new RepositoryItemComboBox();
            repositoryLookUpEdit1 = NewLookup("store_id", "store_id");
            repositoryLookUpEdit2 = NewLookup("store_id", "name");
            repositoryLookUpEdit3 = NewLookup("store_id", "name");
            repositoryLookUpEdit4 = NewLookup("emp_id", "emp");
            repositoryLookUpEdit5 = NewLookup("emp_id", "emp");
            repositoryLookUpEdit6 = NewLookup("type_id", "type_code");
            // The choices LoadThirdList and LoadFifthList compare against.
            repositoryComboBox1.Items.AddRange(new object[] { StringDecoder.bx(529840357), StringDecoder.bx(529840330), StringDecoder.bx(529918086) });
            repositoryComboBox3.Items.AddRange(new object[] { "Буцаагдсан", "Баталгаажсан" });
            ReportStartItem = NewEditItem(dateFormatRepositoryA);
            ReportEndItem = NewEditItem(dateFormatRepositoryB);
            SecondStartItem = NewEditItem(dateFormatRepositoryC);
            SecondEndItem = NewEditItem(dateFormatRepositoryD);
            ThirdStartItem = NewEditItem(repositoryDateEdit5);
            ThirdEndItem = NewEditItem(repositoryDateEdit6);
            FourthStartItem = NewEditItem(repositoryDateEdit7);
            FourthEndItem = NewEditItem(repositoryDateEdit8);
            FifthStartItem = NewEditItem(repositoryDateEdit9);
            FifthEndItem = NewEditItem(repositoryDateEdit10);
            ThirdLimitItem = NewEditItem(repositoryLookUpEdit1);
            CategoryItem = NewEditItem(repositoryLookUpEdit2);
            SecondCategoryItem = NewEditItem(repositoryLookUpEdit3);
            SixthLimitItem = NewEditItem(repositoryLookUpEdit4);
            DepartmentItem = NewEditItem(repositoryLookUpEdit5);
            StatusNameItem = NewEditItem(repositoryLookUpEdit6);
            ThirdChoiceItem = NewEditItem(repositoryComboBox1);
            FourthChoiceItem = NewEditItem(repositoryComboBox3);

            // Toolbar buttons, each wired to its job (B's twin where it is the fuller or the plainer one).
            addItem = NewButton("Шинэ", AddNewItem);
            openButton = NewButton("Нээх", EditItem);
            deleteButton = NewButton("Устгах", DeleteItem);
            voidButton = NewButton("Цуцлах", CancelItem);
            selectButton = NewButton("Сонгох", SelectAndClose);
            closeButton = NewButton("Болих", CloseWithCancel);
            refreshButton = NewButton("Шинэчлэх", RefreshData);
            excelButton = NewButton("Excel", ExportListToExcel);
            dayTotalsButton = NewButton("Өдрийн тайлан", PrintDayTotals);
            tataltButton = NewButton("Тат алт хийх", DoTatalt);
            secondRefreshButton = NewButton("Шинэчлэх", RefreshSecondList);
            secondExcelButton = NewButton("Excel", ExportSecondListToExcel);
            thirdRefreshButton = NewButton("Шинэчлэх", RefreshThirdList);
            thirdExcelButton = NewButton("Excel", ExportThirdListToExcel);
            fourthRefreshButton = NewButton("Шинэчлэх", RefreshFifthList);
            fourthExcelButton = NewButton("Excel", ExportFifthListToExcel);
            fifthRefreshButton = NewButton("Шинэчлэх", RefreshSixthList);
            fifthExcelButton = NewButton("Excel", ExportSixthListToExcel);
            IncludeClosedItem = new BarCheckItem();
            IncludeClosedItem.Caption = "Хаагдсан";
            IncludeClosedItem.ItemClick += RefreshDataAfterClick;
            FifthFlagItem = new BarCheckItem();
            FifthFlagItem.Caption = "Дэлгэрэнгүй";
            FifthFlagItem.ItemClick += ToggleBands;
            // Picker-mode buttons stay hidden unless paramList is given (the Load shows them).
            selectButton.Visibility = BarItemVisibility.Never;
            closeButton.Visibility = BarItemVisibility.Never;
            tataltButton.Visibility = BarItemVisibility.Never;

            // Grids, views, columns and bands.
            mainGrid = new GridControl();
            detailGrid = new GridControl();
            GridOne = new GridControl();
            GridTwo = new GridControl();
            GridThree = new GridControl();
            GridFour = new GridControl();
            GridFive = new GridControl();
            GridSix = new GridControl();
            mainView = new BandedGridView();
            bandedGridView1 = new BandedGridView();
            bandedGridView2 = new BandedGridView();
            bandedGridView3 = new BandedGridView();
            bandedGridView5 = new BandedGridView();
            bandedGridView6 = new BandedGridView();
            bandedGridView7 = new BandedGridView();
            gridView1 = new GridView();
            bandedColumn1 = NewColumn("ID", true);
            bandedColumn2 = NewColumn("price", true, "Үнэ");
            bandedColumn3 = NewColumn("quantity", true, "Тоо ширхэг");
            bandedColumn4 = NewColumn("real_price", true, "Цэвэр үнэ");
            bandedColumn5 = NewColumn(StringLookup.bz(-69718189), true);
            bandedColumn6 = NewColumn(StringLookup.bz(-69707927), true);
            bandedColumn7 = NewColumn(StringLookup.bz(-69718161), true);
            bandedColumn8 = NewColumn("bandedColumn8", false);
            bandedColumn9 = NewColumn("bandedColumn9", false);
            bandedColumn10 = NewColumn("bandedColumn10", false);
            bandedColumn11 = NewColumn("bandedColumn11", false);
            bandedColumn12 = NewColumn("bandedColumn12", false);
            bandedColumn13 = NewColumn("bandedColumn13", false);
            bandedColumn14 = NewColumn("bandedColumn14", false);
            bandedColumn15 = NewColumn("bandedColumn15", false);
            bandedColumn16 = NewColumn("bandedColumn16", false);
            bandedColumn17 = NewColumn("bandedColumn17", false);
            bandedColumn18 = NewColumn(StringDecoder.bx(529909805), true);
            bandedColumn19 = NewColumn("bill_number", true, "Биллийн дугаар");
            bandedColumn20 = NewColumn("is_paid_show", true, "Төлөгдсөн");
            bandedColumn21 = NewColumn(StringDecoder.bx(529900467), true);
            bandedColumn22 = NewColumn("full_id", true, "Баримт");
            bandedColumn23 = NewColumn("store_name", true, "Агуулах");
            bandedColumn24 = NewColumn("amount", true, "Дүн");
            bandedColumn25 = NewColumn("amount2", true, "Төлсөн");
            bandedColumn26 = NewColumn("barimt_amount", true, "И-Баримтын дүн");
            bandedColumn27 = NewColumn("barimt_amount2", true, "Төлсөн ба И-Баримтын зөрүү");
            bandedColumn28 = NewColumn("bandedColumn28", false);
            bandedColumn29 = NewColumn("bandedColumn29", false);
            bandedColumn30 = NewColumn("bandedColumn30", false);
            bandedColumn31 = NewColumn("bandedColumn31", false);
            bandedColumn32 = NewColumn("bandedColumn32", false);
            bandedColumn33 = NewColumn("bandedColumn33", false);
            bandedColumn34 = NewColumn("bandedColumn34", false);
            bandedColumn35 = NewColumn("bandedColumn35", false);
            bandedColumn36 = NewColumn("bandedColumn36", false);
            bandedColumn37 = NewColumn("bandedColumn37", false);
            bandedColumn38 = NewColumn("bandedColumn38", false);
            bandedColumn39 = NewColumn("bandedColumn39", false);
            bandedColumn40 = NewColumn("bandedColumn40", false);
            bandedColumn41 = NewColumn("value_debit", true, "Борлуулалт");
            bandedColumn42 = NewColumn("value_credit", true, "Төлсөн");
            bandedColumn43 = NewColumn("value_diff", true, "Үлдэгдэл");
            bandedColumn44 = NewColumn("amount2", true, "Картаар төлсөн");
            bandedColumn45 = NewColumn("amount", true, "Дүн");
            bandedColumn46 = NewColumn("barimt_amount2", true, "И-Баримтын дүн");
            bandedColumn47 = NewColumn("full_id", true, "Баримт");
            bandedColumn48 = NewColumn("bandedColumn48", false);
            bandedColumn49 = NewColumn("bandedColumn49", false);
            bandedColumn50 = NewColumn("bandedColumn50", false);
            bandedColumn51 = NewColumn("bandedColumn51", false);
            bandedColumn52 = NewColumn("bandedColumn52", false);
            bandedColumn53 = NewColumn("bandedColumn53", false);
            bandedColumn54 = NewColumn("bandedColumn54", false);
            bandedColumn55 = NewColumn("day", true, "Өдөр");
            bandedColumn56 = NewColumn("bandedColumn56", false);
            bandedColumn57 = NewColumn("bandedColumn57", false);
            bandedColumn58 = NewColumn("bandedColumn58", false);
            bandedColumn59 = NewColumn("bandedColumn59", false);
            bandedColumn60 = NewColumn("bandedColumn60", false);
            bandedColumn61 = NewColumn("bandedColumn61", false);
            bandedColumn62 = NewColumn("bandedColumn62", false);
            bandedColumn63 = NewColumn("bandedColumn63", false);
            bandedColumn64 = NewColumn("bandedColumn64", false);
            bandedColumn65 = NewColumn("bandedColumn65", false);
            bandedColumn66 = NewColumn(StringDecoder.bx(529909771), true);
            bandedColumn67 = NewColumn(StringDecoder.bx(529913039), true);
            bandedColumn68 = NewColumn("full_id", true, "Баримт");
            bandedColumn69 = NewColumn(StringLookup.bz(-69638857), true);
            bandedColumn70 = NewColumn("bill_number", true, "Биллийн дугаар");
            bandedColumn71 = NewColumn("action_type", true, "Төрөл");
            bandedColumn72 = NewColumn("state", true, "Төлөв");
            bandedColumn73 = NewColumn("cart_id", true, "Харилцагч");
            bandedColumn74 = NewColumn("amount", true, "Дүн");
            bandedColumn75 = NewColumn(StringLookup.bz(-69638828), true);
            bandedColumn76 = NewColumn(StringLookup.bz(-69638812), true);
            bandedColumn77 = NewColumn("of_full_id", true, "OF баримт");
            bandedColumn78 = NewColumn("request_perished_movement_id", true, "Хорогдлын хүсэлт");
            bandedColumn79 = NewColumn("request_transfer_id", true, "Шилжүүлгийн хүсэлт");
            bandedColumn80 = NewColumn("is_locked", true, "Түгжээ");
            bandedColumn81 = NewColumn("new_device", true, "Шинэ төхөөрөмж");
            bandedColumn82 = NewColumn("is_paid_show", true, "Төлөгдсөн");
            bandedColumn83 = NewColumn("ebarimt_id", true, "И-Баримт ID");
            bandedColumn84 = NewColumn("ebarimt_number", true, "И-Баримтын дугаар");
            bandedColumn85 = NewColumn("ebarimt_msg", true, "И-Баримтын мессеж");
            bandedColumn86 = NewColumn("ebarimt_answer", true, "И-Баримтын хариу");
            bandedColumn87 = NewColumn(StringLookup.bz(-69636951), true);
            bandedColumn88 = NewColumn(StringLookup.bz(-69638841), true);
            bandedColumn89 = NewColumn(StringLookup.bz(-69715408), true);
            bandedColumn90 = NewColumn(StringLookup.bz(-69715321), true);
            bandedColumn91 = NewColumn(StringLookup.bz(-69665504), true);
            bandedColumn92 = NewColumn(StringLookup.bz(-69715422), true);
            bandedColumn93 = NewColumn(StringLookup.bz(-69715814), true);
            bandedColumn94 = NewColumn(StringLookup.bz(-69715455), true);
            bandedColumn95 = NewColumn(StringLookup.bz(-69715376), true);
            bandedColumn96 = NewColumn(StringLookup.bz(-69708009), true);
            bandedColumn97 = NewColumn(StringDecoder.bx(529844100), true);
            bandedColumn98 = NewColumn(StringDecoder.bx(529844212), true);
            bandedColumn99 = NewColumn(StringDecoder.bx(529899805), true);
            bandedColumn100 = NewColumn(StringDecoder.bx(529844201), true);
            bandedColumn101 = NewColumn(StringDecoder.bx(529844185), true);
            bandedColumn102 = NewColumn(StringDecoder.bx(529899596), true);
            bandedColumn103 = NewColumn(StringDecoder.bx(529883818), true);
            bandedColumn104 = NewColumn(StringDecoder.bx(529899819), true);
            bandedColumn105 = NewColumn(StringDecoder.bx(529900467), true);
            bandedColumn106 = NewColumn(StringDecoder.bx(529909805), true);
            bandedColumn107 = NewColumn(StringDecoder.bx(529899728), true);
            bandedColumn108 = NewColumn(StringDecoder.bx(529856352), true);
            bandedColumn109 = NewColumn(StringDecoder.bx(529911245), true);
            bandedColumn110 = NewColumn("bandedColumn110", false);
            bandedColumn111 = NewColumn("bandedColumn111", false);
            bandedColumn112 = NewColumn("bandedColumn112", false);
            bandedColumn113 = NewColumn("bandedColumn113", false);
            bandedColumn114 = NewColumn("bandedColumn114", false);
            bandedColumn115 = NewColumn("bandedColumn115", false);
            bandedColumn116 = NewColumn("bandedColumn116", false);
            bandedColumn117 = NewColumn("bandedColumn117", false);
            bandedColumn118 = NewColumn("bandedColumn118", false);
            bandedColumn119 = NewColumn("bandedColumn119", false);
            bandedColumn120 = NewColumn("bandedColumn120", false);
            bandedColumn121 = NewColumn("bandedColumn121", false);
            bandedColumn122 = NewColumn("bandedColumn122", false);
            bandedColumn123 = NewColumn("bandedColumn123", false);
            bandedColumn124 = NewColumn("bandedColumn124", false);
            bandedColumn125 = NewColumn(StringDecoder.Decode(529903896) + "1", false);
            bandedColumn126 = NewColumn(StringDecoder.Decode(529903896) + "2", false);
            bandedColumn127 = NewColumn(StringDecoder.Decode(529903896) + "3", false);
            bandedColumn128 = NewColumn(StringDecoder.Decode(529903896) + "4", false);
            bandedColumn129 = NewColumn(StringDecoder.Decode(529903896) + "5", false);
            bandedColumn130 = NewColumn("full_id", true, "Баримт");
            bandedColumn131 = NewColumn("store_name", true, "Агуулах");
            bandedColumn132 = NewColumn("action_type", true, "Төрөл");
            bandedColumn133 = NewColumn("amount", true, "Дүн");
            bandedColumn134 = NewColumn("amount2", true, "Төлсөн");
            bandedColumn135 = NewColumn("bandedColumn135", false);
            bandedColumn136 = NewColumn("bandedColumn136", false);
            bandedColumn137 = NewColumn("bandedColumn137", false);
            bandedColumn138 = NewColumn("bandedColumn138", false);
            bandedColumn139 = NewColumn("bandedColumn139", false);
            bandedColumn140 = NewColumn("bandedColumn140", false);
            bandedColumn141 = NewColumn("bandedColumn141", false);
            bandedColumn142 = NewColumn("bandedColumn142", false);
            bandedColumn143 = NewColumn("bandedColumn143", false);
            bandedColumn144 = NewColumn("bandedColumn144", false);
            bandedColumn145 = NewColumn("bandedColumn145", false);
            bandedColumn146 = NewColumn("bandedColumn146", false);
            bandedColumn147 = NewColumn("bandedColumn147", false);
            bandedColumn148 = NewColumn("bandedColumn148", false);
            bandedColumn149 = NewColumn("bandedColumn149", false);
            bandedColumn150 = NewColumn("bandedColumn150", false);
            bandedColumn151 = NewColumn(StringDecoder.Decode(529903896) + "1", false);
            bandedColumn152 = NewColumn(StringDecoder.Decode(529903896) + "2", false);
            bandedColumn153 = NewColumn(StringDecoder.Decode(529903896) + "3", false);
            bandedColumn154 = NewColumn(StringDecoder.Decode(529903896) + "4", false);
            bandedColumn155 = NewColumn(StringDecoder.Decode(529903896) + "5", false);
            bandedColumn156 = NewColumn("bandedColumn156", false);
            bandedColumn157 = NewColumn("bandedColumn157", false);
            bandedColumn158 = NewColumn("bandedColumn158", false);
            bandedColumn159 = NewColumn("bandedColumn159", false);
            bandedColumn160 = NewColumn("of_doc_number", true, "Биллийн дугаар");
            bandedColumn161 = NewColumn("of_id", true, "Харилцагч");
            bandedColumn162 = NewColumn("bandedColumn162", false);
            bandedColumn163 = NewColumn("bandedColumn163", false);
            bandedColumn164 = NewColumn("bandedColumn164", false);
            bandedColumn165 = NewColumn("bandedColumn165", false);
            bandedColumn166 = NewColumn("full_id", true, "Баримт");
            bandedColumn167 = NewColumn("amount", true, "Дүн");
            bandedColumn168 = NewColumn("amount2", true, "Төлсөн");
            bandedColumn169 = NewColumn("rest", true, "Үлдэгдэл");
            bandedColumn170 = NewColumn("bandedColumn170", false);
            bandedColumn171 = NewColumn("bandedColumn171", false);
            bandedColumn172 = NewColumn("bandedColumn172", false);
            bandedColumn173 = NewColumn("bandedColumn173", false);
            bandedColumn174 = NewColumn("bandedColumn174", false);
            bandedColumn175 = NewColumn("bandedColumn175", false);
            bandedColumn176 = NewColumn("bandedColumn176", false);
            bandedColumn177 = NewColumn("bandedColumn177", false);
            bandedColumn178 = NewColumn("bandedColumn178", false);
            bandedColumn179 = NewColumn("bandedColumn179", false);
            bandedColumn180 = NewColumn("value_debit", true, "Тоолсон тоо");
            bandedColumn181 = NewColumn("value_credit", true, "Зарсан тоо");
            bandedColumn182 = NewColumn("amount2", true, "Борлуулалт");
            bandedColumn183 = NewColumn("barimt_amount", true, "И-Баримтын дүн");
            bandedColumn184 = NewColumn("product_id", true, "Код");
            bandedColumn185 = NewColumn("product_name", true, "Нэр");
            bandedColumn186 = NewColumn("bandedColumn186", false);
            bandedColumn187 = NewColumn("bandedColumn187", false);
            bandedColumn188 = NewColumn("bandedColumn188", false);
            bandedColumn189 = NewColumn("bandedColumn189", false);
            bandedColumn190 = NewColumn("bandedColumn190", false);
            bandedColumn191 = NewColumn("bandedColumn191", false);
            bandedColumn192 = NewColumn("bandedColumn192", false);
            bandedColumn193 = NewColumn("bandedColumn193", false);
            bandedColumn194 = NewColumn("bandedColumn194", false);
            bandedColumn195 = NewColumn("bandedColumn195", false);
            bandedColumn196 = NewColumn("bandedColumn196", false);
            bandedColumn197 = NewColumn("bandedColumn197", false);
            bandedColumn198 = NewColumn("bandedColumn198", false);
            gridColumn1 = NewGridColumn("value_debit", true, "Бэлнээр төлсөн");
            gridColumn2 = NewGridColumn("value_credit", true, "Картаар төлсөн");
            gridColumn3 = NewGridColumn("value_diff", true, "Үлдэгдэл");
            gridColumn4 = NewGridColumn("amount2", true, "Төлсөн");
            gridColumn5 = NewGridColumn("amount", true, "Дүн");
            gridColumn6 = NewGridColumn("barimt_amount2", true, "И-Баримтын дүн");
            gridColumn7 = NewGridColumn("full_id", true, "Баримт");
            gridColumn8 = NewGridColumn("bill_number", true, "Биллийн дугаар");
            gridColumn9 = NewGridColumn("action_type", true, "Төрөл");
            gridColumn10 = NewGridColumn("gridColumn10", false);
            gridColumn11 = NewGridColumn("gridColumn11", false);
            gridColumn12 = NewGridColumn("gridColumn12", false);
            gridColumn13 = NewGridColumn("gridColumn13", false);
            gridColumn14 = NewGridColumn("gridColumn14", false);
            gridColumn15 = NewGridColumn("gridColumn15", false);
            gridColumn16 = NewGridColumn("gridColumn16", false);
            gridColumn17 = NewGridColumn("gridColumn17", false);
            gridColumn18 = NewGridColumn("gridColumn18", false);
            gridBand6 = NewBand(mainView, bandedColumn66, bandedColumn67, bandedColumn68, bandedColumn69, bandedColumn70, bandedColumn71, bandedColumn72, bandedColumn73);
            gridBand36 = NewBand(mainView, bandedColumn74);
            gridBand18 = NewBand(mainView, bandedColumn75, bandedColumn76, bandedColumn77, bandedColumn78);
            gridBand8 = NewBand(mainView, bandedColumn79, bandedColumn80, bandedColumn81, bandedColumn82);
            gridBand22 = NewBand(mainView, bandedColumn83, bandedColumn84, bandedColumn85, bandedColumn86);
            gridBand7 = NewBand(mainView, bandedColumn87, bandedColumn88, bandedColumn89, bandedColumn90, bandedColumn91, bandedColumn92, bandedColumn93, bandedColumn94, bandedColumn95, bandedColumn96);
            gridBand37 = NewBand(mainView, bandedColumn97, bandedColumn98, bandedColumn99, bandedColumn100, bandedColumn101, bandedColumn102, bandedColumn103, bandedColumn104, bandedColumn105, bandedColumn106, bandedColumn107, bandedColumn108, bandedColumn109, bandedColumn110, bandedColumn111, bandedColumn112, bandedColumn113, bandedColumn114, bandedColumn115, bandedColumn116, bandedColumn117, bandedColumn118, bandedColumn119, bandedColumn120, bandedColumn121, bandedColumn122, bandedColumn123, bandedColumn124, bandedColumn144, bandedColumn145, bandedColumn146, bandedColumn147, bandedColumn148, bandedColumn149, bandedColumn150, bandedColumn156, bandedColumn157, bandedColumn158, bandedColumn159);
            gridBand10 = NewBand(bandedGridView1, bandedColumn1, bandedColumn2, bandedColumn3, bandedColumn4, bandedColumn5, bandedColumn6, bandedColumn7);
            gridBand11 = NewBand(bandedGridView1, bandedColumn8, bandedColumn9, bandedColumn10, bandedColumn11, bandedColumn12, bandedColumn13, bandedColumn14, bandedColumn15, bandedColumn16, bandedColumn17);
            bandLeft = NewBand(bandedGridView1, bandedColumn125, bandedColumn126, bandedColumn127, bandedColumn128, bandedColumn129);
            gridBand13 = NewBand(bandedGridView2, bandedColumn18, bandedColumn19, bandedColumn20, bandedColumn21);
            gridBand14 = NewBand(bandedGridView2, bandedColumn22, bandedColumn23, bandedColumn24, bandedColumn25, bandedColumn26, bandedColumn27, bandedColumn28, bandedColumn29, bandedColumn30, bandedColumn31, bandedColumn32, bandedColumn33, bandedColumn34, bandedColumn35, bandedColumn36, bandedColumn37);
            bandRight = NewBand(bandedGridView2, bandedColumn151, bandedColumn152, bandedColumn153, bandedColumn154, bandedColumn155);
            gridBand19 = NewBand(bandedGridView3, bandedColumn41, bandedColumn42, bandedColumn43, bandedColumn44, bandedColumn45, bandedColumn46);
            gridBand25 = NewBand(bandedGridView3, bandedColumn47, bandedColumn48, bandedColumn49, bandedColumn50);
            gridBand27 = NewBand(bandedGridView3, bandedColumn51, bandedColumn52, bandedColumn53, bandedColumn54);
            gridBand23 = NewBand(bandedGridView3, bandedColumn55, bandedColumn56, bandedColumn57, bandedColumn58);
            gridBand24 = NewBand(bandedGridView3, bandedColumn59, bandedColumn60, bandedColumn61, bandedColumn62);
            gridBand26 = NewBand(bandedGridView3, bandedColumn63, bandedColumn64, bandedColumn65);
            gridBand1 = NewBand(bandedGridView5, bandedColumn130, bandedColumn131, bandedColumn132);
            gridBand2 = NewBand(bandedGridView5, bandedColumn133, bandedColumn134, bandedColumn135);
            gridBand3 = NewBand(bandedGridView5, bandedColumn136, bandedColumn137, bandedColumn138);
            gridBand4 = NewBand(bandedGridView5, bandedColumn139, bandedColumn140, bandedColumn141);
            gridBand5 = NewBand(bandedGridView5, bandedColumn142, bandedColumn143);
            gridBand29 = NewBand(bandedGridView6, bandedColumn160, bandedColumn161);
            gridBand33 = NewBand(bandedGridView6, bandedColumn162, bandedColumn163, bandedColumn164, bandedColumn165);
            gridBand30 = NewBand(bandedGridView6, bandedColumn166, bandedColumn167, bandedColumn168, bandedColumn169);
            gridBand31 = NewBand(bandedGridView6, bandedColumn170, bandedColumn171, bandedColumn172, bandedColumn173);
            gridBand32 = NewBand(bandedGridView6, bandedColumn174, bandedColumn175);
            gridBand34 = NewBand(bandedGridView6, bandedColumn176, bandedColumn177, bandedColumn178, bandedColumn179);
            gridBand9 = NewBand(bandedGridView7, bandedColumn180, bandedColumn181, bandedColumn182, bandedColumn183);
            gridBand15 = NewBand(bandedGridView7, bandedColumn184, bandedColumn185, bandedColumn186);
            gridBand16 = NewBand(bandedGridView7, bandedColumn187, bandedColumn188, bandedColumn189);
            gridBand17 = NewBand(bandedGridView7, bandedColumn190, bandedColumn191, bandedColumn192);
            gridBand20 = NewBand(bandedGridView7, bandedColumn193, bandedColumn194);
            gridBand21 = NewBand(bandedGridView7, bandedColumn195, bandedColumn196);
            gridBand28 = NewBand(bandedGridView7, bandedColumn197, bandedColumn198);
            gridBand35 = NewBand(bandedGridView7, bandedColumn38);
            gridBand39 = NewBand(bandedGridView7, bandedColumn39);
            gridBand40 = NewBand(bandedGridView7, bandedColumn40);
            gridBand41 = NewBand(bandedGridView7);
            // The ratio summary (CalculateCustomSummary_B reads value_debit and value_credit) sits under value_diff.
            bandedColumn43.Summary.AddRange(new GridSummaryItem[] { new GridColumnSummaryItem(SummaryItemType.Custom, "value_diff", "{0:n2}", 0) });
            bandedGridView3.OptionsView.ShowFooter = true;
            bandedGridView3.CustomSummaryCalculate += CalculateCustomSummary_B;
            gridView1.Columns.AddRange(new GridColumn[] { gridColumn1, gridColumn2, gridColumn3, gridColumn4, gridColumn5, gridColumn6, gridColumn7, gridColumn8, gridColumn9, gridColumn10, gridColumn11, gridColumn12, gridColumn13, gridColumn14, gridColumn15, gridColumn16, gridColumn17, gridColumn18 });
            SetGrid(mainGrid, mainView, tabPage1, DockStyle.Fill);
            SetGrid(GridOne, bandedGridView2, tabPage2, DockStyle.Fill);
            SetGrid(GridTwo, bandedGridView7, tabPage4, DockStyle.Fill);
            SetGrid(GridFour, gridView1, tabPage5, DockStyle.Fill);
            SetGrid(GridFive, bandedGridView3, tabPage6, DockStyle.Fill);
            SetGrid(GridThree, bandedGridView5, tabPage7, DockStyle.Fill);
            SetGrid(GridSix, bandedGridView6, tabPage8, DockStyle.Fill);
            // The main page: documents on top, the focused document's lines below the splitter.
            splitter = new SplitterControl();
            splitter.Dock = DockStyle.Bottom;
            tabPage1.Controls.Add(splitter);
            SetGrid(detailGrid, bandedGridView1, tabPage1, DockStyle.Bottom);
            detailGrid.Height = 200;
            infoLabel = new Label();
            infoLabel.Dock = DockStyle.Top;
            tabPage3.Controls.Add(infoLabel);
            mainGrid.MouseDoubleClick += OnGridMouseDoubleClick;
            mainGrid.MouseDown += ShowContextMenuOnRightClick;
            GridOne.MouseDoubleClick += EditSecondListRow;

            // One toolbar (BarManager, Bar and four dock controls) per report page.
            barManager1 = new BarManager();
            barManager2 = new BarManager();
            barManager3 = new BarManager();
            barManager4 = new BarManager();
            barManager5 = new BarManager();
            toolBar1 = new Bar();
            toolBar2 = new Bar();
            toolBar3 = new Bar();
            toolBar4 = new Bar();
            toolBar5 = new Bar();
            dockControl1 = new BarDockControl();
            dockControl2 = new BarDockControl();
            dockControl3 = new BarDockControl();
            dockControl4 = new BarDockControl();
            dockControl5 = new BarDockControl();
            dockControl6 = new BarDockControl();
            dockControl7 = new BarDockControl();
            dockControl8 = new BarDockControl();
            dockControl9 = new BarDockControl();
            dockControl10 = new BarDockControl();
            dockControl11 = new BarDockControl();
            dockControl12 = new BarDockControl();
            dockControl13 = new BarDockControl();
            dockControl14 = new BarDockControl();
            dockControl15 = new BarDockControl();
            dockControl16 = new BarDockControl();
            dockControl17 = new BarDockControl();
            dockControl18 = new BarDockControl();
            dockControl19 = new BarDockControl();
            dockControl20 = new BarDockControl();
            SetToolbar(barManager1, toolBar1, tabPage1, new[] { dockControl1, dockControl2, dockControl3, dockControl4 }, addItem, openButton, deleteButton, voidButton, selectButton, closeButton, ReportStartItem, ReportEndItem, CategoryItem, DepartmentItem, StatusNameItem, IncludeClosedItem, refreshButton, excelButton, dayTotalsButton, tataltButton);
            SetToolbar(barManager2, toolBar2, tabPage2, new[] { dockControl5, dockControl6, dockControl7, dockControl8 }, SecondStartItem, SecondEndItem, SecondCategoryItem, secondRefreshButton, secondExcelButton);
            SetToolbar(barManager3, toolBar3, tabPage4, new[] { dockControl9, dockControl10, dockControl11, dockControl12 }, ThirdStartItem, ThirdEndItem, ThirdLimitItem, ThirdChoiceItem, SixthLimitItem, thirdRefreshButton, thirdExcelButton);
            SetToolbar(barManager4, toolBar4, tabPage5, new[] { dockControl13, dockControl14, dockControl15, dockControl16 }, FourthStartItem, FourthEndItem, FourthChoiceItem, fourthRefreshButton, fourthExcelButton);
            SetToolbar(barManager5, toolBar5, tabPage6, new[] { dockControl17, dockControl18, dockControl19, dockControl20 }, FifthStartItem, FifthEndItem, FifthFlagItem, fifthRefreshButton, fifthExcelButton);
            CategoryItem.EditValueChanged += UpdateColumnVisibility_B;

            // The two filter panels above GridThree and GridSix.
            panel1 = new Panel();
            panel2 = new Panel();
            labelControl1 = new LabelControl();
            labelControl2 = new LabelControl();
            labelControl3 = new LabelControl();
            labelControl4 = new LabelControl();
            StartDateEdit = new _dateEdit();
            EndDateEdit = new _dateEdit();
            StartDateEdit2 = new _dateEdit();
            EndDateEdit2 = new _dateEdit();
            LookupOne = new LookUpEdit();
            LookupTwo = new LookUpEdit();
            panelRefreshButton = new SimpleButton();
            panelExcelButton = new SimpleButton();
            panelRefreshButton2 = new SimpleButton();
            panelExcelButton2 = new SimpleButton();
            LookupOne.Properties.ValueMember = "store_id";
            LookupOne.Properties.DisplayMember = "name";
            LookupTwo.Properties.ValueMember = "store_id";
            LookupTwo.Properties.DisplayMember = "name";
            labelControl1.Text = "Огноо";
            labelControl2.Text = "Агуулах";
            labelControl3.Text = "Огноо";
            labelControl4.Text = "Агуулах";
            panelRefreshButton.Text = "Шинэчлэх";
            panelExcelButton.Text = "Excel";
            panelRefreshButton2.Text = "Шинэчлэх";
            panelExcelButton2.Text = "Excel";
            panelRefreshButton.Click += RefreshFourthList;
            panelExcelButton.Click += ExportFourthListToExcel;
            panelRefreshButton2.Click += RefreshSeventhList;
            panelExcelButton2.Click += ExportSeventhListToExcel;
            SetPanel(panel1, tabPage7, labelControl1, StartDateEdit, EndDateEdit, labelControl2, LookupOne, panelRefreshButton, panelExcelButton);
            SetPanel(panel2, tabPage8, labelControl3, StartDateEdit2, EndDateEdit2, labelControl4, LookupTwo, panelRefreshButton2, panelExcelButton2);

            // The documents' right-click menu.
            contextMenu = new ContextMenuStrip(components);
            openMenuItem = NewMenuItem("Нээх", EditItemFromMenu);
            deleteMenuItem = NewMenuItem("Устгах", OnDeleteClick);
            barimtMenuItem = NewMenuItem("Баримт", ShowBarimtReceipt);
            barimtCopyMenuItem = NewMenuItem("Баримтын хуулбар", ShowBarimtCopy);
            printBarimtMenuItem = NewMenuItem("Баримт хэвлэх", PrintPosMoveBarimt);
            cancelMenuItem = NewMenuItem("Цуцлах", CancelItemFromMenu);
            bankTalonMenuItem = NewMenuItem("Банкны талон", PrintBankTalon);
            cashReceiptMenuItem = NewMenuItem("Кассын орлогын баримт", PrintCashReceipt);
            invoiceA5MenuItem = NewMenuItem("Нэхэмжлэх A5", PrintInvoiceA5);
            invoiceSmallMenuItem = NewMenuItem("Нэхэмжлэх жижиг", PrintInvoiceSmall);
            zarlagaA5MenuItem = NewMenuItem("Зарлагын баримт A5", PrintZarlagaA5);
            zarlagaA5EbarimtMenuItem = NewMenuItem("Зарлагын баримт A5, И-Баримттай", PrintZarlagaA5Ebarimt);
            zeelTuluhMenuItem = NewMenuItem("Зээл төлөх", ShowZeelTuluh);
            bandLeftMenuItem = NewMenuItem("Зээлийн төлөлтүүд", ShowZeelTulultuud);
            bandRightMenuItem = new ToolStripMenuItem { Visible = false };
            moduleMenuItem = NewMenuItem("Модуль", ShowModuleResult);
            vatFileMenuItem = NewMenuItem("НӨАТ файл", ExportVatFile);
            emdFileMenuItem = NewMenuItem("ЭМД файл", ExportEmdFile);
            separator1 = new ToolStripSeparator();
            separator2 = new ToolStripSeparator();
            separator3 = new ToolStripSeparator();
            separator4 = new ToolStripSeparator();
            contextMenu.Items.AddRange(new ToolStripItem[] { openMenuItem, deleteMenuItem, cancelMenuItem, separator1, barimtMenuItem, barimtCopyMenuItem, printBarimtMenuItem, bankTalonMenuItem, separator2, cashReceiptMenuItem, invoiceA5MenuItem, invoiceSmallMenuItem, zarlagaA5MenuItem, zarlagaA5EbarimtMenuItem, separator3, zeelTuluhMenuItem, bandLeftMenuItem, bandRightMenuItem, separator4, moduleMenuItem, vatFileMenuItem, emdFileMenuItem });
            mainGrid.ContextMenuStrip = contextMenu;

            // The form; Load runs OnFormLoad, then ApplyParameters (both fuller than InitializeForm/ApplyInitialParameters).
            Controls.Add(tabControl1);
            ClientSize = new Size(1100, 650);
            Load += OnFormLoad;
            Load += ApplyParameters;
        }

        private static RepositoryItemLookUpEdit NewLookup(string valueMember, string displayMember)
        {
            RepositoryItemLookUpEdit edit = new RepositoryItemLookUpEdit();
            edit.ValueMember = valueMember;
            edit.DisplayMember = displayMember;
            return edit;
        }

        private static BarEditItem NewEditItem(RepositoryItem edit)
        {
            BarEditItem item = new BarEditItem();
            item.Edit = edit;
            return item;
        }

        private static BarButtonItem NewButton(string caption, ItemClickEventHandler click)
        {
            BarButtonItem item = new BarButtonItem();
            item.Caption = caption;
            item.ItemClick += click;
            return item;
        }

        private static ToolStripMenuItem NewMenuItem(string text, System.EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Click += click;
            return item;
        }

        private static BandedGridColumn NewColumn(string fieldName, bool visible, string caption = null)
        {
            BandedGridColumn column = new BandedGridColumn();
            column.FieldName = fieldName;
            column.Caption = caption ?? fieldName;
            column.Visible = visible;
            return column;
        }

        private static GridColumn NewGridColumn(string fieldName, bool visible, string caption = null)
        {
            GridColumn column = new GridColumn();
            column.FieldName = fieldName;
            column.Caption = caption ?? fieldName;
            column.Visible = visible;
            return column;
        }

        private static GridBand NewBand(BandedGridView view, params BandedGridColumn[] columns)
        {
            GridBand band = new GridBand();
            view.Bands.Add(band);
            view.Columns.AddRange(columns);
            foreach (BandedGridColumn column in columns)
                band.Columns.Add(column);
            return band;
        }

        private static void SetGrid(GridControl grid, GridView view, Control parent, DockStyle dock)
        {
            grid.MainView = view;
            grid.ViewCollection.AddRange(new BaseView[] { view });
            view.GridControl = grid;
            view.OptionsBehavior.Editable = false;
            view.OptionsSelection.MultiSelect = true;
            view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            grid.Dock = dock;
            parent.Controls.Add(grid);
        }

        private static void SetToolbar(BarManager manager, Bar bar, Control parent, BarDockControl[] docks, params BarItem[] items)
        {
            DockStyle[] sides = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            manager.Form = parent;
            manager.Bars.Add(bar);
            manager.Items.AddRange(items);
            bar.DockStyle = BarDockStyle.Top;
            bar.AddItems(items);
            for (int i = 0; i < docks.Length; i++)
            {
                docks[i].Dock = sides[i];
                docks[i].Manager = manager;
                manager.DockControls.Add(docks[i]);
                parent.Controls.Add(docks[i]);
            }
        }

        private static void SetPanel(Panel panel, Control parent, params Control[] controls)
        {
            int[] widths = { 40, 110, 110, 70, 180, 90, 90 };
            int x = 6;
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Location = new Point(x, 8);
                controls[i].Width = widths[i];
                panel.Controls.Add(controls[i]);
                x += widths[i] + 6;
            }
            panel.Dock = DockStyle.Top;
            panel.Height = 38;
            parent.Controls.Add(panel);
        }
    }
}
