/*
 * Checks PMain's list behaviour on seeded documents 1..6 plus 708: filters typed through the
 * toolbar editors and applied by refresh, the lines grid following the focused document, loading a
 * warehouse without a device row, status cell painting, picker mode through paramList and
 * ShowDialog, and copying cells with Ctrl+C. Each test opens its own form, with OpenMain or new
 * PMain, and disposes it through using. Row values are read from the GridView, while painting and
 * copying go through the DataGridView hosted inside the GridControl, whose columns carry their
 * GridColumn in Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using static Pos_Move.Tests.Shared;

namespace Pos_Move.Tests
{
    /// <summary>PMain's list jobs on the seed: P1 load/filter with the lines grid, P6 picker mode, P19 copy cells.</summary>
    public class PMainListTests
    {
        // Sets a toolbar editor as the user does: through the editor shown on the bar.
        static void Enter(BarEditItem item, object value)
        {
            ((BaseEdit)item.Views.OfType<ToolStripControlHost>().Single().Control).EditValue = value;
        }

        /// <summary>
        /// Single throws unless the grid hosts exactly one DataGridView.
        /// </summary>
        static DataGridView Dgv(GridControl grid) { return grid.Controls.OfType<DataGridView>().Single(); }

        /// <summary>
        /// Values come back in the view's display order, as strings.
        /// </summary>
        static List<string> Column(GridView view, string field)
        {
            return Enumerable.Range(0, view.RowCount).Select(i => Convert.ToString(view.GetRowCellValue(i, field))).ToList();
        }

        // The seed's documents in the list (other test classes add documents of their own today).
        static List<string> Seed(GridView view)
        {
            // int.Parse throws on a non-numeric id; the filter keeps display order and drops 708
            // and any document above 6.
            return Column(view, "full_id").Where(id => int.Parse(id) <= 6).ToList();
        }

        [Fact]
        public void DatesWarehouseAndClosedFilterTheListAndLinesFollowFocus()
        {
            // A storekeeper on a warehouse gets the type filter, set to stock counts.
            using (PMain form = OpenMain("storekeeper"))
            {
                GridView list = F<GridView>(form, "mainView");
                GridView lines = F<GridView>(form, "bandedGridView1");
                BarItem refresh = F<BarItem>(form, "refreshButton");
                // Load: today, the active warehouse 1, closed ones left out.
                Assert.Equal(new[] { "4" }, Seed(list));
                // Editor values take effect only on refresh; the status filter leaves documents 1
                // and 2.
                Enter(F<BarEditItem>(form, "StatusNameItem"), "sale");
                refresh.PerformClick();
                Assert.Equal(new[] { "1", "2" }, Seed(list));

                // Moving the start back a day adds document 3, which is listed ahead of 1 and 2.
                Enter(F<BarEditItem>(form, "ReportStartItem"), DateTime.Today.AddDays(-1));
                refresh.PerformClick();
                Assert.Equal(new[] { "3", "1", "2" }, Seed(list));

                // Warehouse 2 holds only document 5, and the lines grid follows with its one
                // product.
                Enter(F<BarEditItem>(form, "CategoryItem"), 2);
                refresh.PerformClick();
                Assert.Equal(new[] { "5" }, Seed(list));
                Assert.Equal(new[] { "Будаа" }, Column(lines, "product_name"));

                Enter(F<BarEditItem>(form, "CategoryItem"), 1);
                // No refresh is clicked here: the toggle itself reloads the list with warehouse 1
                // and adds the closed document 6.
                F<BarItem>(form, "IncludeClosedItem").PerformClick();
                Assert.Equal(new[] { "3", "1", "2", "6" }, Seed(list));

                // The lines grid follows the focused document without any refresh.
                list.FocusedRowHandle = Column(list, "full_id").IndexOf("3");
                Assert.Equal(new[] { "Сүү 1л", "Ус" }, Column(lines, "product_name"));
                list.FocusedRowHandle = Column(list, "full_id").IndexOf("6");
                Assert.Equal(new[] { "Талх" }, Column(lines, "product_name"));
            }
        }

        [Fact]
        public void LoadRunsToTheEndWhenTheWarehouseHasNoDevice()
        {
            // The setting is static, so it is saved here and restored in finally even if an assert
            // fails.
            int warehouse = PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id;
            // store 3 has no device row
            PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id = 3;
            try
            {
                using (PMain form = OpenMain())
                {
                    // The missing setting is reported, yet the load goes on: the of_full_id column
                    // is hidden and other tabs still load.
                    Assert.Equal("Идэвхтэй агуулахын тохиргоо олдсонгүй", PluginInterface.FormPlugin.LastErrMsg);
                    Assert.False(F<GridView>(form, "mainView").Columns["of_full_id"].Visible);
                    // Clearing the message makes the null check below show that the later refresh
                    // added no error of its own.
                    PluginInterface.FormPlugin.LastErrMsg = null;
                    F<BarItem>(form, "thirdRefreshButton").PerformClick();
                    Assert.Null(PluginInterface.FormPlugin.LastErrMsg);
                    Assert.NotEqual(0, F<GridView>(form, "bandedGridView7").RowCount);
                }
            }
            finally { PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id = warehouse; }
        }

        // The style the grid paints a cell with (the view's RowCellStyle runs in the grid's CellFormatting).
        static DataGridViewCellStyle Painted(DataGridView g, int row, string field)
        {
            // Only the style of the asked row is kept; the handler is removed again so later reads
            // are not captured.
            DataGridViewCellStyle style = null;
            DataGridViewCellFormattingEventHandler h = (s, e) => { if (e.RowIndex == row) style = e.CellStyle; };
            g.CellFormatting += h;
            // Reading FormattedValue makes the grid raise CellFormatting for that cell, which
            // fills style.
            object shown = g.Rows[row].Cells[Cell(g, field)].FormattedValue;
            g.CellFormatting -= h;
            return style;
        }

        static int Cell(DataGridView g, string field)
        {
            // First throws if no visible column binds that field.
            return g.Columns.Cast<DataGridViewColumn>().First(c => ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName == field).Index;
        }

        [Fact]
        public void StatusCellIsRedWhenUnpaidGreenWhenPaidAndApprovedBlueWhenSelected()
        {
            using (PMain form = OpenMain())
            {
                DataGridView g = Dgv(F<GridControl>(form, "mainGrid"));
                // The status column's field name, used as it stands.
                string status = "bz69638857";
                // Clearing the selection keeps the selection colour from replacing the status
                // colours in the first checks.
                g.ClearSelection();
                // Row 0 is document 1 (unpaid), row 1 document 2 (paid and confirmed); 708 is paid by bank, less its tax.
                Assert.Equal(Color.Red, Painted(g, 0, status).BackColor);
                Assert.Equal(Color.White, Painted(g, 0, status).ForeColor);
                Assert.Equal(Color.FromArgb(192, 255, 192), Painted(g, 1, status).BackColor);
                Assert.Equal(Color.FromArgb(192, 255, 192), Painted(g, F<GridView>(form, "mainView").LocateByValue("full_id", "708"), status).BackColor);
                // the cell shows its colour alone: no word is served in it
                Assert.Equal("", g.Rows[0].Cells[Cell(g, status)].FormattedValue);
                // Once the cell is selected, it paints blue instead of its status colour.
                g.Rows[1].Cells[Cell(g, status)].Selected = true;
                Assert.Equal(Color.Blue, Painted(g, 1, status).BackColor);
            }
        }

        [Fact]
        public void PickerFocusesTheGivenDocumentSelectReturnsItCancelReturnsCancel()
        {
            // paramList with one id opens the form as a picker on that document.
            using (PMain form = new PMain { Conn = Host.Conn, paramList = new object[] { "2" } })
            {
                List<string> shown = null; string focused = null;
                Dialogs.Run(() => form.ShowDialog(), f =>
                {
                    GridView list = F<GridView>(f, "mainView");
                    shown = Seed(list);
                    focused = Convert.ToString(list.GetFocusedRowCellValue("full_id"));
                    F<BarItem>(f, "selectButton").PerformClick();
                });
                Assert.Equal(new[] { "1", "2" }, shown);
                Assert.Equal("2", focused);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Select returns the focused id followed by false.
                Assert.Equal(new object[] { "2", false }, form.resultList);
            }
            using (PMain form = new PMain { Conn = Host.Conn, paramList = new object[] { "3" } })
            {
                // Close gives Cancel and an empty id followed by false.
                Dialogs.Run(() => form.ShowDialog(), f => F<BarItem>(f, "closeButton").PerformClick());
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.Equal(new object[] { string.Empty, false }, form.resultList);
            }
        }

        [Fact]
        public void CtrlCCopiesTheSelectedCellsTextEscCancels()
        {
            using (PMain form = OpenMain())
            {
                DataGridView g = Dgv(F<GridControl>(form, "mainGrid"));
                // Selects the given fields in rows 0 and 1, then calls the grid's protected
                // OnKeyDown through reflection as a key press would, and returns the clipboard
                // text.
                Func<string[], string> copy = fields =>
                {
                    g.ClearSelection();
                    foreach (int row in new[] { 0, 1 })
                        foreach (string field in fields)
                            g.Rows[row].Cells[Cell(g, field)].Selected = true;
                    KeyEventArgs key = new KeyEventArgs(Keys.Control | Keys.C);
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g, new object[] { key });
                    return Clipboard.GetText();
                };
                // The expected text puts bz69708032 between cells of a row and bz69708008 between
                // rows.
                Assert.Equal("1" + "bz69708032" + "B-0001" + "bz69708008" + "2" + "bz69708032" + "B-0002", copy(new[] { "full_id", "bill_number" }));
                // a first cell that shows no text still keeps its place
                Assert.Equal("bz69708032" + "B-0001" + "bz69708008" + "bz69708032" + "B-0002", copy(new[] { "bz69638857", "bill_number" }));
                // Escape on the grid closes the form with Cancel.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g, new object[] { new KeyEventArgs(Keys.Escape) });
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }
        }
    }
}
