// Stand-in for DevExpress.XtraEditors: value editors built on a WinForms TextBox with buttons and a drop-down, plus label, button, panel, splitter and form.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class BaseEdit : UserControl, ISupportInitialize
    {
        protected object editValue;
        protected RepositoryItem props;
        protected bool updating;
        public event EventHandler EditValueChanged;

        public BaseEdit()
        {
            AutoScaleMode = AutoScaleMode.None;
            props = CreateProperties();
            props.PropertiesChanged += (s, e) => ApplyProperties();
            Size = new Size(100, 20);
        }
        protected virtual RepositoryItem CreateProperties() { return new RepositoryItem(); }
        public override Size GetPreferredSize(Size proposedSize) { return Size; }
        internal void UseProperties(RepositoryItem p)
        {
            if (p == null || p == props || !CreateProperties().GetType().IsAssignableFrom(p.GetType())) return;
            props = p;
            p.PropertiesChanged += (s, e) => { if (!IsDisposed && props == p) ApplyProperties(); };
            ApplyProperties();
        }
        public RepositoryItem Properties { get { return props; } }
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                UpdateDisplay();
                OnEditValueChanged();
            }
        }
        protected void SetValueFromUser(object v)
        {
            if (Equals(editValue, v)) return;
            editValue = v;
            OnEditValueChanged();
        }
        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            props.RaiseEditValueChanged(this);
        }
        protected virtual void UpdateDisplay() { }
        protected virtual void ApplyProperties() { UpdateDisplay(); }
        public virtual void SelectAll() { }
        /// <summary>
        /// ToolTip is only stored in this stub and is never shown, while a DevExpress editor
        /// displays it as a hint when the mouse rests over it.
        /// </summary>
        public string ToolTip { get; set; }
        /// <summary>
        /// BorderStyle is only stored here and no editor reads it, whereas a DevExpress editor
        /// redraws its frame from this value.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// RightToLeft always reads No and drops any assignment in this stub, unlike DevExpress
        /// editors, which lay out right to left when it is set.
        /// </summary>
        public override RightToLeft RightToLeft { get { return RightToLeft.No; } set { } }
        /// <summary>
        /// DoValidate here always returns true and raises no Validating event, while in DevExpress
        /// it runs validation and returns false when the value is rejected.
        /// </summary>
        public virtual bool DoValidate() { return true; }
        public virtual string GetDisplayText() { return Text; }
        /// <summary>
        /// BeginInit does nothing in this stub, so property changes made before EndInit take effect
        /// at once, whereas DevExpress holds them back until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { UpdateDisplay(); }
        protected void Hook(Control c)
        {
            c.KeyDown += (s, e) => { OnKeyDown(e); props.RaiseKeyDown(this, e); };
            c.KeyUp += (s, e) => OnKeyUp(e);
            c.KeyPress += (s, e) => OnKeyPress(e);
            c.Click += (s, e) => OnClick(e);
            c.DoubleClick += (s, e) => OnDoubleClick(e);
            c.MouseDown += (s, e) => OnMouseDown(e);
            c.MouseUp += (s, e) => OnMouseUp(e);
        }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (Controls.Count > 0) Controls[0].Focus(); }
    }

    public class TextEdit : BaseEdit
    {
        protected readonly TextBox box = new TextBox();
        protected bool showingNull;

        public TextEdit()
        {
            box.Dock = DockStyle.Fill;
            Controls.Add(box);
            Hook(box);
            box.TextChanged += (s, e) => { if (!updating) { showingNull = false; ParseText(box.Text); } OnTextChanged(e); };
            box.Leave += (s, e) => CommitText();
            ApplyProperties();
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)props; } }
        public TextBox MaskBox { get { return box; } }

        public override string Text
        {
            get { return box == null || showingNull ? "" : box.Text; }
            set { if (box != null) { box.Text = value ?? ""; if (value == "" || value == null) ParseText(""); } }
        }
        protected virtual void ParseText(string text) { SetValueFromUser(text); }
        protected virtual void CommitText() { if (!box.ReadOnly) UpdateDisplay(); }
        public override bool DoValidate() { CommitText(); return true; }
        protected virtual string FormatValue(object v) { return Properties.GetDisplayText(v); }
        protected override void UpdateDisplay()
        {
            if (box == null) return;
            updating = true;
            try
            {
                string t = FormatValue(editValue);
                showingNull = t == "" && Properties.NullText != "";
                box.Text = showingNull ? Properties.NullText : t;
            }
            finally { updating = false; }
        }
        protected override void ApplyProperties()
        {
            if (box == null) return;
            var p = Properties;
            box.ReadOnly = p.ReadOnly || TextDisabled;
            box.Enabled = p.Enabled;
            var a = p.ReadOnly && p.AppearanceReadOnly.Options.UseBackColor ? p.AppearanceReadOnly : p.Appearance;
            box.BackColor = a.Options.UseBackColor && !a.BackColor.IsEmpty ? a.BackColor : SystemColors.Window;
            if (p.Appearance.Options.UseForeColor && !p.Appearance.ForeColor.IsEmpty) box.ForeColor = p.Appearance.ForeColor;
            if (p.Appearance.Font != null) box.Font = p.Appearance.Font;
            var h = p.Appearance.TextOptions.HAlignment;
            box.TextAlign = h == HorzAlignment.Center ? HorizontalAlignment.Center : h == HorzAlignment.Far ? HorizontalAlignment.Right : DefaultAlign;
            if (p.MaxLength > 0) box.MaxLength = p.MaxLength;
            UpdateDisplay();
        }
        protected virtual bool TextDisabled { get { return false; } }
        protected virtual HorizontalAlignment DefaultAlign { get { return HorizontalAlignment.Left; } }
        public override void SelectAll() { box.SelectAll(); }
        public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            box.Multiline = true; box.AcceptsReturn = true; box.ScrollBars = ScrollBars.Vertical;
            Size = new Size(100, 96);
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)props; } }
    }

    /// <summary>
    /// Here CalcEdit is only a right-aligned text box that parses decimals, with no button or
    /// calculator drop-down, unlike the DevExpress CalcEdit, which opens a calculator popup.
    /// </summary>
    public class CalcEdit : TextEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemCalcEdit(); }
        public new RepositoryItemCalcEdit Properties { get { return (RepositoryItemCalcEdit)props; } }
        protected override HorizontalAlignment DefaultAlign { get { return HorizontalAlignment.Right; } }
        public decimal Value
        {
            get
            {
                if (editValue == null || editValue is DBNull) return 0m;
                try { return Convert.ToDecimal(editValue, CultureInfo.CurrentCulture); } catch { return 0m; }
            }
            set { EditValue = value; }
        }
        protected override void ParseText(string text)
        {
            decimal d;
            if (text.Trim() == "") SetValueFromUser(0m);
            else if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) SetValueFromUser(d);
        }
        protected override string FormatValue(object v)
        {
            if (v is string) { decimal d; if (decimal.TryParse((string)v, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) v = d; }
            return Properties.DisplayFormat.GetDisplayText(v);
        }
    }

    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel strip = new FlowLayoutPanel();
        public event ButtonPressedEventHandler ButtonPressed;

        public ButtonEdit()
        {
            strip.Dock = DockStyle.Right; strip.AutoSize = true; strip.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            strip.Margin = new Padding(0); strip.Padding = new Padding(0); strip.WrapContents = false;
            Controls.Add(strip);
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) OnDropKey(); };
            BuildButtons();
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)props; } }
        protected override bool TextDisabled { get { return Properties.TextEditStyle != TextEditStyles.Standard; } }
        protected override void ApplyProperties() { base.ApplyProperties(); BuildButtons(); }
        protected virtual bool ImplicitCombo { get { return false; } }
        void BuildButtons()
        {
            if (strip == null) return;
            strip.Controls.Clear();
            var list = new System.Collections.Generic.List<EditorButton>(Properties.Buttons);
            if (list.Count == 0 && ImplicitCombo) list.Add(new EditorButton(ButtonPredefines.Combo));
            foreach (var b in list)
            {
                if (!b.Visible) continue;
                var eb = b;
                var btn = new Button { Width = b.Width > 0 ? b.Width : 18, Height = 18, Margin = new Padding(0), FlatStyle = FlatStyle.Flat, TabStop = false, Enabled = b.Enabled, Image = b.Image };
                btn.Text = b.Image != null ? "" : b.Caption != "" ? b.Caption : Glyph(b.Kind);
                btn.Click += (s, e) => PerformButtonClick(eb);
                strip.Controls.Add(btn);
            }
            box.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
        }
        static string Glyph(ButtonPredefines k)
        {
            switch (k)
            {
                case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "▾";
                case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "×";
                case ButtonPredefines.Right: return "›";
                case ButtonPredefines.Left: return "‹";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.OK: return "✓";
                default: return "…";
            }
        }
        public void PerformButtonClick(EditorButton b)
        {
            var e = new ButtonPressedEventArgs(b);
            ButtonPressed?.Invoke(this, e);
            Properties.RaiseButton(this, b);
            if (b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown) OnDropKey();
        }
        protected virtual void OnDropKey() { }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        ToolStripDropDown drop;
        public event EventHandler Closed;

        public PopupBaseEdit()
        {
            box.Click += (s, e) => { if (Properties.ShowDropDown == ShowDropDown.SingleClick && TextDisabled) ShowPopup(); };
            box.DoubleClick += (s, e) => { if (Properties.ShowDropDown == ShowDropDown.DoubleClick) ShowPopup(); };
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemPopupBase(); }
        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)props; } }
        protected override bool ImplicitCombo { get { return true; } }
        protected override void OnDropKey() { if (IsPopupOpen) ClosePopup(); else ShowPopup(); }
        public bool IsPopupOpen { get { return drop != null && drop.Visible; } }
        protected virtual Control CreatePopupControl() { return null; }
        public void ShowPopup()
        {
            if (props.ReadOnly || !props.Enabled) return;
            var c = CreatePopupControl();
            if (c == null) return;
            ClosePopup();
            drop = new ToolStripDropDown { Padding = new Padding(0) };
            var host = new ToolStripControlHost(c) { Margin = new Padding(0), Padding = new Padding(0), AutoSize = false, Size = c.Size };
            drop.Items.Add(host);
            drop.Closed += (s, e) => Closed?.Invoke(this, EventArgs.Empty);
            drop.Show(this, new Point(0, Height));
        }
        public void ClosePopup() { if (drop != null) { var d = drop; drop = null; d.Close(); } }
        protected ListBox MakeList(System.Collections.IList items, int selected, Action<int> pick)
        {
            var lb = new ListBox { IntegralHeight = false, BorderStyle = System.Windows.Forms.BorderStyle.None };
            foreach (var i in items) lb.Items.Add(i);
            lb.Size = new Size(Math.Max(Width, 120), Math.Min(Math.Max(items.Count, 1), 10) * lb.ItemHeight + 4);
            if (selected >= 0 && selected < items.Count) lb.SelectedIndex = selected;
            lb.MouseClick += (s, e) => { int i = lb.IndexFromPoint(e.Location); if (i >= 0) { ClosePopup(); pick(i); } };
            lb.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && lb.SelectedIndex >= 0) { int i = lb.SelectedIndex; ClosePopup(); pick(i); } else if (e.KeyCode == Keys.Escape) ClosePopup(); };
            return lb;
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemDateEdit(); }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)props; } }
        public DateTime DateTime
        {
            get { return editValue is DateTime ? (DateTime)editValue : DateTime.MinValue; }
            set { EditValue = value; }
        }
        string Fmt()
        {
            string f = Properties.DisplayFormat.FormatString;
            if (string.IsNullOrEmpty(f)) f = Properties.Mask.EditMask;
            return string.IsNullOrEmpty(f) ? "d" : f;
        }
        protected override string FormatValue(object v)
        {
            if (!(v is DateTime)) return v == null || v is DBNull ? "" : v.ToString();
            try { return ((DateTime)v).ToString(Fmt()); } catch (FormatException) { return v.ToString(); }
        }
        protected override void ParseText(string text)
        {
            DateTime d;
            if (text.Trim() == "") SetValueFromUser(null);
            else if (DateTime.TryParseExact(text, Fmt(), null, DateTimeStyles.AllowWhiteSpaces, out d) || DateTime.TryParse(text, out d)) SetValueFromUser(d);
        }
        protected override Control CreatePopupControl()
        {
            var cal = new MonthCalendar { MaxSelectionCount = 1 };
            if (editValue is DateTime) cal.SetDate((DateTime)editValue);
            cal.DateSelected += (s, e) =>
            {
                ClosePopup();
                var old = editValue is DateTime ? (DateTime)editValue : DateTime.Now.Date;
                EditValue = e.Start.Date + old.TimeOfDay;
            };
            return cal;
        }
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        int lastIndex = -1;
        public event EventHandler SelectedIndexChanged;
        protected override RepositoryItem CreateProperties() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)props; } }
        public int SelectedIndex
        {
            get { return editValue == null ? -1 : Properties.Items.IndexOf(editValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; CheckIndex(); }
        }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); CheckIndex(); }
        void CheckIndex()
        {
            int i = SelectedIndex;
            if (i == lastIndex) return;
            lastIndex = i;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override Control CreatePopupControl()
        {
            return MakeList(Properties.Items, SelectedIndex, i => SelectedIndex = i);
        }
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemLookUpEdit(); }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)props; } }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public LookUpEdit() { box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) CommitText(); }; }
        public object GetColumnValue(string fieldName)
        {
            var r = Properties.FindRow(editValue);
            return r != null && r.Row.Table.Columns.Contains(fieldName) ? r[fieldName] : null;
        }
        protected override string FormatValue(object v)
        {
            var r = Properties.FindRow(v);
            return r != null ? Properties.RowText(r) : "";
        }
        protected override void ParseText(string text) { }
        protected override void CommitText()
        {
            if (TextDisabled || props.ReadOnly || updating) return;
            string t = box.Text.Trim();
            if (t == (showingNull ? Properties.NullText : FormatValue(editValue))) return;
            if (t == "") { EditValue = null; UpdateDisplay(); return; }
            var dv = Properties.Rows();
            string vm = Properties.ValueMember != "" ? Properties.ValueMember : Properties.DisplayMember;
            if (dv != null && dv.Table.Columns.Contains(vm))
                foreach (DataRowView r in dv)
                    if (Properties.RowText(r).StartsWith(t, StringComparison.CurrentCultureIgnoreCase)) { EditValue = r[vm]; break; }
            UpdateDisplay();
        }
        /// <summary>
        /// The popup here is a plain ListBox of row texts, with several columns joined into one
        /// line, while the DevExpress LookUpEdit drops down a grid-like list with column headers.
        /// </summary>
        protected override Control CreatePopupControl()
        {
            var dv = Properties.Rows();
            if (dv == null) return null;
            var rows = new System.Collections.Generic.List<DataRowView>();
            var texts = new System.Collections.ArrayList();
            int sel = -1;
            foreach (DataRowView r in dv)
            {
                if (Properties.KeyMatch(r, editValue)) sel = rows.Count;
                rows.Add(r);
                texts.Add(RowLine(r));
            }
            string vm = Properties.ValueMember != "" ? Properties.ValueMember : Properties.DisplayMember;
            return MakeList(texts, sel, i => EditValue = rows[i][vm]);
        }
        string RowLine(DataRowView r)
        {
            if (Properties.Columns.Count < 2) return Properties.RowText(r);
            var parts = new System.Collections.Generic.List<string>();
            foreach (var c in Properties.Columns)
                if (c.Visible && r.Row.Table.Columns.Contains(c.FieldName)) parts.Add(r[c.FieldName].ToString());
            return string.Join("  |  ", parts);
        }
    }

    public class CheckEdit : BaseEdit
    {
        readonly CheckBox chk = new CheckBox();
        public CheckEdit()
        {
            chk.Dock = DockStyle.Fill; Controls.Add(chk); Hook(chk);
            chk.CheckedChanged += (s, e) => { if (!updating) SetValueFromUser(chk.Checked); };
            editValue = false;
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)props; } }
        public bool Checked { get { return editValue is bool && (bool)editValue; } set { EditValue = value; } }
        public override string Text { get { return chk == null ? "" : chk.Text; } set { if (chk != null) chk.Text = value; } }
        protected override void UpdateDisplay() { updating = true; chk.Checked = Checked; updating = false; }
        protected override void ApplyProperties() { chk.Enabled = !props.ReadOnly && props.Enabled; if (Properties.Caption != "") chk.Text = Properties.Caption; UpdateDisplay(); }
    }

    public class LabelControl : Label
    {
        LabelAutoSizeMode mode;
        public LabelControl()
        {
            Appearance.Changed += (s, e) => Apply();
            AutoSize = true;
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return mode; }
            // Vertical turns AutoSize off in this stub, so the label keeps a fixed size, whereas a
            // DevExpress LabelControl in Vertical mode wraps its text and grows in height.
            set { mode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
        /// <summary>
        /// BorderStyle is only stored on this label and never drawn, unlike the DevExpress
        /// LabelControl, which paints the chosen border.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        void Apply()
        {
            if (Appearance.Options.UseForeColor && !Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            if (Appearance.Font != null) Font = Appearance.Font;
            var h = Appearance.TextOptions.HAlignment;
            TextAlign = h == HorzAlignment.Center ? ContentAlignment.MiddleCenter : h == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }

    public class SimpleButton : Button
    {
        static readonly System.Windows.Forms.ToolTip tips = new System.Windows.Forms.ToolTip();
        string tip;
        public SimpleButton()
        {
            Appearance.Changed += (s, e) => Apply();
            ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText;
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// ButtonStyle is only stored and leaves the button's look unchanged here, whereas
        /// DevExpress draws the SimpleButton in the chosen style.
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        public string ToolTip { get { return tip; } set { tip = value; tips.SetToolTip(this, value); } }
        void Apply()
        {
            if (Appearance.Options.UseForeColor && !Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            if (Appearance.Font != null) Font = Appearance.Font;
        }
    }

    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var m = DropDownControl as DevExpress.XtraBars.PopupMenu;
            if (m != null) m.ShowPopup(PointToScreen(new Point(0, Height)));
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles style;
        public PanelControl() { Appearance.Changed += (s, e) => { if (!Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor; }; }
        public new BorderStyles BorderStyle
        {
            get { return style; }
            set { style = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitterControl : Splitter { }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Changed += (s, e) => { if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor; };
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }
}
