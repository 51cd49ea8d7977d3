// Stand-in for DevExpress editor settings (XtraEditors.Repository, .Controls, .Mask): repository items that hold editor properties and notify their editors.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Repository items hold editor settings and raise PropertiesChanged when a setter with a
    /// backing field, an appearance or one of their collections changes. CreateEditor builds an
    /// editor and copies the settings into its Properties through CopyTo, where each subclass calls
    /// the base first and then copies its own fields. The lookup item resolves values against a
    /// DataView or a DataTable to get display text.
    /// </summary>
    public enum BorderStyles { Default, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, NoBorder }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, Plus, Minus, Delete, OK, Undo, Redo, Search, Clear, DropDown }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) { Kind = kind; Caption = caption; }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public int Width { get; set; } = -1;
        public Image Image { get; set; }
    }

    public class NotifyCollection<T> : Collection<T>
    {
        public event EventHandler Changed;
        public void AddRange(T[] items) { foreach (var i in items) Add(i); }
        protected void Fire() { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Fire(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Fire(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Fire(); }
        protected override void ClearItems() { base.ClearItems(); Fire(); }
    }

    public class EditorButtonCollection : NotifyCollection<EditorButton> { }
    public class ComboBoxItemCollection : NotifyCollection<object> { }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; Caption = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : NotifyCollection<LookUpColumnInfo>
    {
        public LookUpColumnInfo this[string field] { get { foreach (var c in this) if (c.FieldName == field) return c; return null; } }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly, enabled = true;
        public event EventHandler PropertiesChanged;
        public event EventHandler EditValueChanged;
        public event System.Windows.Forms.KeyEventHandler KeyDown;
        public RepositoryItem() { Appearance.Changed += (s, e) => OnChanged(); }
        protected internal void OnChanged() { PropertiesChanged?.Invoke(this, EventArgs.Empty); }
        internal void RaiseEditValueChanged(object editor) { EditValueChanged?.Invoke(editor, EventArgs.Empty); }
        internal void RaiseKeyDown(object editor, System.Windows.Forms.KeyEventArgs e) { KeyDown?.Invoke(editor, e); }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public object Tag { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
        /// <summary>
        /// BeginUpdate and BeginInit are empty here, so each setter called before EndUpdate or
        /// EndInit still raises PropertiesChanged at once, and the End call raises it once more.
        /// DevExpress holds those notifications back until the matching End call.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { OnChanged(); }
        public virtual BaseEdit CreateEditor() { return new TextEdit(); }
        public virtual string GetDisplayText(object value) { return value == null || value is DBNull ? "" : value.ToString(); }
        internal virtual void CopyTo(RepositoryItem t) { t.readOnly = readOnly; t.enabled = enabled; t.Name = Name; t.Tag = Tag; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        string nullText = "";
        public RepositoryItemTextEdit() { AppearanceReadOnly.Changed += (s, e) => OnChanged(); }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        public string NullText { get { return nullText; } set { nullText = value ?? ""; OnChanged(); } }
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public int MaxLength { get; set; }
        public override BaseEdit CreateEditor() { var e = new TextEdit(); CopyTo(e.Properties); return e; }
        /// <summary>
        /// This override never reads NullText, so null and DBNull go to DisplayFormat like any
        /// other value. DevExpress shows NullText for a null or DBNull value.
        /// </summary>
        public override string GetDisplayText(object value) { return DisplayFormat.GetDisplayText(value); }
        internal override void CopyTo(RepositoryItem t)
        {
            base.CopyTo(t);
            var x = t as RepositoryItemTextEdit; if (x == null) return;
            x.nullText = nullText; x.MaxLength = MaxLength;
            x.DisplayFormat.FormatString = DisplayFormat.FormatString; x.DisplayFormat.FormatType = DisplayFormat.FormatType;
            x.EditFormat.FormatString = EditFormat.FormatString; x.EditFormat.FormatType = EditFormat.FormatType;
            x.Mask.EditMask = Mask.EditMask; x.Mask.MaskType = Mask.MaskType;
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public System.Windows.Forms.ScrollBars ScrollBars { get; set; } = System.Windows.Forms.ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public override BaseEdit CreateEditor() { var e = new MemoEdit(); CopyTo(e.Properties); return e; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles style;
        public event ButtonPressedEventHandler ButtonPressed;
        public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => OnChanged(); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return style; } set { style = value; OnChanged(); } }
        internal void RaiseButton(object editor, EditorButton b)
        {
            var e = new ButtonPressedEventArgs(b);
            ButtonPressed?.Invoke(editor, e);
        }
        public override BaseEdit CreateEditor() { var e = new ButtonEdit(); CopyTo(e.Properties); return e; }
        internal override void CopyTo(RepositoryItem t)
        {
            base.CopyTo(t);
            var x = t as RepositoryItemButtonEdit; if (x == null) return;
            x.style = style; x.Buttons.Clear(); foreach (var b in Buttons) x.Buttons.Add(b);
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        internal override void CopyTo(RepositoryItem t) { base.CopyTo(t); var x = t as RepositoryItemPopupBase; if (x != null) x.ShowDropDown = ShowDropDown; }
    }

    public class RepositoryItemCalcEdit : RepositoryItemPopupBase
    {
        public override BaseEdit CreateEditor() { var e = new CalcEdit(); CopyTo(e.Properties); return e; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; OnChanged(); } }
        public DateTime MinValue { get; set; }
        public override BaseEdit CreateEditor() { var e = new DateEdit(); CopyTo(e.Properties); return e; }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Items.Changed += (s, e) => OnChanged(); }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public override BaseEdit CreateEditor() { var e = new ComboBoxEdit(); CopyTo(e.Properties); return e; }
        internal override void CopyTo(RepositoryItem t)
        {
            base.CopyTo(t);
            var x = t as RepositoryItemComboBox; if (x == null) return;
            x.Items.Clear(); foreach (var i in Items) x.Items.Add(i);
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        object dataSource; string display = "", valueMember = "";
        public RepositoryItemLookUpEdit() { Columns.Changed += (s, e) => OnChanged(); }
        public object DataSource { get { return dataSource; } set { dataSource = value; OnChanged(); } }
        public string DisplayMember { get { return display; } set { display = value ?? ""; OnChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; OnChanged(); } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public override BaseEdit CreateEditor() { var e = new LookUpEdit(); CopyTo(e.Properties); return e; }
        internal override void CopyTo(RepositoryItem t)
        {
            base.CopyTo(t);
            var x = t as RepositoryItemLookUpEdit; if (x == null) return;
            x.dataSource = dataSource; x.display = display; x.valueMember = valueMember; x.ShowHeader = ShowHeader;
            x.Columns.Clear(); foreach (var c in Columns) x.Columns.Add(c);
        }
        /// <summary>
        /// Only a DataView, or a DataTable through its DefaultView, is recognised as DataSource.
        /// Any other object, such as a list or a BindingSource, gives null, so FindRow finds
        /// nothing and GetDisplayText falls back to value.ToString(). DevExpress also binds lookups
        /// to lists and to BindingSource.
        /// </summary>
        public DataView Rows()
        {
            var dv = dataSource as DataView;
            if (dv != null) return dv;
            var dt = dataSource as DataTable;
            return dt != null ? dt.DefaultView : null;
        }
        public DataRowView FindRow(object value)
        {
            var dv = Rows();
            if (dv == null || value == null || value is DBNull) return null;
            string vm = valueMember != "" ? valueMember : display;
            if (!dv.Table.Columns.Contains(vm)) return null;
            foreach (DataRowView r in dv) if (KeyEquals(r[vm], value)) return r;
            return null;
        }
        public bool KeyMatch(DataRowView r, object value)
        {
            string vm = valueMember != "" ? valueMember : display;
            return r.Row.Table.Columns.Contains(vm) && KeyEquals(r[vm], value);
        }
        public string RowText(DataRowView r)
        {
            string dm = display != "" ? display : valueMember;
            return r.Row.Table.Columns.Contains(dm) ? r[dm].ToString() : "";
        }
        public override string GetDisplayText(object value)
        {
            var r = FindRow(value);
            return r != null ? RowText(r) : (value == null || value is DBNull ? "" : value.ToString());
        }
        public static bool KeyEquals(object a, object b)
        {
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a) == Convert.ToDecimal(b);
            if (a.Equals(b)) return true;
            if (IsNumber(a) || IsNumber(b))
            {
                decimal x, y;
                return decimal.TryParse(a.ToString(), out x) && decimal.TryParse(b.ToString(), out y) && x == y;
            }
            return string.Equals(a.ToString(), b.ToString());
        }
        static bool IsNumber(object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32:
                case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Decimal: case TypeCode.Double: case TypeCode.Single: return true;
            }
            return false;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; } = "";
        public override string GetDisplayText(object value) { return value is bool && (bool)value ? "✓" : ""; }
        public override BaseEdit CreateEditor() { var e = new CheckEdit(); CopyTo(e.Properties); return e; }
    }

    public class RepositoryItemCollection : NotifyCollection<RepositoryItem> { }
}
