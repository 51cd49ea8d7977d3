/*
 * Exercises PMain's actions on the seeded documents 701..707 dated forty days back. Each test gets
 * a fresh form from the constructor's Open, which points the main period at that day, resets the
 * status and category filters and refreshes the list. A test focuses a document by full_id and
 * clicks a menu item or toolbar button, feeding dialog answers through Dialogs.Run. It then checks
 * database rows with Scalar, the report texts caught by the previewer hook, written files or
 * FormPlugin.LastErrMsg. Static settings the tests change are put back in Dispose, and OpenOf must
 * come before Focus because it rebuilds the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTab;
using PluginInterface;
using Xunit;
using static Pos_Move.Tests.Shared;

namespace Pos_Move.Tests
{
    /// <summary>PMain's actions on a document, on the tests' documents 701..707 of 40 days ago (tests/Data/seed.sql).</summary>
    public class PMainActionTests : IDisposable
    {
        /// <summary>
        /// Static and relative to today, so it is computed once per test run; using it for both
        /// ends of a period gives a one-day range that holds only the seed's documents of that day.
        /// </summary>
        static readonly DateTime Day = DateTime.Today.AddDays(-40);
        /// <summary>
        /// One entry per report the form previews, in the order they were shown; tests index it by
        /// position, so reports[0] is the first report triggered in the test.
        /// </summary>
        readonly List<string> reports = new List<string>();
        /// <summary>
        /// OpenOf replaces this form, so helpers always read through the field instead of keeping a
        /// reference to an older form.
        /// </summary>
        PMain form;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with its own freshly
        /// opened form and an empty reports list.
        /// </summary>
        public PMainActionTests() { Open(); }

        /// <summary>Opens PMain as the host does and lists the seed day's documents of every warehouse and type.</summary>
        void Open()
        {
            form = new PMain { Conn = Host.Conn };
            form.Show();
            // Lets the messages raised by Show be handled before the toolbar values below are set
            // and the list is refreshed.
            Application.DoEvents();
            // Set after Show, so every report the test triggers lands in reports as text instead
            // of opening a preview window.
            XtraReport.Previewer = (r, text) => reports.Add(text);
            // LastErrMsg is static; clearing it here drops any message left by an earlier test or
            // by the form's own load, so later asserts see only this test's messages.
            FormPlugin.LastErrMsg = null;
            Item<BarEditItem>("ReportStartItem").EditValue = Day;
            Item<BarEditItem>("ReportEndItem").EditValue = Day;
            Item<BarEditItem>("StatusNameItem").EditValue = null;
            Item<BarEditItem>("CategoryItem").EditValue = -1;
            // The refresh is what applies the values set above; without it the list keeps whatever
            // the form loaded on Show, and Focus could miss the seed day's documents.
            Item<BarItem>("refreshButton").PerformClick();
        }

        /// <summary>
        /// Puts back every static value the tests touch (the previewer hook, the OF layout,
        /// nd_username, the VAT flag), because FormPlugin's settings outlive this instance and
        /// would change the next test's form.
        /// </summary>
        public void Dispose()
        {
            XtraReport.Previewer = null;
            FormPlugin.DefaultSettings.is_OF_DB = false;
            FormPlugin.DefaultSettings.nd_username = "";
            FormPlugin.DefaultSettings.is_VAT_tulugch = false;
            form.Dispose();
        }

        T Item<T>(string name) { return F<T>(form, name); }

        GridView Main { get { return Item<GridView>("mainView"); } }

        /// <summary>
        /// Compares full_id as strings, so the cell may hold a number or text; the first match is
        /// focused.
        /// </summary>
        void Focus(int fullId)
        {
            for (int i = 0; i < Main.RowCount; i++)
                if (Convert.ToString(Main.GetRowCellValue(i, "full_id")) == fullId.ToString()) { Main.FocusedRowHandle = i; return; }
            // Failing here keeps a test from acting on whatever row happened to be focused when
            // the document is filtered out.
            throw new Exception("document not in the list: " + fullId);
        }

        /// <summary>Brings a report page to the front, as a user does before using its panel.</summary>
        void Page(string name) { Item<XtraTabControl>("tabControl1").SelectedTabPage = Item<XtraTabPage>(name); }

        /// <summary>Reopens PMain on the OF database layout (checks before a delete; the module, VAT and EMD items enabled).</summary>
        void OpenOf()
        {
            // The flag has to be set before Open runs, so the new form is built on the OF layout;
            // Dispose clears it again after the test.
            FormPlugin.DefaultSettings.is_OF_DB = true;
            form.Dispose();
            Open();
        }

        /// <summary>
        /// Each answer is an Action&lt;Form&gt; handed to Dialogs.Run together with the click, for
        /// the dialogs that the menu item opens.
        /// </summary>
        void Menu(string name, params Action<Form>[] answers) { Dialogs.Run(() => Item<ToolStripMenuItem>(name).PerformClick(), answers); }

        /// <summary>
        /// The cast throws InvalidCastException if the grid is not bound to a DataTable.
        /// </summary>
        DataTable Grid(string name) { return (DataTable)Item<GridControl>(name).DataSource; }

        /// <summary>The fields of the columns a user sees in a grid.</summary>
        HashSet<string> Shown(string grid)
        {
            // Reads the DataGridView hosted inside the GridControl, whose columns carry their
            // GridColumn in Tag; Single throws unless exactly one such control is present.
            return new HashSet<string>(Item<GridControl>(grid).Controls.OfType<DataGridView>().Single().Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible).Select(c => ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName));
        }

        /// <summary>
        /// Keeps the table's row order; Convert.ToString turns a DBNull cell into an empty string.
        /// </summary>
        static List<string> Ids(DataTable t) { return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["full_id"])).ToList(); }

        void Dates(string from, string to)
        {
            Item<BarEditItem>(from).EditValue = Day;
            Item<BarEditItem>(to).EditValue = Day;
        }

        /// <summary>Queues a parameter as a loader that stopped before its Fill leaves it; the next list load must not send it.</summary>
        static void Leftover() { FormPlugin.DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@DateStart", SqlDbType.DateTime)).Value = DateTime.Today; }

        /// <summary>
        /// Builds the answer for a save dialog: the path goes into the first drop-down combo box,
        /// then the button whose text, with access-key ampersands removed, is Save is clicked;
        /// First throws if either is absent.
        /// </summary>
        static Action<Form> Save(string path)
        {
            return f =>
            {
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            };
        }

        [Fact]
        public void DeleteFromMenuAsksTwiceAndRemovesDocument()
        {
            // Dispose resets nd_username to an empty string afterwards.
            FormPlugin.DefaultSettings.nd_username = "nd";
            Focus(706);
            // Two Yes answers are queued because the delete asks for confirmation twice.
            Menu("deleteMenuItem", Dialogs.Answer(DialogResult.Yes), Dialogs.Answer(DialogResult.Yes));
            // Only the last two captions recorded are counted, so captions from earlier tests or
            // dialogs do not affect the result.
            Assert.Equal(2, Dialogs.Seen.Skip(Dialogs.Seen.Count - 2).Count(s => s.Contains("Анхааруулга")));
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT count(*) FROM D01PosMoveHead WHERE full_id = 706")));
            // On this layout the log gets a single delete entry, while the OF layout in the next
            // test records verify before delete.
            Assert.Equal("delete", Scalar("SELECT string_agg(action, ',' ORDER BY id) FROM move_delete_log WHERE full_id = '706'"));
            Assert.Null(FormPlugin.LastErrMsg);
            // Reads the list after the delete: 701 must still be there and 706 gone.
            List<string> listed = Enumerable.Range(0, Main.RowCount).Select(i => Convert.ToString(Main.GetRowCellValue(i, "full_id"))).ToList();
            Assert.Contains("701", listed);
            Assert.DoesNotContain("706", listed);
        }

        [Fact]
        public void DeleteRefusedWithoutRightOrForCountDocument()
        {
            // Without the right, the delete of 702 is refused; the two prepared answers cover the
            // case where it would still ask.
            form.isDeletable = false;
            Focus(702);
            Menu("deleteMenuItem", Dialogs.Answer(DialogResult.Yes), Dialogs.Answer(DialogResult.Yes));
            form.isDeletable = true;
            Focus(703);
            // One Yes answer only, since the refusal for 703 comes with the message checked below.
            Menu("deleteMenuItem", Dialogs.Answer(DialogResult.Yes));
            Assert.Equal("Тооллогын бичилтийг устгах боломжгүй", FormPlugin.LastErrMsg);
            // Both documents must still exist, whichever way each delete was refused.
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT count(*) FROM D01PosMoveHead WHERE full_id IN (702, 703)")));
        }

        [Fact]
        public void DeleteFromToolbarRunsVerifyAndDelete()
        {
            // OpenOf must come before Focus because it disposes the form that Focus reads.
            OpenOf();
            Focus(707);
            Dialogs.Run(() => Item<BarItem>("deleteButton").PerformClick(), Dialogs.Answer(DialogResult.Yes));
            Assert.Null(FormPlugin.LastErrMsg);
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT count(*) FROM D01PosMoveHead WHERE full_id = 707")));
            // string_agg over the log ordered by id gives the actions in the order they were
            // written.
            Assert.Equal("verify,delete", Scalar("SELECT string_agg(action, ',' ORDER BY id) FROM move_delete_log WHERE full_id = '707'"));
        }

        [Fact]
        public void VoidOfClosedDocumentDeclinedThenAccepted()
        {
            // Closed documents are left out of the list by default, so without this toggle
            // Focus(705) would throw.
            Item<BarItem>("IncludeClosedItem").PerformClick();
            Focus(705);
            // A No answer must leave the closed state untouched.
            Menu("cancelMenuItem", Dialogs.Answer(DialogResult.No));
            Assert.Equal("closed", Scalar("SELECT is_locked FROM D01PosMoveHead WHERE full_id = 705"));
            // The toolbar button reaches the same void: after Yes the state changes and
            // deleted_user_id is set to 1.
            Dialogs.Run(() => Item<BarItem>("voidButton").PerformClick(), Dialogs.Answer(DialogResult.Yes));
            Assert.Equal("voided", Scalar("SELECT is_locked FROM D01PosMoveHead WHERE full_id = 705"));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT deleted_user_id FROM D01PosMoveHead WHERE full_id = 705")));
            // After the void the list still holds 705 and keeps it focused.
            Assert.Equal("705", Convert.ToString(Main.GetFocusedRowCellValue("full_id")));
        }

        [Fact]
        public void EReceiptShownAndPrintedAfterPaperChoice()
        {
            Focus(701);
            // Showing the e-receipt adds the first report.
            Menu("barimtMenuItem");
            // Cancelling the paper choice previews nothing, so reports still holds one entry.
            Menu("printBarimtMenuItem", Dialogs.Answer(DialogResult.Cancel));
            Assert.Single(reports);
            // Accepting the paper choice dialog adds the second report.
            Menu("printBarimtMenuItem", f => f.AcceptButton.PerformClick());
            Assert.Equal(2, reports.Count);
            Assert.All(reports, r => Assert.Contains("Парацетамол", r));
            Assert.Contains("8000", reports[0]);
        }

        [Fact]
        public void BankSlipsOnePerTerminalRecord()
        {
            Focus(701);
            // One slip per terminal record, in the order checked by the two asserts below.
            Menu("bankTalonMenuItem");
            Assert.Equal(2, reports.Count);
            Assert.Contains("T-111", reports[0]);
            Assert.Contains("T-112", reports[1]);
        }

        [Fact]
        public void CashOrderIncomeOutgoingAndRefusals()
        {
            Focus(701);
            // 701 gives an income order and 704 an outgoing one, previewed in that order.
            Menu("cashReceiptMenuItem");
            Focus(704);
            Menu("cashReceiptMenuItem");
            Assert.Equal(2, reports.Count);
            Assert.Contains("Кассын орлогын баримт", reports[0]);
            // The amount is expected formatted with N2 in the current culture.
            Assert.Contains(8000m.ToString("N2"), reports[0]);
            Assert.Contains("Кассын зарлагын баримт", reports[1]);
            Assert.Contains(2500m.ToString("N2"), reports[1]);
            Focus(703);
            // 703 and 702 are refused with their own messages, and reports stays at two entries.
            Menu("cashReceiptMenuItem");
            Assert.Equal("bx529856336", FormPlugin.LastErrMsg);
            Focus(702);
            Menu("cashReceiptMenuItem");
            Assert.Equal("bx529853106", FormPlugin.LastErrMsg);
            Assert.Equal(2, reports.Count);
        }

        [Fact]
        public void InvoicesA5AndSmallShowTheDocument()
        {
            Focus(701);
            // Both invoice sizes preview one report each, and both carry the document's product.
            Menu("invoiceA5MenuItem");
            Menu("invoiceSmallMenuItem");
            Assert.Equal(2, reports.Count);
            Assert.All(reports, r => { Assert.Contains("Нэхэмжлэх", r); Assert.Contains("Витамин C", r); });
        }

        [Fact]
        public void ExpenseSheetShowsEReceiptOnlyForVatPayer()
        {
            // The VAT payer flag is set before the sheets are built; Dispose resets it.
            FormPlugin.DefaultSettings.is_VAT_tulugch = true;
            Focus(701);
            Menu("zarlagaA5MenuItem");
            Menu("zarlagaA5EbarimtMenuItem");
            Assert.Equal(2, reports.Count);
            Assert.Contains("Зарлагын баримт", reports[0]);
            // Each sheet carries its own marker text for whether an e-receipt is shown, the plain
            // sheet one value and the e-receipt sheet the other.
            Assert.Contains("үгүй", reports[0]);
            Assert.Contains("тийм", reports[1]);
        }

        [Fact]
        public void VatFileWritten()
        {
            string path = Path.Combine(Path.GetTempPath(), "act-vat-701.json");
            // File.Delete does not throw on a missing file; deleting first ensures the text read
            // below was written by this run.
            File.Delete(path);
            OpenOf();
            Focus(701);
            // Save answers the save dialog opened by the menu item with this path.
            Menu("vatFileMenuItem", Save(path));
            string json = File.ReadAllText(path);
            // The plug-in saves the service's receipt indented.
            Assert.Equal(Newtonsoft.Json.Linq.JToken.Parse(json).ToString(), json);
            Assert.Contains("Парацетамол", json);
            Assert.Contains("Витамин C", json);
        }

        [Fact]
        public void EmdFileWrittenOnlyWithOrderRows()
        {
            // The OF layout enables the EMD item.
            OpenOf();
            Focus(702);
            // 702 is refused with the message checked below, so no save dialog is answered.
            Menu("emdFileMenuItem");
            Assert.Equal("Буцаалт гүйлгээг ЕМД-ийн тайланд оруулах боломжгүй!", FormPlugin.LastErrMsg);
            string path = Path.Combine(Path.GetTempPath(), "act-emd-701.json");
            File.Delete(path);
            Focus(701);
            // 701 has order rows, so the save dialog appears and the file is written.
            Menu("emdFileMenuItem", Save(path));
            Assert.Contains("Парацетамол 500мг", File.ReadAllText(path));
        }

        [Fact]
        public void LinkedModuleMissingIsReported()
        {
            OpenOf();
            Focus(701);
            // No linked module is found, so the click ends with the message asserted below.
            Menu("moduleMenuItem");
            Assert.Equal("bx529853427", FormPlugin.LastErrMsg);
        }

        [Fact]
        public void GridsExportedToFiles()
        {
            // Both exports go to fixed names in the temp folder; deleting them first makes the
            // reads below see only this run's output.
            string list = Path.Combine(Path.GetTempPath(), "bx529853198.csv"), vat = Path.Combine(Path.GetTempPath(), "bx529852679.csv");
            File.Delete(list);
            File.Delete(vat);
            // The main list is exported without a dialog, straight to the first file.
            Item<BarItem>("excelButton").PerformClick();
            Assert.Contains("B-0701", File.ReadAllText(list));
            // The page is brought to the front and its panel refreshed before its export writes
            // the second file.
            Page("tabPage8");
            Item<BaseEdit>("StartDateEdit2").EditValue = Day;
            Item<SimpleButton>("panelRefreshButton2").PerformClick();
            Item<SimpleButton>("panelExcelButton2").PerformClick();
            Assert.Contains("\"21\"", File.ReadAllText(vat));
        }

        [Fact]
        public void ReportTabsLoadTheirPeriod()
        {
            // The second tab's period and category are set the same way Open sets the main list's.
            Dates("SecondStartItem", "SecondEndItem");
            Item<BarEditItem>("SecondCategoryItem").EditValue = -1;
            Item<BarItem>("secondRefreshButton").PerformClick();
            Assert.Contains("705", Ids(Grid("GridOne")));
            // 701 is paid in cash, by card and on credit
            Assert.True((bool)Grid("GridOne").Rows.Cast<DataRow>().Single(r => Equals(r["full_id"], "701"))["is_paid_show"]);
            // Document 1 is dated today, outside the one-day period, so it must not appear.
            Assert.DoesNotContain("1", Ids(Grid("GridOne")));
            Assert.Superset(new HashSet<string> { "full_id", "store_name", "amount", "amount2", "barimt_amount", "barimt_amount2" }, Shown("GridOne"));
            Page("tabPage7");
            Item<BaseEdit>("StartDateEdit").EditValue = Day;
            Item<BaseEdit>("EndDateEdit").EditValue = Day;
            // LookupOne set to 2 narrows the third grid to documents 705 and 707.
            Item<BaseEdit>("LookupOne").EditValue = 2;
            Item<SimpleButton>("panelRefreshButton").PerformClick();
            Assert.Contains("705", Ids(Grid("GridThree")));
            Assert.All(Ids(Grid("GridThree")), id => Assert.Contains(id, new[] { "705", "707" }));
            Page("tabPage8");
            Item<BaseEdit>("StartDateEdit2").EditValue = Day;
            Item<BaseEdit>("EndDateEdit2").EditValue = Day;
            // A stale parameter is queued before the refresh; the expected rows and the null
            // LastErrMsg show that it was not sent with the query.
            Leftover();
            Item<SimpleButton>("panelRefreshButton2").PerformClick();
            // Only 701 and 704 are listed, in that order, and the first row's rest is zero.
            Assert.Equal(new[] { "701", "704" }, Ids(Grid("GridSix")));
            Assert.Equal(0m, Convert.ToDecimal(Grid("GridSix").Rows[0]["rest"]));
            Assert.Superset(new HashSet<string> { "full_id", "amount", "amount2", "rest" }, Shown("GridSix"));
            Assert.Null(FormPlugin.LastErrMsg);
        }

        [Fact]
        public void ReportTabFiltersNarrowTheirGrids()
        {
            Dates("ThirdStartItem", "ThirdEndItem");
            // The limit and choice are sent as set; Leftover again checks that the queued
            // parameter does not reach this query.
            Item<BarEditItem>("ThirdLimitItem").EditValue = 1;
            Item<BarEditItem>("ThirdChoiceItem").EditValue = "bx529840357";
            Leftover();
            Item<BarItem>("thirdRefreshButton").PerformClick();
            // Single throws unless product 106 appears exactly once, with its counted and sold
            // values 40 and 3.
            DataRow counted = Grid("GridTwo").Rows.Cast<DataRow>().Single(r => Equals(r["product_id"], 106));
            Assert.Equal(40m, Convert.ToDecimal(counted["value_debit"]));
            Assert.Equal(3m, Convert.ToDecimal(counted["value_credit"]));
            // the choice is taken as sent: a product sold and not counted is listed too
            Assert.Contains(Grid("GridTwo").Rows.Cast<DataRow>(), r => Equals(r["product_id"], 107));
            // No row may come back without a product.
            Assert.DoesNotContain(Grid("GridTwo").Rows.Cast<DataRow>(), r => r["product_id"] is DBNull);
            Assert.Superset(new HashSet<string> { "product_id", "product_name" }, Shown("GridTwo"));
            Dates("FourthStartItem", "FourthEndItem");
            // This choice narrows the fourth grid to the single document 704.
            Item<BarEditItem>("FourthChoiceItem").EditValue = "Буцаагдсан";
            Leftover();
            Item<BarItem>("fourthRefreshButton").PerformClick();
            Assert.Equal(new[] { "704" }, Ids(Grid("GridFour")));
            Assert.Contains("full_id", Shown("GridFour"));
            Assert.Null(FormPlugin.LastErrMsg);
        }

        [Fact]
        public void ReportTabBandToggleShowsDocuments()
        {
            Dates("FifthStartItem", "FifthEndItem");
            // The fifth tab's refresh also runs with a stale parameter queued first.
            Leftover();
            Item<BarItem>("fifthRefreshButton").PerformClick();
            // With the flag off, the grid shows the day column.
            Assert.Contains("day", Shown("GridFive"));
            // the toggle's flag is taken as sent: the sales come back with it off too
            Assert.Contains("701", Ids(Grid("GridFive")));
            // Turning the flag on shows gridBand25, whose full_id column appears, and lists 702 as
            // well as 701.
            Item<BarItem>("FifthFlagItem").PerformClick();
            Assert.True(Item<GridBand>("gridBand25").Visible);
            Assert.Contains("full_id", Shown("GridFive"));
            Assert.Contains("701", Ids(Grid("GridFive")));
            Assert.Contains("702", Ids(Grid("GridFive")));
            // Turning the flag off again hides gridBand27.
            Item<BarItem>("FifthFlagItem").PerformClick();
            Assert.False(Item<GridBand>("gridBand27").Visible);
        }
    }
}
