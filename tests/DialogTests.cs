/*
 * Drives PMain's dialogs through their own UI. Each test opens the main form or a dialog, reaches
 * a window through a toolbar button or the grid's right-click menu, and acts on it inside a
 * Dialogs.Run callback. Values are captured in locals inside the callback and asserted after Run
 * returns. The tests also check FormPlugin.LastErrMsg and query the database through Scalar.
 * FormPlugin.DefaultSettings, XtraReport.Previewer and the database rows are shared between tests,
 * so tests that change them put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using PluginInterface;
using Xunit;
using static Pos_Move.Tests.Shared;

namespace Pos_Move.Tests
{
    /// <summary>PMain's dialogs: repayments (Z1-Z4), day totals (P18, D1), tat-alt (T1-T2).</summary>
    public class DialogTests
    {
        /// <summary>Lets the shown dialog run its Shown handler (the lists load there).</summary>
        static void Pump()
        {
            // Five rounds of DoEvents with a 20 ms sleep give about 100 ms for queued window
            // messages to be handled. The count is fixed, so the wait does not depend on any
            // condition.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(20); }
        }

        static BarItem Button(PMain m, string caption)
        {
            // Walks every ToolStrip under m, reads each item's Tag and keeps the BarItem tags.
            // First throws when no caption matches, so a renamed caption fails the test here
            // rather than later.
            return All(m).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Select(i => i.Tag).OfType<BarItem>().First(b => b.Caption == caption);
        }

        /// <summary>Focuses the document in the list and clicks the list's right-click menu item.</summary>
        static void Menu(PMain m, string text, string fullId)
        {
            GridView v = F<GridView>(m, "mainView");
            v.FocusedRowHandle = v.LocateByValue("bx529909805", fullId);
            // LocateByValue gives a negative handle when no row has fullId in column bx529909805.
            // This assert stops the test before the menu click could act with no document focused.
            Assert.True(v.FocusedRowHandle >= 0);
            // The menu item is matched by its Text, and First throws if the menu has no such item.
            F<GridControl>(m, "mainGrid").ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == text).PerformClick();
        }

        static Action<Form> Repayment(DateTime date, decimal amount, string note)
        {
            // The returned answer fills one repayment dialog and saves it. It is used both for the
            // add or edit window opened from the list and directly on an FZeelTuluh.
            return f =>
            {
                F<DateEdit>(f, "deDate").EditValue = date;
                F<CalcEdit>(f, "calcAmount").EditValue = amount;
                F<MemoEdit>(f, "memoNote").Text = note;
                F<SimpleButton>(f, "btnSave").PerformClick();
            };
        }

        static int Insert(string mainId, decimal amount, decimal paid)
        {
            // The row is dated five days ahead with note 'т' and user 1. SELECT @@IDENTITY returns
            // the new acc_move_id. Tests pass paid 0 for a planned repayment and a nonzero paid
            // for one treated as already paid.
            return Convert.ToInt32(Scalar("INSERT INTO acc_move (main_id, move_date, amount, note, user_id, paid) VALUES (@p0, @p1, @p2, 'т', 1, @p3) SELECT @@IDENTITY",
                mainId, DateTime.Today.AddDays(5), amount, paid));
        }

        /// <summary>Clicks a button of an open dialog, answering the windows the click opens.</summary>
        static void Click(SimpleButton b, params Action<Form>[] answers)
        {
            Dialogs.Run(() => b.PerformClick(), answers);
        }

        static void Focus(Form f, int accMoveId)
        {
            // Unlike Menu, nothing checks the handle here. The focused row is the one the dialog's
            // edit and delete buttons are then expected to act on.
            GridView v = F<GridView>(f, "gridView1");
            v.FocusedRowHandle = v.LocateByValue("acc_move_id", accMoveId);
        }

        /// <summary>
        /// Both attempts target document 2, whose date is today. The first uses yesterday's date
        /// and the second uses a zero amount, and neither may store a row.
        /// </summary>
        [Fact]
        public void RepaymentNeedsADateFromTheDocumentsDayAndAnAmount()
        {
            using (FZeelTuluh f = new FZeelTuluh { Conn = Host.Conn, full_id = "2", dugaar = "2", guilgee_date = DateTime.Today, isEditable = true })
            {
                string early = null;
                Dialogs.Run(() => f.ShowDialog(), d =>
                {
                    Repayment(DateTime.Today.AddDays(-1), 100m, "R1")(d);
                    // The message is copied here because the second attempt overwrites LastErrMsg.
                    early = FormPlugin.LastErrMsg;
                    Repayment(DateTime.Today, 0m, "R1")(d);
                    d.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal("Төлөх огноо баримтын огнооноос өмнө байж болохгүй!", early);
                Assert.Equal("Төлөх дүнгээ оруулна уу!", FormPlugin.LastErrMsg);
                // Counting rows with note R1 proves that neither rejected save reached acc_move.
                Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT count(*) FROM acc_move WHERE note = @p0", "R1")));
            }
        }

        /// <summary>
        /// Document 1's schedule is expected to hold exactly two seeded rows, with too_dun_api 5000
        /// and 4000.
        /// </summary>
        [Fact]
        public void Z1_RepaymentsItemListsTheDocumentsSchedule()
        {
            using (PMain m = OpenMain())
            {
                DataTable t = null;
                Dialogs.Run(() => Menu(m, "Зээлийн төлөлтүүд", "1"), f =>
                {
                    Pump();
                    // The table is read only after Pump, because the summary above places the
                    // list's load in the Shown handler.
                    t = (DataTable)F<GridControl>(f, "gridControl1").DataSource;
                    // Ctrl+C copies the selected cells of both rows: a tab between cells, a line break between rows.
                    DataGridView g = F<GridControl>(f, "gridControl1").Controls.OfType<DataGridView>().Single();
                    g.ClearSelection();
                    // Each cell's column Tag holds the GridColumn it shows. Cells are selected by
                    // that column's FieldName, so exactly the two named columns of every row are
                    // selected.
                    foreach (DataGridViewCell c in g.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()))
                        c.Selected = new[] { "bx529895151", "bx529907683" }.Contains(((DevExpress.XtraGrid.Columns.GridColumn)c.OwningColumn.Tag).FieldName);
                    // OnKeyDown is protected on Control, so reflection is used to deliver Ctrl+C
                    // as a real key press would.
                    typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(g, new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
                    f.DialogResult = DialogResult.Cancel;
                });
                // Two rows of two selected cells give "1\tБат\r\n2\tДорж", with a tab between the
                // cells and CRLF between the rows.
                Assert.Equal("1\tБат\r\n2\tДорж", Clipboard.GetText());
                Assert.Equal(new[] { 5000m, 4000m }, t.Rows.Cast<DataRow>().Select(r => (decimal)r["too_dun_api"]));
                Assert.Equal(new[] { "Бат", "Дорж" }, t.Rows.Cast<DataRow>().Select(r => r["bx529907683"].ToString()));
                Assert.Equal(DateTime.Today.AddDays(7), t.Rows[0]["bx529913039"]);
                // Only viewing the schedule must not mark the main form as having changed the
                // database.
                Assert.False(m.IsDBChanged);
            }
        }

        /// <summary>
        /// After the add dialog saves, the list must reload and focus the new row. That row is
        /// found by its unique note.
        /// </summary>
        [Fact]
        public void Z2_AddInTheListSavesReloadsAndFocusesTheNewRepayment()
        {
            using (PMain m = OpenMain())
            {
                object focused = null;
                Dialogs.Run(() => Menu(m, "Зээлийн төлөлтүүд", "2"), f =>
                {
                    Pump();
                    Click(F<SimpleButton>(f, "btnAdd"), Repayment(DateTime.Today.AddDays(10), 1500m, "Z2 нэмэлт"));
                    // This reads the focused row once the add window has closed, so it reflects
                    // the reloaded list.
                    focused = F<GridView>(f, "gridView1").GetFocusedDataRow()["acc_move_id"];
                    f.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal(Scalar("SELECT acc_move_id FROM acc_move WHERE note = @p0", "Z2 нэмэлт"), focused);
                Assert.True(m.IsDBChanged);
            }
        }

        /// <summary>
        /// Both rows are inserted before the main form opens so the list shows them. Only the row
        /// with paid 0 may be edited.
        /// </summary>
        [Fact]
        public void Z3_EditOpensAPlannedRepaymentAndRefusesAPaidOne()
        {
            int planned = Insert("2", 2000m, 0m), paid = Insert("2", 2000m, 500m);
            using (PMain m = OpenMain())
            {
                decimal loaded = 0;
                Dialogs.Run(() => Menu(m, "Зээлийн төлөлтүүд", "2"), f =>
                {
                    Pump();
                    Focus(f, paid);
                    // Editing the paid row is expected to open only a message box, which is
                    // answered OK.
                    Click(F<SimpleButton>(f, "btnEdit"), Dialogs.Answer(DialogResult.OK));
                    Focus(f, planned);
                    Click(F<SimpleButton>(f, "btnEdit"), d =>
                    {
                        // The amount is read before Repayment overwrites it. This proves the edit
                        // window loaded the stored 2000.
                        loaded = F<CalcEdit>(d, "calcAmount").Value;
                        Repayment(DateTime.Today.AddDays(6), 2500m, "Z3")(d);
                    });
                    f.DialogResult = DialogResult.Cancel;
                });
                // Dialogs.Seen holds the texts of the windows shown. The refusal text for the paid
                // row must end with bx529906288.
                Assert.Contains(Dialogs.Seen, s => s.EndsWith("bx529906288"));
                Assert.Equal(2000m, loaded);
                Assert.Equal(2500m, Scalar("SELECT amount FROM acc_move WHERE acc_move_id = @p0", planned));
                // The paid row keeps its 2000, so the refused edit saved nothing.
                Assert.Equal(2000m, Scalar("SELECT amount FROM acc_move WHERE acc_move_id = @p0", paid));
            }
        }

        /// <summary>
        /// Three rows cover three cases: one planned and deleted, one paid and refused before
        /// asking, and one that becomes paid after the list loaded and is refused by the database.
        /// </summary>
        [Fact]
        public void Z4_DeleteAsksThenRemovesAndRefusesPaidOrStaleRepayments()
        {
            int planned = Insert("2", 300m, 0m), paid = Insert("2", 300m, 300m), stale = Insert("2", 300m, 0m);
            using (PMain m = OpenMain())
            {
                string gate = null, sqlError = null;
                bool changed = false;
                Dialogs.Run(() => Menu(m, "Зээлийн төлөлтүүд", "2"), f =>
                {
                    Pump();
                    // LastErrMsg is cleared so that gate reflects only the paid-row delete.
                    FormPlugin.LastErrMsg = null;
                    Focus(f, paid);
                    // The button is clicked without Dialogs.Run because no question is expected
                    // for a paid row, only the error message.
                    F<SimpleButton>(f, "btnDelete").PerformClick();
                    gate = FormPlugin.LastErrMsg;
                    SimpleButton delete = F<SimpleButton>(f, "btnDelete");
                    Focus(f, planned);
                    Click(delete, Dialogs.Answer(DialogResult.No));
                    Click(delete, Dialogs.Answer(DialogResult.Yes));
                    // The row is marked paid in the database only, so the grid still shows it as
                    // unpaid and the dialog's own check passes. The refusal must then come from
                    // SQL.
                    Scalar("UPDATE acc_move SET paid = 100 WHERE acc_move_id = @p0", stale);
                    Focus(f, stale);
                    Click(delete, Dialogs.Answer(DialogResult.Yes));
                    sqlError = FormPlugin.LastErrMsg;
                    changed = ((FormPlugin)f).IsDBChanged;
                    f.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal("bx529906457", gate);
                Assert.StartsWith("үйлдэл амжилтгүй боллоо: repayment " + stale + " is paid or gone", sqlError);
                // Of the three ids, only the paid and stale rows remain, so the count is 2.
                Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT count(*) FROM acc_move WHERE acc_move_id IN (@p0, @p1, @p2)", planned, paid, stale)));
                Assert.Null(Scalar("SELECT 1 FROM acc_move WHERE acc_move_id = @p0", planned));
                // The one successful delete is enough for the dialog to report a database change.
                Assert.True(changed);
            }
        }

        /// <summary>
        /// Uses the current culture's group separator and always two decimals. For example, 2727.27
        /// becomes "2,727.27" where the separator is a comma.
        /// </summary>
        static string N(decimal d) { return string.Format("{0:#,##0.00}", d); }

        /// <summary>The totals block and the six totals as the report shows them (caption | figure).</summary>
        static string[] Figures(decimal gross, decimal tax, decimal disc, decimal net, decimal cash, decimal card, decimal rest)
        {
            // There are eleven caption | figure lines. The fifth is net minus tax, the sixth
            // repeats net, the ninth and tenth are always zero and the last is rest. For doc2,
            // 30000 − 2727.27 gives "27,272.73".
            return new[] { "bx529837436 | " + N(gross), "bx529834626 | " + N(tax), "bx529834555 | " + N(disc), "bx529834589 | " + N(net),
                "bx529834993 | " + N(net - tax), "bx529834778 | " + N(net), "bx529834167 | " + N(cash), "bx529834217 | " + N(card),
                "bx529834011 | " + N(0), "bx529834059 | " + N(0), "bx529835601 | " + N(rest) };
        }

        /// <summary>
        /// Prints three reports for cashier 2. Full-day mode with the window 11:00–12:00 and shift
        /// mode with 10:00–11:00 are expected to show the same sale, and shift mode with
        /// 11:00–12:00 is expected to show none.
        /// </summary>
        [Fact]
        public void D1_DayTotalsPrintsTheCashiersSalesForTheFullDayOrTheShift()
        {
            List<XtraReport> shown = new List<XtraReport>();
            List<string> texts = new List<string>();
            object[] preset = null;
            // Reports are captured with their rendered text instead of being previewed. The
            // finally block resets Previewer so later tests are unaffected.
            XtraReport.Previewer = (r, text) => { shown.Add(r); texts.Add(text); };
            try
            {
                using (PMain m = OpenMain())
                {
                    Dialogs.Run(() => Button(m, "Өдрийн тайлан").PerformClick(), f =>
                    {
                        FPrintDayTotals d = (FPrintDayTotals)f;
                        LookUpEdit cashier = F<LookUpEdit>(d, "lkCashier");
                        preset = new[] { cashier.EditValue, F<LookUpEdit>(d, "lkWarehouse").EditValue };
                        // This first print uses the combo's initial mode, before SelectedIndex is
                        // set to 1.
                        cashier.EditValue = 2;
                        d.deDateStart.EditValue = DateTime.Today.AddHours(11);
                        d.deDateEnd.EditValue = DateTime.Today.AddHours(12);
                        SimpleButton print = F<SimpleButton>(d, "btnPrint");
                        print.PerformClick();
                        // Index 1 keeps the 11:00–12:00 window, and texts[1] is expected to show
                        // all-zero totals.
                        d.cbIsFullDay.SelectedIndex = 1;
                        print.PerformClick();
                        // Moving the window back an hour makes the totals expected in texts[2]
                        // match texts[0].
                        d.deDateStart.EditValue = DateTime.Today.AddHours(10);
                        d.deDateEnd.EditValue = DateTime.Today.AddHours(11);
                        print.PerformClick();
                        f.DialogResult = DialogResult.Cancel;
                    });
                }
            }
            finally { XtraReport.Previewer = null; }
            // The values are captured before they are changed, so this checks the defaults the
            // dialog picks for cashier and warehouse.
            Assert.Equal(new object[] { 1, 1 }, preset);
            Assert.Equal(3, shown.Count);
            Assert.All(shown, r => Assert.IsType<repDayTotals76>(r));
            // These figures must appear in the first and third reports.
            string[] doc2 = Figures(30000m, 2727.27m, 0m, 30000m, 20000m, 10000m, 0m);
            Assert.All(doc2, line => Assert.Contains(line, texts[0]));
            Assert.All(Figures(0m, 0m, 0m, 0m, 0m, 0m, 0m), line => Assert.Contains(line, texts[1]));
            Assert.All(doc2, line => Assert.Contains(line, texts[2]));
            Assert.Contains("Эмийн сан ХХК   /Улаанбаатар, СБД 1-р хороо", texts[0]);
            Assert.Contains("Агуулах: Төв агуулах", texts[0]);
            Assert.Contains("Хэвлэсэн ажилтан: Дорж", texts[0]);
        }

        /// <summary>
        /// Prints at paper widths 56, 5 and 80. Only two reports are expected in the whole test:
        /// repDayTotals56 and repDayTotalsA5. Printing with no warehouse must give
        /// repStaff_lkAppUserInfo_err instead.
        /// </summary>
        [Fact]
        public void DayTotalsReportFollowsThePaperWidthAndNeedsASalesPoint()
        {
            List<XtraReport> shown = new List<XtraReport>();
            List<string> texts = new List<string>();
            XtraReport.Previewer = (r, text) => { shown.Add(r); texts.Add(text); };
            // The width is a shared static, so it is saved here and put back in finally.
            int width = FormPlugin.DefaultSettings.PrinterPaperWidth;
            try
            {
                using (FPrintDayTotals f = new FPrintDayTotals { Conn = Host.Conn })
                {
                    Dialogs.Run(() => f.ShowDialog(), d =>
                    {
                        SimpleButton print = F<SimpleButton>(d, "btnPrint");
                        foreach (int w in new[] { 56, 5, 80 })
                        {
                            FormPlugin.DefaultSettings.PrinterPaperWidth = w;
                            print.PerformClick();
                        }
                        // With the warehouse cleared, the print is expected to stop with an error
                        // rather than add a third report.
                        F<LookUpEdit>(d, "lkWarehouse").EditValue = null;
                        FormPlugin.DefaultSettings.PrinterPaperWidth = 5;
                        print.PerformClick();
                        d.DialogResult = DialogResult.Cancel;
                    });
                }
                Assert.Equal(DevLang.repStaff_lkAppUserInfo_err, FormPlugin.LastErrMsg);
                // With no shift open the cashier list is empty: the dialog opens, and printing asks for a cashier.
                Scalar("UPDATE db_emp_id_vs_emp_name SET is_active = false WHERE emp_id IN (1, 2)");
                using (FPrintDayTotals f = new FPrintDayTotals { Conn = Host.Conn })
                    Dialogs.Run(() => f.ShowDialog(), d =>
                    {
                        F<SimpleButton>(d, "btnPrint").PerformClick();
                        d.DialogResult = DialogResult.Cancel;
                    });
            }
            finally
            {
                // The cashiers are reactivated even if the test fails, because other tests open
                // shifts for employees 1 and 2.
                Scalar("UPDATE db_emp_id_vs_emp_name SET is_active = true WHERE emp_id IN (1, 2)");
                XtraReport.Previewer = null;
                FormPlugin.DefaultSettings.PrinterPaperWidth = width;
            }
            // The order matches the print order: width 56 first, then width 5.
            Assert.Equal(new[] { typeof(repDayTotals56), typeof(repDayTotalsA5) }, shown.Select(r => r.GetType()));
            Assert.Contains("Агуулах: Төв агуулах", texts[1]);
            // The cashier-less dialog's print leaves lng.no_data. It overwrites the earlier
            // warehouse error checked above.
            Assert.Equal(lng.no_data, FormPlugin.LastErrMsg);
        }

        static void PullBack(PMain m, params Action<Form>[] answers)
        {
            // Opens the pull-back dialog from the toolbar and answers the windows it opens.
            Dialogs.Run(() => Button(m, "Тат алт хийх").PerformClick(), answers);
        }

        static PMain OpenMainStrict()
        {
            // The flag is set only while OpenMain runs and is reset in finally. The main form must
            // read it while opening, and other tests see it false.
            FormPlugin.DefaultSettings.is_no_hasah_strict = true;
            try { return OpenMain(); }
            finally { FormPlugin.DefaultSettings.is_no_hasah_strict = false; }
        }

        /// <summary>
        /// The pull-back button is expected to be shown when opened with the strict flag. A run
        /// with nothing ticked must store nothing.
        /// </summary>
        [Fact]
        public void T1_PullBackListsSaleLinesTicksAllOrNoneAndWantsATick()
        {
            object runs = Scalar("SELECT count(*) FROM Pos_Move_tatalt");
            using (PMain m = OpenMainStrict())
            {
                Assert.Equal(BarItemVisibility.Always, Button(m, "Тат алт хийх").Visibility);
                List<bool> all = null, none = null;
                List<string> codes = null;
                bool bound = false;
                PullBack(m, f =>
                {
                    Pump();
                    FDoTatalt d = (FDoTatalt)f;
                    DataTable t = d.dataSet.Tables[d.tMainTable];
                    // The list must be non-empty and bound to the same DataTable the dialog keeps
                    // in its dataSet.
                    bound = t.Rows.Count > 0 && F<GridControl>(d, "gridControl_List").DataSource == t;
                    // Convert.ToString turns a DBNull code into an empty string, so the
                    // DoesNotContain check below also covers lines with no code.
                    codes = t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["goods_code"])).ToList();
                    F<SimpleButton>(d, "BtnCheckAll").PerformClick();
                    // Distinct collapses the column, so a single true means every row is ticked.
                    all = t.Rows.Cast<DataRow>().Select(r => (bool)r["selected"]).Distinct().ToList();
                    F<SimpleButton>(d, "BtnUnCheckAll").PerformClick();
                    none = t.Rows.Cast<DataRow>().Select(r => (bool)r["selected"]).Distinct().ToList();
                    // The click is made with nothing ticked, so it should only set the error
                    // message.
                    F<SimpleButton>(d, "BtnDo").PerformClick();
                    f.DialogResult = DialogResult.Cancel;
                });
                Assert.True(bound);
                // a line with no product (the save's cost-centre lines) is not a candidate
                Assert.DoesNotContain("", codes);
                Assert.Equal(new[] { true }, all);
                Assert.Equal(new[] { false }, none);
                Assert.Equal("Та тат алт хийх барааг сонгоно уу!", FormPlugin.LastErrMsg);
                // An unchanged row count in Pos_Move_tatalt proves the refused run wrote no
                // header.
                Assert.Equal(runs, Scalar("SELECT count(*) FROM Pos_Move_tatalt"));
            }
        }

        /// <summary>
        /// Ticks the first two lines and runs them once. The two lines must leave the list, and
        /// each must be recorded under a run by employee 1.
        /// </summary>
        [Fact]
        public void T2_PullBackRunsTheTickedLinesOnce()
        {
            using (PMain m = OpenMainStrict())
            {
                List<int> ticked = null;
                int before = 0, after = 0;
                bool changed = false;
                PullBack(m, f =>
                {
                    Pump();
                    FDoTatalt d = (FDoTatalt)f;
                    GridView v = F<GridView>(d, "gridView_List");
                    before = v.RowCount;
                    v.SetRowCellValue(0, "selected", true);
                    v.SetRowCellValue(1, "selected", true);
                    ticked = new List<int> { (int)v.GetRowCellValue(0, "doc_id"), (int)v.GetRowCellValue(1, "doc_id") };
                    // The empty answer accepts whatever window the run opens without acting on it.
                    Click(F<SimpleButton>(d, "BtnDo"), l => { });
                    after = v.RowCount;
                    changed = d.IsDBChanged;
                    f.DialogResult = DialogResult.Cancel;
                });
                // Processed lines drop out of the list, so the count falls by exactly the two
                // ticked rows.
                Assert.Equal(before - 2, after);
                Assert.True(changed);
                // The join ties each ticked doc_id to a run header of employee 1 and checks
                // done_by on its detail row.
                foreach (int id in ticked)
                    Assert.Equal(1, Scalar("SELECT d.done_by FROM Pos_Move_tatalt_detail d JOIN Pos_Move_tatalt h ON h.tatalt_date = d.tatalt_date WHERE d.doc_id = @p0 AND h.employee_id = 1", id));
            }
        }

        /// <summary>
        /// Employee 2's run claims the first line in the database after the list has loaded. The
        /// dialog still offers that line, and the stored procedure must refuse it.
        /// </summary>
        [Fact]
        public void PullBackOfALineAnotherRunHasTakenFailsAndKeepsTheList()
        {
            using (FDoTatalt f = new FDoTatalt { Conn = Host.Conn })
            {
                int rows = 0, id = 0, after = -1;
                string msg = null;
                Dialogs.Run(() => f.ShowDialog(), d =>
                {
                    Pump();
                    GridView v = F<GridView>(d, "gridView_List");
                    id = (int)v.GetRowCellValue(0, "doc_id");
                    // Adding one second gives the competing run a tatalt_date of its own, separate
                    // from any run dated at midnight today.
                    DateTime other = DateTime.Today.AddSeconds(1);
                    Scalar("INSERT INTO Pos_Move_tatalt (tatalt_date, employee_id) VALUES (@p0, 2) INSERT INTO Pos_Move_tatalt_detail (tatalt_date, doc_id, done_by) VALUES (@p0, @p1, 2)", other, id);
                    v.SetRowCellValue(0, "selected", true);
                    rows = v.RowCount;
                    Click(F<SimpleButton>(d, "BtnDo"), l => { });
                    msg = FormPlugin.LastErrMsg;
                    after = v.RowCount;
                    d.DialogResult = DialogResult.Cancel;
                });
                // The message starts with the procedure's name and names the doc_id already taken.
                Assert.StartsWith("Pos_Move.dbo.sp_PosMove_tatalt operation fail: line " + id + " is already pulled back", msg);
                Assert.Equal(rows, after);
                // A failed run leaves the list as it was and does not mark the database as
                // changed.
                Assert.False(f.IsDBChanged);
            }
        }
    }
}
