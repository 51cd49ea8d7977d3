/*
 * Tests of the document editor, Manage, opened either from the list form PMain or directly through
 * Editor. Each test runs ShowDialog inside Dialogs.Run and hands the editor to When, which waits
 * for the editor's loading work to finish before driving it. The tests set values in the calc
 * edits, add lines the way the line editor does, click save or confirm, and read the stored rows
 * back with Scalar. Host keeps FormPlugin.NoDialogs on, and only the last test turns it off to see
 * a real message box.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;
using Xunit;
using static Pos_Move.Tests.Shared;

namespace Pos_Move.Tests
{
    /// <summary>The document editor (Manage) as PMain and other callers open it: open, save, confirm, close.</summary>
    public class ManageTests
    {
        static CalcEdit Calc(Manage m, string name) { return F<CalcEdit>(m, name); }
        static void Click(Manage m, string button) { F<SimpleButton>(m, button).PerformClick(); }

        /// <summary>Answers the editor once its Shown work is done (it drops its loading panel last); windows that work opens are answered first.</summary>
        static Action<Form> When(Action<Manage> drive)
        {
            return f =>
            {
                // Dialogs answers the editor as soon as it is visible and modal, while its Shown
                // work may still be running. This timer polls every 50 ms until the LoadingPanel
                // lookup gives null.
                Timer t = new Timer { Interval = 50 };
                t.Tick += (s, e) =>
                {
                    if (F<Panel>(f, "LoadingPanel") != null) return;
                    // The timer is disposed before drive runs. drive may open modal windows that
                    // pump messages, and the timer must not fire drive a second time.
                    t.Dispose();
                    drive((Manage)f);
                };
                t.Start();
            };
        }

        /// <summary>What ManageLine's insert leaves for a new document: a line with no document, stamped with the editor's start time.</summary>
        static void AddTempLine(Manage m, decimal qty, decimal price)
        {
            // Parameters carry the start time and amounts; the fixed product is 101.
            SqlCommand c = new SqlCommand("INSERT INTO D02PosMoveLine (full_id, systemdate, user_id, product_id, product_name, quantity, price) VALUES (NULL, @t, 1, 101, N'Сүү 1л', @q, @p)", Host.Conn);
            c.Parameters.Add("@t", SqlDbType.DateTime).Value = F<DateTime>(m, "StartTime");
            c.Parameters.Add("@q", SqlDbType.Decimal).Value = qty;
            c.Parameters.Add("@p", SqlDbType.Decimal).Value = price;
            c.ExecuteNonQuery();
            // LoadTable makes the grid and totals include the new line; for example, quantity 2 at
            // 3500 makes AmountDue 7000.
            m.LoadTable();
        }

        static void Focus(PMain p, string fullId)
        {
            GridView v = F<GridView>(p, "mainView");
            // LocateByValue turns the full_id into a row handle, so the list's focused row is the
            // document that openButton opens.
            v.FocusedRowHandle = v.LocateByValue("full_id", fullId);
        }

        [Fact]
        public void P2_NewDocumentFromListIsSavedWithItsLinesAndFocused()
        {
            using (PMain p = OpenMain())
            {
                string id = null;
                Dialogs.Run(() => F<BarButtonItem>(p, "addItem").PerformClick(), When(m =>
                {
                    // The add command opens the editor with the add title and the default
                    // warehouse 1.
                    Assert.Equal("Дотоод хөдөлгөөн нэмэх цонх", m.Text);
                    Assert.Equal(1, m.bteFromWH._choosed_id);
                    AddTempLine(m, 2, 3500);
                    Assert.Equal(7000m, Calc(m, "AmountDue").Value);
                    // Cash equal to AmountDue lets the save pass the payment rules.
                    Calc(m, "CashAmount").Value = 7000;
                    Click(m, "BtnSaveAndClose");
                    id = m.full_id;
                }));
                Assert.False(string.IsNullOrEmpty(id));
                // After the save, the temporary line belongs to the new document's id.
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM D02PosMoveLine WHERE full_id = @p0", int.Parse(id))));
                // When the editor closes, the list focuses the saved document.
                Assert.Equal(id, F<GridView>(p, "mainView").GetFocusedDataRow()["full_id"].ToString());
            }
        }

        [Fact]
        public void P3_OpenFromListShowsTheStoredDocument()
        {
            using (PMain p = OpenMain())
            {
                Focus(p, "2");
                Dialogs.Run(() => F<BarButtonItem>(p, "openButton").PerformClick(), When(m =>
                {
                    Assert.Equal("Дотоод хөдөлгөөн засах цонх", m.Text);
                    Assert.Equal(1, m.bteFromWH._choosed_id);
                    Assert.True(m.bteFromWH.Properties.ReadOnly);
                    Assert.Equal(1, m.gvGrid.RowCount);
                    // The stored total of 30000 is shown split into 20000 cash and 10000 card.
                    Assert.Equal(30000m, Calc(m, "TotalAmount").Value);
                    Assert.Equal(20000m, Calc(m, "CashAmount").Value);
                    Assert.Equal(10000m, Calc(m, "CardAmount").Value);
                    Assert.True(m.is_confirmed);
                    m.DialogResult = DialogResult.Cancel;
                }));
            }
        }

        [Fact]
        public void M1_HostCallerGetsIdAndChangeFlagBack()
        {
            using (Manage m = Editor(""))
            {
                // The first item opens document 3; the caller reads the id and the change flag
                // back from resultList.
                m.paramList = new object[] { "3", true };
                Dialogs.Run(() => m.ShowDialog(), When(_ => m.DialogResult = DialogResult.Cancel));
                Assert.Equal("3", m.resultList[0]);
                // The editor was cancelled, so the change flag comes back false.
                Assert.Equal(false, m.resultList[1]);
                Assert.Equal(2, m.gvGrid.RowCount);
            }
        }

        [Fact]
        public void M2_SaleHandOffInsertsTheLinesAndSavesThemAsCredit()
        {
            DataTable sale = new DataTable();
            foreach (string c in new[] { "IUT", "unit", "npwm", "srok", "date_zahialga", "zahialsan", "comment" }) sale.Columns.Add(c);
            foreach (string c in new[] { "qty", "cost", "total_cost", "olgogdson_too", "uldegdel_too" }) sale.Columns.Add(c, typeof(decimal));
            // There is one sale line, P102: 3 at 2500, for a total cost of 7500.
            sale.Rows.Add("P102", "ш", "Талх", "", null, null, null, 3m, 2500m, 7500m, null, null);
            using (Manage m = Editor(""))
            {
                // The seven-item hand-off list carries the sale table at index 5.
                m.paramList = new object[] { null, 1, 0, "CARD-7", 12, sale, true };
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    Assert.Equal(1, m.gvGrid.RowCount);
                    // The whole sale total becomes credit, and the warehouse is locked.
                    Assert.Equal(7500m, Calc(m, "CreditAmount").Value);
                    Assert.Equal("2659123", F<TextEdit>(m, "RegNoEdit").Text);
                    Assert.True(m.bteFromWH.Properties.ReadOnly);
                    F<MemoEdit>(m, "RemarkMemo").Text = "Зээлээр";
                    Click(m, "BtnSaveAndClose");
                }));
                Assert.Equal(DialogResult.OK, m.DialogResult);
                Assert.Equal(7500m, Convert.ToDecimal(Scalar("SELECT credit_amount FROM D01PosMoveHead WHERE full_id = @p0", int.Parse(m.full_id))));
                Assert.Equal(3m, Convert.ToDecimal(Scalar("SELECT SUM(quantity) FROM D02PosMoveLine WHERE full_id = @p0", int.Parse(m.full_id))));
            }
            // A list too short for the hand-off opens a plain new document.
            using (Manage m = Editor(""))
            {
                // Four items are too few for the hand-off, so the warehouse stays editable with
                // its default of 1.
                m.paramList = new object[] { null, 1, 0, "CARD-7" };
                Dialogs.Run(() => m.ShowDialog(), When(_ => m.DialogResult = DialogResult.Cancel));
                Assert.False(m.bteFromWH.Properties.ReadOnly);
                Assert.Equal(1, m.bteFromWH._choosed_id);
            }
        }

        [Fact]
        public void M3_WarehousePermissionsAndCardMachinesSetTheLayout()
        {
            using (Manage m = Editor(""))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    Assert.True(F<SimpleButton>(m, "BtnConfirm").Enabled);
                    // Warehouse 2 disables confirmation and makes the card amount read-only; going
                    // back to 1 undoes both.
                    m.bteFromWH._choosed_id = 2;
                    Assert.False(F<SimpleButton>(m, "BtnConfirm").Enabled);
                    Assert.True(Calc(m, "CardAmount").Properties.ReadOnly);
                    m.bteFromWH._choosed_id = 1;
                    Assert.True(F<SimpleButton>(m, "BtnConfirm").Enabled);
                    Assert.False(Calc(m, "CardAmount").Properties.ReadOnly);
                    m.DialogResult = DialogResult.Cancel;
                }));
            }
        }

        [Fact]
        public void M3_AContactTheStoreShowsIsSavedWithTheDocument()
        {
            string id = null;
            using (Manage m = Editor(""))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    m.bteFromWH._choosed_id = 2;
                    AddTempLine(m, 1, 1000);
                    F<LookUpEdit>(m, "ContactLookup").EditValue = 12;
                    Calc(m, "CashAmount").Value = 1000;
                    Click(m, "BtnSaveAndClose");
                    id = m.full_id;
                }));
            }
            // The contact chosen in ContactLookup is stored as the header's tat_emp_id.
            Assert.Equal(12, Scalar("SELECT tat_emp_id FROM D01PosMoveHead WHERE full_id = @p0", int.Parse(id)));
        }

        [Fact]
        public void M11_PaymentsAndTotalsStayInStepAndComeBackAfterSave()
        {
            string id = null;
            using (Manage m = Editor(""))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    // 4 × 2500 gives a total of 10000; a tax rate of 10% makes the tax 1000 and
                    // AmountDue 9000.
                    AddTempLine(m, 4, 2500);
                    Calc(m, "TaxRatePercent").Value = 10;
                    Assert.Equal(1000m, Calc(m, "TaxAmount").Value);
                    Assert.Equal(9000m, Calc(m, "AmountDue").Value);
                    // Setting the tax amount recomputes the rate: 500 / 10000 is 5%.
                    Calc(m, "TaxAmount").Value = 500;
                    Assert.Equal(5m, Calc(m, "TaxRatePercent").Value);
                    // AmountDue becomes 10000 − 500 − 300 = 9200.
                    Calc(m, "DeductionAmount").Value = 300;
                    Calc(m, "CardAmount").Value = 4000;
                    Calc(m, "BankAmount").Value = 1000;
                    Calc(m, "CashAmount").Value = 5000;
                    // Card 4000 + bank 1000 + cash 5000 is 10000, so the change is 10000 − 9200 =
                    // 800.
                    Assert.Equal(10000m, Calc(m, "PaymentTotal").Value);
                    Assert.Equal(800m, Calc(m, "ChangeAmount").Value);
                    Click(m, "BtnSaveAndClose");
                    id = m.full_id;
                }));
            }
            // the card amount is the store's one card machine's cost-centre line
            Assert.Equal(4000m, Convert.ToDecimal(Scalar("SELECT amount FROM D02PosMoveLine WHERE full_id = @p0 AND product_id IS NULL", int.Parse(id))));
            // Reopening the saved id shows every amount restored from storage.
            using (Manage m = Editor(id))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    Assert.Equal(10000m, Calc(m, "TotalAmount").Value);
                    Assert.Equal(500m, Calc(m, "TaxAmount").Value);
                    Assert.Equal(300m, Calc(m, "DeductionAmount").Value);
                    Assert.Equal(9200m, Calc(m, "AmountDue").Value);
                    Assert.Equal(5000m, Calc(m, "CashAmount").Value);
                    Assert.Equal(4000m, Calc(m, "CardAmount").Value);
                    Assert.Equal(1000m, Calc(m, "BankAmount").Value);
                    Assert.Equal(800m, Calc(m, "ChangeAmount").Value);
                    m.DialogResult = DialogResult.OK;
                }));
            }
        }

        /// <summary>Each rule's message; a failing save leaves no header behind and the document unsaved.</summary>
        [Fact]
        public void M15_SaveRulesStopTheSaveWithTheirMessage()
        {
            // The header count before the test lets the end check that refused saves wrote nothing
            // and the final save wrote exactly one header.
            long before = Convert.ToInt64(Scalar("SELECT COUNT(*) FROM D01PosMoveHead"));
            using (Manage m = Editor(""))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    AddTempLine(m, 1, 1000);
                    Action<string> fails = msg =>
                    {
                        // Clearing the message first makes sure the prefix assert sees this save's
                        // own message; an empty full_id shows nothing was saved.
                        FormPlugin.LastErrMsg = null;
                        Click(m, "BtnSaveAndClose");
                        Assert.StartsWith(msg, FormPlugin.LastErrMsg);
                        Assert.Equal("", m.full_id);
                    };
                    m.deDate.EditValue = null;
                    fails("\n Баримтын огноог сонгоно уу!");
                    // a date before the latest document's (today's)
                    m.deDate.EditValue = DateTime.Now.AddDays(-1);
                    Calc(m, "CashAmount").Value = 1000;
                    fails("Өмнөх өдрийн баримтаас эхний үлдэгдлийг эхлээд бүртгээд");
                    m.deDate.EditValue = DateTime.Now;
                    // Cash of 500 against a total of 1000 hits the next rule.
                    Calc(m, "CashAmount").Value = 500;
                    fails("\nТооллогын дүн бодит дүнгээс бага байна.");
                    // Cash 500 plus card 1500 comes to 2000, above the total, which hits a
                    // different rule.
                    Calc(m, "CardAmount").Value = 1500;
                    fails("\nЗөвхөн НӨАТ үлдэгдлээс  их хэмжээний шилжилт үүсгэхгүй.");
                    Calc(m, "CardAmount").Value = 0;
                    // Credit without a credit type is refused.
                    Calc(m, "CreditAmount").Value = 500;
                    fails("\nЗээлийн төрөл сонгоно уу!");
                    Calc(m, "CreditAmount").Value = 0;
                    Calc(m, "CashAmount").Value = 1000;
                    // This registration number with cash back at 1000 asks for a planned date.
                    F<TextEdit>(m, "RegNoEdit").Text = "1234567";
                    fails("\nТөлөвлөсөн огноо сонгоно уу!");
                    F<ComboBoxEdit>(m, "CompanyNameEdit").Text = "Өөрийн компани";
                    // With the company name set and another registration number, a different
                    // planning message appears.
                    F<TextEdit>(m, "RegNoEdit").Text = "5317878";
                    fails("Баримт дээр төлөвлөгөөгөөр төлөгдөх хугацаа шаардлагагүй байна.");
                    F<TextEdit>(m, "RegNoEdit").Text = "";
                    fails("\nТөлбөр төлөгдөхөөр төлөвлөсөн мөнгөн дүн ямар ч утгагүй байна.");
                    F<ComboBoxEdit>(m, "CompanyNameEdit").Text = "";
                    // the header is written, then storing the payments fails (change too large): all of it is undone
                    Calc(m, "CashAmount").Value = 100000000000000000m;
                    fails("\nАгуулах хоорондын шилжүүлэлтийн төлөв уусгэлт үүсгэх явцад алдаа гарлаа: ");
                    Assert.Equal(before, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM D01PosMoveHead")));
                    // With valid amounts the same editor saves and closes with OK.
                    Calc(m, "CashAmount").Value = 1000;
                    Click(m, "BtnSaveAndClose");
                }));
                Assert.Equal(DialogResult.OK, m.DialogResult);
                Assert.Equal(before + 1, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM D01PosMoveHead")));
            }
        }

        [Fact]
        public void M15_CreditBelowTheRepaidAmountIsRefused()
        {
            using (Manage m = Editor("709"))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    // The first session stores credit 2000 on document 709.
                    Calc(m, "CreditAmount").Value = 2000;
                    Calc(m, "CashAmount").Value = 3000;
                    F<MemoEdit>(m, "RemarkMemo").Text = "Зээл";
                    Click(m, "BtnSaveAndClose");
                    Assert.Equal(DialogResult.OK, m.DialogResult);
                }));
            }
            using (Manage m = Editor("709"))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    Assert.Equal(2000m, Calc(m, "CreditAmount").Value);
                    F<TextEdit>(m, "lookupNameEdit").Text = "promo";
                    Calc(m, "BankAmount").Value = 1000;
                    // Lowering the credit to 1000 on reopening is refused, and the save leaves the
                    // asserted message.
                    Calc(m, "CreditAmount").Value = 1000;
                    FormPlugin.LastErrMsg = null;
                    Click(m, "BtnSaveAndClose");
                    Assert.StartsWith("\n Бодит дүн нь цаг үйл явдлын агшинд өөр ажилчны үүсгэсэн зээлийн дүнгээс бага байна: ", FormPlugin.LastErrMsg);
                    // The editor is closed by hand, because the refused save kept it open.
                    m.DialogResult = DialogResult.OK;
                }));
            }
        }

        [Fact]
        public void M16_ConfirmAndCancelConfirmationKeepTheLines()
        {
            using (Manage m = Editor("710"))
            {
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    Assert.False(m.is_confirmed);
                    // Each Confirm click flips the flag, both in memory and in the stored header.
                    Click(m, "BtnConfirm");
                    Assert.True(m.is_confirmed);
                    Assert.Equal(true, Scalar("SELECT is_confirmed FROM D01PosMoveHead WHERE full_id = 710"));
                    Click(m, "BtnConfirm");
                    Assert.False(m.is_confirmed);
                    Assert.Equal(false, Scalar("SELECT is_confirmed FROM D01PosMoveHead WHERE full_id = 710"));
                    m.DialogResult = DialogResult.OK;
                }));
                // The confirm toggles count as database changes.
                Assert.True(m.IsDBChanged);
            }
            // Confirming and cancelling did not remove the document's two lines.
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM D02PosMoveLine WHERE full_id = 710")));
        }

        [Fact]
        public void M22_ClosingRemovesANewDocumentsLinesAndGuardsAnUnpaidOne()
        {
            using (Manage m = Editor(""))
            {
                DateTime start = DateTime.MinValue;
                Dialogs.Run(() => m.ShowDialog(), When(_ =>
                {
                    AddTempLine(m, 1, 500);
                    start = F<DateTime>(m, "StartTime");
                    // Closing a new document deletes its temporary lines, which are found by the
                    // start time captured just before.
                    m.Close();
                }));
                Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM D02PosMoveLine WHERE systemdate = @p0", start)));
            }
            using (Manage m = Editor("1"))
            {
                // The warning shows once as a message box, and the editor stays open until it is closed with OK.
                bool open = false;
                // Seen is cleared so that only this session's windows are counted.
                Dialogs.Seen.Clear();
                // Turning NoDialogs off makes the warning show as a real message box. Dialogs
                // records it in Seen and cancels it, because no answer is left in the queue. The
                // finally block turns NoDialogs back on.
                FormPlugin.NoDialogs = false;
                try { Dialogs.Run(() => m.ShowDialog(), When(_ => { m.Close(); open = m.Visible; m.DialogResult = DialogResult.OK; })); }
                finally { FormPlugin.NoDialogs = true; }
                // The closing warning was shown exactly once.
                Assert.Single(Dialogs.Seen, s => s.EndsWith("Борлуулалтын үнийн дүн, Өртгийн дүн хэт өндөр."));
                Assert.True(open);
            }
        }
    }
}
