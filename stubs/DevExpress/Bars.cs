// Stand-in for DevExpress.XtraBars: bar manager, bars and bar items shown as WinForms ToolStrips docked on the manager's form, and popup menus as ContextMenuStrips.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class BarItem : Component
    {
        string caption = "", hint; Image glyph; bool enabled = true; BarItemVisibility visibility;
        internal readonly List<ToolStripItem> views = new List<ToolStripItem>();
        public event ItemClickEventHandler ItemClick;
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; Refresh(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; Refresh(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Refresh(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Refresh(); } }
        public IEnumerable<ToolStripItem> Views { get { return views; } }
        public void PerformClick()
        {
            if (!enabled) return;
            OnClick(null);
        }
        protected internal virtual void OnClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            ItemClick?.Invoke(this, e);
            Manager?.RaiseItemClick(this, e);
        }
        internal ToolStripItem CreateView(bool menu)
        {
            var v = MakeView(menu);
            v.Tag = this;
            views.Add(v);
            RefreshView(v);
            return v;
        }
        protected virtual ToolStripItem MakeView(bool menu)
        {
            ToolStripItem v = menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
            v.Click += (s, e) => OnClick(null);
            return v;
        }
        protected virtual void RefreshView(ToolStripItem v)
        {
            if (!(v is ToolStripControlHost)) { v.Text = caption; v.Image = glyph; }
            v.ToolTipText = hint;
            v.Enabled = enabled;
            v.Visible = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;
        }
        protected void Refresh() { foreach (var v in views) RefreshView(v); }
        internal void DropView(ToolStripItem v) { views.Remove(v); }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }
        public object DropDownControl { get; set; }
        protected internal override void OnClick(BarItemLink link)
        {
            base.OnClick(link);
            var m = DropDownControl as PopupMenu;
            if (m != null) m.ShowPopup(Control.MousePosition);
        }
    }

    public class BarCheckItem : BarItem
    {
        bool check;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { this.check = check; manager?.Items.Add(this); }
        public bool Checked
        {
            get { return check; }
            set { if (check == value) return; check = value; Refresh(); }
        }
        protected internal override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
        protected override void RefreshView(ToolStripItem v)
        {
            base.RefreshView(v);
            var b = v as ToolStripButton; if (b != null) b.Checked = check;
            var m = v as ToolStripMenuItem; if (m != null) m.Checked = check;
        }
    }

    public class BarEditItem : BarItem
    {
        object value; RepositoryItem edit; int width = 100; bool pushing;
        public event EventHandler EditValueChanged;
        public BarEditItem() { }
        public BarEditItem(BarManager manager, RepositoryItem edit) { this.edit = edit; manager?.Items.Add(this); }
        public RepositoryItem Edit
        {
            get { return edit; }
            set
            {
                edit = value;
                foreach (var v in views.ToList())
                {
                    var ts = v.Owner; if (ts == null) continue;
                    int i = ts.Items.IndexOf(v);
                    DropView(v); ts.Items.RemoveAt(i); v.Dispose();
                    ts.Items.Insert(i, CreateView(ts is ToolStripDropDown));
                }
            }
        }
        public int Width { get { return width; } set { width = value; foreach (var v in views) v.Width = value; } }
        public object EditValue
        {
            get { return value; }
            set
            {
                if (Equals(this.value, value)) return;
                this.value = value;
                pushing = true;
                try { foreach (var v in views.OfType<ToolStripControlHost>()) ((BaseEdit)v.Control).EditValue = value; }
                finally { pushing = false; }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        protected override ToolStripItem MakeView(bool menu)
        {
            var item = edit ?? new RepositoryItemTextEdit();
            var ed = item.CreateEditor();
            ed.UseProperties(item);
            ed.EditValue = value;
            ed.Width = width;
            ed.EditValueChanged += (s, e) => { if (!pushing) EditValue = ed.EditValue; };
            return new ToolStripControlHost(ed) { AutoSize = false, Width = width };
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public string Caption { get { return Item.Caption; } }
    }

    public class LinksInfo : NotifyCollection<LinkPersistInfo> { }

    public class BarLinksHolder : Component
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();
        public BarLinksHolder() { LinksPersistInfo.Changed += (s, e) => { links.Clear(); foreach (var l in LinksPersistInfo) links.Add(new BarItemLink(l.Item, l.BeginGroup)); Rebuild(); }; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarManager Manager { get; set; }
        public BarItemLink AddItem(BarItem item) { return AddItem(item, false); }
        public BarItemLink AddItem(BarItem item, bool beginGroup)
        {
            var l = new BarItemLink(item, beginGroup);
            links.Add(l);
            if (Manager != null && !Manager.Items.Contains(item)) Manager.Items.Add(item);
            Rebuild();
            return l;
        }
        public void AddItems(BarItem[] items) { foreach (var i in items) AddItem(i); }
        protected virtual ToolStrip Strip { get { return null; } }
        protected virtual bool IsMenu { get { return false; } }
        protected void Rebuild()
        {
            var ts = Strip;
            if (ts == null) return;
            foreach (ToolStripItem v in ts.Items.Cast<ToolStripItem>().ToList()) { (v.Tag as BarItem)?.DropView(v); v.Dispose(); }
            ts.Items.Clear();
            foreach (var l in links)
            {
                if (l.BeginGroup && ts.Items.Count > 0) ts.Items.Add(new ToolStripSeparator());
                var v = l.Item.CreateView(IsMenu);
                ts.Items.Add(v);
            }
        }
    }

    public class Bar : BarLinksHolder
    {
        internal readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        BarDockStyle dock = BarDockStyle.Top; bool visible = true;
        public Bar() { strip.Tag = this; strip.SizeChanged += (s, e) => (strip.Parent as BarDockControl)?.Fit(); }
        public Bar(BarManager manager, string name) : this() { BarName = name; manager?.Bars.Add(this); }
        protected override ToolStrip Strip { get { return strip; } }
        public string BarName { get; set; }
        public string Text { get { return strip.Text; } set { strip.Text = value; } }
        public bool Visible { get { return visible; } set { visible = value; strip.Visible = value; Manager?.Sync(); } }
        public ToolStrip ToolStrip { get { return strip; } }
        public BarDockStyle DockStyle { get { return dock; } set { dock = value; Manager?.Sync(); } }
    }

    public class BarDockControl : Panel
    {
        BarManager manager;
        public BarManager Manager { get { return manager; } set { manager = value; if (value != null && !value.DockControls.Contains(this)) value.DockControls.Add(this); } }
        internal void Fit()
        {
            var strips = Controls.OfType<ToolStrip>().Where(t => !(t.Tag is Bar) || ((Bar)t.Tag).Visible).ToList();
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = strips.Sum(t => t.Height);
            else if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = strips.Sum(t => t.Width);
        }
    }

    public class Bars : NotifyCollection<Bar>
    {
        internal BarManager manager;
        protected override void InsertItem(int index, Bar item) { item.Manager = manager; base.InsertItem(index, item); }
        public Bar this[string name] { get { return this.FirstOrDefault(b => b.BarName == name); } }
    }
    public class BarItems : NotifyCollection<BarItem>
    {
        internal BarManager manager;
        protected override void InsertItem(int index, BarItem item) { item.Manager = manager; base.InsertItem(index, item); }
    }
    public class BarDockControls : NotifyCollection<BarDockControl>
    {
        internal BarManager manager;
        protected override void InsertItem(int index, BarDockControl item) { if (Contains(item)) return; base.InsertItem(index, item); item.Manager = manager; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        Control form; int init;
        public event ItemClickEventHandler ItemClick;
        public BarManager()
        {
            Bars = new Bars { manager = this }; Items = new BarItems { manager = this }; DockControls = new BarDockControls { manager = this };
            Bars.Changed += (s, e) => Sync();
            DockControls.Changed += (s, e) => Sync();
        }
        public BarManager(IContainer container) : this() { container?.Add(this); }
        public Bars Bars { get; }
        public BarItems Items { get; }
        public BarDockControls DockControls { get; }
        public Control Form { get { return form; } set { form = value; Sync(); } }
        public void BeginInit() { init++; }
        public void EndInit() { if (init > 0) init--; Sync(); }
        internal void RaiseItemClick(BarItem item, ItemClickEventArgs e) { ItemClick?.Invoke(this, e); }
        static DockStyle DockOf(BarDockStyle s)
        {
            switch (s) { case BarDockStyle.Bottom: return DockStyle.Bottom; case BarDockStyle.Left: return DockStyle.Left; case BarDockStyle.Right: return DockStyle.Right; default: return DockStyle.Top; }
        }
        internal void Sync()
        {
            if (init > 0 || form == null) return;
            foreach (var bar in Bars)
            {
                var d = DockOf(bar.DockStyle);
                var dock = DockControls.FirstOrDefault(c => c.Dock == d);
                Control target = dock ?? form;
                if (dock != null && dock.Parent == null) form.Controls.Add(dock);
                bar.strip.Dock = d;
                if (d == DockStyle.Left || d == DockStyle.Right) bar.strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                if (bar.strip.Parent != target) target.Controls.Add(bar.strip);
            }
            foreach (var dc in DockControls) dc.Fit();
        }
    }

    public class PopupMenu : BarLinksHolder
    {
        readonly ContextMenuStrip menu = new ContextMenuStrip();
        public PopupMenu() { }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        protected override ToolStrip Strip { get { return menu; } }
        protected override bool IsMenu { get { return true; } }
        public ContextMenuStrip Menu { get { return menu; } }
        public string Name { get; set; }
        public bool Visible { get { return menu.Visible; } }
        public void ShowPopup(Point screenPoint) { menu.Show(screenPoint); }
    }
}
