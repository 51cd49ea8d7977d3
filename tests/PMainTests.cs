/*
 * Opens the main form on the host connection and lets pending messages run so it finishes loading.
 * It then walks every nested control, counting tab pages, grids that have a view and toolbar
 * buttons, and requires a context menu on the form or the first grid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Xunit;
using static Pos_Move.Tests.Shared;

namespace Pos_Move.Tests
{
    public class PMainTests
    {
        [Fact]
        public void StartShowsTabsToolbarsGridsWithHandlersWired()
        {
            using (PMain form = new PMain { Conn = Host.Conn })
            {
                form.Show();
                Application.DoEvents();
                List<Control> controls = All(form).ToList();
                Assert.Equal(8, controls.OfType<XtraTabPage>().Count());
                Assert.True(controls.OfType<GridControl>().Count(g => g.MainView != null) >= 7);
                List<BarItem> items = controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>())
                    .Select(i => i.Tag).OfType<BarButtonItem>().Cast<BarItem>().ToList();
                Assert.True(items.Count >= 10);
                // The non-public ItemClick field stays null until a handler subscribes, so a
                // non-null value on every item means each button has a click handler.
                FieldInfo click = typeof(BarItem).GetField("ItemClick", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.All(items, i => Assert.NotNull(click.GetValue(i)));
                Assert.NotNull(form.ContextMenuStrip ?? controls.OfType<GridControl>().First().ContextMenuStrip);
            }
        }
    }
}
