/*
 * Tests that drive the plugin's forms the way a user would: they click named buttons, answer every
 * modal window through Dialogs.Run, and then check the grids, FormPlugin.LastErrMsg and rows read
 * back with Scalar. All tests share the one connection from Host.Conn, so rows written by one step
 * can be seen by the queries that follow it. FormPlugin.LastErrMsg is static, so tests clear it
 * before any step whose message they check. The click that opens a modal window must run inside
 * Dialogs.Run, because only windows that open while its action runs are answered.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;
using Xunit;
using static Pos_Move.Tests.Shared;

namespace Pos_Move.Tests
{
    public class LineTests
    {
        /// <summary>A minimal .xlsx with one sheet of inline-string and number cells (the first row is the header).</summary>
        static string Workbook(string sheet, params object[][] rows)
        {
            // A random name in the temp folder keeps repeated runs apart; the test deletes the
            // file once the form that read it is disposed.
            string path = Path.Combine(Path.GetTempPath(), "lines-" + Guid.NewGuid().ToString("N") + ".xlsx");
            var data = new StringBuilder();
            for (int r = 0; r < rows.Length; r++)
            {
                // Sheet rows are numbered from 1, so the header (r = 0) becomes row 1.
                data.Append("<row r=\"" + (r + 1) + "\">");
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // The column letter is 'A' plus the column index, so c = 2 and r = 3 give
                    // "C4"; this arithmetic covers columns A to Z only.
                    string cell = (char)('A' + c) + (r + 1).ToString();
                    object v = rows[r][c];
                    // Strings are written as inline strings, so no shared-strings part is needed.
                    // Numbers use the invariant culture, so 2.5 keeps its dot. A null writes no
                    // cell at all, which leaves a gap in that row.
                    if (v is string) data.Append("<c r=\"" + cell + "\" t=\"inlineStr\"><is><t>" + v + "</t></is></c>");
                    else if (v != null) data.Append("<c r=\"" + cell + "\"><v>" + Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) + "</v></c>");
                }
                data.Append("</row>");
            }
            // This is the prefix shared by the package and spreadsheet namespaces used below.
            const string ns = "http://schemas.openxmlformats.org/";
            // The archive must be disposed before the path is returned; only then is the zip fully
            // written and readable.
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Each entry's writer is disposed right away, which flushes its text into the
                // archive before the next entry is created.
                Action<string, string> add = (name, text) => { using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(text); };
                // The content types declare the workbook and sheet parts; a reader uses them to
                // recognise the package.
                add("[Content_Types].xml", "<Types xmlns=\"" + ns + "package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                // Relationships chain the package to the workbook and the workbook to sheet1. The
                // sheet name given here is the one the form must be told through tbSheetName.
                add("_rels/.rels", "<Relationships xmlns=\"" + ns + "package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + ns + "officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                add("xl/workbook.xml", "<workbook xmlns=\"" + ns + "spreadsheetml/2006/main\" xmlns:r=\"" + ns + "officeDocument/2006/relationships\"><sheets><sheet name=\"" + sheet + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                add("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + ns + "package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + ns + "officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                add("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + ns + "spreadsheetml/2006/main\"><sheetData>" + data + "</sheetData></worksheet>");
            }
            return path;
        }

        /// <summary>Picks a file in the open-file dialog as a user types its path and presses Open.</summary>
        static Action<Form> PickFile(string path)
        {
            return f =>
            {
                // Only editable drop-down combos take the typed path; combos whose style accepts
                // no free text are left alone.
                foreach (ComboBox box in All(f).OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown)) box.Text = path;
                // The ampersand is removed so that a mnemonic caption such as "&Open" still
                // matches; First throws if no such button exists, which fails the test.
                All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
        }

        static void Until(Func<bool> done)
        {
            // This pumps messages for at most 400 × 25 ms, about ten seconds, so the worker's
            // UI-thread calls and its completion can run on this thread. After that it returns
            // whether done holds or not, and the following asserts decide the outcome.
            for (int i = 0; i < 400 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(25); }
        }

        [Fact]
        public void ExcelImportPreviewsTheSheetSavesGoodRowsAndMarksBadOnes()
        {
            // After the header there are ten data rows. The first three are valid. Then come: no
            // id or barcode; unknown id 999; quantity "x"; price "abc"; an expiry that is no date;
            // a second serial for 104; and price "1e3". The error column asserted below follows
            // this order.
            string file = Workbook("Sheet1",
                new object[] { "id", "barcode", "qty", "price", "serial", "expiry" },
                new object[] { 101, null, 2, 3000 },
                new object[] { null, "8650001020", 1 },
                new object[] { 104, "8650001040", 3, null, "S-1", "2027-05-01" },
                new object[] { null, null, 1 },
                new object[] { 999, null, 1 },
                new object[] { 102, null, "x" },
                new object[] { 103, null, 1, "abc" },
                new object[] { 103, null, 1, null, null, "not a date" },
                new object[] { 104, null, 1, null, "S-2" },
                new object[] { 103, null, 1, "1e3" });
            // This file has the workbook's name but a .xls extension and holds plain text, to test
            // how the form handles a file that is no workbook.
            string text = Path.ChangeExtension(file, ".xls");
            File.WriteAllText(text, "not a workbook");
            using (FReadExcel form = new FReadExcel { Conn = Host.Conn, full_id = "1", systemdate = DateTime.Today.AddHours(9), warehouse_id = 1, isEditable = true })
            {
                form.Show();
                // Saving before anything else is set is refused, and the form leaves the asserted
                // message in LastErrMsg.
                F<SimpleButton>(form, "btnSave").PerformClick();
                Assert.Equal("Хөрвүүлэх төрөл сонгоогүй байна !", FormPlugin.LastErrMsg);
                // A file that is no workbook is refused and let go.
                Dialogs.Run(() => F<SimpleButton>(form, "btnChoseFile").PerformClick(), PickFile(text));
                // This is cleared so the next assert sees only a message raised by this View.
                FormPlugin.LastErrMsg = null;
                F<SimpleButton>(form, "btnView").PerformClick();
                Assert.NotNull(FormPlugin.LastErrMsg);
                // Opening with FileShare.None throws if the form still holds the file, so this
                // line proves the refused file was let go.
                File.Open(text, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
                Dialogs.Run(() => F<SimpleButton>(form, "btnChoseFile").PerformClick(), PickFile(file));
                form.tbSheetName.Text = "Sheet1";
                F<SimpleButton>(form, "btnView").PerformClick();
                // The second View must replace the table, not append to it, since ten rows are
                // asserted afterwards.
                F<SimpleButton>(form, "btnView").PerformClick();
                // This again proves the workbook's handle was released after reading.
                File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
                DataTable t = F<DataSet>(form, "ds").Tables["Table1"];
                // The sheet's header columns come through unchanged, followed by the appended
                // error column.
                Assert.Equal(new[] { "id", "barcode", "qty", "price", "serial", "expiry", "Алдаа" }, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(10, t.Rows.Count);
                Assert.Same(t, F<GridControl>(form, "gridControl1").DataSource);

                // The save steps its progress bar from the worker through the UI thread.
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    F<SimpleButton>(form, "btnSave").PerformClick();
                    // btnSave becomes enabled again when the worker has finished.
                    Until(() => F<SimpleButton>(form, "btnSave").Enabled);
                }
                finally { Control.CheckForIllegalCrossThreadCalls = false; }
                // The price 1e3 is no decimal: the run stops at that row, which shows why, and rolls it back.
                Assert.Equal(new[] { "", "", "", "Бараа сонгоогүй байна!", "Тухайн ID-тай бараа байхгүй байна!", "Тоо ширхэг хоосон байна!",
                    "Зарах үнэ буруу байна!", "Дууссан огноо буруу байна!", "Цуваа № буруу байна!", "Input string was not in a correct format." }, t.Rows.Cast<DataRow>().Select(r => r["Алдаа"].ToString()));
                // Before the failing last row, the three good rows were committed, so IsDBChanged
                // is true. The result is not OK, so the form stays open and shows its errors.
                Assert.True(form.IsDBChanged);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                // The grid is filtered so that only rows with a non-empty error remain visible.
                Assert.Equal("[Алдаа] <> ''", F<GridView>(form, "gridView1").ActiveFilterString);
                // Only the first three rows are stored, in id order. Product 101 keeps its sheet
                // price 3000 and quantity 2. Product 102, found by its barcode, gets 2500 with no
                // price in the sheet. Product 104 gets 1500 with quantity 3.
                Assert.Equal("101:3000.00:3000.00:2.000|102:2500.00:2500.00:1.000|104:1500.00:1500.00:3.000", Scalar("SELECT string_agg(product_id || ':' || cost_price || ':' || unit_price || ':' || quantity, '|' ORDER BY id) FROM POS_STD_HEADER WHERE posID = '1'"));
                // The barcode from the third sheet row now resolves to product 104.
                Assert.Equal(104, Scalar("SELECT product_id FROM T_PRODUCT_BARCODES WHERE barcode = '8650001040'"));

                // A second save finds the day's report: answering No leaves it as it is.
                Dialogs.Run(() => F<SimpleButton>(form, "btnSave").PerformClick(), Dialogs.Answer(DialogResult.No));
                Assert.Equal(3L, Scalar("SELECT count(*) FROM POS_STD_HEADER WHERE posID = '1'"));

                // Closing while a save runs keeps the form open until the run has stopped.
                Dialogs.Run(() => F<SimpleButton>(form, "btnSave").PerformClick(), Dialogs.Answer(DialogResult.Yes));
                form.Close();
                Assert.True(form.Visible);
                Until(() => F<SimpleButton>(form, "btnSave").Enabled);
            }
            File.Delete(file);
            File.Delete(text);
        }

        [Fact]
        public void ExcelTemplateOpensAndThePrintShowsTheGrid()
        {
            using (FReadExcel form = new FReadExcel { Conn = Host.Conn, isEditable = false })
            {
                form.Show();
                // isEditable = false leaves the form read-only, with saving disabled.
                Assert.False(F<SimpleButton>(form, "btnSave").Enabled);
                F<SimpleButton>(form, "btnView").PerformClick();
                Assert.Equal("Хөрвүүлэх төрөл сонгоогүй байна !", FormPlugin.LastErrMsg);
                // The shipped template is found and handed to the desktop (with no program for .xls, as here, the desktop refuses it).
                FormPlugin.LastErrMsg = null;
                // A Win32Exception from the desktop's file open is expected where no program
                // handles .xls, so it is swallowed.
                try { F<SimpleButton>(form, "btnTemplate").PerformClick(); } catch (System.ComponentModel.Win32Exception) { }
                // No error message means the template file was found before it was handed on.
                Assert.Null(FormPlugin.LastErrMsg);
                F<SimpleButton>(form, "btnPrint").PerformClick();
                // The print preview opens as an ordinary window, found by its title; Single fails
                // if none or several are open.
                Form print = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Формат Excel");
                // This window is outside the using block, so the test must close and dispose it
                // itself.
                print.Close();
                print.Dispose();
            }
        }

        [Fact]
        public void JournalChooserReturnsTheFocusedItemAndWarnsOnAnEmptyReport()
        {
            using (FEJorChooseLine form = new FEJorChooseLine { Conn = Host.Conn, full_id = "100" })
            {
                DialogResult result = DialogResult.None;
                // The answer focuses row handle 1 and clicks Proceed, and the dialog closes with
                // OK.
                Dialogs.Run(() => result = form.ShowDialog(), f => { form.lineView.FocusedRowHandle = 1; F<SimpleButton>(form, "btnProceed").PerformClick(); });
                Assert.Equal(DialogResult.OK, result);
                // joritem_id holds the id of the focused row.
                Assert.Equal("2", form.joritem_id);
            }
            using (FEJorChooseLine form = new FEJorChooseLine { Conn = Host.Conn, full_id = "99" })
            {
                DialogResult result = DialogResult.None;
                // Document 99 has no lines, so Proceed only sets the warning and keeps the dialog
                // open; the answer must cancel the dialog itself.
                Dialogs.Run(() => result = form.ShowDialog(), f => { F<SimpleButton>(form, "btnProceed").PerformClick(); f.DialogResult = DialogResult.Cancel; });
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal("Тухайн Z тайланд мэдээлэл байхгүй байна.", FormPlugin.LastErrMsg);
                // With nothing chosen, joritem_id stays the empty string.
                Assert.Equal("", form.joritem_id);
            }
        }

        /// <summary>Opens Manage (a new document, or full_id) as PMain does and runs act on it.</summary>
        static void WithManage(string fullId, Action<Manage> act)
        {
            using (Manage m = OpenManage(fullId))
            {
                act(m);
                // The change flag and result are cleared before disposal, so every test leaves the
                // editor unchanged and cancelled, whatever act did.
                m.IsDBChanged = false;
                m.DialogResult = DialogResult.Cancel;
            }
        }

        [Fact]
        public void AddLineOpensTheLineEditorWithTheWarehouseProductsAndTheQuantityCalculator()
        {
            WithManage("", m =>
            {
                // Setting the source warehouse first decides which products the line editor lists.
                m.bteFromWH._choosed_id = 1;
                ManageLine line = null;
                Dialogs.Run(() => F<BarItem>(m, "BarItemAddLine").PerformClick(), f =>
                {
                    line = (ManageLine)f;
                    // For warehouse 1 the line editor's table bz69682315 holds five rows.
                    Assert.Equal(5, F<DataSet>(line, "dataSet").Tables["bz69682315"].Rows.Count);
                    // The quantity calculator opens modally from inside this answer, so a nested
                    // Dialogs.Run with its own timer answers it.
                    Dialogs.Run(() => F<SimpleButton>(line, "btQtyCalc").PerformClick(),
                        q => { ((PluginForms.FQtyCalc)q).tbWeightPure.Value = 2.5m; q.DialogResult = DialogResult.OK; });
                    Assert.Equal(2.5m, F<CalcEdit>(line, "calcQty").Value);
                    f.DialogResult = DialogResult.Cancel;
                });
                Assert.NotNull(line);
                // The line editor was cancelled, so it reports no database change.
                Assert.False(line.IsDBChanged);
            });
        }

        [Fact]
        public void LineArithmeticAndSaveRulesRefuseStockShortageAndNegativeNetPrice()
        {
            WithManage("", m =>
            {
                m.bteFromWH._choosed_id = 2;
                Dialogs.Run(() => F<BarItem>(m, "BarItemAddLine").PerformClick(), f =>
                {
                    CalcEdit qty = F<CalcEdit>(f, "calcQty"), price = F<CalcEdit>(f, "calcPrice"), discount = F<CalcEdit>(f, "calcDiscount"),
                        percent = F<CalcEdit>(f, "calcDiscountPercent");
                    price.Value = 200;
                    // 15% of a price of 200 gives a discount of 30, so the net price is 170.
                    percent.Value = 15;
                    Assert.Equal(30m, discount.Value);
                    Assert.Equal(170m, F<CalcEdit>(f, "calcNetPrice").Value);
                    // Quantity 3 gives an amount of 600, a total discount of 30 × 3 = 90, and a
                    // net amount of 510.
                    qty.Value = 3;
                    Assert.Equal(600m, F<CalcEdit>(f, "calcAmount").Value);
                    Assert.Equal(90m, F<CalcEdit>(f, "calcDiscountAmount").Value);
                    Assert.Equal(510m, F<CalcEdit>(f, "calcNetAmount").Value);
                    // A discount of 50 on a price of 200 sets the percent back to 25.
                    discount.Value = 50;
                    Assert.Equal(25m, percent.Value);

                    // With warehouse 2 the save is refused, and the message holds bz69644585 but
                    // not bz69645945.
                    F<SimpleButton>(f, "btSave").PerformClick();
                    Assert.Contains("bz69644585", FormPlugin.LastErrMsg);
                    Assert.DoesNotContain("bz69645945", FormPlugin.LastErrMsg);
                    // A discount of 250 on a price of 200 gives a net price of −50, and the
                    // message then contains bz69645945 and bz69644380.
                    discount.Value = 250;
                    F<SimpleButton>(f, "btSave").PerformClick();
                    Assert.Contains("bz69645945", FormPlugin.LastErrMsg);
                    Assert.Contains("bz69644380", FormPlugin.LastErrMsg);
                    f.DialogResult = DialogResult.Cancel;
                });
                // Neither the refused saves nor the cancel left an unowned product line behind.
                Assert.Equal(0L, Scalar("SELECT count(*) FROM d02posmoveline WHERE full_id IS NULL AND product_id IS NOT NULL"));
            });
        }

        [Fact]
        public void DeleteLineRemovesTheFocusedLineOfTheDocument()
        {
            WithManage("100", m =>
            {
                // The ID is read before deleting, so the row can be looked up in the database
                // afterwards.
                int id = Convert.ToInt32(m.gvGrid.GetRowCellValue(1, "ID"));
                m.gvGrid.FocusedRowHandle = 1;
                Dialogs.Run(() => F<BarItem>(m, "BarItemDeleteLine").PerformClick(), Dialogs.Answer(DialogResult.Yes));
                Assert.Equal(0L, Scalar("SELECT count(*) FROM d02posmoveline WHERE id = @p0", id));
                // Document 100 had two lines, and the grid is reloaded after the delete.
                Assert.Equal(1, m.gvGrid.RowCount);
            });
            // a line of a new document, which has no document id yet
            WithManage("", m =>
            {
                // The line has no document and is stamped with the editor's start time; LoadTable
                // then shows it in this new document.
                Scalar("INSERT INTO D02PosMoveLine (full_id, systemdate, user_id, product_id, quantity, price) VALUES (NULL, @p0, 1, 101, 1, 3500)", F<DateTime>(m, "StartTime"));
                m.LoadTable();
                m.gvGrid.FocusedRowHandle = 0;
                Dialogs.Run(() => F<BarItem>(m, "BarItemDeleteLine").PerformClick(), Dialogs.Answer(DialogResult.Yes));
                Assert.Equal(0, m.gvGrid.RowCount);
            });
        }

        [Fact]
        public void FillFromReceiptLineTakesTheChosenReceiptLine()
        {
            WithManage("100", m =>
            {
                m.tbNdReceiptNumber.Text = "ND-1";
                GridView receipt = F<GridView>(m, "ReceiptBandedView");
                receipt.FocusedRowHandle = 0;
                int target = Convert.ToInt32(receipt.GetFocusedDataRow()["id"]);
                // The answers are used in order: the first window is a confirmation answered Yes,
                // and the second is the chooser, where row 1 is taken.
                Dialogs.Run(() => F<BarItem>(m, "BarItemFillFromReceipt").PerformClick(), Dialogs.Answer(DialogResult.Yes),
                    f => { F<GridView>(f, "lineView").FocusedRowHandle = 1; F<SimpleButton>(f, "btnProceed").PerformClick(); });
                // The line focused in the receipt view takes the chosen line's quantity and price.
                Assert.Equal("2.000:2400.00", Scalar("SELECT quantity || ':' || price FROM d02posmoveline WHERE id = @p0", target));
                // fnd_line row 2, the chosen line, now points back to the target line.
                Assert.Equal(target.ToString(), Scalar("SELECT o_dtl_id FROM fnd_line WHERE id = 2"));
                // the unpaid document's payments stay as they were: no cash, no change
                Assert.Equal("0.00:0.00", Scalar("SELECT cash_paid || ':' || change_amount FROM d01posmovehead WHERE full_id = 100"));
            });
        }

        [Fact]
        public void ImportBundleInsertsItsNonZeroItems()
        {
            WithManage("100", m =>
            {
                Dialogs.Run(() => F<BarItem>(m, "BarItemImportBag").PerformClick(), f => F<SimpleButton>(f, "btnProceed").PerformClick());
                // Only rows with a client_desc are compared; two lines, for 101 and 105, were
                // inserted from the bundle.
                Assert.Equal("101:2.000:1.00|105:12.000:12.00", Scalar("SELECT string_agg(nomlolt_id || ':' || quantity || ':' || price, '|' ORDER BY id) FROM fnd_line WHERE client_desc IS NOT NULL"));
                Assert.Equal(318.18m, Scalar("SELECT vat_amount FROM fnd_line WHERE nomlolt_id = '105'"));
            });
        }

        [Fact]
        public void ImportEmdReceiptAddsTheMatchedDetailsOnce()
        {
            WithManage("100", m =>
            {
                m.tbNdReceiptNumber.Text = "ND-1";
                F<SimpleButton>(m, "BtnReceiptDetails").PerformClick();
                // The first click links one matched detail to document 100.
                Assert.Equal("1:2.000:1000.00", Scalar("SELECT string_agg(n.pos_order_id || ':' || n.quantity || ':' || d.amount, '|') FROM emd_receipt_detail e JOIN pos_move_nd n ON n.id = e.nd_id JOIN pos_move_detail d ON d.npmd_id = n.id WHERE e.full_id = 100"));
                F<SimpleButton>(m, "BtnReceiptDetails").PerformClick();
                // The second click finds nothing new, so the form reports the asserted message and
                // adds no second link.
                Assert.Equal("Сонгогдсон баримт олдсонгүй бэ", FormPlugin.LastErrMsg);
                Assert.Equal(1L, Scalar("SELECT count(*) FROM emd_receipt_detail WHERE full_id = 100"));
            });
        }
    }
}
