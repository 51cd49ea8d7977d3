// Stand-in for DevExpress.XtraTab: tab control and pages on the WinForms TabControl, with pages that can be hidden and shown again in place.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Pages whose PageVisible is false are taken out of TabPages and inserted again after their
    /// visible predecessors, in the order they were first added. DevExpress keeps hidden pages in
    /// TabPages.
    /// </summary>
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prev, XtraTabPage page) { PrevPage = prev; Page = page; }
        public XtraTabPage Page { get; }
        public XtraTabPage PrevPage { get; }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        internal readonly List<XtraTabPage> order = new List<XtraTabPage>();
        XtraTabPage last;
        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { if (value != null && TabPages.Contains(value)) SelectedTab = value; }
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var p = e.Control as XtraTabPage;
            if (p == null) return;
            p.owner = this;
            if (!order.Contains(p)) order.Add(p);
            if (!p.PageVisible) TabPages.Remove(p);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var p = SelectedTabPage;
            if (p == last) return;
            var prev = last; last = p;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, p));
        }
        internal void SetVisible(XtraTabPage p, bool visible)
        {
            if (!visible) { TabPages.Remove(p); return; }
            if (TabPages.Contains(p)) return;
            int at = 0;
            foreach (var q in order) { if (q == p) break; if (TabPages.Contains(q)) at++; }
            TabPages.Insert(at, p);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraTabPage : TabPage
    {
        internal XtraTabControl owner;
        bool visible = true;
        public XtraTabPage() { UseVisualStyleBackColor = true; }
        public bool PageVisible
        {
            get { return visible; }
            set { visible = value; if (owner != null) owner.SetVisible(this, value); }
        }
        public System.Drawing.Image Image { get; set; }
    }
}
