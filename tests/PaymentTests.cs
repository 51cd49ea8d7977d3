/*
 * Drives the document editor through its payment tabs and toolbar items as a user would, opening
 * documents by full_id through OpenManage. Results are read back from editor fields, grids,
 * recorded dialogs and the database. xUnit builds a new instance for each test, so the constructor
 * runs before every test: it installs a previewer hook that records each report instead of showing
 * it, and it sets the shared plugin settings. Dispose removes the hook and clears the terminal
 * flag afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTab;
using PluginInterface;
using Xunit;
using static Pos_Move.Tests.Shared;

namespace Pos_Move.Tests
{
    /// <summary>The editor's payments, prints, card-terminal and payment-service tabs, receipt rows, and the queued payment.</summary>
    public class PaymentTests : IDisposable
    {
        /// <summary>
        /// Each entry joins the report class name, its paper width and the report text with
        /// newlines, so index 0 of a split is the name, index 1 the width and index 2 the text's
        /// first line.
        /// </summary>
        readonly List<string> printed = new List<string>();

        public PaymentTests()
        {
            // Because of the cast, a previewed report that is not a PluginForms.HostReport makes
            // the hook throw.
            XtraReport.Previewer = (r, text) => printed.Add(r.GetType().Name + "\n" + ((PluginForms.HostReport)r).PaperWidth + "\n" + text);
            FormPlugin.LastErrMsg = null;
            FormPlugin.DefaultSettings.PrinterPaperWidth = 76;
            FormPlugin.DefaultSettings.IsEPosConnected = true;
        }

        /// <summary>
        /// Both are statics, so resetting them keeps this class's hook and terminal flag out of
        /// other test classes.
        /// </summary>
        public void Dispose() { XtraReport.Previewer = null; FormPlugin.DefaultSettings.IsEPosConnected = false; }

        /// <summary>Shows the tab page and clicks its button, as a user does.</summary>
        static void Click(Manage m, string page, string button)
        {
            F<XtraTabControl>(m, "mainTabControl").SelectedTabPage = F<XtraTabPage>(m, page);
            // Processing pending messages lets the tab switch finish before the button is clicked.
            Application.DoEvents();
            F<SimpleButton>(m, button).PerformClick();
        }

        static void Focus(GridView v, string column, object value)
        {
            // Values are compared as strings, so the int 9001 matches a row whose id holds 9001 as
            // any numeric type or as text; the first match is focused.
            for (int i = 0; i < v.RowCount; i++)
                if (Convert.ToString(v.GetRowCellValue(i, column)) == Convert.ToString(value)) { v.FocusedRowHandle = i; return; }
            throw new InvalidOperationException("no row " + column + "=" + value);
        }

        [Fact]
        public void PayInfoShowsTheDocumentsQueuedPayment()
        {
            using (Manage m = OpenManage("2"))
            {
                List<string> texts = null;
                Dialogs.Run(() => Click(m, "pagePayments", "buttonPayInfo"), f =>
                {
                    // Collecting every editor's value as a string lets the asserts find each
                    // expected value without depending on which editor holds it.
                    texts = All(f).OfType<BaseEdit>().Select(e => Convert.ToString(e.EditValue)).ToList();
                    f.Close();
                });
                Assert.Contains("Болд", texts);
                Assert.Contains("Номин ХХК", texts);
                Assert.Contains("5001234567", texts);
                Assert.Contains("30000.00", texts);
            }
        }

        [Fact]
        public void PartnerAndContactPickersShowTheirMessageWhenTheModuleGivesNothing()
        {
            using (Manage m = OpenManage("2"))
            {
                foreach (string name in new[] { "PartnerLookup", "ContactLookup" })
                {
                    // Cleared on each pass so the second picker cannot pass on the message the
                    // first one left.
                    FormPlugin.LastErrMsg = null;
                    LookUpEdit edit = F<LookUpEdit>(m, name);
                    edit.PerformButtonClick(edit.Properties.Buttons.Cast<EditorButton>().First(b => b.Kind == ButtonPredefines.Close));
                    Assert.Equal("Сонгосон утга байхгүй байна.", FormPlugin.LastErrMsg);
                }
            }
        }

        [Fact]
        public void TypedRegNoFillsCompanyNameAndTinFromTheTaxOfficeDialog()
        {
            using (Manage m = OpenManage("2"))
            {
                TextEdit regNo = F<TextEdit>(m, "RegNoEdit");
                // Typing the register number opens the dialog, whose first text box must show the
                // input upper-cased, so "ab12345" becomes "AB12345"; boxes are indexed in the
                // depth-first order All yields.
                Dialogs.Run(() => regNo.Text = "ab12345", f =>
                {
                    List<TextBox> boxes = All(f).OfType<TextBox>().ToList();
                    Assert.Equal("AB12345", boxes[0].Text);
                    boxes[1].Text = "Шинэ Од ХХК";
                    boxes[2].Text = "TIN-77";
                    f.AcceptButton.PerformClick();
                });
                Assert.Equal("Шинэ Од ХХК", F<ComboBoxEdit>(m, "CompanyNameEdit").Text);
                Assert.Equal("TIN-77", Convert.ToString(F<TextEdit>(m, "MerchantTinEdit").EditValue));
            }
        }

        [Fact]
        public void CardAmountSplitOverTheStoresMachinesLocksTheCardField()
        {
            using (Manage m = OpenManage("5"))
            {
                F<XtraTabControl>(m, "mainTabControl").SelectedTabPage = F<XtraTabPage>(m, "pagePayments");
                Assert.True(F<SimpleButton>(m, "btnSplitPayment").Visible);
                Assert.True(F<CalcEdit>(m, "CardAmount").Properties.ReadOnly);
                // Both shares are formatted with n0 under the current culture, so under en-US 4000
                // reads "4,000".
                Assert.Equal(string.Format("Салбар касс А={0:n0}, Салбар касс Б={1:n0}", 4000, 3000), F<LabelControl>(m, "labelShareSummary").Text);
            }
        }

        [Fact]
        public void PrintsReceiptPaperSizeCopyAndInvoices()
        {
            using (Manage m = OpenManage("2"))
            {
                F<BarItem>(m, "BarItemBarimt").PerformClick();
                Dialogs.Run(() => F<BarItem>(m, "BarItemPaperSize").PerformClick(), f =>
                {
                    All(f).OfType<RadioButton>().Single(r => r.Text == "Энгийн").Checked = true;
                    // The test expects index 2 of this combo box to print with paper width 5, as
                    // printed[1] checks.
                    All(f).OfType<ComboBox>().Single().SelectedIndex = 2;
                    f.AcceptButton.PerformClick();
                });
                F<BarItem>(m, "BarItemInvoiceA5").PerformClick();
                F<BarItem>(m, "BarItemInvoiceSmall").PerformClick();
                Dialogs.Run(() => F<SimpleButton>(m, "BtnPrintBill").PerformClick(), Dialogs.Answer(DialogResult.Yes));
                // The order is fixed: the e-receipt, the paper-size dialog's copy, the two
                // invoices, then the print button's copy after its prompt is answered Yes.
                Assert.Equal(new[] { "DocReport", "DocReport", "repNehemjlehA5", "repNehemjlehSmall", "DocReport" }, printed.Select(p => p.Split('\n')[0]));
                Assert.All(printed, p => Assert.Contains("Баталгаажсан", p));
                Assert.StartsWith("DocReport\n76\n", printed[0]);
                Assert.StartsWith("DocReport\n5\n", printed[1]);
                // The dialog's plain choice and the print button both print the plain copy, not BarItemBarimt's e-receipt.
                Func<int, string> title = i => printed[i].Split('\n')[2];
                Assert.NotEqual(title(0), title(1));
                Assert.Equal(title(1), title(4));
                Assert.Contains("Нэхэмжлэх", printed[2]);
            }
        }

        [Fact]
        public void AnUnsavedDocumentIsNotPrinted()
        {
            using (Manage m = OpenManage(""))
            {
                // An empty full_id gives an unsaved document, so each of the four items must set
                // the same LastErrMsg, cleared beforehand so every click is checked on its own,
                // and none may reach the previewer.
                foreach (string item in new[] { "BarItemBarimt", "BarItemPaperSize", "BarItemInvoiceA5", "BarItemInvoiceSmall" })
                {
                    FormPlugin.LastErrMsg = null;
                    F<BarItem>(m, item).PerformClick();
                    Assert.Equal("bz69696179", FormPlugin.LastErrMsg);
                }
                Assert.Empty(printed);
            }
        }

        [Fact]
        public void CardTerminalTabListsVoidsAndPrintsSlips()
        {
            using (Manage m = OpenManage("2"))
            {
                GridView v = F<GridView>(m, "LinesGridView");
                // Document 2 lists two terminal rows, and 9001 is focused so the slip and the void
                // act on it.
                Assert.Equal(2, v.RowCount);
                Focus(v, "id", 9001);
                F<BarItem>(m, "BarItemPrintSlip").PerformClick();
                Assert.Contains("T-201", printed.Single());
                // Clearing Seen limits the confirmation check to dialogs raised by the void.
                Dialogs.Seen.Clear();
                Dialogs.Run(() => F<BarItem>(m, "BarItemVoidReceipt").PerformClick(), Dialogs.Answer(DialogResult.Yes));
                Assert.Contains(Dialogs.Seen, s => s.EndsWith("Сонгосон гүйлгээг И-Баримт системээс цуцлах уу?"));
                // Scalar reads the stored flag straight from the table, not the grid's copy.
                Assert.Equal(false, Scalar("SELECT is_void FROM m_move_pump_epos WHERE epos_id = 9001"));
            }
        }

        [Fact]
        public void AVoidedRequestIsRefused()
        {
            // Both editors stay open at once, so one test covers the terminal tab of document 2
            // and the payment-service tab of document 5 on the rows expected to be refused.
            using (Manage m = OpenManage("2"))
            using (Manage d = OpenManage("5"))
            {
                Focus(F<GridView>(m, "LinesGridView"), "id", 9002);
                Focus(F<GridView>(d, "DigipayGridView"), "bill_type", "S_CASH_V");
                Dialogs.Seen.Clear();
                FormPlugin.LastErrMsg = null;
                Dialogs.Run(() => F<BarItem>(m, "BarItemVoidReceipt").PerformClick(), Dialogs.Answer(DialogResult.OK));
                Dialogs.Run(() => Click(d, "pageDigipay", "BtnVoidDigipay"), Dialogs.Answer(DialogResult.OK));
                // Two matching dialogs are expected, one per tab, while LastErrMsg stays null, so
                // the refusal is shown only as a dialog.
                Assert.Equal(2, Dialogs.Seen.Count(s => s.Contains("Цуцлагдсан баримт байна!")));
                Assert.Null(FormPlugin.LastErrMsg);
            }
        }

        [Fact]
        public void PaymentServiceTabListsVoidsAndPrintsSlips()
        {
            using (Manage m = OpenManage("5"))
            {
                GridView v = F<GridView>(m, "DigipayGridView");
                // Document 5 lists two payment-service requests, and DG-1 is the one printed and
                // voided.
                Assert.Equal(2, v.RowCount);
                Focus(v, "ObjectId", "DG-1");
                Click(m, "pageDigipay", "BtnPrintDigipay");
                // Single also requires that exactly one report was previewed.
                Assert.StartsWith("repBankTalon75DigiPay", printed.Single());
                Assert.Contains("DG-1", printed.Single());
                Dialogs.Seen.Clear();
                Dialogs.Run(() => Click(m, "pageDigipay", "BtnVoidDigipay"), Dialogs.Answer(DialogResult.Yes));
                Assert.Contains(Dialogs.Seen, s => s.EndsWith("Сонгосон гүйлгээг И-Баримт системээс цуцлах уу?"));
                Assert.Equal(false, Scalar("SELECT is_void FROM dgpy_request_v WHERE objectid = 'DG-1'"));
            }
        }

        [Fact]
        public void ChoosingAnotherOrderRepricesTheReceiptRowAndStoresIt()
        {
            using (Manage m = OpenManage("1"))
            {
                GridView v = F<GridView>(m, "GridReceiptRows");
                Focus(v, "id", 1);
                // Moving receipt row 1 to order 2 must reprice the grid to 3600 and a discount of
                // 900, while the stored row reads order, amount and amount_main as
                // "2:1200.00:900.00".
                v.SetRowCellValue(v.FocusedRowHandle, "pos_order_id", 2);
                Assert.Equal(3600m, Convert.ToDecimal(v.GetRowCellValue(v.FocusedRowHandle, "bz69702675")));
                Assert.Equal(900m, Convert.ToDecimal(v.GetRowCellValue(v.FocusedRowHandle, "discount_amount")));
                Assert.Equal("2:1200.00:900.00", Scalar("SELECT pos_order_id || ':' || amount || ':' || amount_main FROM pos_move_detail WHERE npmd_id = 1"));
                Assert.True(m.IsDBChanged);
            }
            // A fresh editor on the same document must load order 2 and 3600 again, so the change
            // is proven stored and not only held in the first grid.
            using (Manage m = OpenManage("1"))
            {
                GridView v = F<GridView>(m, "GridReceiptRows");
                Focus(v, "id", 1);
                Assert.Equal(2, Convert.ToInt32(v.GetRowCellValue(v.FocusedRowHandle, "pos_order_id")));
                Assert.Equal(3600m, Convert.ToDecimal(v.GetRowCellValue(v.FocusedRowHandle, "bz69702675")));
            }
        }
    }
}
