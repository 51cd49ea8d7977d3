// Stand-in for DevExpress.XtraGrid: a grid control that shows its view's columns of a bound DataTable through an inner DataGridView, with row handles, focus, selection, in-place editors and footer summaries.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType type, string fieldName, string displayFormat) { SummaryType = type; FieldName = fieldName; DisplayFormat = displayFormat; }
        public GridSummaryItem(SummaryItemType type, string fieldName, string displayFormat, object tag) : this(type, fieldName, displayFormat) { Tag = tag; }
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string FieldName { get; set; } = "";
        public string DisplayFormat { get; set; } = "";
        public object Tag { get; set; }
        public object SummaryValue { get; internal set; }
        public string SummaryText
        {
            get
            {
                if (SummaryValue == null) return "";
                try { return string.IsNullOrEmpty(DisplayFormat) ? SummaryValue.ToString() : string.Format(DisplayFormat, SummaryValue); }
                catch (FormatException) { return SummaryValue.ToString(); }
            }
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType type, string fieldName, string displayFormat) : base(type, fieldName, displayFormat) { }
        public GridColumnSummaryItem(SummaryItemType type, string fieldName, string displayFormat, object tag) : base(type, fieldName, displayFormat, tag) { }
    }

    public class GridColumnSummaryItemCollection : NotifyCollection<GridSummaryItem>
    {
        public GridColumnSummaryItem Add(SummaryItemType type, string fieldName, string displayFormat)
        {
            var i = new GridColumnSummaryItem(type, fieldName, displayFormat); Add(i); return i;
        }
    }

    public class BaseViewCollection : NotifyCollection<BaseView> { }

    public class OptionsLayoutColumns { public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } }
    public class OptionsLayoutGrid
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public OptionsLayoutColumns Columns { get; } = new OptionsLayoutColumns();
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        internal readonly DataGridView grid = new DataGridView();
        internal readonly Label footer = new Label();
        object dataSource; string dataMember = ""; BaseView main;
        public const int InvalidRowHandle = int.MinValue;

        public GridControl()
        {
            AutoScaleMode = AutoScaleMode.None;
            grid.Dock = DockStyle.Fill;
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.EditMode = DataGridViewEditMode.EditProgrammatically;
            grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            grid.RowHeadersWidth = 24;
            grid.BackgroundColor = SystemColors.Window;
            footer.Dock = DockStyle.Bottom; footer.AutoSize = false; footer.Height = 20; footer.Visible = false;
            footer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; footer.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(grid);
            Controls.Add(footer);
            grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Shift(e));
            grid.MouseDown += (s, e) => OnMouseDown(Shift(e));
            grid.MouseUp += (s, e) => OnMouseUp(Shift(e));
            grid.MouseClick += (s, e) => OnMouseClick(Shift(e));
            grid.DoubleClick += (s, e) => OnDoubleClick(e);
            grid.Click += (s, e) => OnClick(e);
            grid.KeyDown += (s, e) => OnKeyDown(e);
            grid.KeyUp += (s, e) => OnKeyUp(e);
            grid.KeyPress += (s, e) => OnKeyPress(e);
            Size = new Size(400, 200);
        }
        MouseEventArgs Shift(MouseEventArgs e) { return new MouseEventArgs(e.Button, e.Clicks, e.X + grid.Left, e.Y + grid.Top, e.Delta); }
        public object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }
        public BaseView MainView
        {
            get { return main; }
            set
            {
                if (main == value) return;
                main = value;
                if (value != null) { if (!ViewCollection.Contains(value)) ViewCollection.Add(value); value.SetGrid(this); }
                Bind();
            }
        }
        public BaseViewCollection ViewCollection { get; } = new BaseViewCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        internal DataView ResolveSource()
        {
            object s = dataSource;
            var ds = s as DataSet;
            // A DataSet source binds its first table here, because dataMember stays empty and
            // nothing in this stub sets it, unlike DevExpress, where GridControl.DataMember picks
            // the table by name.
            if (ds != null) s = dataMember != "" && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember] : ds.Tables.Count > 0 ? ds.Tables[0] : null;
            var dt = s as DataTable;
            if (dt != null) return new DataView(dt);
            return s as DataView;
        }
        void Bind() { if (main != null && !initializing) main.Bind(); }
        /// <summary>
        /// Empty in this stub, unlike DevExpress, where BeginUpdate holds off repainting until the
        /// matching EndUpdate call.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        bool initializing;
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Bind(); }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (main != null) main.Attach(Enabled);
        }
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            grid.ContextMenuStrip = ContextMenuStrip;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        internal Action Changed;
        bool allowEdit = true, readOnly;
        public bool AllowEdit { get { return allowEdit; } set { allowEdit = value; Changed?.Invoke(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Changed?.Invoke(); } }
        public bool AllowMove { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowSort { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumn
    {
        string caption = "", field = ""; bool visible; int visibleIndex = -1, width = 75; RepositoryItem edit;
        internal ColumnView view;
        public GridColumn()
        {
            OptionsColumn.Changed = Changed;
            Summary.Changed += (s, e) => view?.UpdateSummary();
        }
        void Changed() { view?.LayoutChanged(); }
        public string Name { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
        public string FieldName { get { return field; } set { field = value ?? ""; Changed(); } }
        public string GetCaption() { return caption != "" ? caption : field; }
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (!value) visibleIndex = -1;
                else if (visibleIndex < 0) visibleIndex = view == null ? 0 : view.Columns.Where(c => c != this).Select(c => c.visibleIndex).DefaultIfEmpty(-1).Max() + 1;
                Changed();
            }
        }
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value; visible = value >= 0; Changed(); }
        }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public RepositoryItem ColumnEdit { get { return edit; } set { edit = value; Changed(); } }
        public ColumnFilterMode FilterMode { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
        public object Tag { get; set; }
        public ColumnView View { get { return view; } }
        public string ToolTip { get; set; }
        internal virtual bool Shown { get { return visible; } }
        internal string DisplayText(object raw)
        {
            var lk = edit as RepositoryItemLookUpEdit;
            if (lk != null) return lk.GetDisplayText(raw);
            var te = edit as RepositoryItemTextEdit;
            var f = DisplayFormat.FormatString == "" && te != null ? te.DisplayFormat : DisplayFormat;
            return f.GetDisplayText(raw);
        }
        public override string ToString() { return GetCaption(); }
    }

    public class GridColumnCollection : NotifyCollection<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName); }
        }
        protected override void InsertItem(int index, GridColumn item) { item.view = view; base.InsertItem(index, item); }
    }
}
