/*
 * Declares, as private fields, every control, editor and layout object of the PMain plugin window,
 * so that the rest of the partial PMain class can reach them by name. The window is built around
 * an XtraTabControl with eight tab pages and six grid controls plus mainGrid and detailGrid, each
 * of which can show rows through banded or plain grid views with their columns and bands. Five
 * BarManagers each come with one toolbar and four BarDockControls, and carry date, lookup, combo
 * and check items for filtering. Two Panels hold standalone date, lookup and button controls, and
 * one ContextMenuStrip with many items serves as the shared right-click menu.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.BandedGrid;
using PluginInterface;

namespace Pos_Move
{
    public partial class PMain : PluginInterface.FormPlugin
    {
        /// <summary>
        /// The running totals of CalculateCustomSummary's ratio: the sum of the divisor column and
        /// the sum of the amounts. Each summary pass resets them at its Start.
        /// </summary>
        private double ratioBaseTotal;
        private double ratioAmountTotal;

        /// <summary>
        /// In Windows Forms an IContainer is the usual holder for non-visual components such as bar
        /// managers and repository items, so that disposing the container also disposes what was
        /// added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// In XtraBars a BarManager owns its bars and items and docks its toolbars into
        /// BarDockControls, usually one for each edge of the host. dockControl1 through
        /// dockControl4 are the four declared alongside this first manager.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar toolBar1;
        private DevExpress.XtraBars.BarButtonItem openButton;
        private DevExpress.XtraBars.BarButtonItem deleteButton;
        private DevExpress.XtraBars.BarDockControl dockControl1;
        private DevExpress.XtraBars.BarDockControl dockControl2;
        private DevExpress.XtraBars.BarDockControl dockControl3;
        /// <summary>
        /// A SplitterControl lets the user resize the docked controls on either side of it at run
        /// time.
        /// </summary>
        private DevExpress.XtraEditors.SplitterControl splitter;
        private DevExpress.XtraBars.BarDockControl dockControl4;
        /// <summary>
        /// A BarEditItem draws the editor given by its repository item inside the toolbar and keeps
        /// the chosen value in EditValue. EditValue is typed as object, so code that reads a date
        /// from it must cast the value and must handle null when no date has been picked.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem ReportStartItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateFormatRepositoryA;
        private DevExpress.XtraBars.BarEditItem ReportEndItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateFormatRepositoryB;
        private DevExpress.XtraBars.BarButtonItem refreshButton;
        /// <summary>
        /// The tab pages carry numbers from 1 to 8 but are declared out of order. Their order in
        /// the control's TabPages collection, not their names, decides the order in which the tabs
        /// appear.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tabControl1;
        private DevExpress.XtraTab.XtraTabPage tabPage1;
        private DevExpress.XtraTab.XtraTabPage tabPage2;
        private DevExpress.XtraBars.BarDockControl dockControl5;
        private DevExpress.XtraBars.BarDockControl dockControl6;
        private DevExpress.XtraBars.BarDockControl dockControl7;
        /// <summary>
        /// A second BarManager, with dockControl5 through dockControl8. Each manager keeps its own
        /// bars and items, so an item declared under one manager cannot be placed on a bar that
        /// another manager owns.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager2;
        private DevExpress.XtraBars.Bar toolBar2;
        private DevExpress.XtraBars.BarEditItem SecondStartItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateFormatRepositoryC;
        private DevExpress.XtraBars.BarEditItem SecondEndItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateFormatRepositoryD;
        private DevExpress.XtraBars.BarButtonItem secondRefreshButton;
        /// <summary>
        /// IncludeClosedItem is a BarCheckItem, which keeps its own Checked state and flips it on
        /// each click. A BarEditItem instead stores its value in EditValue through a repository
        /// editor, so the check item does not need repositoryCheckEdit1 in order to work.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryCheckEdit1;
        private DevExpress.XtraBars.BarCheckItem IncludeClosedItem;
        private DevExpress.XtraBars.BarButtonItem secondExcelButton;
        private DevExpress.XtraBars.BarButtonItem addItem;
        private DevExpress.XtraBars.BarDockControl dockControl8;
        private DevExpress.XtraGrid.GridControl mainGrid;
        /// <summary>
        /// A ContextMenuStrip raises a click on whichever ToolStripMenuItem is chosen. The open,
        /// delete, cancel, receipt, print, loan, module and file items declared across this class
        /// are all ToolStripMenuItem instances of the kind that such a strip holds.
        /// </summary>
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripMenuItem barimtMenuItem;
        private DevExpress.XtraGrid.GridControl GridOne;
        private DevExpress.XtraBars.BarButtonItem dayTotalsButton;
        private DevExpress.XtraGrid.GridControl detailGrid;
        /// <summary>
        /// In a BandedGridView a column shows only when it belongs to a band's Columns collection
        /// and is visible. The declaration order of bandedColumn1 to bandedColumn17 therefore says
        /// nothing about where those columns appear on screen.
        /// </summary>
        private BandedGridView bandedGridView1;
        private BandedGridColumn bandedColumn1;
        private BandedGridColumn bandedColumn2;
        private BandedGridColumn bandedColumn3;
        private BandedGridColumn bandedColumn4;
        private BandedGridColumn bandedColumn5;
        private BandedGridColumn bandedColumn6;
        private BandedGridColumn bandedColumn7;
        private BandedGridColumn bandedColumn8;
        private BandedGridColumn bandedColumn9;
        private BandedGridColumn bandedColumn10;
        private BandedGridColumn bandedColumn11;
        private BandedGridColumn bandedColumn12;
        private BandedGridColumn bandedColumn13;
        private BandedGridColumn bandedColumn14;
        private BandedGridColumn bandedColumn15;
        private BandedGridColumn bandedColumn16;
        private BandedGridColumn bandedColumn17;
        private BandedGridView bandedGridView2;
        private BandedGridColumn bandedColumn18;
        private BandedGridColumn bandedColumn19;
        private BandedGridColumn bandedColumn20;
        private BandedGridColumn bandedColumn21;
        private BandedGridColumn bandedColumn22;
        private BandedGridColumn bandedColumn23;
        private BandedGridColumn bandedColumn24;
        private BandedGridColumn bandedColumn25;
        private BandedGridColumn bandedColumn26;
        private BandedGridColumn bandedColumn27;
        private BandedGridColumn bandedColumn28;
        private BandedGridColumn bandedColumn29;
        private BandedGridColumn bandedColumn30;
        private BandedGridColumn bandedColumn31;
        private BandedGridColumn bandedColumn32;
        private BandedGridColumn bandedColumn33;
        private BandedGridColumn bandedColumn34;
        private BandedGridColumn bandedColumn35;
        private BandedGridColumn bandedColumn36;
        private BandedGridColumn bandedColumn37;
        private DevExpress.XtraTab.XtraTabPage tabPage3;
        private DevExpress.XtraTab.XtraTabPage tabPage4;
        private DevExpress.XtraGrid.GridControl GridTwo;
        private DevExpress.XtraBars.BarDockControl dockControl9;
        private DevExpress.XtraBars.BarDockControl dockControl10;
        private DevExpress.XtraBars.BarDockControl dockControl11;
        private DevExpress.XtraBars.BarDockControl dockControl12;
        /// <summary>
        /// A third BarManager with dockControl9 through dockControl12. Its toolbar carries the
        /// Third* items, which mix a lookup, a combo box and a pair of dates.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager3;
        private DevExpress.XtraBars.Bar toolBar3;
        private DevExpress.XtraBars.BarEditItem ThirdLimitItem;
        /// <summary>
        /// A RepositoryItemLookUpEdit shows the text of its display member but stores the value
        /// member in EditValue. Picking a row therefore yields a key rather than the visible text,
        /// and EditValue stays null while no row has been chosen.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpEdit1;
        private DevExpress.XtraBars.BarEditItem ThirdChoiceItem;
        /// <summary>
        /// A RepositoryItemComboBox puts the chosen item itself into EditValue. Unless the combo is
        /// set to accept only list items, typed text can also end up as the value.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBox1;
        private DevExpress.XtraBars.BarEditItem ThirdStartItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryDateEdit5;
        private DevExpress.XtraBars.BarEditItem ThirdEndItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryDateEdit6;
        private DevExpress.XtraBars.BarButtonItem thirdRefreshButton;
        /// <summary>
        /// A ToolStripSeparator only draws a dividing line between menu items and raises no click
        /// of its own.
        /// </summary>
        private ToolStripSeparator separator1;
        private ToolStripMenuItem barimtCopyMenuItem;
        private BandedGridColumn bandedColumn38;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBox2;
        private ToolStripSeparator separator2;
        private ToolStripMenuItem printBarimtMenuItem;
        private DevExpress.XtraBars.BarButtonItem voidButton;
        private ToolStripSeparator separator3;
        private ToolStripMenuItem cancelMenuItem;
        private DevExpress.XtraTab.XtraTabPage tabPage5;
        private DevExpress.XtraBars.BarDockControl dockControl13;
        private DevExpress.XtraBars.BarDockControl dockControl14;
        private DevExpress.XtraBars.BarDockControl dockControl15;
        private DevExpress.XtraBars.BarDockControl dockControl16;
        /// <summary>
        /// A fourth BarManager with dockControl13 through dockControl16. Its toolbar holds the
        /// Fourth* date and choice items.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager4;
        private DevExpress.XtraBars.Bar toolBar4;
        private DevExpress.XtraBars.BarEditItem FourthStartItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryDateEdit7;
        private DevExpress.XtraBars.BarEditItem FourthEndItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryDateEdit8;
        private DevExpress.XtraBars.BarButtonItem fourthRefreshButton;
        private DevExpress.XtraBars.BarButtonItem fourthExcelButton;
        private DevExpress.XtraGrid.GridControl GridFour;
        /// <summary>
        /// Unlike most grids here, gridView1 is a plain GridView with GridColumn columns and no
        /// bands. Its columns show as soon as they are visible, with no band membership needed.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        /// <summary>
        /// FourthChoiceItem is declared after the columns of gridView1 and is paired with
        /// repositoryComboBox3. Like the other BarEditItems, it exposes its value through
        /// EditValue.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem FourthChoiceItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBox3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private BandedGridColumn bandedColumn39;
        private BandedGridColumn bandedColumn40;
        private ToolStripMenuItem bankTalonMenuItem;
        private DevExpress.XtraTab.XtraTabPage tabPage6;
        private DevExpress.XtraGrid.GridControl GridFive;
        private DevExpress.XtraBars.BarDockControl dockControl17;
        private DevExpress.XtraBars.BarDockControl dockControl18;
        private DevExpress.XtraBars.BarDockControl dockControl19;
        private DevExpress.XtraBars.BarDockControl dockControl20;
        /// <summary>
        /// A fifth BarManager with dockControl17 through dockControl20. Its toolbar carries date
        /// items, buttons and FifthFlagItem.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager5;
        private DevExpress.XtraBars.Bar toolBar5;
        private DevExpress.XtraBars.BarEditItem FifthStartItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryDateEdit9;
        private DevExpress.XtraBars.BarEditItem FifthEndItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryDateEdit10;
        private DevExpress.XtraBars.BarButtonItem fifthRefreshButton;
        private DevExpress.XtraBars.BarButtonItem fifthExcelButton;
        private BandedGridView bandedGridView3;
        private BandedGridColumn bandedColumn41;
        private BandedGridColumn bandedColumn42;
        private BandedGridColumn bandedColumn43;
        private BandedGridColumn bandedColumn44;
        private BandedGridColumn bandedColumn45;
        private BandedGridColumn bandedColumn46;
        private BandedGridColumn bandedColumn47;
        private BandedGridColumn bandedColumn48;
        private BandedGridColumn bandedColumn49;
        private BandedGridColumn bandedColumn50;
        private BandedGridColumn bandedColumn51;
        private BandedGridColumn bandedColumn52;
        private BandedGridColumn bandedColumn53;
        private BandedGridColumn bandedColumn54;
        private BandedGridColumn bandedColumn55;
        private BandedGridColumn bandedColumn56;
        private BandedGridColumn bandedColumn57;
        private BandedGridColumn bandedColumn58;
        private BandedGridColumn bandedColumn59;
        private BandedGridColumn bandedColumn60;
        private BandedGridColumn bandedColumn61;
        private BandedGridColumn bandedColumn62;
        /// <summary>
        /// FifthFlagItem is a BarCheckItem, so its state lives in its Checked property and changes
        /// on every click rather than through an editor value.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem FifthFlagItem;
        private DevExpress.XtraBars.BarButtonItem thirdExcelButton;
        private BandedGridColumn bandedColumn63;
        private BandedGridColumn bandedColumn64;
        private BandedGridColumn bandedColumn65;
        private ToolStripMenuItem moduleMenuItem;
        /// <summary>
        /// CategoryItem pairs a BarEditItem with a lookup repository item. As with the other
        /// lookup-backed items, its EditValue holds the selected key or null.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem CategoryItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpEdit2;
        private ToolStripMenuItem cashReceiptMenuItem;
        private ToolStripMenuItem invoiceA5MenuItem;
        private ToolStripSeparator separator4;
        private ToolStripMenuItem zeelTuluhMenuItem;
        /// <summary>
        /// mainView is a BandedGridView whose columns run from bandedColumn66 onward. Many of those
        /// columns are declared here, so any column that should appear must be placed in one of the
        /// grid bands declared further down.
        /// </summary>
        private BandedGridView mainView;
        private BandedGridColumn bandedColumn66;
        private BandedGridColumn bandedColumn67;
        private BandedGridColumn bandedColumn68;
        private BandedGridColumn bandedColumn69;
        private BandedGridColumn bandedColumn70;
        private BandedGridColumn bandedColumn71;
        private BandedGridColumn bandedColumn72;
        private BandedGridColumn bandedColumn73;
        private BandedGridColumn bandedColumn74;
        private BandedGridColumn bandedColumn75;
        private BandedGridColumn bandedColumn76;
        private BandedGridColumn bandedColumn77;
        private BandedGridColumn bandedColumn78;
        private BandedGridColumn bandedColumn79;
        private BandedGridColumn bandedColumn80;
        private BandedGridColumn bandedColumn81;
        private BandedGridColumn bandedColumn82;
        private BandedGridColumn bandedColumn83;
        private BandedGridColumn bandedColumn84;
        private BandedGridColumn bandedColumn85;
        private BandedGridColumn bandedColumn86;
        private BandedGridColumn bandedColumn87;
        private BandedGridColumn bandedColumn88;
        private BandedGridColumn bandedColumn89;
        private BandedGridColumn bandedColumn90;
        private BandedGridColumn bandedColumn91;
        private BandedGridColumn bandedColumn92;
        private BandedGridColumn bandedColumn93;
        private BandedGridColumn bandedColumn94;
        private BandedGridColumn bandedColumn95;
        private BandedGridColumn bandedColumn96;
        private BandedGridColumn bandedColumn97;
        private BandedGridColumn bandedColumn98;
        private BandedGridColumn bandedColumn99;
        private BandedGridColumn bandedColumn100;
        private BandedGridColumn bandedColumn101;
        private BandedGridColumn bandedColumn102;
        private BandedGridColumn bandedColumn103;
        private BandedGridColumn bandedColumn104;
        private BandedGridColumn bandedColumn105;
        private BandedGridColumn bandedColumn106;
        private BandedGridColumn bandedColumn107;
        private BandedGridColumn bandedColumn108;
        private BandedGridColumn bandedColumn109;
        private BandedGridColumn bandedColumn110;
        private BandedGridColumn bandedColumn111;
        private BandedGridColumn bandedColumn112;
        private BandedGridColumn bandedColumn113;
        private BandedGridColumn bandedColumn114;
        private BandedGridColumn bandedColumn115;
        private BandedGridColumn bandedColumn116;
        private BandedGridColumn bandedColumn117;
        private BandedGridColumn bandedColumn118;
        private BandedGridColumn bandedColumn119;
        private BandedGridColumn bandedColumn120;
        private BandedGridColumn bandedColumn121;
        private BandedGridColumn bandedColumn122;
        private BandedGridColumn bandedColumn123;
        private BandedGridColumn bandedColumn124;
        /// <summary>
        /// SecondCategoryItem is a second category lookup on a toolbar, backed by its own
        /// repositoryLookUpEdit3. Its selection is therefore held apart from the one in
        /// CategoryItem.
        /// </summary>
        private BarEditItem SecondCategoryItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpEdit3;
        /// <summary>
        /// bandLeftMenuItem and bandRightMenuItem are menu entries whose names match the bandLeft
        /// and bandRight GridBand fields declared later.
        /// </summary>
        private ToolStripMenuItem bandLeftMenuItem;
        private ToolStripMenuItem bandRightMenuItem;
        private BandedGridColumn bandedColumn125;
        private BandedGridColumn bandedColumn126;
        private BandedGridColumn bandedColumn127;
        private BandedGridColumn bandedColumn128;
        private BandedGridColumn bandedColumn129;
        private DevExpress.XtraTab.XtraTabPage tabPage7;
        private DevExpress.XtraGrid.GridControl GridThree;
        private BandedGridView bandedGridView5;
        private BandedGridColumn bandedColumn130;
        private BandedGridColumn bandedColumn131;
        private BandedGridColumn bandedColumn132;
        private BandedGridColumn bandedColumn133;
        private BandedGridColumn bandedColumn134;
        private BandedGridColumn bandedColumn135;
        private BandedGridColumn bandedColumn136;
        private BandedGridColumn bandedColumn137;
        private BandedGridColumn bandedColumn138;
        private BandedGridColumn bandedColumn139;
        private BandedGridColumn bandedColumn140;
        private BandedGridColumn bandedColumn141;
        private BandedGridColumn bandedColumn142;
        private BandedGridColumn bandedColumn143;
        /// <summary>
        /// A GridBand can hold columns and also child bands. The captions, nesting and widths of
        /// gridBand1 to gridBand5 decide how the columns placed in them are grouped under shared
        /// headers.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand5;
        /// <summary>
        /// panel1 is declared together with StartDateEdit, EndDateEdit, LookupOne, two labels and
        /// two buttons. These are standalone controls rather than toolbar items, so each one keeps
        /// its own value.
        /// </summary>
        private Panel panel1;
        /// <summary>
        /// EndDateEdit and StartDateEdit are declared with the type _dateEdit.
        /// </summary>
        private _dateEdit EndDateEdit;
        private _dateEdit StartDateEdit;
        private LabelControl labelControl1;
        /// <summary>
        /// LookupOne is a standalone LookUpEdit rather than a repository item. Its EditValue holds
        /// the value member of the chosen row, or null while nothing is chosen.
        /// </summary>
        private LookUpEdit LookupOne;
        /// <summary>
        /// A SimpleButton raises Click on each press and keeps no state between presses.
        /// </summary>
        private SimpleButton panelRefreshButton;
        private LabelControl labelControl2;
        private SimpleButton panelExcelButton;
        /// <summary>
        /// A BarButtonItem raises ItemClick through its item and through its BarManager. It holds
        /// no value, so any state it changes has to live somewhere else.
        /// </summary>
        private BarButtonItem excelButton;
        private BarButtonItem selectButton;
        private BarButtonItem closeButton;
        /// <summary>
        /// SixthLimitItem is another lookup-backed BarEditItem, paired with repositoryLookUpEdit4.
        /// </summary>
        private BarEditItem SixthLimitItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpEdit4;
        private BandedGridColumn bandedColumn144;
        private ToolStripMenuItem invoiceSmallMenuItem;
        /// <summary>
        /// vatFileMenuItem and emdFileMenuItem save the focused document's VAT and EMD files; like
        /// moduleMenuItem, they are turned off outside the OF database.
        /// </summary>
        private ToolStripMenuItem vatFileMenuItem;
        private ToolStripMenuItem emdFileMenuItem;
        private BandedGridColumn bandedColumn145;
        private BarButtonItem tataltButton;
        private BandedGridColumn bandedColumn146;
        private BandedGridColumn bandedColumn147;
        private BandedGridColumn bandedColumn148;
        private BandedGridColumn bandedColumn149;
        private BandedGridColumn bandedColumn150;

        /// <summary>
        /// DepartmentItem and StatusNameItem are lookup-backed toolbar items, each with its own
        /// repository item. Each one reports its selection through its own EditValue.
        /// </summary>
        private BarEditItem DepartmentItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpEdit5;
        private ToolStripMenuItem zarlagaA5MenuItem;
        private BandedGridColumn bandedColumn151;
        private BandedGridColumn bandedColumn152;
        private BandedGridColumn bandedColumn153;
        private BandedGridColumn bandedColumn154;
        private BandedGridColumn bandedColumn155;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private BandedGridColumn bandedColumn156;
        private BandedGridColumn bandedColumn157;
        private BandedGridColumn bandedColumn158;
        private BarEditItem StatusNameItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpEdit6;
        private BandedGridColumn bandedColumn159;
        /// <summary>
        /// tabPage8 is declared with GridSix and bandedGridView6, whose columns are bandedColumn160
        /// to bandedColumn175.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage tabPage8;
        private DevExpress.XtraGrid.GridControl GridSix;
        private BandedGridView bandedGridView6;
        private BandedGridColumn bandedColumn160;
        private BandedGridColumn bandedColumn161;
        private BandedGridColumn bandedColumn162;
        private BandedGridColumn bandedColumn163;
        private BandedGridColumn bandedColumn164;
        private BandedGridColumn bandedColumn165;
        private BandedGridColumn bandedColumn166;
        private BandedGridColumn bandedColumn167;
        private BandedGridColumn bandedColumn168;
        private BandedGridColumn bandedColumn169;
        private BandedGridColumn bandedColumn170;
        private BandedGridColumn bandedColumn171;
        private BandedGridColumn bandedColumn172;
        private BandedGridColumn bandedColumn173;
        private BandedGridColumn bandedColumn174;
        private BandedGridColumn bandedColumn175;
        /// <summary>
        /// panel2 repeats the layout of panel1, with panelExcelButton2, StartDateEdit2, EndDateEdit2,
        /// LookupTwo, panelRefreshButton2 and two labels. These are separate instances, so a value set in
        /// one panel does not appear in the other.
        /// </summary>
        private Panel panel2;
        private SimpleButton panelExcelButton2;
        private _dateEdit EndDateEdit2;
        private _dateEdit StartDateEdit2;
        private LabelControl labelControl3;
        private LookUpEdit LookupTwo;
        private SimpleButton panelRefreshButton2;
        private LabelControl labelControl4;
        private BandedGridColumn bandedColumn176;
        private BandedGridColumn bandedColumn177;
        private BandedGridColumn bandedColumn178;
        private BandedGridColumn bandedColumn179;
        /// <summary>
        /// infoLabel is a plain Windows Forms Label, unlike the DevExpress LabelControl fields. It
        /// does not follow DevExpress skins, so its look is set only through its own properties.
        /// </summary>
        private System.Windows.Forms.Label infoLabel;
        /// <summary>
        /// bandedGridView7 owns bandedColumn180 onward, and the bands from gridBand6 to gridBand41
        /// are declared among and after its columns. Band fields are not tied to a single view by
        /// their declaration order.
        /// </summary>
        private BandedGridView bandedGridView7;
        private BandedGridColumn bandedColumn180;
        private BandedGridColumn bandedColumn181;
        private BandedGridColumn bandedColumn182;
        private BandedGridColumn bandedColumn183;
        private BandedGridColumn bandedColumn184;
        private BandedGridColumn bandedColumn185;
        private BandedGridColumn bandedColumn186;
        private BandedGridColumn bandedColumn187;
        private BandedGridColumn bandedColumn188;
        private BandedGridColumn bandedColumn189;
        private BandedGridColumn bandedColumn190;
        private BandedGridColumn bandedColumn191;
        private BandedGridColumn bandedColumn192;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand6;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand7;
        private BandedGridColumn bandedColumn193;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand8;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand9;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand10;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand11;
        /// <summary>
        /// bandRight and, further down, bandLeft are GridBand fields with names of their own among
        /// the numbered bands.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandRight;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand13;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand14;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand15;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand16;
        private BandedGridColumn bandedColumn194;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand17;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand18;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand19;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand20;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand21;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand22;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand23;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand24;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand25;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand26;
        private BandedGridColumn bandedColumn195;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand27;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand28;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand29;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand30;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand31;
        private BandedGridColumn bandedColumn196;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand32;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand33;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand34;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand35;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand36;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand37;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandLeft;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand39;
        private BandedGridColumn bandedColumn197;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand40;
        private BandedGridColumn bandedColumn198;
        /// <summary>
        /// gridBand41 is the last of the bands. Like every band here, it shows only if it is added
        /// to a banded view's Bands collection or to a parent band.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand41;
    }
}
