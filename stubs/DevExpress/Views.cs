// Stand-in for DevExpress.XtraGrid views (Views.Base, .Grid, .BandedGrid): the column model, row handles, focus, selection, editing and summaries over the grid control's DataGridView.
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
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Views attach to a GridControl's inner DataGridView, and only the view that is the control's
    /// MainView reacts to its events. Bind resolves a DataView, fills Columns when they are empty,
    /// and lets Attach build DataGridView columns from VisibleColumns. Row handles are positions in
    /// that DataView. In-place editors come from the column's repository item and are laid over the
    /// focused cell. PostEditor writes the editor's value back through SetRowCellValue. Summaries
    /// are computed over the DataView rows and shown in the control's footer.
    /// </summary>
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prev, int focused) { PrevFocusedRowHandle = prev; FocusedRowHandle = focused; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public class ColumnViewOptionsBehavior
    {
        internal Action Changed;
        bool editable = true;
        public bool Editable { get { return editable; } set { editable = value; Changed?.Invoke(); } }
        public bool ReadOnly { get; set; }
    }

    public class BaseView : Component, ISupportInitialize
    {
        protected GridControl gc;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public string Name { get; set; }
        public object Tag { get; set; }
        public GridControl GridControl { get { return gc; } set { SetGrid(value); } }
        internal virtual void SetGrid(GridControl g)
        {
            if (gc == g || g == null) return;
            gc = g;
            if (!g.ViewCollection.Contains(this)) g.ViewCollection.Add(this);
            if (g.MainView == null) g.MainView = this;
            var d = g.grid;
            d.KeyDown += (s, e) => { if (Mine) KeyDown?.Invoke(this, e); };
            d.KeyUp += (s, e) => { if (Mine) KeyUp?.Invoke(this, e); };
            d.KeyPress += (s, e) => { if (Mine) KeyPress?.Invoke(this, e); };
            d.MouseDown += (s, e) => { if (Mine) MouseDown?.Invoke(this, e); };
            d.MouseUp += (s, e) => { if (Mine) MouseUp?.Invoke(this, e); };
            d.Click += (s, e) => { if (Mine) Click?.Invoke(this, e); };
            d.DoubleClick += (s, e) => { if (Mine) DoubleClick?.Invoke(this, e); };
            Hook(d);
        }
        protected bool Mine { get { return gc != null && gc.MainView == this; } }
        protected virtual void Hook(DataGridView d) { }
        internal virtual void Bind() { }
        internal virtual void Attach(bool on) { }
        public virtual bool IsEditing { get { return false; } }
        public virtual BaseEdit ActiveEditor { get { return null; } }
        public virtual void PostEditor() { }
        public virtual void CloseEditor() { }
        public virtual void HideEditor() { }
        public virtual void ShowEditor() { }
        public virtual void LayoutChanged() { }
        public virtual void RefreshData() { if (gc != null) gc.grid.Invalidate(); }
        protected int lockCount;
        public void BeginUpdate() { lockCount++; }
        public void EndUpdate() { if (lockCount > 0 && --lockCount == 0) LayoutChanged(); }
        public void BeginInit() { lockCount++; }
        public void EndInit() { EndUpdate(); }
        public void Focus() { gc?.grid.Focus(); }
    }

    public class ColumnView : BaseView
    {
        protected DataView dv;
        int focused = GridControl.InvalidRowHandle;
        GridColumn focusedCol;
        bool attached, syncing;
        string filter = "", autoSchema;
        BaseEdit editor; GridColumn editCol; int editRow;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event EventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event EventHandler ColumnFilterChanged;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            Columns.Changed += (s, e) => LayoutChanged();
            OptionsBehavior.Changed = LayoutChanged;
        }
        public GridColumnCollection Columns { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public DataView DataView { get { return dv; } }
        public object DataSource { get { return dv; } }

        internal override void Bind()
        {
            if (dv != null) dv.ListChanged -= OnListChanged;
            HideEditor();
            dv = gc == null ? null : gc.ResolveSource();
            if (dv != null)
            {
                string schema = string.Join("\n", dv.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                if (Columns.Count == 0 || (autoSchema != null && autoSchema != schema)) { Columns.Clear(); PopulateColumns(); autoSchema = schema; }
                if (filter != "") dv.RowFilter = filter;
                dv.ListChanged += OnListChanged;
            }
            int old = focused;
            focused = RowCount > 0 ? 0 : GridControl.InvalidRowHandle;
            Attach(gc != null && gc.Enabled);
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, focused));
        }
        public void PopulateColumns()
        {
            if (dv == null) return;
            BeginUpdate();
            foreach (DataColumn c in dv.Table.Columns)
                Columns.Add(new GridColumn { FieldName = c.ColumnName, Caption = c.Caption, Name = "col" + c.ColumnName, Visible = true });
            EndUpdate();
        }
        internal override void Attach(bool on)
        {
            if (!Mine) return;
            var g = gc.grid;
            syncing = true;
            try
            {
                if (!on || dv == null) { g.DataSource = null; attached = false; }
                else
                {
                    BuildColumns();
                    g.DataSource = dv;
                    attached = true;
                }
            }
            finally { syncing = false; }
            if (attached) { SyncCurrent(); UpdateSummary(); }
        }
        protected virtual int BandOrder(GridColumn c) { return 0; }
        public List<GridColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.Shown).OrderBy(BandOrder).ThenBy(c => c.VisibleIndex).ThenBy(c => Columns.IndexOf(c)).ToList(); }
        }
        protected virtual void ApplyOptions(DataGridView g) { }
        void BuildColumns()
        {
            var g = gc.grid;
            g.Columns.Clear();
            foreach (var c in VisibleColumns)
            {
                DataColumn dc = dv != null && dv.Table.Columns.Contains(c.FieldName) ? dv.Table.Columns[c.FieldName] : null;
                bool check = c.ColumnEdit is RepositoryItemCheckEdit || (dc != null && dc.DataType == typeof(bool));
                DataGridViewColumn col = check ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                col.HeaderText = c.GetCaption();
                col.Width = c.Width > 0 ? c.Width : 75;
                col.Tag = c;
                col.SortMode = check ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
                if (dc != null) col.DataPropertyName = dc.ColumnName;
                g.Columns.Add(col);
            }
            ApplyOptions(g);
        }
        public override void LayoutChanged()
        {
            if (lockCount > 0 || syncing || !attached || !Mine) return;
            HideEditor();
            syncing = true;
            try { BuildColumns(); } finally { syncing = false; }
            SyncCurrent();
            UpdateSummary();
        }
        protected override void Hook(DataGridView d)
        {
            d.CellFormatting += (s, e) => { if (Mine && attached) Format(e); };
            d.CurrentCellChanged += (s, e) => { if (Mine && attached && !syncing) FromGrid(); };
            d.DataBindingComplete += (s, e) => { if (Mine && attached && !syncing) SyncCurrent(); };
            d.CellDoubleClick += (s, e) => { if (Mine && e.RowIndex >= 0) ShowEditor(); };
            d.CellContentClick += (s, e) => { if (Mine && e.RowIndex >= 0) ToggleCheck(e.RowIndex, e.ColumnIndex); };
            d.KeyDown += (s, e) => { if (Mine && !e.Handled && e.KeyCode == Keys.F2) ShowEditor(); };
            d.KeyPress += (s, e) => { if (Mine && !e.Handled && !char.IsControl(e.KeyChar)) TypeInto(e); };
            d.Scroll += (s, e) => { if (Mine) CloseEditor(); };
        }
        void Format(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var c = gc.grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (c == null) return;
            object raw = GetRowCellValue(e.RowIndex, c.FieldName);
            if (gc.grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) e.Value = raw is bool && (bool)raw;
            else e.Value = c.DisplayText(raw);
            e.FormattingApplied = true;
            var ap = new AppearanceObject();
            if (!c.AppearanceCell.BackColor.IsEmpty) ap.BackColor = c.AppearanceCell.BackColor;
            if (!c.AppearanceCell.ForeColor.IsEmpty) ap.ForeColor = c.AppearanceCell.ForeColor;
            OnCellStyle(e.RowIndex, c, raw, ap);
            if (!ap.BackColor.IsEmpty) e.CellStyle.BackColor = ap.BackColor;
            if (!ap.ForeColor.IsEmpty) e.CellStyle.ForeColor = ap.ForeColor;
            if (ap.Font != null) e.CellStyle.Font = ap.Font;
        }
        protected virtual void OnCellStyle(int row, GridColumn c, object value, AppearanceObject ap) { }
        void FromGrid()
        {
            var cc = gc.grid.CurrentCell;
            if (cc == null) return;
            CloseEditor();
            var col = gc.grid.Columns[cc.ColumnIndex].Tag as GridColumn;
            if (col != focusedCol) { focusedCol = col; FocusedColumnChanged?.Invoke(this, EventArgs.Empty); }
            SetFocused(cc.RowIndex, false);
        }
        void SyncCurrent()
        {
            if (!attached || !Mine) return;
            var g = gc.grid;
            if (focused < 0 || focused >= g.Rows.Count || g.Columns.Count == 0) return;
            int ci = 0;
            for (int i = 0; i < g.Columns.Count; i++) if (g.Columns[i].Tag == focusedCol) ci = i;
            if (g.CurrentCell != null && g.CurrentCell.RowIndex == focused && g.CurrentCell.ColumnIndex == ci) return;
            syncing = true;
            try { g.CurrentCell = g[ci, focused]; } catch (InvalidOperationException) { } finally { syncing = false; }
        }
        void SetFocused(int h, bool sync)
        {
            int old = focused;
            focused = h;
            if (sync) SyncCurrent();
            if (old != h) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, h));
        }
        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            int n = dv.Count, old = focused, f = focused;
            if (e.ListChangedType == ListChangedType.ItemAdded && f >= 0 && e.NewIndex <= f && n > 1) f++;
            if (e.ListChangedType == ListChangedType.ItemDeleted && f >= 0 && e.NewIndex < f) f--;
            if (n == 0) f = GridControl.InvalidRowHandle; else if (f < 0) f = 0; else if (f >= n) f = n - 1;
            focused = f;
            if (gc == null || !gc.Enabled || gc.InvokeRequired) return;
            if (old != f) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, f));
            UpdateSummary();
        }

        public int RowCount { get { return dv == null ? 0 : dv.Count; } }
        public int FocusedRowHandle
        {
            get { return focused; }
            set
            {
                int n = RowCount;
                // There are no group rows and no new-item row here, so any negative value becomes
                // InvalidRowHandle and a value past the end is clamped to the last row. In
                // DevExpress, negative handles name group rows and special rows.
                int h = value < 0 || n == 0 ? GridControl.InvalidRowHandle : Math.Min(value, n - 1);
                if (h != focused) CloseEditor();
                SetFocused(h, true);
            }
        }
        public GridColumn FocusedColumn
        {
            get { return focusedCol ?? VisibleColumns.FirstOrDefault(); }
            set { if (focusedCol == value) return; focusedCol = value; SyncCurrent(); FocusedColumnChanged?.Invoke(this, EventArgs.Empty); }
        }
        public bool IsValidRowHandle(int h) { return h >= 0 && h < RowCount; }
        public DataRow GetDataRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? dv[rowHandle].Row : null; }
        public DataRow GetFocusedDataRow() { return GetDataRow(focused); }
        public int GetDataSourceRowIndex(int rowHandle)
        {
            var r = GetDataRow(rowHandle);
            return r == null ? -1 : r.Table.Rows.IndexOf(r);
        }
        public int LocateByValue(string fieldName, object value)
        {
            if (dv == null || !dv.Table.Columns.Contains(fieldName)) return GridControl.InvalidRowHandle;
            for (int i = 0; i < dv.Count; i++) if (RepositoryItemLookUpEdit.KeyEquals(dv[i][fieldName], value)) return i;
            return GridControl.InvalidRowHandle;
        }
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var r = GetDataRow(rowHandle);
            if (r == null || fieldName == null || !r.Table.Columns.Contains(fieldName) || r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Detached) return null;
            return r[fieldName];
        }
        public object GetRowCellValue(int rowHandle, GridColumn column) { return column == null ? null : GetRowCellValue(rowHandle, column.FieldName); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(focused, fieldName); }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(focused, column); }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) { return column == null ? "" : column.DisplayText(GetRowCellValue(rowHandle, column.FieldName)); }
        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName }); }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName }, value); }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var r = GetDataRow(rowHandle);
            if (r == null || !r.Table.Columns.Contains(column.FieldName)) return;
            var dc = r.Table.Columns[column.FieldName];
            object v = value;
            if (v == null || (v is string && (string)v == "" && dc.DataType != typeof(string))) v = DBNull.Value;
            else if (!(v is DBNull) && !dc.DataType.IsInstanceOfType(v))
            {
                try { v = Convert.ChangeType(v, dc.DataType); } catch (Exception) { return; }
            }
            if (Equals(r[dc], v)) return;
            r[dc] = v;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, v));
        }
        public virtual int[] GetSelectedRows() { return focused >= 0 ? new[] { focused } : new int[0]; }
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        /// <summary>
        /// The string goes straight to DataView.RowFilter, so it must use ADO.NET expression
        /// syntax. DevExpress parses its criteria language, and functions from that language, such
        /// as StartsWith, are not accepted by RowFilter.
        /// </summary>
        public string ActiveFilterString
        {
            get { return filter; }
            set
            {
                filter = value ?? "";
                if (dv != null) { dv.RowFilter = filter; if (focused >= RowCount || (focused < 0 && RowCount > 0)) FocusedRowHandle = 0; }
                ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public virtual void UpdateSummary() { }

        bool CanEdit(GridColumn c)
        {
            if (c == null || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly) return false;
            return dv != null && dv.Table.Columns.Contains(c.FieldName) && !dv.Table.Columns[c.FieldName].ReadOnly;
        }
        public override bool IsEditing { get { return editor != null; } }
        public override BaseEdit ActiveEditor { get { return editor; } }
        public override void ShowEditor()
        {
            var c = FocusedColumn;
            if (editor != null || focused < 0 || !CanEdit(c) || c.ColumnEdit is RepositoryItemCheckEdit) return;
            var ce = new CancelEventArgs();
            ShowingEditor?.Invoke(this, ce);
            if (ce.Cancel) return;
            var item = c.ColumnEdit ?? new RepositoryItemTextEdit();
            var ed = item.CreateEditor();
            if (ed is TextEdit && item is RepositoryItemTextEdit && c.ColumnEdit == null) ((TextEdit)ed).Properties.DisplayFormat.FormatString = "";
            ed.EditValue = GetRowCellValue(focused, c.FieldName);
            editor = ed; editCol = c; editRow = focused;
            if (Mine)
            {
                var g = gc.grid;
                int ci = -1;
                for (int i = 0; i < g.Columns.Count; i++) if (g.Columns[i].Tag == c) ci = i;
                if (ci >= 0 && focused < g.Rows.Count) ed.Bounds = g.GetCellDisplayRectangle(ci, focused, false);
                g.Controls.Add(ed);
                ed.BringToFront();
                ed.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter) { e.Handled = true; CloseEditor(); g.Focus(); }
                    else if (e.KeyCode == Keys.Escape) { e.Handled = true; HideEditor(); g.Focus(); }
                };
                ed.Leave += (s, e) => { var p = ed as PopupBaseEdit; if (p == null || !p.IsPopupOpen) CloseEditor(); };
                ed.Focus();
            }
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
        public override void PostEditor()
        {
            if (editor == null) return;
            editor.DoValidate();
            SetRowCellValue(editRow, editCol, editor.EditValue);
        }
        public override void CloseEditor()
        {
            if (editor == null) return;
            PostEditor();
            HideEditor();
        }
        public override void HideEditor()
        {
            if (editor == null) return;
            var ed = editor;
            editor = null;
            ed.Parent?.Controls.Remove(ed);
            ed.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            UpdateSummary();
        }
        void TypeInto(KeyPressEventArgs e)
        {
            ShowEditor();
            var te = editor as TextEdit;
            if (te == null || te is LookUpEdit || te.MaskBox.ReadOnly) return;
            te.MaskBox.Text = e.KeyChar.ToString();
            te.MaskBox.SelectionStart = 1;
            e.Handled = true;
        }
        void ToggleCheck(int row, int ci)
        {
            var g = gc.grid;
            var c = g.Columns[ci].Tag as GridColumn;
            if (!(g.Columns[ci] is DataGridViewCheckBoxColumn) || !CanEdit(c)) return;
            var v = GetRowCellValue(row, c.FieldName);
            SetRowCellValue(row, c, !(v is bool && (bool)v));
            g.InvalidateCell(ci, row);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public Point HitPoint { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public bool InColumn { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object value, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; CellValue = value; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; }
    }

    public class GridOptionsSelection
    {
        internal Action Changed;
        bool multi; GridMultiSelectMode mode;
        public bool MultiSelect { get { return multi; } set { multi = value; Changed?.Invoke(); } }
        public GridMultiSelectMode MultiSelectMode { get { return mode; } set { mode = value; Changed?.Invoke(); } }
    }

    public class GridOptionsView
    {
        internal Action Changed;
        bool footer, autoWidth = true, indicator = true, headers = true;
        public bool ShowFooter { get { return footer; } set { footer = value; Changed?.Invoke(); } }
        public bool ColumnAutoWidth { get { return autoWidth; } set { autoWidth = value; Changed?.Invoke(); } }
        public bool ShowIndicator { get { return indicator; } set { indicator = value; Changed?.Invoke(); } }
        public bool ShowColumnHeaders { get { return headers; } set { headers = value; Changed?.Invoke(); } }
        /// <summary>
        /// ApplyOptions does not read these flags, and their setters do not call LayoutChanged, so
        /// they have no effect on the DataGridView. In DevExpress, ShowGroupPanel,
        /// ShowAutoFilterRow and RowAutoHeight change the grid's layout.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool EnableAppearanceOddRow { get; set; }
        public GridAnimationType AnimationType { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowAutoFilterRow { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class GridView : DevExpress.XtraGrid.Views.Base.ColumnView
    {
        int panelHeight;
        public event RowCellStyleEventHandler RowCellStyle;
        public event CustomSummaryEventHandler CustomSummaryCalculate;
        public event EventHandler SelectionChanged;

        public GridView()
        {
            OptionsView = CreateOptionsView();
            OptionsView.Changed = LayoutChanged;
            OptionsSelection.Changed = LayoutChanged;
        }
        public GridView(GridControl grid) : this() { GridControl = grid; }
        protected virtual GridOptionsView CreateOptionsView() { return new GridOptionsView(); }
        public GridOptionsView OptionsView { get; }
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int ColumnPanelRowHeight { get { return panelHeight; } set { panelHeight = value; LayoutChanged(); } }

        protected override void Hook(DataGridView d)
        {
            base.Hook(d);
            d.SelectionChanged += (s, e) => { if (Mine) SelectionChanged?.Invoke(this, EventArgs.Empty); };
        }
        protected override void ApplyOptions(DataGridView g)
        {
            g.MultiSelect = OptionsSelection.MultiSelect;
            g.SelectionMode = OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            g.RowHeadersVisible = OptionsView.ShowIndicator;
            g.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            g.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (panelHeight > 0) { g.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; g.ColumnHeadersHeight = panelHeight; }
        }
        /// <summary>
        /// Only BackColor, ForeColor and Font of e.Appearance are carried to the cell by Format.
        /// The appearance starts with the column's AppearanceCell colours and nothing else from the
        /// view's appearances.
        /// </summary>
        protected override void OnCellStyle(int row, GridColumn c, object value, AppearanceObject ap)
        {
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(row, c, value, ap));
        }
        bool Grid(out DataGridView g)
        {
            g = Mine ? gc.grid : null;
            return g != null && g.DataSource != null && g.Rows.Count == RowCount && RowCount > 0;
        }
        public override int[] GetSelectedRows()
        {
            DataGridView g;
            if (!Grid(out g)) return base.GetSelectedRows();
            var rows = g.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Concat(g.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)).Distinct().OrderBy(i => i).ToArray();
            return rows.Length > 0 ? rows : base.GetSelectedRows();
        }
        public GridColumn[] GetSelectedCells(int rowHandle)
        {
            DataGridView g;
            if (Grid(out g))
            {
                var cols = g.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex == rowHandle).OrderBy(c => c.OwningColumn.DisplayIndex)
                    .Select(c => c.OwningColumn.Tag as GridColumn).Where(c => c != null).ToArray();
                if (cols.Length > 0) return cols;
            }
            return rowHandle == FocusedRowHandle && FocusedColumn != null ? new[] { FocusedColumn } : new GridColumn[0];
        }
        public bool IsCellSelected(int rowHandle, GridColumn column)
        {
            DataGridView g;
            if (!Grid(out g)) return rowHandle == FocusedRowHandle && column == FocusedColumn;
            if (rowHandle < 0 || rowHandle >= g.Rows.Count) return false;
            foreach (DataGridViewCell c in g.Rows[rowHandle].Cells) if (c.OwningColumn.Tag == column) return c.Selected;
            return false;
        }
        public void ClearSelection() { DataGridView g; if (Grid(out g)) g.ClearSelection(); }
        public void SelectAll() { DataGridView g; if (Grid(out g)) g.SelectAll(); }
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { HitPoint = pt };
            if (!Mine) return hi;
            var g = gc.grid;
            var t = g.HitTest(pt.X - g.Left, pt.Y - g.Top);
            if (t.ColumnIndex >= 0) hi.Column = g.Columns[t.ColumnIndex].Tag as GridColumn;
            if (t.Type == DataGridViewHitTestType.Cell || t.Type == DataGridViewHitTestType.RowHeader)
            {
                hi.InRow = t.RowIndex >= 0 && t.RowIndex < RowCount;
                hi.InRowCell = hi.InRow && t.Type == DataGridViewHitTestType.Cell;
                if (hi.InRow) hi.RowHandle = t.RowIndex;
            }
            hi.InColumn = t.Type == DataGridViewHitTestType.ColumnHeader;
            return hi;
        }
        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        /// <summary>
        /// All footer summaries are joined into one text line on the control's footer, each as
        /// "Caption: SummaryText" with four spaces between them. DevExpress draws each summary in a
        /// footer cell under its own column.
        /// </summary>
        public override void UpdateSummary()
        {
            if (!Mine || !OptionsView.ShowFooter) { if (Mine) gc.footer.Visible = false; return; }
            var parts = new List<string>();
            foreach (var c in VisibleColumns)
                foreach (var item in c.Summary)
                {
                    Compute(c, item);
                    if (item.SummaryType != SummaryItemType.None) parts.Add(c.GetCaption() + ": " + item.SummaryText);
                }
            gc.footer.Text = string.Join("    ", parts);
            gc.footer.Visible = true;
        }
        void Compute(GridColumn c, GridSummaryItem item)
        {
            string f = string.IsNullOrEmpty(item.FieldName) ? c.FieldName : item.FieldName;
            int n = RowCount;
            if (item.SummaryType == SummaryItemType.Custom)
            {
                var e = new CustomSummaryEventArgs(item, GridControl.InvalidRowHandle, CustomSummaryProcess.Start, null, null);
                CustomSummaryCalculate?.Invoke(this, e);
                object total = e.TotalValue;
                for (int i = 0; i < n; i++)
                {
                    e = new CustomSummaryEventArgs(item, i, CustomSummaryProcess.Calculate, GetRowCellValue(i, f), total);
                    CustomSummaryCalculate?.Invoke(this, e);
                    total = e.TotalValue;
                }
                e = new CustomSummaryEventArgs(item, GridControl.InvalidRowHandle, CustomSummaryProcess.Finalize, null, total);
                CustomSummaryCalculate?.Invoke(this, e);
                item.SummaryValue = e.TotalValue;
                return;
            }
            var vals = new List<decimal>();
            int count = 0;
            for (int i = 0; i < n; i++)
            {
                var v = GetRowCellValue(i, f);
                if (v == null || v is DBNull) continue;
                count++;
                // A value that Convert.ToDecimal cannot take, such as a DateTime, is counted but
                // left out of vals. So Min, Max and Average of a date column come out null,
                // whereas DevExpress compares the raw values.
                try { vals.Add(Convert.ToDecimal(v)); } catch (Exception) { }
            }
            switch (item.SummaryType)
            {
                case SummaryItemType.Sum: item.SummaryValue = vals.Sum(); break;
                case SummaryItemType.Count: item.SummaryValue = n; break;
                case SummaryItemType.Min: item.SummaryValue = vals.Count > 0 ? (object)vals.Min() : null; break;
                case SummaryItemType.Max: item.SummaryValue = vals.Count > 0 ? (object)vals.Max() : null; break;
                case SummaryItemType.Average: item.SummaryValue = vals.Count > 0 ? (object)vals.Average() : null; break;
                default: item.SummaryValue = null; break;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBandCollection : NotifyCollection<GridBand>
    {
        internal BandedGridView view; internal GridBand parent;
        protected override void InsertItem(int index, GridBand item)
        {
            item.parent = parent; item.SetView(view ?? parent?.View);
            base.InsertItem(index, item);
        }
    }

    public class GridBandColumnCollection : NotifyCollection<BandedGridColumn>
    {
        internal GridBand band;
        protected override void InsertItem(int index, BandedGridColumn item)
        {
            if (item.owner != null && item.owner != band) item.owner.Columns.Remove(item);
            item.owner = band;
            base.InsertItem(index, item);
            if (band.View != null && !band.View.Columns.Contains(item)) band.View.Columns.Add(item);
        }
        protected override void RemoveItem(int index) { if (this[index].owner == band) this[index].owner = null; base.RemoveItem(index); }
    }

    public class OptionsBand
    {
        public bool AllowMove { get; set; } = true;
    }

    public class GridBand
    {
        bool visible = true; int visibleIndex = -1;
        internal GridBand parent; BandedGridView view;
        public GridBand()
        {
            Columns = new GridBandColumnCollection { band = this };
            Children = new GridBandCollection { parent = this };
            Columns.Changed += (s, e) => view?.LayoutChanged();
            Children.Changed += (s, e) => view?.LayoutChanged();
        }
        internal void SetView(BandedGridView v)
        {
            view = v;
            foreach (var c in Children) c.SetView(v);
            if (v != null) foreach (var c in Columns) if (!v.Columns.Contains(c)) v.Columns.Add(c);
        }
        public BandedGridView View { get { return view; } }
        public string Caption { get; set; } = "";
        public string Name { get; set; }
        public object Tag { get; set; }
        public int Width { get; set; } = 75;
        public int RowCount { get; set; } = 1;
        public bool Visible { get { return visible; } set { visible = value; view?.LayoutChanged(); } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; view?.LayoutChanged(); } }
        public GridBandColumnCollection Columns { get; }
        public GridBandCollection Children { get; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        internal bool IsShown { get { return visible && (parent == null || parent.IsShown); } }
        public override string ToString() { return Caption; }
    }

    public class BandedGridColumn : GridColumn
    {
        internal GridBand owner;
        public int RowIndex { get; set; }
        internal override bool Shown { get { return base.Shown && (owner == null || owner.IsShown); } }
    }

    public class BandedGridOptionsView : GridOptionsView { }

    /// <summary>
    /// Bands here only decide column order (through BandOrder and Flatten) and, through IsShown,
    /// column visibility. The DataGridView gets no band header row, and band Caption, Width,
    /// RowCount and AppearanceHeader are not read, nor is BandedGridColumn.RowIndex, so every band
    /// shows as a single row of columns. DevExpress draws band headers above their columns.
    /// </summary>
    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection { view = this }; Bands.Changed += (s, e) => LayoutChanged(); }
        public BandedGridView(GridControl grid) : this() { GridControl = grid; }
        protected override GridOptionsView CreateOptionsView() { return new BandedGridOptionsView(); }
        public new BandedGridOptionsView OptionsView { get { return (BandedGridOptionsView)base.OptionsView; } }
        public GridBandCollection Bands { get; }
        protected override int BandOrder(GridColumn c)
        {
            var b = (c as BandedGridColumn)?.owner;
            if (b == null) return int.MaxValue;
            var list = new List<GridBand>();
            Flatten(Bands, list);
            return list.IndexOf(b);
        }
        static void Flatten(GridBandCollection bands, List<GridBand> into)
        {
            foreach (var b in bands.Select((x, i) => new { x, k = x.VisibleIndex >= 0 ? x.VisibleIndex : i }).OrderBy(p => p.k).Select(p => p.x))
            {
                into.Add(b);
                Flatten(b.Children, into);
            }
        }
    }
}
